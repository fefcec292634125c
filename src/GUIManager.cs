/*
 * Scene-wide UI singleton that animates popups, shows the voiced helper character, restarts or
 * switches scenes through the SwitchScene on the same object, and toggles music mute. A popup is
 * shown or hidden by adding the show or hide clip to its Animation and playing it, and a delay set
 * with SetDelay applies to the next show or hide only. Only one helper shows at a time: its clips
 * play in order after the entrance animation, and it hides itself after the given time unless
 * HideHelper runs first.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using WelbeVel.HouseAds.Api;

public class GUIManager : MonoBehaviour {

	private static GUIManager _instance;

	public AnimationClip ShowAnimation;
	public AnimationClip HideAnimation;
	public AnimationClip ShowHelperAnimation;
	public AnimationClip HideHelperAnimation;
	public GameObject HelperBack;

	public Toggle MuteButton;

	public GameObject[] Helpers;

	SwitchScene _switchScene;

	private GameObject mPopup;
	private GameObject Helper;
	private AudioClip[] helperClips;
	private float mDelay;
	private bool mHelpOn;
	private Coroutine mHelperTimer;

	public GameObject HouseAd;

	public static GUIManager Instance {
		get { return _instance; }
	}

	void Awake () {
		if (_instance == null) {
			_instance = this;
		}			
		Screen.fullScreen = false;

		_switchScene = GetComponent<SwitchScene> ();

	}

	// Use this for initialization
	void Start () {
		mHelpOn = false;
		if (MuteButton != null) {
			// Shows the stored mute state on the toggle at scene start.
			MuteButton.isOn = Music.Instance.muted;
		}
	}

	public void SwitchToScene (string name) {
		_switchScene.LoadLevel (name);
	}

	public void Restart () {
		string levelname = SceneManager.GetActiveScene ().name;
		GoogleAnalyticsV4.instance.LogEvent ("LevelRestart", levelname, null, 0);
		// Reloads the active scene through the loading screen and ad path, after logging the
		// restart with the scene name.
		_switchScene.LoadLevelWithLoadingScreenAndAd (levelname);


	}

	public void SetDelay (float delay) {
		mDelay = delay;
	}

	/// <summary>
	/// A delayed show animates the popup it was given, whatever is shown or hidden meanwhile.
	/// </summary>
	public void ShowPopUp (GameObject popup) {
		mPopup = popup;
		if (mDelay > 0f) {
			StartCoroutine (DelayTimer (mDelay, () => { mPopup = popup; InnerShowPopup (); }));
		} else {
			InnerShowPopup ();
		}
		// The delay is one-shot: it is cleared after each show, whether or not that show was
		// delayed.
		mDelay = 0f;
		if(HouseAd != null){
			HouseAd.SetActive (false);
		}
	}

	public void HidePopUp (GameObject popup) {
		mPopup = popup;
		if (mDelay > 0f) {
			// The delayed hide reads mPopup when it fires, so a show or hide called during the
			// wait changes which popup it animates.
			StartCoroutine (DelayTimer (mDelay, InnerHidePopUp));
		} else {
			InnerHidePopUp ();
		}		
		mDelay = 0f;
	}

	void InnerShowPopup () {
		// A popup without an Animation is left unchanged; otherwise the clip is added under its
		// own name each time before playing.
		if (mPopup.GetComponent<Animation> () != null) {
			mPopup.GetComponent<Animation> ().AddClip (ShowAnimation, ShowAnimation.name);
			mPopup.GetComponent<Animation> ().clip = ShowAnimation;
			mPopup.GetComponent<Animation> ().Play ();
		}
	}

	void InnerHidePopUp () {
		if (mPopup.GetComponent<Animation> () != null) {
			mPopup.GetComponent<Animation> ().AddClip (HideAnimation, HideAnimation.name);
			mPopup.GetComponent<Animation> ().clip = HideAnimation;
			mPopup.GetComponent<Animation> ().Play ();
		}
	}

	IEnumerator DelayTimer (float time, System.Action callback) {
		yield return new WaitForSeconds (time);
		callback?.Invoke ();
	}

	public GameObject GetHelper () {
		// The stored index picks the helper, so PrincessId 0 gives Helpers[0]; with no saved value
		// the default -1 falls through to the second entry.
		int id = PlayerPrefs.GetInt ("PrincessId", -1);
		if (id >= 0) {
			return Helpers [id];
		} else {
			return Helpers [1];
		}
	}

	public void ShowHelper (GameObject helper, float time, AudioClip[] clips = null) {
		// A call made while a helper is already showing is dropped, not queued.
		if (mHelpOn || helper == null) {
			return;
		}
		mHelpOn = true;
		Helper = helper;
		helperClips = clips;
		ShowPopUp (HelperBack);
		helper.GetComponent<Animation> ().AddClip (ShowHelperAnimation, ShowHelperAnimation.name);
		helper.GetComponent<Animation> ().clip = ShowHelperAnimation;
		helper.GetComponent<Animation> ().Play ();
		// Sounds start after the entrance clip, and the auto-hide waits for that clip plus time: a
		// 0.5 s clip and time 3 give sounds at 0.5 s and hiding at 3.5 s.
		float delay = helper.GetComponent<Animation> ().clip.length;
		StartCoroutine (DelayTimer (delay, PlayHelperSounds));
		mHelperTimer = StartCoroutine (DelayTimer (time + delay, HelperCallback));
	}

	void PlayHelperSounds () {
		if (Helper.GetComponent<AudioSource> () != null && helperClips != null) {
			StartCoroutine (HelperSound (Helper.GetComponent<AudioSource> (), helperClips));
		}
	}

	IEnumerator HelperSound (AudioSource audio, AudioClip[] clips) {
		for (int i = 0; i < clips.Length; i++) {
			// Checked before each clip, so once the helper is hidden no further clip starts;
			// HideHelper stops the source itself.
			if (!mHelpOn) {
				yield break;
			}
			audio.clip = clips [i];
			audio.Play ();
			yield return new WaitForSeconds (clips [i].length);
		}
	}

	public void HideHelper () {
		if (!mHelpOn) {
			return;
		}
		// Cleared before hiding so the playing sound loop sees the helper as gone; the delayed
		// HelperCallback stops, so it cannot hide a helper shown later.
		mHelpOn = false;
		StopCoroutine (mHelperTimer);
		HidePopUp (HelperBack);
		Helper.GetComponent<Animation> ().AddClip (HideHelperAnimation, HideHelperAnimation.name);
		Helper.GetComponent<Animation> ().clip = HideHelperAnimation;
		Helper.GetComponent<Animation> ().Play ();
		if (Helper.GetComponent<AudioSource> () != null) {
			Helper.GetComponent<AudioSource> ().Stop ();
		}
	}

	void HelperCallback () {
		HideHelper ();
	}

	public void ToggleMuteMusic () {
		if (Music.Instance.muted) {
			Music.Instance.Unmute ();
		} else {
			Music.Instance.Mute ();
		}
		// Saved as the bool's text, "True" or "False".
		PlayerPrefs.SetString ("MusicMuted", Music.Instance.muted.ToString ());
	}
	public void QuitApp () {
		Application.Quit ();
	}
		
	public void OpenBaner () {
	}
	public void Facebook () {
	}
}
