/*
 * Makes a book draggable onto the shelf marked by PointBook. Starting a drag plays sound 9 and the
 * shelf animation, and switches to the on-shelf sprite. While dragging, the book follows the
 * pointer until it comes within distance of the shelf; then it is marked complite, snapped to the
 * shelf point and reported to GameToyRoom. A book dropped short gets its off-shelf sprite back and
 * glides to startPos, which GameToyRoom set at scene start.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class TRBook : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public bool complite = false;
    public Vector3 startPos;
    public float speed;
    public float distance; //набольшее надальнение до цели, чтобы засчитать

    public Sprite onShelve;
    public Sprite outShelve;

    private Image _image;

    void Start()
    {
        _image = GetComponent<Image>();
        // SetNativeSize inside ChangeImage also resizes the book to match the off-shelf sprite.
        ChangeImage(outShelve);
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        GameToyRoom.Instance.Play(9);
        PointBook.Instance.PlayPickBook();
        ChangeImage(onShelve);
    }

    public void ChangeImage(Sprite sprite)
    {
        // Before Start has cached the Image, ChangeImage does nothing.
        if (_image == null)
        {
            return;
        }
        _image.sprite = sprite;
        _image.SetNativeSize();
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (!complite)
        {
            // Converts through the camera that received the press. Keeping the old z stops the
            // book from changing depth while it is dragged.
            Vector3 worldPoint = eventData.pressEventCamera.ScreenToWorldPoint(eventData.position);
            worldPoint.z = transform.position.z;

            transform.position = worldPoint;
            // The distance is measured to the PointBook object itself, but the book snaps to its
            // point child.
            if (Vector3.Distance(worldPoint,PointBook.Instance.transform.position) < distance)
            {
                // complite is set before the call so CompleteSorting counts this book as done.
                complite = true;

                // Setting rotation to identity clears the tilt the book got from its random start
                // point.
                transform.position = PointBook.Instance.point.transform.position;
                transform.rotation = Quaternion.identity;

                
                GameToyRoom.Instance.CompleteSorting();

                GetComponent<Animation>().Play("PutBook");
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
            ChangeImage(outShelve);
            StartCoroutine(MoveTo(startPos));
        }
    }

    IEnumerator MoveTo(Vector3 pos)
    {
        // Each frame moves speed × deltaTime. For example, speed 6 at 60 fps moves 0.1 units per
        // frame. The last 0.1 units are covered by the snap after the loop.
        while (Vector3.Distance(transform.position, pos) > 0.1f)
        {
            yield return new WaitForEndOfFrame();
            transform.position = Vector3.MoveTowards(transform.position, pos, speed * Time.deltaTime);
        }
        transform.position = pos;
    }
}
