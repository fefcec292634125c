/*
 * Moves a spade that follows the held mouse button and reacts to trigger contacts by tag. Touching
 * Sand fills the spade by showing its first child. A full spade that touches the wall named Left
 * or Right reveals that wall's next piece and empties again. After four pieces a side counts as
 * done. Update reacts once to each finished side by switching the pointers and events, and once
 * both sides are done it ends a manager phase. Buckets, doors and windows get their own handling,
 * and the object turns itself off after three counted bucket taps or once every listed door and
 * window is active.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

[RequireComponent(typeof(Rigidbody))]
[RequireComponent(typeof(BoxCollider))]
public class SpadeController : MonoBehaviour
{
    [SerializeField]
    private GameObject _hand;
    [SerializeField]
    private bool _draggable = true;
    [SerializeField]
    private BucketPlacementController _bucketController;
    [SerializeField]
    private List<GameObject> _doorsWindows = new List<GameObject>();
    [SerializeField]
    UnityEvent _onWallsStart;
    [SerializeField]
    UnityEvent _onWallsStop;


    [SerializeField]
    private GameObject _pointer;
    [SerializeField]
    private GameObject _pointerR;
    [SerializeField]
    private GameObject _rightGo;


    /// <summary>
    /// Read from the SandCastlesManager singleton in Start, so its phaseHandler is used only after
    /// Start has run.
    /// </summary>
    private SandCastlesManager _manager;
    /// <summary>
    /// Gathers the Left wall's children up to their count; its only other use is the non-empty test
    /// that gates the phase end.
    /// </summary>
    private List<GameObject> _left = new List<GameObject>();
    private List<GameObject> _right = new List<GameObject>();
    /// <summary>
    /// Counts the Left wall pieces revealed so far, from 0 to 4.
    /// </summary>
    private int _leftCounter = 0;
    private bool _leftDone = false;
    private int _rightCounter = 0;
    private bool _rightDone = false;
    /// <summary>
    /// Counts bucket contacts made while the bucket's marker is already showing.
    /// </summary>
    private int _tapCounter = 0;
    /// <summary>
    /// Set to false once both walls are done; it stops the phase end from repeating and blocks
    /// further wall filling.
    /// </summary>
    private bool _once = true;
    /// <summary>
    /// _onceR and _onceL make each side's completion reaction in Update run only once.
    /// </summary>
    private bool _onceR = true;
    private bool _onceL = true;

    public bool Draggable
    {
        set
        {
            _draggable = value;
        }
        get 
        {
            return _draggable;
        }
    }

    void Start()
    {
        _manager = SandCastlesManager.Instance;
    }


    void Update()
    {
        if (Input.GetKey(KeyCode.Mouse0) && _draggable)
        {
            Vector3 position = Input.mousePosition;
            // ScreenToWorldPoint takes z as the distance from the camera, so the spade moves on a
            // plane 10 units in front of it.
            position.z = 10;
            transform.position = Camera.main.ScreenToWorldPoint(position);
            if (!_rightDone && !_leftDone)
            {
                _onWallsStart.Invoke();
            }
        }

        if (_leftDone && _onceL)
        {
            _rightGo.SetActive(true);
            _pointerR.SetActive(true);
            _onWallsStop.Invoke();
            _onceL = false;
        }

        if (_rightDone && _onceR)
        {
            _pointer.SetActive(true);
            _pointerR.SetActive(false);
            _hand.SetActive(true);
            _onceR = false;
        }

        // Needs both sides done and both child lists gathered. It ends the phase, then tilts the
        // spade 50 degrees about z.
        if (_leftDone && _rightDone && _left.Count != 0 && _right.Count != 0 && _once)
        {
            _manager.phaseHandler.EndPhase();
            transform.Rotate(new Vector3(0, 0, 50));
            _once = false;
        }
        if (CheckIfEnabled())
        {
            StartCoroutine(Disable());
        }
    }
    /// <summary>
    /// Returns true only when every listed door or window object is active.
    /// </summary>
    bool CheckIfEnabled()
    {
        for (int i = 0; i < _doorsWindows.Count; i++)
        {
            if (!_doorsWindows[i].activeSelf)
                return false;
        }
        return true;
    }
    /// <summary>
    /// Waits one second before ending the phase and turning this object off.
    /// </summary>
    IEnumerator Disable()
    {
        yield return new WaitForSeconds(1);
        _manager.phaseHandler.EndPhase();
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Raises the alpha of the first child's Image by 0.1 every 0.1 seconds until it reaches 1, so
    /// starting from 0 it takes about ten steps. It then turns off that object's BoxCollider so it
    /// cannot trigger again.
    /// </summary>
    IEnumerator FadeOut(GameObject go)
    {
        Image image = go.transform.GetChild(0).GetComponent<Image>();
        Color color = image.color;
        bool running = true;
        while (running)
        {
            color.a += 0.1f;
            image.color = color;
            yield return new WaitForSeconds(0.1f);
            if (image.color.a >= 1)
                running = false;
        }
        image.transform.parent.gameObject.GetComponent<BoxCollider>().enabled = false;
    }
    private void OnTriggerEnter(Collider other)
    {
        // The spade's first child marks that it holds sand, and the helper hand is hidden once
        // sand has been picked up.
        if (other.CompareTag("Sand"))
        {
            transform.GetChild(0).gameObject.SetActive(true);
            _hand.SetActive(false);
        }

        // Wall pieces are added only while the spade holds sand and the phase has not yet ended.
        if (other.CompareTag("Wall") 
           && transform.GetChild(0).gameObject.activeSelf
           && _once)
        {
            if (other.gameObject.name == "Left")
            {
                for (int i = 0; i < other.transform.childCount; i++)
                {
                    // The count check stops repeat contacts from adding the same children again.
                    if(_left.Count < other.transform.childCount)
                        _left.Add(other.transform.GetChild(i).gameObject);
                }

                // Each full contact reveals child _leftCounter and empties the spade. On the
                // fourth, child 3 shows and the counter becomes 4, and the next step in the same
                // call hides child 4 and marks the side done, so the wall needs at least five
                // children.
                if (_leftCounter < 4)
                {
                    other.transform.GetChild(_leftCounter).gameObject.SetActive(true);
                    transform.GetChild(0).gameObject.SetActive(false);
                    _leftCounter++;
                }
                if (_leftCounter == 4)
                {
                    other.transform.GetChild(_leftCounter).gameObject.SetActive(false);
                    _leftDone = true;
                }
            }
            if (other.gameObject.name == "Right")
            {
                for (int i = 0; i < other.transform.childCount; i++)
                {
                    if (_right.Count < other.transform.childCount)
                        _right.Add(other.transform.GetChild(i).gameObject);
                }

                if (_rightCounter < 4)
                {
                    other.transform.GetChild(_rightCounter).gameObject.SetActive(true);
                    transform.GetChild(0).gameObject.SetActive(false);
                    _rightCounter++;
                }
                if (_rightCounter == 4)
                {
                    other.transform.GetChild(_rightCounter).gameObject.SetActive(false);
                    _rightDone = true;
                }
            }
        }

        if(other.CompareTag("Bucket"))
        {
            // A contact counts as a tap only if the bucket's marker at child 0's child 1 was
            // already showing. The first full visit only shows the marker, so three counted taps
            // need at least four contacts.
            if (other.transform.GetChild(0).GetChild(1).gameObject.activeSelf)
                _tapCounter++;
            if (transform.GetChild(0).gameObject.activeSelf)
            {
                other.transform.GetChild(0).GetChild(1).gameObject.SetActive(true);
                transform.GetChild(0).gameObject.SetActive(false);
            }

            // On the third counted tap the counter resets, the spade turns off, and the bucket
            // placement controller takes over.
            if(_tapCounter >= 3)
            {
                _tapCounter = 0;
                gameObject.SetActive(false);               
                _bucketController.enabled = true;
            }
        }

        // Doors and windows swap child 1 for child 0 and then fade in the first child's Image.
        if (other.CompareTag("Door"))
        {
            other.transform.GetChild(1).gameObject.SetActive(false);
            other.transform.GetChild(0).gameObject.SetActive(true);
            StartCoroutine(FadeOut(other.gameObject));
        }

        if (other.CompareTag("Window"))
        {
            other.transform.GetChild(1).gameObject.SetActive(false);
            other.transform.GetChild(0).gameObject.SetActive(true);
            StartCoroutine(FadeOut(other.gameObject));
        }
    }
}
