// Namespaces that the connection modeller's start imports (using lines) but from which it uses no
// type. Declaring them lets those files compile as they are written.
namespace CI.Public.Connections.Import
{
}

namespace ConModeler.ContributionLicense
{
}

namespace ConModeler.InformationMessages
{
}

namespace EyeshotStarter
{
}

namespace SyneLin.Selection
{
}

namespace CI.Commands.Selection
{
}

namespace CI.ControlLibrary
{
}

namespace CI.ControlLibraryWpf.Interfaces
{
}

namespace CI.Scene3D.StarterDRW2D
{
}

namespace CI.Settings
{
}

namespace CI.WindowsPresentation
{
}

namespace ConModeler.ConnectionPlugIn.AnchorLayouting
{
}

namespace ConModeler.ConnectionPlugIn.Commands.Templates
{
}

namespace ConModeler.ConnectionPlugIn.DAL
{
}

namespace ConModeler.ConnectionPlugIn.DataContract.Metadata.Partial
{
}

namespace ConModeler.ConnectionPlugIn.DataContract.PDesign
{
}

namespace ConModeler.ConnectionPlugIn.Service.Helpers
{
}

namespace ConModeler.ConnectionPlugIn.Service.Scene2D
{
}

namespace ConModeler.ConnectionPlugIn.View.Helpers
{
}

namespace ConModeler.ConnectionPlugIn.View.Main
{
}

namespace ConModeler.DEV
{
}

namespace ConModeler.Data.DataContract
{
}

namespace ConModeler.Data.Models
{
}

namespace ConModeler.IDEA.Interface
{
}

namespace ConModeler.MainApp
{
}

namespace ConModeler.MainApp.Dialogs.CSVExport
{
}

namespace ConModeler.PlugIn.WsServer
{
}

namespace ConModeler.Plugin.IpcService
{
}

namespace ConModeler.RuntimeCommon
{
}

namespace ConModeler.Shared
{
}

namespace ConModeler.SolutionPlugIn.DAL
{
}

namespace ConModeler.SolutionPlugIn.Main
{
}

namespace ConModeler.UserControls
{
}

namespace GALVENO.ServicePresentationManager.Selection
{
}

namespace GALVENO.UI.Common.Controls.Ribbon
{
}

namespace GALVENO.UI.Common.Services.Settings
{
}

namespace GALVENO.UI.Services.Setup.MainSetup
{
}

namespace PrideZa.ConDesignProposer.Common.Models
{
}

namespace PrideZa.Data
{
}

namespace PrideZa.Plugin.Mapping
{
}

namespace PrideZa.SolutionProposer.VmServices
{
}

namespace SyneLin.CSS.Common
{
}

namespace SyneLin.Common.Data
{
}

namespace SyneLin.Common.Prism
{
}

namespace SyneLin.Common.Wcf
{
}

namespace SyneLin.Common.WsImport
{
}

namespace SyneLin.Common.WsImport.Metadata.Partial
{
}

namespace SyneLin.ConnectionCheckSetup
{
}

namespace SyneLin.ConnectionPresenter.Connection
{
}

namespace SyneLin.ConnectionSetup
{
}

namespace SyneLin.Connections.Data.View3D
{
}

namespace SyneLin.Connections.IO
{
}

namespace SyneLin.DataContractTools
{
}

namespace SyneLin.LibraryDxf
{
}

namespace SyneLin.MprlManager.Proxy
{
}

namespace SyneLin.Plugin
{
}

namespace SyneLin.PropertyGrid.DataView
{
}

namespace SyneLin.PropertyGrid.Publising
{
}

namespace SyneLin.WsBase.CommandsGUI
{
}

namespace SyneLin.WsBase.DiUtilities
{
}

namespace SyneLin.WsBase.FileSystem
{
}

namespace SyneLin.WsBase.ReportPugIn
{
}

namespace SyneLin.WsLibCssClient.LibraryEntities
{
}

namespace SyneLin.WsLibCssClient.Proxy
{
}

namespace SyneLin.WsLibCssClient.WsBimProvider
{
}

namespace ConCommon.ConBolt
{
}

namespace ConCommon.ConWeld
{
}

namespace ConDesign.Load
{
}

namespace ConnectionInternalData
{
}

namespace CI.Helpers
{
}

// Imported by ResultsGroup (the ribbon group of the results), which uses no type of theirs.
namespace CI.GraphicModel.Base
{
}

namespace IdeaStaCiCore.Modules.CommandManager
{
}

namespace WSDataEditorControls
{
}
