/*
 * Marks a scene point with an empty flag that other code can read.
 */
using UnityEngine;

public class StartPoint : MonoBehaviour
{

    public bool empty;
}
