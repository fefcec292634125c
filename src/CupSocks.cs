/*
 * Singleton for the sock cupboard image: the first instance to wake becomes Instance, Start shows
 * it closed, and the switch methods swap sprites, keeping the current sprite when the requested
 * one is unset.
 */
using UnityEngine;
using UnityEngine.UI;

public class CupSocks : MonoBehaviour {

	private static CupSocks _instance;
	public Image img;
	public Sprite OpenSprite;
	public Sprite ClosedSprite;
	public static CupSocks Instance {
		get { return _instance; }
	}

	void Awake () {
		if (_instance == null) {
			_instance = this;
		}
		img = GetComponent<Image> ();
	}

	// Use this for initialization
	void Start () {
		SwitchToClosed ();
	}

	public void SwitchToOpen () {
		if (OpenSprite != null) {
			img.sprite = OpenSprite;
		}
	}

	public void SwitchToClosed () {
		if (ClosedSprite != null) {
			img.sprite = ClosedSprite;
		}
	}
}
