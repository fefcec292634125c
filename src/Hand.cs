/*
 * Drives the hand-hint Animator by writing the integer parameter Anim; the controller decides what
 * each value plays.
 */
using UnityEngine;

public class Hand : MonoBehaviour
{

    Animator anim;
    private void Awake()
    {
        anim = GetComponent<Animator>();
    }

    public void PlayAnimation(int animId)
    {
        anim.SetInteger("Anim", animId);
    }
}
