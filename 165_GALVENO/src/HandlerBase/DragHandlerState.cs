/*
 * Lists the four drag handler states: None, Initialized, MouseDownOnObject, Dragged.
 */
namespace GALVENO.HandlerBase
{
    public enum DragHandlerState
    {
        None,
        Initialized,
        MouseDownOnObject,
        Dragged
    }
}
