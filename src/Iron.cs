/*
 * Runs the draggable iron, a singleton that works with the IronBoard singleton. Drag start cancels
 * any return flight, straightens the iron and plays sound 5. While the board is busy the iron
 * follows the pointer, and near the board it counts down the cloth's ironTime. When ironTime drops
 * below zero, the existing check swaps the cloth to its ironed sprite once. Release plays sound 4,
 * restores the rotation and slides the iron back.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;

public class Iron : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    //singleton
    #region
    private static Iron _instance;

    public static Iron Instance
    {
        get { return _instance; }
    }

    private void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
    }
    #endregion

    Vector3 startPos;
    /// <summary>
    /// The start rotation is restored on release because a drag resets the rotation to identity.
    /// </summary>
    Quaternion startRot;

    private void Start()
    {
        startPos = transform.position;
        startRot = transform.rotation;
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        StopAllCoroutines();
        transform.rotation = Quaternion.identity;
        GameClothesline.Instance.Play(5);
    }

    public void OnDrag(PointerEventData eventData)
    {
        // With no cloth on the board the iron does not follow the pointer at all.
        if (IronBoard.Instance.busyBoard)
        {
            Vector3 pos = eventData.pressEventCamera.ScreenToWorldPoint(eventData.position);
            pos.z = transform.position.z;
            transform.position = pos;

            if (Vector3.Distance(pos, IronBoard.Instance.transform.position)<GameClothesline.Instance.distance)
            {
                // OnDrag fires only on frames where the pointer moves, so holding still over the
                // board does not iron; an ironTime of 2 needs about two seconds of moving within
                // range.
                IronBoard.Instance.clothOnBoard.ironTime -= Time.deltaTime;
                // Runs once a cloth: completeCup marks it ironed, so the sprite swap and particle
                // call do not repeat while the iron stays on the board.
                if (IronBoard.Instance.clothOnBoard.ironTime < 0 && !IronBoard.Instance.clothOnBoard.completeCup)
                {
                    IronBoard.Instance.clothOnBoard.completeCup = true;
                    IronBoard.Instance.clothOnBoard.img.sprite = IronBoard.Instance.clothOnBoard.ironed;
                    IronBoard.Instance.clothOnBoard.GetComponent<ClothImg>().PlayParticle();
                }
            }
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        GameClothesline.Instance.Play(4);
        transform.rotation = startRot;
        StartCoroutine(MoveTo());
    }

    IEnumerator MoveTo()
    {
        while (Vector3.Distance(transform.position, startPos) > 0.1f)
        {
            yield return new WaitForEndOfFrame();
            transform.position = Vector3.MoveTowards(transform.position, startPos, GameClothesline.Instance.speedCloth * Time.deltaTime);
        }
        // Once within 0.1 the iron snaps exactly to its start.
        transform.position = startPos;
    }
}
