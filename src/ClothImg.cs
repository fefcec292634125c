/*
 * Drives one draggable clothing item through three stages of the laundry level. First it is
 * dragged from the basket onto its rope slot. Then GameClothesline swaps in a ClothTakeOff, and
 * later re-enables this component with new targets: the sock cupboard, or the iron board followed
 * by the cloth cupboard. The flags complete, completeIron, completeCup and completeGame select
 * which branch of onDrag runs, and target and startPos are rewritten between stages. Each success
 * reports to GameClothesline, which checks whether every item is done; a release short of the
 * target glides the item back to startPos.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ClothImg : MonoBehaviour {
	#region Members
	public Vector3 startPos;
	public Vector3 startPosBasket;
	public Vector3 startPosTarget;
	public Transform target;
	public bool sock;
	public bool complete;
	public bool completeIron;
	public bool completeCup;
	public float ironTime;
	public Sprite forIron;
	public Sprite ironed;
	public Image img;
	public bool completeGame;
	public Pointer _pointer;
	public GameObject _swipeTutorial;
	public Pointer _ironingTutorial;

	bool firstIron;
	Coroutine move;

	#endregion

	Vector3 _offset = Vector3.zero;
	Vector3 _startPosition = Vector3.zero;
	Vector3 _screenPoint = Vector3.zero;

	private Transform _thisTransform;
	private RectTransform _rectTransform;
	private BoxCollider2D _collider;
	private bool _isInstantiated;

	// Use this for initialization
	void Awake () {
		_thisTransform = GetComponent<Transform>();
	}

	void Start () {
		img = GetComponent<Image> ();
		target = transform.parent;

		// The slot pose is read while the item is still parented to its rope slot, so onDrag can
		// restore it exactly when the item is hung.
		startPosTarget = transform.localPosition;
		transform.SetParent (GameClothesline.Instance.basket);
		// Random basket spot with x in [-rangeX, rangeX] and y in [0, rangeY]; with rangeX 2 and
		// rangeY 1 an item could land at (-1.3, 0.6, 0).
		startPosBasket = new Vector3 (Random.Range (-GameClothesline.Instance.rangeX, GameClothesline.Instance.rangeX), Random.Range (0f, GameClothesline.Instance.rangeY), 0);
		transform.localPosition = startPosBasket;

		startPos = transform.position;
		complete = false;

		// completeIron and completeGame start true and completeCup false, so the sock, ironing and
		// cupboard branches of onDrag stay idle while hanging; CheckTakeOff later clears the first
		// two.
		completeIron = true;
		completeCup = false;
		completeGame = true;

		GetComponent<ParticleSystem> ().startSize = GameClothesline.Instance.startParticleSize;

		GetComponent<ParticleSystem> ().Stop ();
	}

	#region Mouse Drag Events
	public void OnMouseDown()
	{
		// A grab stops the move back, which would pull the item away from the pointer.
		if (move != null) {
			StopCoroutine (move);
		}
		// Stores the gap between the item and the pointer at grab time; ReturnCurrentPosition adds
		// it back, so the item does not jump onto the pointer.
		_offset = _thisTransform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, _screenPoint.z));
		if (!sock && !completeIron) {
			if (_ironingTutorial != null) {
				_ironingTutorial.ShowHand ();
			}
		}
		if(sock && !completeIron)
		{
			CupSocks.Instance.SwitchToOpen ();
		}
		if (completeCup) {
			CupCloth.Instance.SwitchToOpen ();
		}
		if (_pointer != null && !complete) {
			_pointer.ShowHand ();
		}
		if (_swipeTutorial != null) {
			_swipeTutorial.SetActive (false);
		}
	}

	public void OnMouseDrag()
	{
		onDrag();
	}

	public void OnMouseUp()
	{
		if (!sock) {
			if (_ironingTutorial != null) {
				_ironingTutorial.HideHand ();
			}
		}
		// A release in any stage that is still open sends the item back to startPos. An item
		// resting on the iron board has both flags set, so it stays put.
		if(!complete || !completeIron)
		{
			move = StartCoroutine (MoveTo (startPos));
			CupSocks.Instance.SwitchToClosed ();
		}
		if (_pointer != null) {
			_pointer.HideHand ();
		}
		// A non-sock item picked up after being placed on the board (firstIron set) and not yet
		// stored glides back to the board instead.
		if (!sock && !completeGame && firstIron) {
			firstIron = true;
			CupCloth.Instance.SwitchToClosed ();
			move = StartCoroutine (MoveTo (IronBoard.Instance.transform.position));
		}
	}

	private Vector3 ReturnCurrentPosition()
	{
		Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, _screenPoint.z);
		return Camera.main.ScreenToWorldPoint(curScreenPoint) + _offset;
	}

	void onDrag()
	{
		if (!complete) {
			Vector3 cur = ReturnCurrentPosition ();
			_thisTransform.position = cur;
			// Hang check: the item snaps within distance + 0.4 of the slot, so distance 0.5 snaps
			// at under 0.9 world units. Reparenting to the slot makes the item move with it.
			if (Vector3.Distance (cur, target.position) < GameClothesline.Instance.distance + 0.4f) {
				transform.SetParent (target);
				transform.localPosition = startPosTarget;
				transform.localRotation = Quaternion.identity;
				complete = true;
				// The TargetCloth sits on the slot's parent; flagging it lets CheckGame count this
				// slot as filled.
				target.parent.GetComponent<TargetCloth> ().complete = true;
				GameClothesline.Instance.CheckGame ();
				GetComponent<ParticleSystem> ().Play ();
			}
		} 

		// Sock stage: it runs once CheckTakeOff has cleared completeIron and pointed target at the
		// sock cupboard.
		if (sock) {
			if (!completeIron) {
				Vector3 cur = ReturnCurrentPosition ();
				_thisTransform.position = cur;
				if (Vector3.Distance (cur, target.position) < GameClothesline.Instance.distance + 0.2f) {
					GameClothesline.Instance.Play (6);
					transform.position = target.position;
					completeGame = true;
					completeIron = true;
					img.enabled = false;
					GameClothesline.Instance.CheckGameComplete ();
					StartCoroutine (CloseSockCup (0.1f));
				} else if (Vector3.Distance (cur, IronBoard.Instance.transform.position) < GameClothesline.Instance.distance) {
					IronBoard.Instance.Play ();
				}
			}
		} else {
			// Non-sock stage: the item follows the pointer only while the board is free, so a
			// second garment cannot be dragged while one lies on it.
			if (!completeIron && !IronBoard.Instance.busyBoard) {
				Vector3 cur = ReturnCurrentPosition ();
				_thisTransform.position = cur;
				if (Vector3.Distance (cur, target.position) < GameClothesline.Instance.distance) {
					// Swaps to the forIron sprite and resizes the Image to that sprite's native
					// pixel size.
					img.sprite = forIron;
					img.SetNativeSize ();
					transform.position = target.position;
					IronBoard.Instance.busyBoard = true;
					IronBoard.Instance.clothOnBoard = this;
					completeIron = true;
					firstIron = true;
					// After placement the cupboard becomes the next target and the board position
					// becomes the new return point; released short of the cupboard, it goes back.
					target = CupCloth.Instance.transform;
					startPos = transform.position;
				}
			}
		}
		// Cupboard stage: completeCup is set outside this class. A drop within distance + 0.4 of
		// the cupboard frees the board for the next garment.
		if (completeCup) {
			Vector3 cur = ReturnCurrentPosition ();
			_thisTransform.position = cur;
			if (Vector3.Distance (cur, target.position) < GameClothesline.Instance.distance + 0.4f) {
				img.sprite = forIron;
				completeGame = true;
				IronBoard.Instance.busyBoard = false;
				transform.position = target.position;
				img.enabled = false;
				GameClothesline.Instance.CheckGameComplete ();
				StartCoroutine (CloseClothCup (0.1f));
			}
		}
	}
	#endregion

	IEnumerator MoveTo (Vector3 pos) {
		// Steps toward pos at speedCloth units per second after each frame ends. With speedCloth 6
		// at 60 fps each step is 0.1 units, and once within 0.1 the item is snapped onto pos.
		while (Vector3.Distance (transform.position, pos) > 0.1f) {
			yield return new WaitForEndOfFrame ();
			transform.position = Vector3.MoveTowards (transform.position, pos, GameClothesline.Instance.speedCloth * Time.deltaTime);
		}
		transform.position = pos;
	}

	/// <summary>
	/// Hides the image and closes the sock cupboard delay seconds after the drop.
	/// </summary>
	IEnumerator CloseSockCup (float delay) {
		yield return new WaitForSeconds (delay);
		GetComponent<Image> ().enabled = false;
		CupSocks.Instance.SwitchToClosed ();
	}

	IEnumerator CloseClothCup (float delay) {
		yield return new WaitForSeconds (delay);
		GetComponent<Image> ().enabled = false;
		CupCloth.Instance.SwitchToClosed ();
	}

	public void HideParticle () {
		GetComponent<ParticleSystem> ().Stop ();
		// Called for every item once hanging is complete; StartNextStep acts only on the first
		// call.
		GameClothesline.Instance.StartNextStep ();
	}

	/// <summary>
	/// Flashes the item's particles with sound 4, and StopParticle stops them 0.5 seconds later.
	/// </summary>
	public void PlayParticle () {
		GetComponent<ParticleSystem> ().Play ();
		GameClothesline.Instance.Play (4);
		StartCoroutine (StopParticle ());
	}

	IEnumerator StopParticle () {
		yield return new WaitForSeconds (0.5f);
		GetComponent<ParticleSystem> ().Stop ();
	}

	#region Inspector Methods
	/// <summary>
	/// Editor context-menu helper that fits the BoxCollider2D to the RectTransform's sizeDelta, so
	/// a 120 by 80 rect gives a 120 by 80 collider, and records the local position.
	/// </summary>
	[ContextMenu("Instantiate")]
	public void Instantiate()
	{
		if(_collider == null)
		{
			_collider = GetComponent<BoxCollider2D>();
		}
		if(_thisTransform == null)
		{
			_thisTransform = GetComponent<Transform>();
		}
		if(_rectTransform == null)
		{
			_rectTransform = GetComponent<RectTransform>();
		}

		Vector2 size = _rectTransform.sizeDelta;
		_collider.size = new Vector2(size.x, size.y);
		_startPosition = _thisTransform.localPosition;
		_isInstantiated = true;
	}
	#endregion
}
