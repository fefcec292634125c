/*
 * Lets the player drag a cloth image from a basket onto its peg on the moving clothesline. Start
 * takes the object's scene parent as its target, moves the cloth into the shared basket at a
 * random spot, and remembers both poses. OnDrag makes the cloth follow the pointer until it comes
 * within GameClothesline's distance of the target. There it snaps onto the peg, marks the peg's
 * TargetCloth complete and asks GameClothesline to check the game. A release before that sends it
 * gliding back to its basket spot.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;

public class ClothImgOLD : MonoBehaviour, IDragHandler, IEndDragHandler
{
    Vector3 startPos;
    Vector3 startPosBasket;
    Vector3 startPosTarget;
    Transform target;
    bool complete;
    
    private void Start()
    {
        // The parent at scene load is the peg, and the local position is kept so the cloth can
        // later snap back exactly where it was placed under it.
        target = transform.parent;
        startPosTarget = transform.localPosition;
        transform.SetParent(GameClothesline.Instance.basket);
        // x is drawn between -rangeX and rangeX in basket local space; with rangeX 3 a cloth might
        // start at x -1.4.
        startPosBasket = new Vector3(Random.Range(-GameClothesline.Instance.rangeX, GameClothesline.Instance.rangeX), Random.Range(0, GameClothesline.Instance.rangeY), 0);
        transform.localPosition = startPosBasket;
        // This is read after the reparent and local move because MoveTo works in world space.
        startPos = transform.position;
        complete = false;
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (!complete)
        {
            Vector3 pos = eventData.pressEventCamera.ScreenToWorldPoint(eventData.position);
            // The cloth keeps its own z so it stays on its depth layer while following the
            // pointer.
            pos.z = transform.position.z;
            transform.position = pos;
            if (Vector3.Distance(pos,target.position) < GameClothesline.Instance.distance)
            {
                transform.SetParent(target);
                transform.localPosition = startPosTarget;
                transform.localRotation = Quaternion.identity;
                complete = true;
                // The target's parent must carry a TargetCloth, or this line fails.
                target.parent.GetComponent<TargetCloth>().complete = true;
                GameClothesline.Instance.CheckGame();
            }
            
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {        
        if (!complete)
        {
            StartCoroutine(MoveTo(startPos));
        }
    }

    /// <summary>
    /// Moves at speedCloth units per second, and each step comes after the end of a frame; once
    /// within 0.1 it snaps exactly onto the position.
    /// </summary>
    IEnumerator MoveTo(Vector3 pos)
    {
        while (Vector3.Distance(transform.position, pos) > 0.1f)
        {
            yield return new WaitForEndOfFrame();
            transform.position = Vector3.MoveTowards(transform.position, pos, GameClothesline.Instance.speedCloth * Time.deltaTime);
        }
        transform.position = pos;
    }
}
