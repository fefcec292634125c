using DG.Tweening;
using UnityEngine;

/// <summary>
/// Guide hand helpers: the hand moves from one object to another over and over until hidden.
/// </summary>
public static class ExtensionMethods
{
    public static void arrowhandAnim(GameObject hand, GameObject from, GameObject to, float time)
    {
        DOTween.Kill(hand.transform);
        hand.SetActive(true);
        hand.transform.position = from.transform.position;
        hand.transform.DOMove(to.transform.position, time).SetLoops(-1);
    }

    public static void HideHand(GameObject hand)
    {
        DOTween.Kill(hand.transform);
        hand.SetActive(false);
    }
}
