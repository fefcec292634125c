/*
 * Runs a seed bag for stage 2. It stays inert with stateBag 0 until PlayAnimation, called by
 * GameFlower, unlocks it. A drag makes it follow the pointer. The first SeedsPoint within
 * seedDistance that lags the stage gets the bag snapped onto it, is advanced, and triggers the
 * pour sound and animation, after which the bag locks. A release while unlocked glides the bag
 * home.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class SeedBag : MonoBehaviour, IDragHandler, IEndDragHandler
{
    public List<SeedsPoint> seedPoint;
    public int stateBag;

    public float speed;

    public float seedDistance;
    private Vector3 startPos;
    private Animation anim;
    public AudioClip[] Sounds;

    private void Awake()
    {
        anim = GetComponent<Animation>();
    }

    private void Start()
    {
        // This holds the same list object as GameFlower, so points match across all tools.
        seedPoint = GameFlower.Instance.seedPoint;
        startPos = transform.position;
        stateBag = 0;
    }

    public void PlayAnimation(string animName)
    {
        anim.Play(animName);
        // Any animation played through here unlocks the bag, not only its entry.
        stateBag = 1;
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (stateBag == 1)
        {
            Vector3 pos = eventData.pressEventCamera.ScreenToWorldPoint(eventData.position);
            pos.z = transform.position.z;
            transform.position = pos;
            for (int i = 0; i < seedPoint.Count; i++)
            {
                if (Vector3.Distance(pos, seedPoint[i].pos) < seedDistance &&
                    seedPoint[i].progres < GameFlower.Instance.progres)
                {
                    Play(0);
                    pos = seedPoint[i].transform.position;
                    transform.position = pos;
                    seedPoint[i].SetProgres(GameFlower.Instance.progres);
                    // The bag locks after one pour, and only another PlayAnimation call unlocks
                    // it.
                    stateBag = 0;
                    anim.Play("BagPourSeeds");
                    // The break limits a drop to one point even if several are within reach.
                    break;
                }
            }
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (stateBag == 1)
        {
            StartCoroutine(MoveTo(startPos));
        }
    }

    IEnumerator MoveTo(Vector3 pos)
    {
        while (Vector3.Distance(transform.position, pos) > 0.1f)
        {
            yield return new WaitForEndOfFrame();
            // speed is in units per second, and once within 0.1 the bag snaps home.
            transform.position = Vector3.MoveTowards(transform.position, pos, speed * Time.deltaTime);
        }

        transform.position = pos;
    }

    /// <summary>
    /// Uses the bag's own Sounds; stopping first cuts off a clip that is still playing.
    /// </summary>
    private void Play(int id)
    {
        if (GetComponent<AudioSource>() != null)
        {
            GetComponent<AudioSource>().Stop();
            var clip = Sounds[id];
            GetComponent<AudioSource>().clip = clip;
            GetComponent<AudioSource>().Play();
        }
    }
}
