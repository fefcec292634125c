using UnityEngine;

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
}
