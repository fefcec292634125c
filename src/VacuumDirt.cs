using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// State read by the vacuum: whether this dirt is done and whether the vacuum is over it.
/// </summary>
public class VacuumDirt : MonoBehaviour {

	public bool complete;
	public float alf;
	public float dAlf;

	public bool vac;

	// Use this for initialization
	void Start () {
		// Starts fully opaque.
		alf = 1f;
		complete = false;
		vac = false;
	}

	void Update () {
		// While the vacuum is over it, the dirt fades by dAlf a second; at zero it counts one step.
		if (vac && !complete) {
			alf -= dAlf * Time.deltaTime;
			if (alf <= 0f) {
				alf = 0f;
				complete = true;
				GameClean.Instance.SetComplete ();
			}
			Color c = GetComponent<Image> ().color;
			c.a = alf;
			GetComponent<Image> ().color = c;
		}
	}
}
