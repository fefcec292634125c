/*
 * Level controller singleton for the clothesline scene, running three stages tracked in progres.
 * Stage 0 hangs items on the rope slots, stage 1 takes them down, and stage 2 sorts socks into the
 * sock cupboard and irons and stores the rest. Items and slots are collected in Start, and Update
 * moves the slots in turn. Items call CheckGame and CheckTakeOff after each success, and these
 * switch stages once every slot or item reports done. Between stages it adds ClothTakeOff
 * components, retargets the ClothImg items, and fades the screen while swapping in the room and
 * iron.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using WelbeVel.HouseAds.Api;

public class GameClothesline : MonoBehaviour {

#region Members
	public int progres;
	public Image bg;
	public GameObject roomElement;
	public GameObject screenHider;
	public GameObject iron;

	public Transform startPos;
	public Transform endPos;

	public Transform basket;

	public float speed;
	public float speedCloth;
	public float delay;
	public float rangeX;
	public float rangeY;
	/// <summary>
	/// Snap radius read by ClothImg; some of its checks add 0.4 or 0.2 to it.
	/// </summary>
	public float distance;
	public float hideSpeed;
	public float fadeSpeed;

	public float startParticleSize;

	public GameObject SuccessPopup;
	public GameObject FailurePopup;
	public GameObject CompletePopup;
	public ParticleSystem Particles;
	public AudioClip[] Sounds;

	public GameObject _handSwipe;

	#endregion

	private static GameClothesline _instance;

	TargetCloth[] targets;
	ClothImg[] clothes;

	float curTime;
	int curTarget;

	bool nextStepPending = true;

	ClothTakeOff[] takeOffs;

	public static GameClothesline Instance {
		get { return _instance; }
	}

	void Awake () {
		if (_instance == null) {
			_instance = this;
		}
	}

	// Use this for initialization
	void Start () {
		// Collected once, so items and slots must already exist in the scene when Start runs.
		targets = FindObjectsOfType<TargetCloth> ();
		clothes = FindObjectsOfType<ClothImg> ();

		roomElement.SetActive (false);
		iron.SetActive (false);
		screenHider.SetActive (false);

		progres = 0;

		ShowHelper (1);
	}

	void StartGame () {
	}

	// Update is called once per frame
	void Update () {
		curTime += Time.deltaTime;

		// Every delay seconds the next slot resets and plays TargetMove in round-robin order; with
		// 4 slots and delay 2, each slot moves every 8 seconds.
		if (curTime > delay) {
			curTime = 0;
			targets [curTarget].SetStartPos ();
			targets [curTarget].GetComponent<Animation> ().Play ("TargetMove");
			curTarget++;
			// Wraps to zero; an empty targets array would throw on the first tick.
			if (curTarget == targets.Length) {
				curTarget = 0;
			}
		}
	}

	public void CheckGame () {
		Play (4);
		bool isComp = true;
		// Every slot must be filled; the check runs afresh after each hang.
		for (int i = 0; i < targets.Length; i++) {
			if (!targets [i].complete) {
				isComp = false;
			}
		}
		if (isComp) {
			// progres 1 marks the take-down stage.
			progres = 1;
			for (int i = 0; i < clothes.Length; i++) {
				clothes [i].HideParticle ();
			}

			Debug.Log ("Show");

			if (_handSwipe != null) {
				_handSwipe.SetActive (true);
			}
		}
	}

	public void StartNextStep () {
		// nextStepPending makes the take-down setup run once, even though every item calls this.
		if (nextStepPending) {
		nextStepPending = false;

			ShowHelper (2);

		for (int i = 0; i < clothes.Length; i++) {
			// Hands off to the take-down stage: the new ClothTakeOff gets the item's basket spot,
			// rope slot and positions, and the ClothImg stays disabled until CheckTakeOff
			// re-enables it.
			clothes [i].gameObject.AddComponent<ClothTakeOff> ();

			ClothTakeOff takeOff = clothes [i].gameObject.GetComponent<ClothTakeOff> ();
			takeOff.basket = basket;
			takeOff.home = clothes[i].target;
			takeOff.startPosBasket = clothes[i].startPosBasket;
			takeOff.startPosTarget = clothes[i].startPosTarget;
			takeOff.startPos = clothes[i].startPos;
			takeOff.complete = false;

			clothes[i].enabled = false;
		}
		}
	}

	public void CheckTakeOff () {
		Play (4);
		bool isComp = true;
		// Found fresh each call; this local hides the takeOffs field.
		ClothTakeOff[] takeOffs = FindObjectsOfType<ClothTakeOff>();
		for (int i = 0; i < takeOffs.Length; i++) {
			if (!takeOffs [i].complete) {
				isComp = false;
			}
		}

		if (isComp) {
			ShowHelper (3);

			progres = 2;

			for (int i = 0; i < targets.Length; i++) {
				targets [i].gameObject.SetActive (false);
			}
			Rope[] ropes = FindObjectsOfType <Rope> ();
			for (int i = 0; i < ropes.Length; i++) {
				ropes [i].gameObject.SetActive (false);
			}

			// Re-arms each item for the last stage by clearing completeGame and completeIron and
			// setting target to the sock cupboard or the iron board; complete stays true, so the
			// hanging branch of onDrag stays off.
			for (int i = 0; i < clothes.Length; i++) {
				clothes [i].completeGame = false;
				clothes [i].enabled = true;
				clothes [i].completeIron = false;
				if (clothes [i].sock) {
					clothes [i].target = CupSocks.Instance.transform;
				} else {
					clothes [i].target = IronBoard.Instance.transform;
				}
			}

			for (int i = 0; i < takeOffs.Length; i++) {
				takeOffs[i].enabled = false;
			}

			StartCoroutine (ChangeBack ());

		}
	}

	IEnumerator ChangeBack () {
		float alfa = 0;

		screenHider.SetActive (true);
		Image img = screenHider.GetComponent<Image> ();

		Color cc = img.color;

		// Alpha climbs at hideSpeed per second, so hideSpeed 2 covers the screen in about half a
		// second. The room and iron appear while the screen is covered, then the same fade runs
		// back.
		while (alfa < 1) {
			cc.a = alfa;
			img.color = cc;
			alfa += hideSpeed * Time.deltaTime;
			yield return new WaitForEndOfFrame ();
		}

		roomElement.SetActive (true);
		iron.SetActive (true);

		while (alfa > 0) {
			cc.a = alfa;
			img.color = cc;
			alfa -= hideSpeed * Time.deltaTime;
			yield return new WaitForEndOfFrame ();
		}
		screenHider.SetActive (false);
	}

	public void CheckGameComplete () {
		Play (4);
		bool isComp = true;
		for (int i = 0; i < clothes.Length; i++) {
			// Any item not yet done keeps the level open; each sock and garment sets completeGame
			// in its own final drop.
			if (!clothes [i].completeGame) {
				isComp = false;
			}
		}

		if (isComp) {
			CompleteGame ();
		}
	}

	public void CompleteGame () {
		Play (0);
		GUIManager.Instance.SetDelay (1f);
		GUIManager.Instance.ShowPopUp (CompletePopup);
		Particles.Play ();
		StartCoroutine (Delay (1.5f, OffParticles));
	}
	void ShowHelper (int idSnd) {
		AudioClip[] clips = GetClips (new int[]{
			idSnd
		});
		// After its entrance animation, the helper stays up for the summed length of its clips.
		float time = GetLength (clips);
		GUIManager.Instance.ShowHelper (GUIManager.Instance.GetHelper (), time, clips);
	}

	public AudioClip[] GetClips (int[] ids) {
		AudioClip[] clips = new AudioClip[ids.Length];
		for (int i = 0; i < ids.Length; i++) {
			clips [i] = GetClip (ids [i]);
		}
		return clips;
	}

	float GetLength (AudioClip[] clips) {
		float time = 0f;
		foreach (AudioClip clip in clips) {
			time += clip.length;
		}
		return time;
	}

	public AudioClip GetClip (int id) {
		return Sounds [id];
	}

	public void HideHelper () {
		GUIManager.Instance.HideHelper ();
		StartGame ();
	}

	public void Play (int id) {
		if (GetComponent<AudioSource> () != null) {
			// The current clip stops first, so a new sound cuts off the previous one; with no
			// AudioSource nothing plays.
			GetComponent<AudioSource> ().Stop ();
			AudioClip clip = GetClip (id);
			GetComponent<AudioSource> ().clip = clip;
			GetComponent<AudioSource> ().Play ();
		}
	}

	public void PlayRandom (int[] ids) {
		if (GetComponent<AudioSource> () != null) {
			GetComponent<AudioSource> ().Stop ();
			int id = Random.Range (0, ids.Length);
			AudioClip clip = Sounds [ids [id]];
			GetComponent<AudioSource> ().clip = clip;
			GetComponent<AudioSource> ().Play ();
		}
	}

	IEnumerator Delay (float time, System.Action callback) {
		yield return new WaitForSeconds (time);
		callback?.Invoke ();
	}

	void OffParticles () {
		Particles.Stop ();
	}
}
