/*
 * Lets the player sweep a dirt image with a broom in the last stage. Dragging works only while
 * GameToyRoom.progres is 4. Each drag event near targetDirt plays the sweep animation and lowers
 * the dirt's alpha by dirtDelta; when the alpha drops below zero, the dirt is made fully
 * transparent and the game is completed. Releasing the broom glides it back to the targetStart
 * position captured in Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class TRBroom : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public GameObject targetDirt;
    public GameObject targetStart;
    public float distance; //набольшее надальнение до цели, чтобы засчитать
    public float speed;

    public Color dirtColor;
    public float dirtAlpha;
    public float dirtDelta;

    private Vector3 startPos;

    private static TRBroom _instance;
    public static TRBroom Instance
    {
        get { return _instance; }
    }

    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
    }

    void Start()
    {
        // startPos is taken from targetStart, not from the broom, so the broom returns there even
        // if its entry animation left it somewhere else.
        startPos = targetStart.transform.position;

    }

    public void EnterScene()
    {
        GetComponent<Animation>().Play("BroomEnter");
        // Only the counter is reset here. The dirt image's colour changes on the first sweep.
        dirtAlpha = 1;
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        GameToyRoom.Instance.Play(8);
    }

    public void OnDrag(PointerEventData eventData)
    {
        // At any other stage the broom ignores dragging and does not follow the pointer.
        if (GameToyRoom.Instance.progres == 4)
        {
            Vector3 worldPoint = eventData.pressEventCamera.ScreenToWorldPoint(eventData.position);
            worldPoint.z = transform.position.z;

            transform.position = worldPoint;
            // Every drag event over the dirt counts, not every stroke. With dirtDelta 0.3 the
            // alpha goes 1, 0.7, 0.4, 0.1 and then -0.2, which is below zero and completes the
            // game.
            if (dirtAlpha > 0 && Vector3.Distance(worldPoint, targetDirt.transform.position) < distance)
            {
                GetComponent<Animation>().Play("BroomCleanup");
                dirtAlpha -= dirtDelta;
                // Alpha is clamped at zero, the dirt vanishes and CompleteGame is called; once the
                // dirt is gone later drags no longer sweep, so the game completes once.
                if (dirtAlpha < 0)
                {
                    // The chained assignment sets both the counter and the colour alpha to 0.
                    dirtAlpha = dirtColor.a = 0;
                    targetDirt.GetComponent<Image>().color = dirtColor;

                    GameToyRoom.Instance.CompleteGame();
                }
                else
                {
                    dirtColor.a = dirtAlpha;
                    targetDirt.GetComponent<Image>().color = dirtColor;
                }
            }
        }
    }

    IEnumerator WaitAndReturn(float time)
    {
        yield return new WaitForSeconds(time);
        StartCoroutine(MoveTo(startPos));
    }

    /// <summary>
    /// The return glide only runs in stage 4, so before then a drag end leaves the broom where it
    /// is.
    /// </summary>
    public void OnEndDrag(PointerEventData eventData)
    {
        if (GameToyRoom.Instance.progres == 4)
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
}
