/*
 * Lets the player drag this cup with the left mouse button, fill it by touching Sand and empty it
 * onto Palisade objects, ending the current phase once every object in _palisades is active. Start
 * hooks listeners that show the _pointers while dragging and hide them on release, adding to any
 * listeners set in the Inspector. Update drives dragging and the completion check each frame, and
 * OnTriggerEnter tracks fill state through which of the cup's first two children is active.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

[RequireComponent(typeof(BoxCollider))]
[RequireComponent(typeof(Rigidbody))]
public class CupController : MonoBehaviour
{
    [SerializeField]
    private bool _draggable;
    [SerializeField]
    private GameObject _pointer;
    [SerializeField]
    private GameObject _hand;
    [SerializeField]
    private UnityEvent _onStartDrag;
    [SerializeField]
    private UnityEvent _onEndDrag;

    [SerializeField]
    private List<GameObject> _palisades = new List<GameObject>();
    [SerializeField]
    private List<GameObject> _pointers = new List<GameObject>();

    private SandCastlesManager _manager;

    private bool _once = true;

    public bool Draggable { get => _draggable; set => _draggable = value; }

    private void Start()
    {
        _manager = SandCastlesManager.Instance;

        _onStartDrag.AddListener(delegate
        {
            for(var i = 0; i < _pointers.Count; i++)
            {
                _pointers[i].SetActive(true);
            }
        });

        _onEndDrag.AddListener(delegate
        {
            for (var i = 0; i < _pointers.Count; i++)
            {
                _pointers[i].SetActive(false);
            }
        });
    }

    private void Update()
    {
        if (Input.GetKeyUp(KeyCode.Mouse0))
        {
            _draggable = true;
            // Releasing the button fires _onEndDrag, which hides every entry in _pointers.
            _onEndDrag.Invoke();
        }

        if (Input.GetKey(KeyCode.Mouse0) && _draggable)
        {
            var position = Input.mousePosition;
            position.z = 10;

            transform.position = Camera.main.ScreenToWorldPoint(position);
            // Fired on each held frame, so the pointers are re-shown every frame while dragging.
            _onStartDrag.Invoke();
            _pointer.SetActive(false);

            if (_once)
                _hand.SetActive(true);
        }

        if (CheckIfEnabled())
        {
            _manager.phaseHandler.EndPhase();
            gameObject.SetActive(false);
            _hand.SetActive(false);
            // Hides the pointers that the last drag frame may have left showing.
            _onEndDrag.Invoke();
        }
    }

    private bool CheckIfEnabled()
    {
        for (var i = 0; i < _palisades.Count; i++)
        {
            if (!_palisades[i].activeSelf)
                return false;
        }

        return true;
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Sand"))
        {
            transform.GetChild(0).gameObject.SetActive(false);
            transform.GetChild(1).gameObject.SetActive(true);
        }

        // Child 1 active means the cup holds sand; a Palisade touched by an empty cup is left
        // unchanged.
        if (other.CompareTag("Palisade") && transform.GetChild(1).gameObject.activeSelf)
        {
            transform.GetChild(0).gameObject.SetActive(true);
            transform.GetChild(1).gameObject.SetActive(false);

            other.transform.GetChild(0).gameObject.SetActive(true);
            other.transform.GetChild(1).gameObject.SetActive(false);
        }
    }
}
