// Stand-in for Advance Steel's Runtime (host API, not served): the interface of an extension the host loads.
namespace Autodesk.AdvanceSteel.Runtime
{
    public interface IExtensionApplication
    {
        void Initialize();
        void Terminate();
    }
}
