/*
 * Level controller singleton for the vacuum-cleaning scene. It plays the intro helper with sound 0
 * and counts cleared dirt through SetComplete. When the count reaches 11 it plays the win sound,
 * shows the complete popup after a one-second delay and runs particles for 1.5 seconds. Vacuum
 * calls RemoveShkaf and ShowShkaf to animate the shkaf object out and back in around each drag.
 */
using System.Collections;
using UnityEngine;
using WelbeVel.HouseAds.Api;

public class GameClean : MonoBehaviour {
	public int progres;
	public GameObject shkaf;
	public GameObject SuccessPopup;
	public GameObject FailurePopup;
	public GameObject CompletePopup;
	public ParticleSystem Particles;
	public AudioClip[] Sounds;

	private static GameClean _instance;
	public static GameClean Instance {
		get { return _instance; }
	}

	void Awake () {
		if (_instance == null) {
			_instance = this;
		}
	}

	// Use this for initialization
	void Start () {
		progres = 0;

		ShowHelper ();
	}

	void ShowHelper () {
		AudioClip[] clips = GetClips (new int[]{
			0
		});
		// After its entrance animation, the helper stays up for the summed length of its clips.
		float time = GetLength (clips);
		GUIManager.Instance.ShowHelper (GUIManager.Instance.GetHelper (), time, clips);

		StartCoroutine (WaitForHelper (time));
	}

	IEnumerator WaitForHelper (float time) {
		yield return new WaitForSeconds (time);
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
	}

	IEnumerator Delay (float time, System.Action callback) {
		yield return new WaitForSeconds (time);
		callback?.Invoke ();
	}

	void OffParticles () {
		Particles.Stop ();
	}

	void Play(int id) {
		if(GetComponent<AudioSource>()!=null)
		{
			GetComponent<AudioSource>().Stop();
			AudioClip clip = GetClip (id);
			GetComponent<AudioSource>().clip=clip;
			GetComponent<AudioSource> ().Play();
		}

	}

	void PlayRandom(int[] ids)	{
		if(GetComponent<AudioSource>()!=null)
		{
			GetComponent<AudioSource>().Stop();
			// Random.Range with int bounds excludes the upper bound, so id is a valid index into
			// ids when ids is not empty.
			int id = Random.Range (0, ids.Length);
			AudioClip clip = Sounds [ids [id]];
			GetComponent<AudioSource>().clip=clip;
			GetComponent<AudioSource> ().Play();
		}

	}

	public void SetComplete () {
		progres++;
		TestComplete ();
	}

	void TestComplete () {
		// Exact equality, so counts past 11 do not show the popup again.
		if (progres == 11) {
			Play (0);
			GUIManager.Instance.SetDelay (1f);
			GUIManager.Instance.ShowPopUp (CompletePopup);
			Particles.Play ();
			StartCoroutine (Delay (1.5f, OffParticles));
		}
	}

	public void RemoveShkaf () {
		shkaf.GetComponent<Animation> ().Play ("ShkafRemoveFromScene");
	}

	public void ShowShkaf () {
		shkaf.GetComponent<Animation> ().Play ("ShkafEnterToScene");
	}

}
