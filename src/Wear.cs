/*
 * Makes a UI image draggable and drives its pickup, drop and fly-to animations. Pointer-down
 * raises OnPickup and brings it to the front, and drag makes it follow the pointer. On drag end, a
 * drop inside TargetPile starts a one-time flight to TargetObject; otherwise OnRelease is raised
 * and it flies back. When the flight ends, the target is shown, this object hides and resets, and
 * OnDone is raised. Pointer input is refused while not interactable or while the washer's buse
 * flag is set.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;

[RequireComponent(typeof(Image))]
public class Wear : MonoBehaviour, IEndDragHandler, IDragHandler, IPointerDownHandler, IPointerUpHandler
{
    Vector2 _InitPos;
    int _InitIndex;
    
    bool _Interactable;

    public System.Action OnTransfered;

    public Pointer	_hand;

	public Animator _pulse;
	
    public int Index
    {
        get
        {
            return this.transform.GetSiblingIndex();
        }

        set
        {
            this.transform.SetSiblingIndex(value);
        }
    }

    public Enums.WearTypes Type;
    public Collider2D TargetPile;
    public RectTransform TargetObject;

    public System.Action<Wear> OnPickup;
    public System.Action<Wear> OnRelease;
    public System.Action<Wear> OnDone;

    void Start()
    {
        // The start position and sibling index are what ReturnToOrigin and _MoveTo restore.
        _InitPos = this.transform.position;
        _InitIndex = Index;
        _Interactable = true;
        if (TargetObject)
        {
            TargetObject.gameObject.SetActive(false);
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (!_Interactable)
        {
            return;
        }

        if (TargetPile == null)
        {
            return;
        }

        // The test uses the object's pivot position, not the pointer, against the pile's 2D
        // collider.
        if (TargetPile.OverlapPoint(this.transform.position))
        {
            Done();
        }
        else
        {
            if (OnRelease != null)
            {
                OnRelease(this);
            }
            ReturnToOrigin();
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // OnEndDrag does not check buse, so a drag already in progress can still finish or miss.
        if (!_Interactable || GameManager.Instance.mWasher.buse)
        {
            return;
        }

        // A grab stops the move back, so the next drop's move runs alone.
        StopAllCoroutines();

        if(_hand != null)
        {
            _hand.HideHand();
        }

		if (_pulse != null) {
			_pulse.SetBool ("Pulse", true);
		}

        if (GetComponent<Animation>())
        {
            GetComponent<Animation>().Play();
        }

        // The last sibling draws on top among UI siblings, so the dragged item covers the others.
        this.transform.SetAsLastSibling();
        if (OnPickup != null)
        {
            OnPickup(this);
        }
    }

	public void OnPointerUp(PointerEventData eventData)
	{
		// The pulse is turned off before the guard, so it stops even when the release is refused.
		if (_pulse != null) {
			_pulse.SetBool ("Pulse", false);
		}
		if (!_Interactable || GameManager.Instance.mWasher.buse)
		{
			return;
		}
		// Restores draw order on every release. OnRelease then fires here and, on a missed drop,
		// again from OnEndDrag.
		Index = _InitIndex;
		if(OnRelease != null)
		{
			OnRelease(this);
		}
			
	}

    public void OnDrag(PointerEventData eventData)
    {
        if (!_Interactable || GameManager.Instance.mWasher.buse)
        {
            return;
        }
        var cam = eventData.pressEventCamera;
        // The pointer is converted to world space and only x and y follow it, so the depth stays
        // fixed.
        var mPos = cam.ScreenToWorldPoint(eventData.position);
        this.transform.position = new Vector3(mPos.x, mPos.y, transform.position.z);
    }

    public void ReturnToOrigin()
    {
        MoveTo(_InitPos);
    }

    void TransferToTarget()
    {
        if(TargetObject == null)
        {
            Debug.Log(this.name + " TargetObject not set");
            return;
        }
        OnTransfered += MovementComplete;
        MoveTo(TargetObject.position);
    }

    void MovementComplete()
    {
        OnTransfered -= MovementComplete;
        TargetObject.gameObject.SetActive(true);
        this.gameObject.SetActive(false);
        this.transform.position = _InitPos;
        if (OnDone != null)
        {
            OnDone(this);
        }
    }

    public void Done()
    {
        // _Interactable is cleared on the first call, so later calls return here and the transfer
        // runs once. If TargetObject is missing, it stays cleared without moving.
        if (!_Interactable)
        {
            return;
        }
        _Interactable = false;
        TransferToTarget();
    }

    public void MoveTo(Vector3 pos)
    {
        transform.SetAsLastSibling();
        // Keeps the current depth so the move is planar.
        pos.z = this.transform.position.z;
        StartCoroutine(_MoveTo(pos,GameManager.Instance.WearMovementSpeed));
    }

    public void Activate()
    {
        _Interactable = true;
    }

    public void Deactivate()
    {
        _Interactable = false;
    }

    IEnumerator _MoveTo(Vector3 pos, float speed)
    {
        while (Vector3.Distance(transform.position, pos) > 0.1f)
        {
            yield return new WaitForEndOfFrame();
            // Each frame advances up to speed times deltaTime units. At speed 20 and deltaTime
            // 0.016 that is 0.32 units, and the object snaps once within 0.1 units.
            transform.position = Vector3.MoveTowards(transform.position, pos, speed * Time.deltaTime);
        }

        transform.position = pos;
        Index = _InitIndex;
        if (OnTransfered != null)
        {
            OnTransfered.Invoke();
        }
    }
}
