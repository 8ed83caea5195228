/*
 * Exposes the editor context now in effect as a single read-only property.
 */
namespace ConModeler.ConnectionPlugIn
{
    public interface IConnectionEditorContextProvider
    {
        IConnectionEditorContext ActualContext { get; }
    }
}
