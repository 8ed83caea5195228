/*
 * Exposes a single readable and writable integer named ActualId.
 */
namespace ConModeler.ConnectionPlugIn
{
    public interface ISelectOpCmdProp
    {
        int ActualId { get; set; }
    }
}
