/*
 * Shows or hides a hint hand by setting the Animator bool Display, and it starts shown when
 * _startShown is ticked.
 */
using UnityEngine;

public class Pointer : MonoBehaviour
{
    public Animator _animator;
    public bool _startShown;

    private void Start()
    {
        if (_startShown)
        {
            ShowHand();
        }
    }

    public void ShowHand()
    {
        _animator.SetBool("Display", true);
    }

    public void HideHand()
    {
        _animator.SetBool("Display", false);
    }
}
