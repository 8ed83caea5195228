/*
 * Declares the two ways an input handler stops: ending or cancelling.
 */
namespace GALVENO.HandlerBase
{
    public interface IInputHandler
    {
        void EndAction();

        void CancelAction();
    }
}
