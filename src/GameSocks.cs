/*
 * Runs a sock-pairing round as a singleton. Start plays an intro helper clip through GUIManager
 * and clears ten pair flags. Each PairCompleted call from outside marks a pair, plays a random
 * cheer and checks whether all ten flags are set. When they are, CompleteGame plays a sound, shows
 * the completion popup after GUIManager's delay and runs particles that a coroutine stops 1.5
 * seconds later. Sounds is indexed by clip id, and Play and PlayRandom swap the clip on this
 * object's AudioSource, doing nothing when there is none.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;



public class GameSocks : MonoBehaviour
{

    private static GameSocks _instance;



    public static GameSocks Instance
    {
        get { return _instance; }
    }

    public int progres;
    public float distance;
    public List<bool> bb;
    public GameObject SuccessPopup;
    public GameObject FailurePopup;
    public GameObject CompletePopup;
    public ParticleSystem Particles;
    public AudioClip[] Sounds;
    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
    }

    void Start()
    {

        ShowHelper();
        progres = 0;
        // bb must already hold at least ten entries; this loop only resets them and adds none.
        for (int i = 0; i < 10; i++)
        {
            bb[i] = false;
        }
    }


    void StartGame()
    {

    }


    /// <summary>
    /// numPair is the pair index in 0..9; a repeated index still adds to progres but does not
    /// change completion.
    /// </summary>
    public void PairCompleted(int numPair)
    {
        progres = progres + 1;
        bb[numPair] = true;
         // Index 2 appears five times, so it is picked 5 times in 12; each other listed clip is
         // picked 1 time in 12.
         PlayRandom(new int[] { 2, 2, 2, 2, 2, 3, 4, 5, 6, 7, 8, 9 });
        bool allPaired = true;
        for (int i = 0; i < 10; i++)
        {
            if (bb[i] == false)
                allPaired = false;
        }

        if (allPaired == true)
            CompleteGame();
    }

    public void CompleteGame()
    {
        Play(1);
        GUIManager.Instance.SetDelay(1f);
        GUIManager.Instance.ShowPopUp(CompletePopup);
        Particles.Play();
        StartCoroutine(Delay(1.5f, OffParticles));
    }

    void ShowHelper()
    {

        AudioClip[] clips = GetClips(new int[] { 0 });
        // The summed clip length serves both as the helper's show time and as the wait before
        // StartGame.
        float time = GetLength(clips);
        GUIManager.Instance.ShowHelper(GUIManager.Instance.GetHelper(), time, clips);
        StartCoroutine(WaitAndStartGame(time));
    }

    IEnumerator WaitAndStartGame(float time)
    {
        yield return new WaitForSeconds(time);
        StartGame();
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

    float GetLength(AudioClip[] clips)
    {
        float len = 0;
        foreach (AudioClip clip in clips)
        {
            len += clip.length;
        }
        return len;
    }

    public AudioClip GetClip(int id)
    {
        return Sounds[id];
    }

    public void HideHelper()
    {
        GUIManager.Instance.HideHelper();
        StartGame();
    }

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

    public void PlayRandom(int[] ids)
    {
        if (GetComponent<AudioSource>() != null)
        {
            GetComponent<AudioSource>().Stop();
            // Random.Range with int bounds excludes the upper bound, so the pick covers every
            // entry of ids.
            AudioClip clip = Sounds[ids[Random.Range(0, ids.Length)]];
            GetComponent<AudioSource>().clip = clip;
            GetComponent<AudioSource>().Play();
        }
    }

    IEnumerator Delay(float time, System.Action callback)
    {
        yield return new WaitForSeconds(time);
        if (callback != null)
            callback();
    }

    void OffParticles()
    {
        Particles.Stop();
    }
}
