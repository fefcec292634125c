/*
 * Sorts the garments still to be put away into white and colored working lists and listens to each
 * garment's OnDone and OnRelease events. A missed drop plays a random miss sound. A finished
 * garment plays a random success sound and is removed from its list. When a list or both lists run
 * empty, the matching OnColoredEmpty, OnWhiteEmpty and OnEmpty callbacks are raised. Sound clips
 * come from GameManager in Start, so GameManager.Instance must exist by then.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class DirtyPile : MonoBehaviour, IMoveHandler
{
    public Wear[] White;
    public Wear[] Colored;

    private static DirtyPile _instance;
    public static DirtyPile Instance { get { return _instance; } }

    public System.Action OnColoredEmpty;
    public System.Action OnWhiteEmpty;
    public System.Action OnEmpty;

    List<Wear> _White;
    List<Wear> _Colored;

    AudioClip[] clips;
    AudioClip[] missclips;

    void Awake()
    {
        // The first DirtyPile to wake becomes Instance; a later one still runs, but Instance keeps
        // pointing at the first.
        if (_instance == null)
        {
            _instance = this;
        }

        // These are working copies of the inspector arrays, so the removals below shrink only
        // these lists.
        _White = new List<Wear>(White);
        _Colored = new List<Wear>(Colored);

        foreach (Wear wear in _White)
        {
            wear.OnDone += TransferWear;
            wear.OnRelease += OnWearMiss;
        }
        foreach (Wear wear in _Colored)
        {
            wear.OnDone += TransferWear;
            wear.OnRelease += OnWearMiss;
        }
    }

    void Start()
    {
        // GameManager.GetClip is 1-based, so id 3 reads Sounds[2]. This runs in Start rather than
        // Awake because GameManager.Instance is set in GameManager's Awake.
        clips = GameManager.Instance.GetClips(new int[] { 3,4,5,6,7,8,20 });
        missclips = GameManager.Instance.GetClips(new int[] { 23 });
    }

    public void OnMove(AxisEventData eventData)
    {
        Debug.Log(eventData.moveVector);
    }

    public void OnWearMiss(Wear wear)
    {
        PlayRandom(missclips);
    }

    public void TransferWear(Wear wear)
    {
        PlayRandom(clips);
        // Only OnDone is unhooked, so the same garment can still raise OnRelease and trigger a
        // miss sound.
        wear.OnDone -= TransferWear;
        switch (wear.Type)
        {
            case Enums.WearTypes.Colored:
                if (_Colored.Contains(wear))
                {
                    _Colored.Remove(wear);
                    // Done returns at once unless the garment was reactivated, because Done clears
                    // _Interactable on its first call.
                    wear.Done();
                }
                // Colored raises OnColoredEmpty on any call that leaves the list empty, while
                // white raises OnWhiteEmpty only on the removal that empties it.
                if (_Colored.Count == 0 && OnColoredEmpty != null)
                {
                    OnColoredEmpty();
                }
                break;

            case Enums.WearTypes.White:
                if (_White.Contains(wear))
                {
                    _White.Remove(wear);
                    wear.Done();
                    if (_White.Count == 0 && OnWhiteEmpty != null)
                    {
                        OnWhiteEmpty();
                    }
                }
                break;
        }

        // This check runs after either branch, so the call that removes the last garment of either
        // colour raises OnEmpty.
        if (_White.Count == 0 && _Colored.Count == 0 && OnEmpty != null)
        {
            OnEmpty();
        }
    }

    void PlayRandom(AudioClip[] c)
    {
        if (GetComponent<AudioSource>() != null)
        {
            // The integer overload of Random.Range excludes its maximum, so the index is 0 to
            // Length-1. An empty array would make c[0] throw.
            GetComponent<AudioSource>().clip = c[Random.Range(0, c.Length)];
            GetComponent<AudioSource>().Play();
        }
    }

    private void Stop()
    {
        if (GetComponent<AudioSource>() != null)
        {
            GetComponent<AudioSource>().Stop();
        }
    }
}
