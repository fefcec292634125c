/*
 * Runs the trowel used in the dig and fill stages. While statePaddle is 1 it follows the pointer.
 * Over a SeedsPoint within seedDistance that lags GameFlower's stage, it snaps onto the point,
 * advances it and locks, then plays the dig or fill animation. After a fixed wait it unlocks and
 * returns to its start. A release while unlocked also sends it back, and GameFlower calls MoveOut
 * at the end of a stage.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class Paddle : MonoBehaviour, IDragHandler, IEndDragHandler
{
    public List<SeedsPoint> seedPoint;
    public int statePaddle;
    public int progres;
    public float speed;
    public float seedDistance;
    private Animation anim;
    public Vector3 startPos;

    private void Awake()
    {
        anim = GetComponent<Animation>();
    }

    private void Start()
    {
        // This holds the same list object as GameFlower, not a copy.
        seedPoint = GameFlower.Instance.seedPoint;
        startPos = transform.position;
    }

    public void PlayAnimation(string animName)
    {
        anim.Play(animName);
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (statePaddle == 1)
        {
            Vector3 pos = eventData.pressEventCamera.ScreenToWorldPoint(eventData.position);
            pos.z = transform.position.z;
            transform.position = pos;
            for (int i = 0; i < seedPoint.Count; i++)
            {
                // At stage 1 a fresh point at 0 qualifies, but an already dug point at 1 does not.
                if (Vector3.Distance(pos, seedPoint[i].pos) < seedDistance &&
                    seedPoint[i].progres < GameFlower.Instance.progres)
                {
                    seedPoint[i].SetProgres(GameFlower.Instance.progres);
                    // Setting statePaddle to 0 stops the paddle from following drags until
                    // WaitAndReturn runs.
                    statePaddle = 0;
                    transform.position = seedPoint[i].transform.position;
                    // Only stages 1 and 3 animate here; stage 2 belongs to the seed bags.
                    switch (GameFlower.Instance.progres)
                    {
                        case 1:
                            anim.Play("PaddleDigHole");
                            StartCoroutine(WaitAndReturn(3.6f));
                            break;
                        case 3:
                            anim.Play("PaddleFillHole");
                            StartCoroutine(WaitAndReturn(3f));
                            break;
                    }
                }
            }
        }
    }

    IEnumerator WaitAndReturn(float time)
    {
        yield return new WaitForSeconds(time);
        // The paddle unlocks and heads home on its own after the wait, wherever the pointer is.
        statePaddle = 1;
        StartCoroutine(MoveTo(startPos));
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (statePaddle == 1)
        {
            StartCoroutine(MoveTo(startPos));
        }
    }

    IEnumerator MoveTo(Vector3 pos)
    {
        while (Vector3.Distance(transform.position, pos) > 0.1f)
        {
            yield return new WaitForEndOfFrame();
            // speed is in units per second, and once within 0.1 the paddle snaps onto the
            // position.
            transform.position = Vector3.MoveTowards(transform.position, pos, speed * Time.deltaTime);
        }

        transform.position = pos;
    }

    public void MoveOut()
    {
        StartCoroutine(MoveTo(startPos));
        anim.Play("PaddleOutScene");
    }
}
