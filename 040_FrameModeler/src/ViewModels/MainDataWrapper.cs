using System.Collections.Generic;
using FrameModeler.DataProviderService.Data;
using SyneLin.Common;
using SyneLin.WsLibCssClient;
using SyneLin.WsLibCssService;
using Unity;

namespace FrameModeler.ViewModels
{
    /// <summary>
    /// The wrappers of the project's frame data that the panes edit: its cross-sections (with
    /// the current one), in the units of the library.
    /// </summary>
    public class MainDataWrapper
    {
        public MainDataWrapper(IUnityContainer container, FrameData data)
        {
            CrossSection = new DiWrapperDictionary<CrossSectionData, CssDiWrapper>(container, data.CrossSection, "CrossSection", false);
        }

        public IDictionary<int, IUnitData> Units => SyneLin.Common.Units.LibraryI;

        public DiWrapperDictionary<CrossSectionData, CssDiWrapper> CrossSection { get; private set; }
    }
}
