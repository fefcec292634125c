/*
 * Raises the OnDrag UnityEvent once each time a drag starts on this object, and does nothing while
 * the drag moves.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class DragCover : MonoBehaviour, IBeginDragHandler, IDragHandler
{
    public UnityEvent OnDrag;

    public void OnBeginDrag(PointerEventData eventData)
    {
        if(OnDrag != null)
        {
            OnDrag.Invoke();
        }
    }

    /// <summary>
    /// This empty handler has to be there, because Unity only sends the begin-drag call to objects
    /// that handle dragging; it is written as an explicit interface member because the public field
    /// is already named OnDrag.
    /// </summary>
    void IDragHandler.OnDrag(PointerEventData eventData)
    {
    }
}
