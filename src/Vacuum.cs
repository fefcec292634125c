/*
 * Drags the vacuum with the EventSystem pointer and marks each dirt within distance as being
 * cleaned. Starting a drag stops any return move and animates the shkaf out. Ending a drag
 * animates the shkaf back, clears every dirt's flag and glides the vacuum back to its starting
 * local position.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Vacuum : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler {

	public Vector3 startPos;
	public float speed;
	public float distance;

	VacuumDirt[] vacDirt;

	public void OnBeginDrag (PointerEventData eventData) {
		StopAllCoroutines ();
		GameClean.Instance.RemoveShkaf ();
	}

	public void OnDrag (PointerEventData eventData) {
		Vector3 pos = eventData.pressEventCamera.ScreenToWorldPoint (eventData.position);
		// Keeps the vacuum's own depth, so only x and y follow the pointer.
		pos.z = transform.position.z;

		transform.position = pos;

		for (int i = 0; i < vacDirt.Length; i++) {
			// Cleared dirt is skipped. With distance 1, a dirt 0.8 away is being cleaned and one
			// 1.2 away is not.
			if (!vacDirt [i].complete) {
				if (Vector3.Distance(pos, vacDirt[i].transform.position) < distance) {
					vacDirt [i].vac = true;
				} else {
					vacDirt [i].vac = false;
				}
			}
		}
	}

	public void OnEndDrag (PointerEventData eventData) {
		GameClean.Instance.ShowShkaf ();
		// Let go, the vacuum is over no dirt.
		for (int i = 0; i < vacDirt.Length; i++) {
			vacDirt [i].vac = false;
		}

		StartCoroutine (MoveTo (startPos));
	}

	IEnumerator WaitAndReturn (float time) {
		yield return new WaitForSeconds (time);

		StartCoroutine (MoveTo (startPos));
	}

	IEnumerator MoveTo (Vector3 pos) {
		// Moves in local space at speed units per second and snaps onto pos once within 0.1.
		while (Vector3.Distance (transform.localPosition, pos) > 0.1f) {
			yield return new WaitForEndOfFrame ();

			transform.localPosition = Vector3.MoveTowards (transform.localPosition, pos, speed * Time.deltaTime);
		}
		transform.localPosition = pos;
	}

	// Use this for initialization
	void Start () {
		vacDirt = FindObjectsOfType<VacuumDirt> ();

		startPos = transform.localPosition;
	}
	
	// Update is called once per frame
	void Update () {
	}

}
