/*
 * Runs the toy room level. At start it places every book, toy and cloth on a random free start
 * point, then plays the helper clip and schedules the start of the game. The item scripts report
 * back through the static Instance: they call CompleteSorting when an item is placed, CompleteBed
 * after the pillow, and CompleteGame after the dirt is swept. The public progres field is the
 * stage counter that the pillow and the broom check; CompleteSorting sets it to 1 once every item
 * is done. Sounds are chosen by index from the Sounds array and played on this object's
 * AudioSource.
 */
using BayatGames.SaveGameFree;
using DG.Tweening;
using GoogleMobileAds.Api;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class GameToyRoom : MonoBehaviour
{
    public int progres = 0;

    public GameObject SuccessPopup;
    public GameObject FailurePopup;
    public GameObject CompletePopup;
    public ParticleSystem Particles;

    public AudioClip[] Sounds;

    /// <summary>
    /// Awake keeps the first GameToyRoom it sees. A second one leaves Instance pointing at the
    /// first, and Instance is null until an Awake has run.
    /// </summary>
    private static GameToyRoom _instance;
    public static GameToyRoom Instance
    {
        get { return _instance; }
    }

    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
    }

    private TRBook[] book;
    private TRToy[] toy;
    private TRCloth[] cloth;

    void Start()
    {
        // FindObjectsOfType finds only active objects, so an inactive item is neither scattered
        // nor counted by CompleteSorting.
        book = GameObject.FindObjectsOfType<TRBook>();
        for (int i = 0; i < book.Length; i++)
        {
            bool run = true;
            while(run)
            {
                // Random indices are drawn until one hits a free point. The scene therefore needs
                // at least as many empty start points as books, toys and clothes together, or this
                // loop never exits. Marking the point as taken stops two items from landing on the
                // same spot.
                int n = Random.Range(0, AllStartPoints.Instance.startPoint.Length);
                if(AllStartPoints.Instance.startPoint[n].empty)
                {
                    book[i].transform.position = AllStartPoints.Instance.startPoint[n].transform.position;
                    book[i].transform.rotation = AllStartPoints.Instance.startPoint[n].transform.rotation;
                    // startPos keeps this scattered spot, and the item glides back to it when it
                    // is dropped short of its target.
                    book[i].startPos = book[i].transform.position;
                    run = false;
                    AllStartPoints.Instance.startPoint[n].empty = false;
                }
            }
        }

        // Toys draw from the same start points as books, so points already taken by books are
        // skipped.
        toy = GameObject.FindObjectsOfType<TRToy>();
        for (int i = 0; i < toy.Length; i++)
        {
            bool run = true;
            while (run)
            {
                int n = Random.Range(0, AllStartPoints.Instance.startPoint.Length);
                if (AllStartPoints.Instance.startPoint[n].empty)
                {
                    toy[i].transform.position = AllStartPoints.Instance.startPoint[n].transform.position;
                    toy[i].transform.rotation = AllStartPoints.Instance.startPoint[n].transform.rotation;
                    toy[i].startPos = toy[i].transform.position;
                    run = false;
                    AllStartPoints.Instance.startPoint[n].empty = false;
                }
            }
        }

        // Clothes are placed last and share the same pool of points.
        cloth = GameObject.FindObjectsOfType<TRCloth>();
        for (int i = 0; i < cloth.Length; i++)
        {
            bool run = true;
            while (run)
            {
                int n = Random.Range(0, AllStartPoints.Instance.startPoint.Length);
                if (AllStartPoints.Instance.startPoint[n].empty)
                {
                    cloth[i].transform.position = AllStartPoints.Instance.startPoint[n].transform.position;
                    cloth[i].transform.rotation = AllStartPoints.Instance.startPoint[n].transform.rotation;
                    cloth[i].startPos = cloth[i].transform.position;
                    run = false;
                    AllStartPoints.Instance.startPoint[n].empty = false;
                }
            }
        }

        ShowHelper();
    }


    private void ShowHelper()
    {
        // The helper uses clip 0 only. If that clip lasts 3 s, delay is 3 and the game starts 5 s
        // after Start.
        AudioClip[] clips = GetClips(new int[] { 0 });
        float delay = GetLength(clips);

        GUIManager.Instance.ShowHelper(GUIManager.Instance.GetHelper(), delay, clips);
        // The extra 2 s keeps the game from starting the moment the helper clip ends.
        StartCoroutine(WaitAndStartGame(delay + 2));
    }
    IEnumerator WaitAndStartGame(float time)
    {
        yield return new WaitForSeconds(time);
        StartGame();
    }

    /// <summary>
    /// The result keeps the order of ids. An id outside the Sounds array throws.
    /// </summary>
    public AudioClip[] GetClips(int[] ids)
    {
        AudioClip[] clips = new AudioClip[ids.Length];
        for (int i = 0; i < ids.Length; i++)
        {
            clips[i] = GetClip(ids[i]);
        }
        return clips;
    }

    /// <summary>
    /// Adds up the clip lengths, so an empty array gives 0. A null entry throws.
    /// </summary>
    private float GetLength(AudioClip[] clips)
    {
        float time = 0;
        foreach (AudioClip clip in clips)
        {
            time += clip.length;
        }
        return time;
    }

    public AudioClip GetClip(int id)
    {
        return Sounds[id];
    }

    /// <summary>
    /// Closing the helper early starts the game at once. The delayed StartGame call still runs
    /// later and leaves the progress made.
    /// </summary>
    public void HideHelper()
    {
        GUIManager.Instance.HideHelper();
        StartGame();
    }

    /// <summary>
    /// The running clip is stopped first, so every new sound cuts off the one before it. Without an
    /// AudioSource the call does nothing.
    /// </summary>
    public void Play(int id)
    {
        if (GetComponent<AudioSource>() != null)
        {
            GetComponent<AudioSource>().Stop();
            AudioClip clip = GetClip(id);
            GetComponent<AudioSource>().clip = clip;
            GetComponent<AudioSource>().Play();
        }
    }

    /// <summary>
    /// Random.Range with int bounds never returns the upper bound, so each slot of ids is equally
    /// likely. Repeating an id weights it.
    /// </summary>
    private void PlayRandom(int[] ids)
    {
        if (GetComponent<AudioSource>() != null)
        {
            GetComponent<AudioSource>().Stop();
            // With {1,1,1,2,3,4}, clip 1 is chosen 3 times in 6, and clips 2, 3 and 4 once in 6
            // each.
            AudioClip clip = Sounds[ids[Random.Range(0,ids.Length)]];
            GetComponent<AudioSource>().clip = clip;
            GetComponent<AudioSource>().Play();
        }
    }

    private void StartGame()
    {
        // progres starts at 0; progress made while the helper spoke or after it was closed stays.
    }

    /// <summary>
    /// Relies on Start having filled the three arrays. Items must set complite before calling, or
    /// the item just placed counts as unfinished.
    /// </summary>
    public void CompleteSorting()
    {
        // The praise sound plays on every placement. When the last item lands, Play(5) below stops
        // it and plays the completion clip instead.
        PlayRandom(new int[] { 1, 1, 1, 2, 3, 4 });

        bool complete = true;

        for (int i = 0; i < book.Length; i++)
        {
            if(!book[i].complite)
            {
                complete = false;
            }
        }

        for (int i = 0; i < toy.Length; i++)
        {
            if (!toy[i].complite)
            {
                complete = false;
            }
        }

        for (int i = 0; i < cloth.Length; i++)
        {
            if (!cloth[i].complite)
            {
                complete = false;
            }
        }

        // A single unfinished book, toy or cloth keeps complete false.
        if (complete)
        {
            progres = 1;
            Play(5);
        }
        
    }

    /// <summary>
    /// The broom's EnterScene also resets the dirt alpha to 1, so sweeping starts from fully
    /// visible dirt.
    /// </summary>
    public void CompleteBed()
    {
        Play(6);
        TRBroom.Instance.EnterScene();
    }

    /// <summary>
    /// SetDelay is called before ShowPopUp, and the particles stop 1.5 s after they start.
    /// </summary>
    public void CompleteGame()
    {
        Play(7);
        GUIManager.Instance.SetDelay(1.0f);
        GUIManager.Instance.ShowPopUp(CompletePopup);
        Particles.Play();

        StartCoroutine(Delay(1.5f, OffParticles));
    }

    /// <summary>
    /// Waits the given time, then runs the callback; a null callback is skipped.
    /// </summary>
    IEnumerator Delay(float time, Action callback)
    {
        yield return new WaitForSeconds(time);
        if(callback != null)
        {
            callback();
        }
    }

    void OffParticles()
    {
        Particles.Stop();
    }
}
