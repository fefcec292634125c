/*
 * Turns an object into a source of copies: pressing the mouse on it spawns a clone, dragging moves
 * the clone with the cursor and releasing leaves it in place, where a later click deletes it. The
 * nested Draggable handles the mouse callbacks and records one-frame flags, and Decoration.Update
 * reads them to fire its three UnityEvents.
 */
using UnityEngine;
using UnityEngine.Events;

public class Decoration : MonoBehaviour
{
    [SerializeField]
    private UnityEvent _onDragging;
    [SerializeField]
    private UnityEvent _onStartDragging;
    [SerializeField]
    private UnityEvent _onStopDragging;

    public void OnDragging()
    {
        _onDragging.Invoke();
    }

    public void OnStartDragging()
    {
        _onStartDragging.Invoke();
    }

    public void OnStopDragging()
    {
        _onStopDragging.Invoke();
    }

    private void Start()
    {
        // RequireComponent on Draggable makes Unity add a BoxCollider and Rigidbody if the object
        // lacks them.
        gameObject.AddComponent<Draggable>();
    }

    private void Update()
    {
        var draggable = GetComponent<Draggable>();

        // The flags last one frame: Draggable.LateUpdate clears them after every Update has run.
        if (draggable.Dragging)
        {
            OnDragging();
        }

        if (draggable.MouseDown)
        {
            OnStartDragging();
        }

        if (draggable.MouseUp)
        {
            OnStopDragging();
        }
    }

    [RequireComponent(typeof(BoxCollider))]
    [RequireComponent(typeof(Rigidbody))]
    private class Draggable : MonoBehaviour
    {
        private bool dragging = false;
        private bool mouseDown = false;
        private bool mouseUp = false;

        private Vector3 _startPosition;
        private GameObject _clone;

        public bool Dragging { get => dragging; set => dragging = value; }
        public bool MouseDown { get => mouseDown; set => mouseDown = value; }
        public bool MouseUp { get => mouseUp; set => mouseUp = value; }

        private void Start()
        {
            var rb = GetComponent<Rigidbody>();
            rb.useGravity = false;
            rb.freezeRotation = true;

            var bx = GetComponent<BoxCollider>();
            bx.isTrigger = true;
            // Gravity off and a trigger collider keep the object from falling or pushing other
            // bodies while it still receives mouse callbacks.
            bx.size = new Vector3(100, 100, 200);

            _startPosition = transform.position;
        }

        private void OnMouseDown()
        {
            // The clone goes under this object's great-grandparent, so at least three ancestors
            // are required or this throws.
            _clone = Instantiate(gameObject, transform.parent.parent.parent);

            Destroy(_clone.GetComponent<Decoration>());
            // Stripping these stops the clone from spawning clones of its own when clicked.
            Destroy(_clone.GetComponent<Draggable>());

            mouseDown = true;
        }

        private void OnMouseDrag()
        {
            var position = Input.mousePosition;
            position.z = 10;

            _clone.transform.position = Camera.main.ScreenToWorldPoint(position);

            dragging = true;
        }

        private void OnMouseUp()
        {
            // Once placed, the clone deletes itself on its next mouse press.
            _clone.AddComponent<RemoveDraggable>();

            mouseUp = true;
        }

        private void LateUpdate()
        {
            dragging = false;
            mouseDown = false;
            mouseUp = false;
        }

        private class RemoveDraggable : MonoBehaviour
        {
            private void OnMouseDown()
            {
                Destroy(gameObject);
            }
        }
    }
}
