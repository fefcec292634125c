/*
 * Holds the state of the ironing board as a singleton: busyBoard says a cloth is on it, and
 * clothOnBoard says which ClothImg. Iron reads both, and Play sounds Sound through the object's
 * AudioSource.
 */
using UnityEngine;

public class IronBoard : MonoBehaviour
{
    //singleton
    #region
    private static IronBoard _instance;

    public static IronBoard Instance
    {
        get { return _instance; }
    }

    private void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
    }
    #endregion

    public bool busyBoard;
    public ClothImg clothOnBoard;
    public AudioClip Sound;

    private void Start()
    {
        // The board starts empty, so Iron ignores drags until busyBoard is set true.
        busyBoard = false;
    }

    public void Play()
    {
        GetComponent<AudioSource>().clip = Sound;
        GetComponent<AudioSource>().Play();
    }
}
