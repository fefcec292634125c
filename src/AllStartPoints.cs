/*
 * Keeps the first instance as the shared Instance, and on Awake gathers every StartPoint in the
 * scene into startPoint and marks each one empty.
 */
using UnityEngine;

public class AllStartPoints : MonoBehaviour
{

    private static AllStartPoints _instance;
    public StartPoint[] startPoint;
    public static AllStartPoints Instance
    {
        get { return _instance; }
    }
    void Awake()
    {
        // A later copy still fills its own list but leaves the shared instance unchanged.
        if (_instance == null)
        {
            _instance = this;
        }

        startPoint = FindObjectsOfType<StartPoint>();

        foreach (StartPoint p in startPoint)
        {
            p.empty = true;
        }
    }

    void Start()
    {

    }

    void Update()
    {

    }
}
