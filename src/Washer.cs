/*
 * Runs the washing machine for one dirty pile at a time. LoadDirtyWear stores the pile, enables
 * both detergent bottles, shows the hint for the matching bottle, closes the door and opens the
 * detergent container. Bottle callbacks then play right or wrong sounds, pour, record a type
 * mismatch as failure, close the container and make the power button blink. Wash plays the washing
 * animation and looping sound for the given time. It then raises OnFailure, or places the clean
 * pile and raises the per-colour success event. OnComplete follows once both colours have been
 * washed. Door and container state exist only as pairs of active GameObjects.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Washer : MonoBehaviour {
    public Button PowerButton;
    public GameObject DoorOpened;
    public GameObject DoorClosed;
    public GameObject ContOpened;
    public GameObject ContClosed;
    public Wear WhiteCleanPile;
    public Wear ColoredCleanPile;
    public GameObject DirtyColored;
    public GameObject DirtyWhite;

    public AnimationClip Activate;
    public AnimationClip Washing;

    public Bottle White;
    public Pointer _whiteHand;
    public Bottle Colored;
    public Pointer _colouredHand;

    public System.Action OnComplete;
    public System.Action OnCompleteWhite;
    public System.Action OnCompleteColored;
    public System.Action OnFailure;

    public AudioClip WorkSound;
    void CloseDoor()
    {
        DoorOpened.SetActive(false);
        DoorClosed.SetActive(true);
    }
    void OpenDoor()
    {
        DoorOpened.SetActive(true);
        DoorClosed.SetActive(false);
    }
    void OpenCont()
    {
        ContOpened.SetActive(true);
        ContClosed.SetActive(false);
    }
    void CloseCont()
    {
        ContOpened.SetActive(false);
        ContClosed.SetActive(true);
    }

    /// <summary>
    /// There is no separate flag, so the door state is whichever door object is active.
    /// </summary>
    public bool isOpened
    {
        get
        {
            return DoorOpened.activeSelf;
        }
        set
        {
            if (value)
            {
                OpenDoor();
            }
            else
            {
                CloseDoor();
            }
        }
    }
    public bool isContOpened
    {
        get
        {
            return ContOpened.activeSelf;
        }
        set
        {
            if (value)
            {
                OpenCont();
            }
            else
            {
                CloseCont();
            }
        }
    }

    /// <summary>
    /// Clearing pwrButton stops the Update blinking, and the button stays disabled until the next
    /// bottle is done.
    /// </summary>
    public void Wash(float time)
    {
        buse = false;
        PowerButton.interactable = false;
        pwrButton = false;
        StartCoroutine(WasherTimer(time));
    }

    IEnumerator WasherTimer(float time)
    {
        GetComponent<Animation>().clip = Washing;
        GetComponent<Animation>().Play();
        GetComponent<AudioSource>().clip = WorkSound;
        GetComponent<AudioSource>().loop = true;
        GetComponent<AudioSource>().Play();
        yield return new WaitForSeconds(time);
        // Failure suppresses the clean pile and the per-colour flags, so OnComplete cannot follow
        // a failed wash.
        if (failure)
        {
            if (OnFailure != null)
            {
                OnFailure();
            }
        }
        else
        {
            // Prepared is the pile passed to LoadDirtyWear, so this assumes one was loaded first.
            switch (prepared.Type)
            {
                case Enums.WearTypes.White:
                    whiteWashed = true;
                    OpenDoor();
                    DirtyWhite.SetActive(false);
                    WhiteCleanPile.transform.position = this.transform.position;
                    WhiteCleanPile.gameObject.SetActive(true);
                    // The clean pile flies back to its origin but cannot be dragged. A handler is
                    // added so the door closes when that move ends.
                    WhiteCleanPile.Deactivate();
                    WhiteCleanPile.OnTransfered += () => { CloseDoor(); };
                    WhiteCleanPile.ReturnToOrigin();
                    if (OnCompleteWhite != null)
                    {
                        OnCompleteWhite();
                    }
                    break;
                case Enums.WearTypes.Colored:
                    coloredWashed = true;
                    OpenDoor();
                    DirtyColored.SetActive(false);
                    ColoredCleanPile.transform.position = this.transform.position;
                    ColoredCleanPile.gameObject.SetActive(true);
                    ColoredCleanPile.Deactivate();
                    ColoredCleanPile.OnTransfered += () => { CloseDoor(); };
                    ColoredCleanPile.ReturnToOrigin();
                    if (OnCompleteColored != null)
                    {
                        OnCompleteColored();
                    }
                    break;
                default:
                    break;
            }
        }
        // Animation and looping sound stop in every outcome, including failure.
        GetComponent<Animation>().Stop();
        GetComponent<AudioSource>().loop = false;
        GetComponent<AudioSource>().Stop();
        
        // Both flags are reset only by ActivateWasher, so OnComplete fires after the second colour
        // finishes, whichever order the colours came in.
        if (whiteWashed && coloredWashed && OnComplete != null)
        {
            OnComplete();
        }
    }
	// Use this for initialization
	void Awake () {
        isOpened = false;
        isContOpened = false;
        PowerButton.interactable = false;
        pwrButton = false;
        White.Deactivate();
        Colored.Deactivate();
        White.OnDone += OnBottleDone;
        White.OnReady += OnBottleReady;
        White.OnPickup += OnBottlePickedup;
        Colored.OnDone += OnBottleDone;
        Colored.OnReady += OnBottleReady;
        Colored.OnPickup += OnBottlePickedup;
        buse = false;
        // Starts the blink countdown at its full interval.
        curTime = chColor;
}

    public void LoadDirtyWear(Wear wear)
    {
        Play(11);
        // Prepared decides both the success branch in WasherTimer and whether a poured bottle
        // counts as a failure.
        prepared = wear;
        White.Activate();
        Colored.Activate();
        
        switch (wear.Type)
        {
            case Enums.WearTypes.White:
                needed = White;
                _whiteHand.ShowHand();
                break;
            case Enums.WearTypes.Colored:
                needed = Colored;
                _colouredHand.ShowHand();
                break;
            default:
                break;
        }
        CloseDoor();
        OpenCont();
        // While buse is true, Wear ignores pointer-down, drag and pointer-up, so no pile can be
        // picked up until Wash clears it.
        buse = true;
    }

    public void LoadCont(Bottle bottle)
    {
        // Needed is set only by LoadDirtyWear, so calling this earlier throws a
        // NullReferenceException.
        if (needed.Equals(bottle))
        {
            PowerButton.interactable = true;
            pwrButton = true;
        }
    }

    public void ActivateWasher()
    {
        buse = false;
        GetComponent<Animation>().clip = Activate;
        GetComponent<Animation>().Play();
        gameObject.SetActive(true);
        whiteWashed = false;
        coloredWashed = false;
		buse = false;
    }

    private void OnBottleDone(Bottle bottle)
    {
        // Any finished bottle, right or wrong, closes the container, enables power and hides both
        // hints. A wrong bottle is caught through failure instead.
        CloseCont();
        PowerButton.interactable = true;
        White.Deactivate();
        Colored.Deactivate();
        _whiteHand.HideHand();
        _colouredHand.HideHand();
        bottle.Return();
        pwrButton = true;
    }

    private void OnBottleReady(Bottle bottle)
    {
        // The handler unhooks itself, so each bottle pours at most once through this handler.
        bottle.OnReady -= OnBottleReady;
        bottle.Pour();
        if (bottle.Type != prepared.Type)
        {
            failure = true;
        }
    }

    private void OnBottlePickedup(Bottle bottle)
    {
        // Picking a bottle up before any pile is loaded plays nothing.
        if (prepared == null)
        {
            return;
        }
        if (bottle.Type == prepared.Type)
        {
            Play(12);
        }
        else
        {
            Play(13);
        }
    }

    void Play(int id)
    {
        if (GetComponent<AudioSource>() != null)
        {
            GetComponent<AudioSource>().Stop();
            AudioClip clip = GameManager.Instance.GetClip(id);
            GetComponent<AudioSource>().clip = clip;
            GetComponent<AudioSource>().Play();
        }
    }

    // Update is called once per frame
    void Update () {

        if(pwrButton)
        {
            // With chColor 0.5 and three colours, the button cycles through indices 1, 2, 0 and 1,
            // changing about every half second while pwrButton is true.
            curTime -= Time.deltaTime;
            if(curTime < 0)
            {
                curTime = chColor;
                curColor++;
                if(curColor == btnColor.Length)
                {
                    curColor = 0;
                }
                PowerButton.image.color = btnColor[curColor];
            }
        }

    }
    /// <summary>
    /// Wear reads this through GameManager.Instance.mWasher to block pile input while the container
    /// is open.
    /// </summary>
    public bool buse;

    bool pwrButton, whiteWashed, coloredWashed;


    Bottle needed;
    Wear prepared;

    bool failure = false;
    public float chColor;
    public Color[] btnColor;

    float curTime;
    int curColor;
}
