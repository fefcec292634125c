using UnityEngine;
using UnityEngine.EventSystems;

public class MoreButtonClick: EventTrigger {

	MoreGamesManager moreManager;

	void Start () {
		// Looked up by name, so the manager object must be called exactly "MoreGamesManager".
		if (GameObject.Find("MoreGamesManager") != null) {
			moreManager = GameObject.Find("MoreGamesManager").GetComponent<MoreGamesManager>();
		}
	}		

	override public void OnPointerClick(PointerEventData data)
	{
	}
}
