// Namespaces that the DRD editor's files import (using lines) and that no file declares.
// Declaring them lets those files compile past their using lines; a type such a file names from one of them and that no file declares is still missing.
namespace SyneLin.Toolbox
{
}

namespace SyneLin.WsLibCss
{
}

namespace DRDModeler.DataProviderService.BasicDataTypes
{
}

namespace DRDModeler.ViewModelCommon
{
}

namespace SyneLin.WsCommon.PlugIn
{
}

namespace SyneLin.PlugIn.Framework.Controls
{
}

namespace SyneLin.WsLibCssClient.Constants
{
}

namespace DRDModeler.Main.ViewModel
{
}

namespace DRDModeler.Settings
{
}

namespace PrideZa.Imageating
{
}

namespace PrideZa.Generics
{
}

namespace CI.CommonUI.TreeNode
{
}

namespace CI.ControlLibraryWpf.Dg.Columns
{
}

namespace CI.ControlLibraryWpf.Ribbon
{
}

namespace CI.DataTypes
{
}

namespace DRDModeler.DRDDataHolders
{
}

namespace DRDModeler.DRDDataProvider
{
}

namespace DRDModeler.DRDModelView
{
}

namespace DRDModeler.DRDPlugIn.Drawing
{
}

namespace DRDModeler.DRDPlugIn.Extensions
{
}

namespace DRDModeler.DRDPlugIn.ImperfectionFM
{
}

namespace DRDModeler.DRDPlugIn.ImperfectionMCG
{
}

namespace DRDModeler.DRDPlugIn.ImperfectionPC
{
}

namespace DRDModeler.DRDPlugIn.Main
{
}

namespace DRDModeler.DRDPlugIn.OutLimitStates
{
}

namespace DRDModeler.DRDPlugIn.PartiallyLoadedArea
{
}

namespace DRDModeler.DRDPlugIn.Scene3D
{
}

namespace DRDModeler.DRDPlugIn.Utils
{
}

namespace DRDModeler.DRDPlugIn._00_Main.Commands
{
}

namespace DRDModeler.DRDPlugIn._03_Bomview
{
}

namespace DRDModeler.DRDPlugIn._03_Reinforcement.VM
{
}

namespace DRDModeler.DRDPlugIn._04_Check.VM.CheckResult
{
}

namespace DRDModeler.DRDesign
{
}

namespace DRDModeler.DRDesign.CrossSectionDesign.CrossSectionMembers
{
}

namespace DRDModeler.DataProvider
{
}

namespace DRDModeler.DockingAdapter
{
}

namespace DRDModeler.EyeshotWindows.Emulation
{
}

namespace DRDModeler.GeometryDesign
{
}

namespace DRDModeler.HeaderParsing.LogMessages
{
}

namespace DRDModeler.InfoControls
{
}

namespace DRDModeler.IronConcrete.ViewModels
{
}

namespace DRDModeler.IronConcrete.Views
{
}

namespace DRDModeler.IronConcrete.Views.SettingsDialog
{
}

namespace DRDModeler.LoadsPresentation
{
}

namespace DRDModeler.Main.Framework
{
}

namespace DRDModeler.MathGraph
{
}

namespace DRDModeler.ModelObject
{
}

namespace DRDModeler.ModelViewModels
{
}

namespace DRDModeler.ModelerCommands
{
}

namespace DRDModeler.Operations
{
}

namespace DRDModeler.PresentationModel
{
}

namespace DRDModeler.ReinforDesign
{
}

namespace DRDModeler.Res
{
}

namespace DRDModeler.ZalteRexProjecting.Calculations
{
}

namespace InternalUIControllers
{
}

namespace Main.Ribbon
{
}

namespace PrideZa.BasicPluginService
{
}

namespace PrideZa.BasicPluginService.PluginOutput
{
}

namespace PrideZa.BasicPluginService.Projects
{
}

namespace PrideZa.Common.Api.Contract
{
}

namespace PrideZa.SyneLinClient
{
}

namespace PubSubEvents
{
}

namespace RibbonMenus
{
}

namespace ServiceClientCssWrapper
{
}

namespace ServiceStubs.AssemblyEditorService
{
}

namespace SyneLin.Common.CRSC
{
}

namespace SyneLin.Common.DRDesign
{
}

namespace SyneLin.Common.DRDesign.BasicTypes
{
}

namespace SyneLin.Common.DRDesign.Checks.SpringBreakageCheck
{
}

namespace SyneLin.Common.DRDesign.DataConfig
{
}

namespace SyneLin.Common.EC2
{
}

namespace SyneLin.Common.Help
{
}

namespace SyneLin.Common.OsUtils
{
}

namespace SyneLin.Common.PropertyGrid
{
}

namespace SyneLin.Common.StaticVMResolver
{
}

namespace SyneLin.Common.UIServices
{
}

namespace SyneLin.CommonGUI
{
}

namespace SyneLin.Controls.Commands
{
}

namespace SyneLin.Controls.CssLib
{
}

namespace SyneLin.Controls.Helpers
{
}

namespace SyneLin.Controls.LayoutGridN
{
}

namespace SyneLin.Controls.Loc
{
}

namespace SyneLin.Controls.RadDataGrid
{
}

namespace SyneLin.CoreWs
{
}

namespace SyneLin.DRDModeler.Common.Print3d_DocumentTemplates.Description.TabIntensity
{
}

namespace SyneLin.DRDModeler.DataProviderService
{
}

namespace SyneLin.DRDesign.Common.Plugin
{
}

namespace SyneLin.DRDesign.Data.Reinforcement
{
}

namespace SyneLin.DRDesign.DataSource
{
}

namespace SyneLin.DRDesign.Drd
{
}

namespace SyneLin.DRDesign.Mesh2D
{
}

namespace SyneLin.DRDesign.Report
{
}

namespace SyneLin.DRDesign.WsDataLib
{
}

namespace SyneLin.DRDesignPresenter.Interfaces
{
}

namespace SyneLin.DRDesignPresenter.Presenter
{
}

namespace SyneLin.DRDesignPresenter.Settings
{
}

namespace SyneLin.DRDesignPresenter.Style
{
}

namespace SyneLin.DRDesignPresenter.ViewModels
{
}

namespace SyneLin.DRDesignPresenter.WidgetsWindow
{
}

namespace SyneLin.DisplayData
{
}

namespace SyneLin.DisplayDataJson
{
}

namespace SyneLin.IdeaBaseEventArgs
{
}

namespace SyneLin.IdeaBaseValue
{
}

namespace SyneLin.IdeaProject.CommonService
{
}

namespace SyneLin.IdeaProject.Plugin
{
}

namespace SyneLin.IdeaProject.Plugin.MprlEditor
{
}

namespace SyneLin.IdeaProject.Services
{
}

namespace SyneLin.IdeaProject.Tasks.TaskEditor
{
}

namespace SyneLin.IdeaProject.Tasks.TaskEditor.DRDEditor
{
}

namespace SyneLin.LinearAnalysis
{
}

namespace SyneLin.Models.Data.Shared
{
}

namespace SyneLin.MprlManager.DataProvider
{
}

namespace SyneLin.OOModel
{
}

namespace SyneLin.OptimizationModelCSS
{
}

namespace SyneLin.Primitives.BasicTypes
{
}

namespace SyneLin.Product
{
}

namespace SyneLin.ReportCreation
{
}

namespace SyneLin.TaskItems
{
}

namespace SyneLin.ToolboxCommon
{
}

namespace SyneLin.ViewModel
{
}

namespace SyneLin.WpfApplication.Ribbon
{
}

namespace SyneLin.WsBase.CheckList
{
}

namespace SyneLin.WsBase.Controls.Di
{
}

namespace SyneLin.WsBase.Controls.Di.Reinfor
{
}

namespace SyneLin.WsBase.PropertyGrid
{
}

namespace SyneLin.WsBase.VMized
{
}

namespace SyneLin.WsCommon.Enums
{
}

namespace SyneLin.WsLib.CmdP_DataChange
{
}

namespace SyneLin.WsLibDesign
{
}

namespace SyneLin.WsLibMat
{
}

namespace CI.GraphicModel.Geometry
{
}

namespace CI.UserRegistry.Check
{
}

namespace DRDModeler.Controller
{
}

namespace DRDModeler.DRDPlugIn._04_Check.Model
{
}

namespace SyneLin.Common.DRDesign.Model
{
}

namespace SyneLin.IdeaProject.Plugin.MprlEditor.Model
{
}

namespace SyneLin.MprlManager.Export
{
}

namespace SyneLin.CheckInput.Data
{
}
