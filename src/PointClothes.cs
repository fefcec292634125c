/*
 * Controls the clothes basket that TRCloth items are dropped into. It opens when a drag starts,
 * and closes when the drag ends or a short time after a cloth lands. PlayAnimation chooses how:
 * either the named animation clips play, or the opened and closed image objects are switched on
 * and off, with a null image skipped. Awake keeps the first instance as Instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PointClothes : MonoBehaviour
{
    private static PointClothes _instance;
    public static PointClothes Instance
    {
        get { return _instance; }
    }

    public bool PlayAnimation;
    public GameObject ClosedImage;
    public GameObject OpenedImage;

    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
    }

    public void OpenBasket()
    {
        if (PlayAnimation)
        {
            GetComponent<Animation>().Play("OpenBasket");
        }

        // This branch and the one above exclude each other, so only one of the two ways runs per
        // call.
        if(!PlayAnimation)
        {
            if(OpenedImage != null)
            {
                OpenedImage.SetActive(true);
            }
            if (ClosedImage != null)
            {
                ClosedImage.SetActive(false);
            }
        }
    }

    public void CloseBasket()
    {
        if(PlayAnimation)
        {
            GetComponent<Animation>().Play("CloseBasket");
        }

        if (!PlayAnimation)
        {
            if (OpenedImage != null)
            {
                OpenedImage.SetActive(false);
            }
            if (ClosedImage != null)
            {
                ClosedImage.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Closes 0.6 s later, so the basket stays open while the cloth's placing animation starts. Two
    /// calls close it twice, which is harmless because closing only sets state.
    /// </summary>
    public void DelayCloseBasket()
    {
        StartCoroutine(DelayCloseBasket(0.6f));
    }

    IEnumerator DelayCloseBasket(float time)
    {
        yield return new WaitForSeconds(time);
        CloseBasket();
    }
}
