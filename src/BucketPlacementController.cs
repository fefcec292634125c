/*
 * Drags this object under the cursor with the left mouse button and, once every object in _towers
 * is active, ends the current phase through the SandCastlesManager instance fetched in Start.
 * OnTriggerEnter swaps the visible child of each Tower it touches, and Update checks for
 * completion every frame.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

[RequireComponent(typeof(Rigidbody))]
[RequireComponent(typeof(BoxCollider))]
public class BucketPlacementController : MonoBehaviour
{
    [SerializeField]
    private bool _draggable;
    [SerializeField]
    private UnityEvent _onStart;
    [SerializeField]
    private List<GameObject> _towers = new List<GameObject>();
    [SerializeField]
    private GameObject _pointer;
    [SerializeField]
    private GameObject _pointerC;

    private SandCastlesManager _manager;

    public bool Draggable { get => _draggable; set => _draggable = value; }

    private void Start()
    {
        _manager = SandCastlesManager.Instance;
    }

    private void Update()
    {
        if (Input.GetKeyUp(KeyCode.Mouse0))
        {
            _draggable = true;
        }

        if (Input.GetKey(KeyCode.Mouse0) && _draggable)
        {
            var position = Input.mousePosition;
            // Depth 10 places the object ten world units in front of the main camera when
            // ScreenToWorldPoint converts the cursor position.
            position.z = 10;

            transform.position = Camera.main.ScreenToWorldPoint(position);

            transform.GetChild(0).gameObject.SetActive(false);
            transform.GetChild(1).gameObject.SetActive(true);

            // Invoked on every frame the button is held, not once per drag.
            _onStart.Invoke();

            _pointer.SetActive(false);
        }

        if (CheckIfEnabled())
        {
            _manager.phaseHandler.EndPhase();
            // Deactivating this object stops its Update, so EndPhase runs only once for it.
            gameObject.SetActive(false);
            _pointerC.SetActive(true);
        }
    }

    private bool CheckIfEnabled()
    {
        // An empty list counts as complete, so the phase would end on the first frame.
        for(var i = 0; i < _towers.Count; i++)
        {
            if (!_towers[i].activeSelf)
                return false;
        }

        return true;
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Tower"))
        {
            other.transform.GetChild(0).gameObject.SetActive(true);
            other.transform.GetChild(1).gameObject.SetActive(false);
        }
    }
}
