/*
 * Marks the shelf that books are dragged to. TRBook snaps a placed book to the point child, and
 * PlayPickBook plays this object's default animation when a book is picked up. Awake keeps the
 * first instance.
 */
using UnityEngine;

public class PointBook : MonoBehaviour
{
    private static PointBook _instance;
    public static PointBook Instance
    {
        get { return _instance; }
    }

    public GameObject point;

    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
    }

    public void PlayPickBook()
    {
        GetComponent<Animation>().Play();
    }
}
