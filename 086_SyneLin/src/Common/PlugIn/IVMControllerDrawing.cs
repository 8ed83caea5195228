/*
 * Lets callers request regeneration of the main and the detail scene.
 */
namespace SyneLin.Common.PlugIn
{
    public interface IVMControllerDrawing
    {
        void RaiseMainSceneRegenerate();
        void RaiseDetailSceneRegenerate();
    }
}
