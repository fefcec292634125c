/*
 * Makes a toy draggable into the box controlled by PointToy. Starting a drag on an unplaced toy
 * stops its return glide and opens the box. A toy brought within distance of the box is marked
 * complite, placed 0.25 units below the box centre, handed to PointToy and reported to
 * GameToyRoom. A toy dropped short glides back to startPos and closes the box.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class TRToy : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public bool complite = false;

    public Vector3 startPos;
    public float speed;
    public float distance; //набольшее надальнение до цели, чтобы засчитать

    public void OnBeginDrag(PointerEventData eventData)
    {
        // A placed toy does not open the box, as its end drag does not close it.
        if (!complite)
        {
            // Stops a MoveTo still running from an earlier drop, which would otherwise pull the
            // toy back while it is being dragged again.
            StopAllCoroutines();
            PointToy.Instance.OpenBox();
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (!complite)
        {
            Vector3 worldPoint = eventData.pressEventCamera.ScreenToWorldPoint(eventData.position);
            worldPoint.z = transform.position.z;

            transform.position = worldPoint;

            // Distance is measured to the box centre, while the toy itself is placed 0.25 units
            // lower.
            if (Vector3.Distance(worldPoint, PointToy.Instance.transform.position) < distance)
            {
                complite = true;

                transform.position = PointToy.Instance.transform.position - Vector3.up * 0.25f;
                transform.rotation = Quaternion.identity;
                // AddToyToBox closes the box 0.6 s later. For that reason OnEndDrag only closes
                // the box for toys that were not placed.
                PointToy.Instance.AddToyToBox(this.gameObject);

                GetComponent<Animation>().Play("PutToyToBox 1");
                // complite is already true, so this toy counts as done in the check.
                GameToyRoom.Instance.CompleteSorting();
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
        if (!complite)
        {
            StartCoroutine(MoveTo(startPos));
            PointToy.Instance.CloseBox();
        }
    }

    /// <summary>
    /// Moves speed × deltaTime per frame and snaps once within 0.1 units.
    /// </summary>
    IEnumerator MoveTo(Vector3 pos)
    {
        while (Vector3.Distance(transform.position, pos) > 0.1f)
        {
            yield return new WaitForEndOfFrame();
            transform.position = Vector3.MoveTowards(transform.position, pos, speed * Time.deltaTime);
        }
        transform.position = pos;
    }
}
