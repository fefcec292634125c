/*
 * Makes a piece of clothing draggable into the basket controlled by PointClothes. A drag opens the
 * basket and plays sound 9. While dragging, the cloth follows the pointer until it comes within
 * distance of the basket; then it is marked complite, snapped to the basket centre and reported to
 * GameToyRoom, and the basket is set to close after a delay. Ending a drag always closes the
 * basket, and a cloth not yet placed glides back to startPos.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class TRCloth : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public bool complite = false;

    public Vector3 startPos;
    public float speed;
    public float distance; //набольшее надальнение до цели, чтобы засчитать

    public void OnBeginDrag(PointerEventData eventData)
    {
        // This runs even for a cloth that is already placed, so the basket opens again until the
        // drag ends.
        PointClothes.Instance.OpenBasket();
        GameToyRoom.Instance.Play(9);
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (!complite)
        {
            // The press camera converts screen to world, and the old z keeps the cloth at its
            // depth.
            Vector3 worldPoint = eventData.pressEventCamera.ScreenToWorldPoint(eventData.position);
            worldPoint.z = transform.position.z;

            transform.position = worldPoint;

            if (Vector3.Distance(worldPoint, PointClothes.Instance.transform.position) < distance)
            {
                // Set before CompleteSorting so this cloth already counts as done when the check
                // runs.
                complite = true;

                transform.position = PointClothes.Instance.transform.position;
                transform.rotation = Quaternion.identity;
                GameToyRoom.Instance.CompleteSorting();

                GetComponent<Animation>().Play("PutCloth 1");
                PointClothes.Instance.DelayCloseBasket();
            }
        }
    }
    IEnumerator WaitAndReturn(float time)
    {
        yield return new WaitForSeconds(time);
        StartCoroutine(MoveTo(startPos));
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        // Closes at once, whether or not the cloth was placed. A placed cloth also has the delayed
        // close pending.
        PointClothes.Instance.CloseBasket();
        if (!complite)
        {
            StartCoroutine(MoveTo(startPos));
        }
    }

    IEnumerator MoveTo(Vector3 pos)
    {
        // Steps speed × deltaTime each frame and snaps once within 0.1 units.
        while (Vector3.Distance(transform.position, pos) > 0.1f)
        {
            yield return new WaitForEndOfFrame();
            transform.position = Vector3.MoveTowards(transform.position, pos, speed * Time.deltaTime);
        }
        transform.position = pos;
    }
}
