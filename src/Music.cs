using UnityEngine;

/// <summary>
/// Background music kept across scenes; starts muted when "MusicMuted" was saved as "True".
/// </summary>
public class Music : MonoBehaviour {

	private static Music _instance;

	public bool muted;

	public static Music Instance {
		get { return _instance; }
	}

	void Awake () {
		if (_instance == null) {
			_instance = this;
		}
		DontDestroyOnLoad (gameObject);
		muted = PlayerPrefs.GetString ("MusicMuted", "False") == "True";
	}

	void Start () {
		if (!muted) {
			GetComponent<AudioSource> ().Play ();
		}
	}

	public void Mute () {
		muted = true;
		GetComponent<AudioSource> ().Stop ();
	}

	public void Unmute () {
		muted = false;
		GetComponent<AudioSource> ().Play ();
	}
}
