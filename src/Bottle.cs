using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// Detergent bottle: picked up and dragged like Wear; dropped on the drawer it raises OnReady,
/// pours when asked and raises OnDone once the pour animation ends.
/// </summary>
[RequireComponent(typeof(Image))]
public class Bottle : MonoBehaviour, IDragHandler, IEndDragHandler, IPointerDownHandler
{
    Vector3 _InitPos;

    bool _Interactable;

    public Enums.WearTypes Type;
    public Collider2D Target;
    public AnimationClip PourAnimation;

    public System.Action<Bottle> OnPickup;
    public System.Action<Bottle> OnReady;
    public System.Action<Bottle> OnDone;

    void Start()
    {
        _InitPos = this.transform.position;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (!_Interactable)
        {
            return;
        }
        this.transform.SetAsLastSibling();
        if (OnPickup != null)
        {
            OnPickup(this);
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (!_Interactable)
        {
            return;
        }
        var mPos = eventData.pressEventCamera.ScreenToWorldPoint(eventData.position);
        this.transform.position = new Vector3(mPos.x, mPos.y, transform.position.z);
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (!_Interactable)
        {
            return;
        }
        if (Target.OverlapPoint(this.transform.position) && OnReady != null)
        {
            OnReady(this);
        }
        else
        {
            Return();
        }
    }

    public void Pour()
    {
        GetComponent<Animation>().clip = PourAnimation;
        GetComponent<Animation>().Play();
        StartCoroutine(PourTimer(PourAnimation.length));
    }

    IEnumerator PourTimer(float time)
    {
        yield return new WaitForSeconds(time);
        if (OnDone != null)
        {
            OnDone(this);
        }
    }

    public void Return()
    {
        StartCoroutine(_MoveTo(_InitPos, GameManager.Instance.BottleMovementSpeed));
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
            transform.position = Vector3.MoveTowards(transform.position, pos, speed * Time.deltaTime);
        }
        transform.position = pos;
    }
}
