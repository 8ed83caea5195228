using FrameModeler.DataProviderService.Data;
using FrameModeler.ViewModels;
using SyneLin.Common;
using SyneLin.WsBase.Controls;
using Unity;

namespace FrameModeler.Controls
{
    /// <summary>
    /// The frame modeler's data pane: the Ws presentation manager that follows the navigator and
    /// shows the current project's view model.
    /// </summary>
    public class PresentationManager : PresentationManagerBase<FrameData, MainViewModel>
    {
        public PresentationManager(IUnityContainer container, IWsPipe dalModel)
            : base(container, dalModel)
        {
        }
    }
}
