/*
 * Drives the bed stage. While GameToyRoom.progres is 2 the pillow can be dragged, and bringing it
 * within distance of target snaps it there and raises progres to 3. After that, each press through
 * PillowPressed counts up complete. The second press shows sprite 1; the third shows sprite 2,
 * disables the button, sets progres to 4 and calls CompleteBed, which brings in the broom.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class TRPilow : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    /// <summary>
    /// Needs at least three sprites: index 0 at start, then 1 and 2 as the pillow is pressed.
    /// </summary>
    public List<Sprite> sPilow;

    public GameObject target;
    public float distance; //набольшее надальнение до цели, чтобы засчитать
    public float speed;

    public int complete = 0;

    private Vector3 startPos;

    void Start()
    {
        complete = 0;
        GetComponent<Image>().sprite = sPilow[0];
        // The return point is wherever the pillow sits at Start, not a scattered start point.
        startPos = transform.position;
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (GameToyRoom.Instance.progres == 2)
        {
            Vector3 worldPoint = eventData.pressEventCamera.ScreenToWorldPoint(eventData.position);
            worldPoint.z = transform.position.z;

            transform.position = worldPoint;
            if (Vector3.Distance(worldPoint, target.transform.position) < distance)
            {
                // Once progres is 3, OnDrag and OnEndDrag both stop acting, so the pillow stays on
                // target and does not glide back.
                GameToyRoom.Instance.progres = 3;
                transform.position = target.transform.position;
                transform.rotation = Quaternion.identity;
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
        // Only a pillow dropped short in stage 2 glides back.
        if (GameToyRoom.Instance.progres == 2)
        {
            StartCoroutine(MoveTo(startPos));
        }
    }

    IEnumerator MoveTo(Vector3 pos)
    {
        while (Vector3.Distance(transform.position, pos) > 0.1f)
        {
            yield return new WaitForEndOfFrame();
            transform.position = Vector3.MoveTowards(transform.position, pos, speed * Time.deltaTime);
        }
        transform.position = pos;
    }

    public void PillowPressed()
    {
        // Presses before the pillow is placed, or after stage 3, are ignored.
        if (GameToyRoom.Instance.progres == 3)
        {
            complete++;
            // The first press only counts up. Counts above 3 match no case.
            switch(complete)
            {
                case 2:
                    GetComponent<Image>().sprite = sPilow[1];
                    break;

                case 3:
                    GetComponent<Image>().sprite = sPilow[2];
                    GetComponent<Button>().enabled = false;
                    GameToyRoom.Instance.progres = 4;
                    GameToyRoom.Instance.CompleteBed();
                    break;
            }
        }
    }
}
