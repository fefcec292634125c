/*
 * A GraphicRaycaster whose sort order priority is fixed at 10, and the event system ranks its hits
 * against other raycasters by that value.
 */
using UnityEngine.UI;

public class PriorityGraphicRaycaster : GraphicRaycaster
{
    private int _priority = 10;
    public override int sortOrderPriority
    {
        get { return _priority; }
    }
}
