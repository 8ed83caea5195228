using SyneLin.WsBase;
using Unity;

namespace SyneLin.WsLib.PlugIn
{
    /// <summary>
    /// The view model of a library item's data (the code setup of an editor's data, …) over its
    /// wrapper.
    /// </summary>
    public class WsLibDataVM<T> : DiViewModel<WsLibDataWr<T>> where T : WsLibData
    {
        public WsLibDataVM(IUnityContainer container) : base(container)
        {
        }
    }
}
