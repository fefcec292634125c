/*
 * Runs the flower-planting minigame as a stage counter, progres, which Paddle, SeedBag and
 * SeedsPoint compare against. Stage 1 digs holes, 2 pours seeds, 3 fills the holes and 4 waters.
 * Each SeedsPoint reports through HoleDug, SeedPour or HoleFilled, and the counter moves on and
 * the next tool enters only when every point has reached the stage. Flowers report through
 * FlowersOk, which shows the complete popup once all are grown. Sounds are picked by fixed index
 * through Play and PlayRandom.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

public class GameFlower : MonoBehaviour
{
    //singleton
    #region
    private static GameFlower _instance;

    public static GameFlower Instance
    {
        get { return _instance; }
    }

    private void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
    }
    #endregion

    public int progres;
    public Paddle paddle;
    public Hand hand;
    public Sprinkle sprinkle;
    public List<SeedsPoint> seedPoint;
    public List<SeedBag> seedBag;
    public List<Flower> flowers;
    /// <summary>
    /// helperActive makes StartDig run once, whether it is reached through the timer after the
    /// helper voice or earlier through HideHelper.
    /// </summary>
    private bool helperActive = true;
    public GameObject SuccessPopup, FailurePopup, CompletePopup;
    public ParticleSystem Particles;
    public AudioClip[] Sounds;

    private void Start()
    {
        progres = 1;
        ShowHelper();
    }

    private void ShowHelper()
    {
        var clips = GetClips(new int[] {0});
        var time = GetLength(clips);
        GUIManager.Instance.ShowHelper(GUIManager.Instance.GetHelper(), time, clips);
        // The wait is all helper clips plus two seconds; with a 3.5 s clip 0, digging starts at
        // 5.5 s unless HideHelper comes first.
        StartCoroutine(WaitAndStartPaddleDig(time + 2f));
    }

    IEnumerator WaitAndStartPaddleDig(float time)
    {
        yield return new WaitForSeconds(time);
        StartDig();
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

    /// <summary>
    /// Gives the total seconds of the clips when played back to back.
    /// </summary>
    private float GetLength(AudioClip[] clips)
    {
        float time = 0;
        foreach (var clip in clips)
        {
            time += clip.length;
        }

        return time;
    }

    public AudioClip GetClip(int id)
    {
        return Sounds[id];
    }

    public void HideHelper()
    {
        GUIManager.Instance.HideHelper();
        StartDig();
    }

    private void StartDig()
    {
        if (helperActive)
        {
            helperActive = false;
            Play(1);
            paddle.PlayAnimation("PaddleEnterScene");
            // Setting statePaddle to 1 lets the paddle follow drags.
            paddle.statePaddle = 1;
            hand.PlayAnimation(1);
        }
    }

    public void HoleDug()
    {
        bool ok = true;
        PlayRandom(new int[] {3, 4, 5});
        // Every dug hole plays a random dig sound, but the stage moves on only when no point is
        // still below 1.
        for (int i = 0; i < seedPoint.Count; i++)
        {
            if (seedPoint[i].progres < 1)
            {
                ok = false;
            }
        }

        if (ok)
        {
            Play(6);
            paddle.MoveOut();
            hand.PlayAnimation(1);
            // At stage 2, points at progres 1 lag the stage, so the bags can pour into them while
            // the paddle no longer matches.
            progres = 2;
            for (int i = 0; i < seedBag.Count; i++)
            {
                seedBag[i].PlayAnimation("BagEnterScene");
            }
        }
    }

    public void SeedPour()
    {
        bool ok = true;
        for (int i = 0; i < seedPoint.Count; i++)
        {
            if (seedPoint[i].progres < 2)
            {
                ok = false;
            }
        }

        // The progres guard keeps the paddle's entry from replaying if this check passes more than
        // once.
        if (ok && progres < 3)
        {
            progres = 3;
            paddle.PlayAnimation("PaddleEnterScene");
        }
    }

    public void HoleFilled()
    {
        bool ok = true;
        PlayRandom(new int[] {3, 4, 5});
        for (int i = 0; i < seedPoint.Count; i++)
        {
            if (seedPoint[i].progres < 3)
            {
                ok = false;
            }
        }

        if (ok)
        {
            Play(7);
            progres = 4;
            paddle.MoveOut();
            sprinkle.EnterScene();
        }
    }

    public void FlowersOk()
    {
        bool ok = true;
        for (int i = 0; i < flowers.Count; i++)
        {
            if (!flowers[i].ok)
            {
                ok = false;
            }
        }

        if (ok)
        {
            Play(8);
            GUIManager.Instance.SetDelay(1);
            GUIManager.Instance.ShowPopUp(CompletePopup);
            Particles.Play();
            // The burst of particles stops after 1.5 seconds.
            StartCoroutine(Delay(1.5f, OffParticles));
        }
    }

    IEnumerator Delay(float time, System.Action callback)
    {
        yield return new WaitForSeconds(time);
        callback?.Invoke();
    }

    private void OffParticles()
    {
        Particles.Stop();
    }

    /// <summary>
    /// Stopping first means each new sound cuts off the one before it; without an AudioSource
    /// nothing plays.
    /// </summary>
    public void Play(int id)
    {
        if (GetComponent<AudioSource>() != null)
        {
            GetComponent<AudioSource>().Stop();
            var clip = GetClip(id);
            GetComponent<AudioSource>().clip = clip;
            GetComponent<AudioSource>().Play();
        }
    }

    void PlayRandom(int[] ids)
    {
        if (GetComponent<AudioSource>() != null)
        {
            GetComponent<AudioSource>().Stop();
            // Random.Range with ints excludes its maximum, so for {3, 4, 5} each of clips 3, 4 and
            // 5 can be picked.
            var clip = Sounds[ids[Random.Range(0, ids.Length)]];
            GetComponent<AudioSource>().clip = clip;
            GetComponent<AudioSource>().Play();
        }
    }
}
