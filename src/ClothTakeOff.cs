/*
 * Handles the take-down task: dragging a cloth off the line and dropping it into the basket.
 * OnBeginDrag halts any return flight and moves the cloth under the basket. OnDrag follows the
 * pointer until the pointer is less than 2 world units above the basket's y, then places the cloth
 * at startPosBasket, marks it complete and calls CheckTakeOff. A release before that moves it
 * under home, flies it there and resets its local pose.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;

public class ClothTakeOff : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public Vector3 startPos;
    public Vector3 startPosBasket;
    public Vector3 startPosTarget;
    public Transform basket;
    public Transform home;
    public bool complete;
       
    private void Onenable()
    {

    }

    /// <summary>
    /// Reparented to the basket at drag start so startPosBasket is read in the basket's local
    /// space; a flight home still under way stops.
    /// </summary>
    public void OnBeginDrag(PointerEventData eventData)
    {
        if (!complete)
        {
            StopAllCoroutines();
            transform.SetParent(basket);
        }

    }

    public void OnDrag(PointerEventData eventData)
    {
        if (!complete)
        {
            Vector3 pos = eventData.pressEventCamera.ScreenToWorldPoint(eventData.position);
            pos.z = transform.position.z;
            transform.position = pos;
            // The drop zone is relative: with the basket at y -3, a drop triggers once the
            // pointer's y falls below -1.
            if (pos.y<basket.position.y + 2)
            {
                // This is read in basket space because OnBeginDrag has already reparented the
                // cloth.
                transform.localPosition = startPosBasket;
                complete = true;
                GameClothesline.Instance.CheckTakeOff();
            }
        }
        
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (!complete)
        {
            // The cloth is reparented before flying so that the final local pose in MoveTo is
            // relative to home.
            transform.SetParent(home);
            StartCoroutine(MoveTo(home));
        }
    }

    IEnumerator MoveTo(Transform pos)
    {
        while (Vector3.Distance(transform.position, pos.position) > 0.1f)
        {
            yield return new WaitForEndOfFrame();
            transform.position = Vector3.MoveTowards(transform.position, pos.position, GameClothesline.Instance.speedCloth * Time.deltaTime);
        }
        // After arrival the local pose is reset to startPosTarget, which need not be home's
        // origin.
        transform.localPosition = startPosTarget;
        transform.localRotation = Quaternion.identity;
    }
}
