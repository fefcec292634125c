/*
 * Acts as the scene's singleton coordinator and wires the dirty pile, the washer and the two
 * dirty-laundry piles together in Awake. When the sorting pile empties, the washer starts and both
 * laundry piles become draggable with hint hands. Picking a pile up opens the washer door, and
 * releasing it closes the door. A pile that reaches its target is handed to Washer.LoadDirtyWear.
 * Washer results come back as success, failure or complete popups. It also owns the 1-based sound
 * table used by the other classes and plays single clips or timed sequences on its AudioSource.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    public DirtyPile mDirtyPile;
    public Washer mWasher;
    public Wear DirtyWhitePile;
    public Pointer _handWhite;
    public Wear CleanWhitePile;
    public Wear DirtyColoredPile;
    public Pointer _handColoured;
    public Wear CleanColoredPile;
    public float WearMovementSpeed = 20;
    public float BottleMovementSpeed= 20;
    public GameObject SuccessPopup, FailurePopup, CompletePopup;
    public ParticleSystem Particles;
    public AudioClip[] Sounds;

    private static GameManager _instance;
    public static GameManager Instance { get { return _instance; } }

    bool succeeded;

    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
        mDirtyPile.OnEmpty += OnCompleteDirtyPile;
        mWasher.OnComplete += OnWasherComplete;
        mWasher.OnFailure += OnFailure;
        mWasher.OnCompleteColored += OnSuccess;
        mWasher.OnCompleteWhite += OnSuccess;
        // The piles stay non-interactable until OnCompleteDirtyPile activates them.
        DirtyColoredPile.Deactivate();
        DirtyWhitePile.Deactivate();
        succeeded = false;

        DirtyWhitePile.OnPickup += OnPilePickup;
        DirtyColoredPile.OnPickup += OnPilePickup;

        DirtyWhitePile.OnRelease += OnPileReleased;
        DirtyColoredPile.OnRelease += OnPileReleased;

        DirtyWhitePile.OnDone += OnPileDone;
        DirtyColoredPile.OnDone += OnPileDone;
    }

    void Start()
    {
        CleanWhitePile.gameObject.SetActive(false);
        CleanColoredPile.gameObject.SetActive(false);
        DirtyWhitePile.Deactivate();
        DirtyColoredPile.Deactivate();
        OffParticles();
        ShowHelper();
        StartCoroutine(DeferredStart());
    }

    /// <summary>
    /// Repeats the Start reset at the end of the first frame, after every other Start has run.
    /// </summary>
    IEnumerator DeferredStart()
    {
        yield return new WaitForEndOfFrame();
        CleanWhitePile.gameObject.SetActive(false);
        CleanColoredPile.gameObject.SetActive(false);
        // Wear.Start sets _Interactable to true. A pile whose Start ran after this object's Start
        // would otherwise be draggable before the sorting pile is empty.
        DirtyWhitePile.Deactivate();
        DirtyColoredPile.Deactivate();
    }

    void OnCompleteDirtyPile()
    {
        Play(9);
        mWasher.ActivateWasher();
        // The handler removes itself, so the washer activation runs once even if OnEmpty fires
        // again.
        mDirtyPile.OnEmpty -= OnCompleteDirtyPile;
        DirtyWhitePile.Activate();
        _handWhite.ShowHand();
        _handColoured.ShowHand();
        DirtyColoredPile.Activate();
    }

    void OnWasherComplete()
    {
        // This is one-shot, like OnCompleteDirtyPile.
        mWasher.OnComplete -= OnWasherComplete;
        GUIManager.Instance.SetDelay(1f);
        GUIManager.Instance.ShowPopUp(CompletePopup);
        Particles.Play();
        StartCoroutine(Delay(1.5f, OffParticles));
    }

    void OnSuccess()
    {
        // Only the first load washed without failure shows SuccessPopup. Each later success plays
        // clips 16 and 21 instead.
        if(succeeded)
        {
            Play(new int[] { 16, 21 });
            return;
        }

        Play(new int[] { 14, 15 });
        GUIManager.Instance.ShowPopUp(SuccessPopup);
        succeeded = true;
    }

    private void OnPilePickup(Wear wear)
    {
        _handWhite.HideHand();
        _handColoured.HideHand();
        // The isOpened setter toggles the washer's open and closed door objects.
        mWasher.isOpened = true;
        Play(10);
    }

    private void OnPileReleased(Wear wear)
    {
        mWasher.isOpened = false;
        // Wear raises OnRelease on every accepted pointer-up, so the door closes on any release,
        // including a successful drop.
        Stop();
    }

    private void OnPileDone(Wear wear)
    {
        // Unhooking all three handlers means this pile no longer drives the door or sounds after
        // it has been loaded.
        wear.OnDone -= OnPileDone;
        wear.OnPickup -= OnPilePickup;
        wear.OnRelease -= OnPileReleased;
        mWasher.LoadDirtyWear(wear);
    }

    void OnFailure()
    {
        GUIManager.Instance.ShowPopUp(FailurePopup);
    }

    public AudioClip GetClip(int id)
    {
        // Ids start at 1, so id 1 reads Sounds[0], and id 0 or an id above Sounds.Length throws.
        return Sounds[id - 1];
    }

    public AudioClip[] GetClips(int[] ids)
    {
        AudioClip[] clips = new AudioClip[ids.Length];
        for (int i = 0; i < ids.Length; i++)
        {
            clips[i] = GetClip(ids[i]);
        }
        return clips;
    }

    private float GetLength(AudioClip[] clips)
    {
        float res = 0;
        foreach (AudioClip clip in clips)
        {
            res += clip.length;
        }
        return res;
    }

    public void Play(int id)
    {
        // The current clip is cut off, so a PlayArray sequence still running is interrupted by
        // this clip.
        Stop();
        if (GetComponent<AudioSource>() != null)
        {
            GetComponent<AudioSource>().clip = GetClip(id);
            GetComponent<AudioSource>().Play();
        }
    }

    private void Play(int[] ids)
    {
        StartCoroutine(PlayArray(ids));
    }

    /// <summary>
    /// Each step waits for the clip's own length before the next one. For ids {14, 15}, Sounds[13]
    /// plays, the coroutine waits its length, then Sounds[14] plays.
    /// </summary>
    IEnumerator PlayArray(int[] ids)
    {
        for (int i = 0; i < ids.Length; i++)
        {
            AudioClip clip = GetClip(ids[i]);
            Play(ids[i]);
            yield return new WaitForSeconds(clip.length);
        }
    }

    private void Stop()
    {
        if (GetComponent<AudioSource>() != null)
        {
            GetComponent<AudioSource>().Stop();
        }
    }

    void ShowHelper()
    {
        AudioClip[] clips = GetClips(new int[] { 1, 2, 18 });
        // The helper is shown for the summed length of clips 1, 2 and 18, so it lasts exactly as
        // long as its narration.
        float time = GetLength(clips);

        GUIManager.Instance.ShowHelper(GUIManager.Instance.GetHelper(), time, clips);
    }

    IEnumerator Delay(float time, System.Action callback)
    {
        yield return new WaitForSeconds(time);
        // A null callback just ends the wait without doing anything.
        if (callback != null)
        {
            callback();
        }
    }

    void OffParticles()
    {
        Particles.Stop();
    }
}
