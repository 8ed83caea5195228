// Namespaces that the DRD service's files import (using lines) and that no file declares.
// Declaring them lets those files compile past their using lines; a type such a file names from one of them and that no file declares is still missing.
namespace CI.ControlLibrary
{
}

namespace CI.WpfApp.BasicUtilities
{
}

namespace SyneLin.WsBase.UI
{
}

namespace GALVENO.Services.PlugIn
{
}

namespace SyneLin.Common.Translation
{
}

namespace SyneLin.WsBase.Data
{
}

namespace GALVENO.StructModel.Loading.NodalLoads
{
}

namespace CI.Compound.Collections
{
}

namespace GALVENO.StructModel.Loading.Combinations
{
}

namespace SyneLin.WsBase.DataProvider.Interface
{
}

namespace CI.LibrariesPresentation.LibraryTree
{
}

namespace GALVENO.StructModel.Analytic.Connections.Connector
{
}

namespace GALVENO.StructModel.Geometry.Shape
{
}

namespace DRDModeler.Report.HtmlReport.Tools
{
}

namespace AnalysisModel.Expressions
{
}

namespace AnalysisModel.Hatch.Settings
{
}

namespace CI.Base
{
}

namespace CI.CalcTaskObjCompositor
{
}

namespace CI.CalcTaskTypes
{
}

namespace CI.CommonUI.Config
{
}

namespace CI.CommonUI.DataManipulation
{
}

namespace CI.CommonUI.DataManipulation.Table
{
}

namespace CI.CommonUI.Dialogs.Forms
{
}

namespace CI.CommonUI.Renderer2D
{
}

namespace CI.ConcreteSetup.Data.Concrete
{
}

namespace CI.ConcreteSetup.StandardReinfDWG
{
}

namespace CI.ConcreteSetup.Translation
{
}

namespace CI.ControlLibraryWpf.Controllers.Base
{
}

namespace CI.ControlLibraryWpf.Dialogs
{
}

namespace CI.ControlLibraryWpf.Dialogs.FileBased
{
}

namespace CI.ControlLibraryWpf.Dialogs.FileBased.Widgets
{
}

namespace CI.Controls.Common.Helpers
{
}

namespace CI.CrossSectionPresentation
{
}

namespace CI.DXFReader
{
}

namespace CI.Diagnostics.WPF
{
}

namespace CI.EyeshotAdapter.Model3D
{
}

namespace CI.EyeshotAdapter.Wrappers
{
}

namespace CI.EyeshotStarter
{
}

namespace CI.EyeshotStarter.Graphics
{
}

namespace CI.EyeshotStarter.Wrappers
{
}

namespace CI.GMessage
{
}

namespace CI.GeomModel
{
}

namespace CI.GeomModel.Bim.AnalyticalModel
{
}

namespace CI.Graph.Layout
{
}

namespace CI.Graphic2D.Presentation
{
}

namespace CI.GraphicModel.CalcTask
{
}

namespace CI.GraphicModel.DataHolders
{
}

namespace CI.GraphicModel.DiagramResults
{
}

namespace CI.GraphicModel.DrawFromData
{
}

namespace CI.GraphicModel.Graphic3DModel.Core
{
}

namespace CI.GraphicModel.Selection
{
}

namespace CI.GraphicModel.ShowFromWS
{
}

namespace CI.LibrariesPresentation.Manufacturers.Communication
{
}

namespace CI.LibrariesPresentation.ShowFromWs.DrawFromData
{
}

namespace CI.LibrariesPresentationWpf
{
}

namespace CI.LoadingAndLimits
{
}

namespace CI.Localization
{
}

namespace CI.Material.PlugInTools
{
}

namespace CI.MaterialDRD
{
}

namespace CI.OpenModel.Bridge
{
}

namespace CI.OpenModel.Bridge.Extensions
{
}

namespace CI.PictureGalleryUI
{
}

namespace CI.PresentationCommon
{
}

namespace CI.SceneDrw2D.MetaFileConverter
{
}

namespace CI.ServicesTypes
{
}

namespace CI.SimpleIniFile
{
}

namespace CI.SolverPresent.VisualizationHelper
{
}

namespace CI.Tools.Exceptions
{
}

namespace CI.Tools.Geom3D
{
}

namespace CI.UIControls.UntEdtControl.FinalFrm
{
}

namespace CI.WSLib
{
}

namespace CI.WebServices
{
}

namespace CI.Widget
{
}

namespace CI.WidgetPresentation
{
}

namespace CI.WindowsForms
{
}

namespace CI.WsServiceReports.Rtf
{
}

namespace CI.WsTools
{
}

namespace CalcServer
{
}

namespace CommonUI.Windows.SceneControl
{
}

namespace ConnectionIntegration
{
}

namespace DRDDataProviderService.DRD1
{
}

namespace DRDDataProviderService.DRD1.PUHCore
{
}

namespace DRDDataProviderService.Extensions
{
}

namespace DRDModeler.Applic
{
}

namespace DRDModeler.Common.AboutBox
{
}

namespace DRDModeler.Comparison
{
}

namespace DRDModeler.ConnectionIntegration
{
}

namespace DRDModeler.DRDControls.Commands
{
}

namespace DRDModeler.DRDControls.ViewModels
{
}

namespace DRDModeler.DRDExportGeometry
{
}

namespace DRDModeler.DRDPlugIn.Analysis
{
}

namespace DRDModeler.DRDPlugIn.Commands
{
}

namespace DRDModeler.DRDPlugIn.Commands.Design
{
}

namespace DRDModeler.DRDPlugIn.ConnectionIntegration
{
}

namespace DRDModeler.DRDPlugIn.ContractConvertorsFromV2
{
}

namespace DRDModeler.DRDPlugIn.ContractConvertorsToV2
{
}

namespace DRDModeler.DRDPlugIn.Core
{
}

namespace DRDModeler.DRDPlugIn.Factory
{
}

namespace DRDModeler.DRDPlugIn.FileExport
{
}

namespace DRDModeler.DRDPlugIn.Nodes
{
}

namespace DRDModeler.DRDPlugIn.PipePrincipalStresses
{
}

namespace DRDModeler.DRDPlugIn.SModel
{
}

namespace DRDModeler.DRDPlugIn.Service.DRDDraw
{
}

namespace DRDModeler.DRDPlugIn.Service.EventAggregatorCommunication
{
}

namespace DRDModeler.DRDPlugIn.Service.EyeShotDraw
{
}

namespace DRDModeler.DRDPlugIn.Service.Helper
{
}

namespace DRDModeler.DRDPlugIn.Service.Scene3D.Import
{
}

namespace DRDModeler.DRDPlugIn.Service.Tools
{
}

namespace DRDModeler.DRDPlugIn.Services
{
}

namespace DRDModeler.DRDPlugIn.TemplateFileService
{
}

namespace DRDModeler.DRDPlugIn.ldDialogs
{
}

namespace DRDModeler.DRDPlugin.ErrorMessage
{
}

namespace DRDModeler.Data.AppContents
{
}

namespace DRDModeler.Data.SelectionIsolines
{
}

namespace DRDModeler.Data.Wrappers
{
}

namespace DRDModeler.Data.Wrappers.ShearCheck
{
}

namespace DRDModeler.DataProviderService.DRDDataProvider
{
}

namespace DRDModeler.DataWs
{
}

namespace DRDModeler.DataWs.CollectionsData
{
}

namespace DRDModeler.DrwConvertor
{
}

namespace DRDModeler.DynamicXmlSerialization
{
}

namespace DRDModeler.ErrorLog
{
}

namespace DRDModeler.Extensions
{
}

namespace DRDModeler.EyeContract
{
}

namespace DRDModeler.GraphicModel
{
}

namespace DRDModeler.GraphicModelExt
{
}

namespace DRDModeler.ModelData.EditorItem
{
}

namespace DRDModeler.Models
{
}

namespace DRDModeler.Presenter
{
}

namespace DRDModeler.Presenter._2D
{
}

namespace DRDModeler.PropertyEditor
{
}

namespace DRDModeler.ReportOutput
{
}

namespace DRDModeler.ViewModels
{
}

namespace DRDModeler.ViewModels.CheckTables
{
}

namespace DRDModeler.Wizard
{
}

namespace DRDModeler.Wizard.V3
{
}

namespace DRDModeler._2D
{
}

namespace DRDPlugInModeler
{
}

namespace DrwConvertor.Presenters
{
}

namespace Eyeshot.Transformers.Wrappers
{
}

namespace GALVENO.Presenter.Eyeshot.Visualisation.Models
{
}

namespace GALVENO.Presenter.GraphicsWindow
{
}

namespace GALVENO.Presenter.GraphicsWindow.ParameterPage
{
}

namespace GALVENO.Presenter.GraphicsWindow.ParameterPage.ViewModel
{
}

namespace GALVENO.Presenter.GraphicsWindow.ParameterPageEditors.RepeatingControl
{
}

namespace GALVENO.Presenter.Viewer
{
}

namespace GALVENO.Presenter.Viewer.WpfControl.Models
{
}

namespace GALVENO.Services.Output.Concrete.ACI
{
}

namespace GALVENO.Services.Output.Steel.ACI
{
}

namespace GALVENO.Services.ServicesCommon
{
}

namespace GALVENO.Services.Setup.Concrete.ACI
{
}

namespace GALVENO.Services.Setup.Concrete.AssightReport
{
}

namespace GALVENO.StructModel.CrossSection
{
}

namespace GALVENO.StructModel.Drawing
{
}

namespace GALVENO.StructModel.Material.Concrete
{
}

namespace GALVENO.StructModel.Representation.Wpf
{
}

namespace GALVENO.StructModel.SW
{
}

namespace GALVENO.StructModel.SW.Drawing2D.Drawing
{
}

namespace GALVENO.StructModel.Sections.Concrete
{
}

namespace GALVENO.StructModel.Services.MomentCurvature
{
}

namespace GALVENO.StructModel.Services.NonLinearAnalysis.Validation
{
}

namespace GALVENO.StructModel.Services.Serialization
{
}

namespace GALVENO.StructModel.Sync.Tools
{
}

namespace GALVENO.StructModel.TemplateFile
{
}

namespace GALVENO.UI.ReportTools.ProtocolChapter
{
}

namespace GALVENO.UI.StructModel.Libraries.Material.Style
{
}

namespace HDSolverW32
{
}

namespace IdeaVisualisationForVS.UIIntegration
{
}

namespace K2SMainEngine
{
}

namespace K2SPresentation
{
}

namespace K2SUI.Interface
{
}

namespace K2SUI.Templates
{
}

namespace LoadCombinationsModelBuilder
{
}

namespace MatFc
{
}

namespace MatFc.Fibers
{
}

namespace MatSettings
{
}

namespace MatSt
{
}

namespace MemberLoadProperties
{
}

namespace ModelerConnector
{
}

namespace PrideZa.BackgroundServices.BackgroundTasks
{
}

namespace PrideZa.BackgroundServices.Logger
{
}

namespace PrideZa.BaseClasses
{
}

namespace PrideZa.BimBeam
{
}

namespace PrideZa.BlockEditorTcpService
{
}

namespace PrideZa.ClientDataManager
{
}

namespace PrideZa.ClientDataManager.ClientModel
{
}

namespace PrideZa.Common.OpenModel
{
}

namespace PrideZa.DB.PgMapping
{
}

namespace PrideZa.DRDesign
{
}

namespace PrideZa.DRDesign.Reinforcement
{
}

namespace PrideZa.DRDesignCalculatorService.BridgeWs
{
}

namespace PrideZa.DRDesignConcreteCore.StrengthCalculator.ULS
{
}

namespace PrideZa.DataProviderService
{
}

namespace PrideZa.DataProviderService.Imp
{
}

namespace PrideZa.Foundation.Model2D
{
}

namespace PrideZa.Plugin.Messages.Enums
{
}

namespace PrideZa.Plugin.Reports
{
}

namespace PrideZa.ReportTools.Report
{
}

namespace PrideZa.ResultsComponents
{
}

namespace PrideZa.Safnull
{
}

namespace PrideZa.TextTranslator
{
}

namespace PrideZa.Trace
{
}

namespace PrideZa.WsStructuralModelTools
{
}

namespace ReportOescTools
{
}

namespace ServicePresentationTypes.Graphics
{
}

namespace Services.BasicTypes
{
}

namespace StaticScriptCalcClearScript.Messages
{
}

namespace StructuralModelTools.ModelTools
{
}

namespace StructuralModelTools.ModelTools.Abstractions
{
}

namespace SyneLin.AnalyticalModel
{
}

namespace SyneLin.AnalyticalModel.IdealizedPr
{
}

namespace SyneLin.BaseCore
{
}

namespace SyneLin.CBaseUI
{
}

namespace SyneLin.CSBasicTypes
{
}

namespace SyneLin.Common.Helper
{
}

namespace SyneLin.ConcreteBuilder.ConcreteBlock
{
}

namespace SyneLin.ConcreteBuilder.Data.CoBrick
{
}

namespace SyneLin.ConcreteBuilder.Data.CoPoly
{
}

namespace SyneLin.Contract
{
}

namespace SyneLin.Contract.UndoStorage
{
}

namespace SyneLin.Controls.Controls2D
{
}

namespace SyneLin.Controls.Error
{
}

namespace SyneLin.Controls.LogControl
{
}

namespace SyneLin.Controls.Settings
{
}

namespace SyneLin.Controls.Widgets
{
}

namespace SyneLin.CssLink
{
}

namespace SyneLin.DRDSEditor
{
}

namespace SyneLin.DRDesign.AnalyticalModel
{
}

namespace SyneLin.DRDesign.Calculator
{
}

namespace SyneLin.DRDesign.Connection
{
}

namespace SyneLin.DRDesign.Convertor
{
}

namespace SyneLin.DRDesign.CrossSection
{
}

namespace SyneLin.DRDesign.CrossSectionDrw
{
}

namespace SyneLin.DRDesign.DataModel.RCCrssSect
{
}

namespace SyneLin.DRDesign.Endpoints.Support.Spring
{
}

namespace SyneLin.DRDesign.Enums
{
}

namespace SyneLin.DRDesign.Functions
{
}

namespace SyneLin.DRDesign.Input
{
}

namespace SyneLin.DRDesign.Integration
{
}

namespace SyneLin.DRDesign.LegacyAdapter2D
{
}

namespace SyneLin.DRDesign.Material
{
}

namespace SyneLin.DRDesign.MaterialLib
{
}

namespace SyneLin.DRDesign.OpenModel.ModelConnections
{
}

namespace SyneLin.DRDesign.Operation
{
}

namespace SyneLin.DRDesign.PUHCore
{
}

namespace SyneLin.DRDesign.ProjectLibrary
{
}

namespace SyneLin.DRDesign.Reinforcement
{
}

namespace SyneLin.DRDesign.ReinforcementProvider
{
}

namespace SyneLin.DRDesign.Resource
{
}

namespace SyneLin.DRDesign.Results
{
}

namespace SyneLin.DRDesign.ScriptTool
{
}

namespace SyneLin.DRDesign.SolverLogger
{
}

namespace SyneLin.DRDesign.Tools
{
}

namespace SyneLin.DRDesign.Util
{
}

namespace SyneLin.DRDesign.VirtualGeometry
{
}

namespace SyneLin.DRDesign.XmlConvertors
{
}

namespace SyneLin.DRDesignBuilder
{
}

namespace SyneLin.DRDesignBuilder.BuilderEnums
{
}

namespace SyneLin.DRDesignBuilder.DataWs
{
}

namespace SyneLin.DRDesignBuilder.Draw
{
}

namespace SyneLin.DRDesignBuilder.Result.Graph
{
}

namespace SyneLin.DRDesignBuilder.ViewModel
{
}

namespace SyneLin.DRDesignCalculator.AutoDesign
{
}

namespace SyneLin.DRDesignCalculator.CSA
{
}

namespace SyneLin.DRDesignCalculator.Calculation
{
}

namespace SyneLin.DRDesignCalculator.Calculator
{
}

namespace SyneLin.DRDesignCalculator.Check.Concrete
{
}

namespace SyneLin.DRDesignCalculator.CheckHandlerData
{
}

namespace SyneLin.DRDesignCalculator.CheckMembers
{
}

namespace SyneLin.DRDesignCalculator.Controlers
{
}

namespace SyneLin.DRDesignCalculator.DRDCalculatorDTO
{
}

namespace SyneLin.DRDesignCalculator.Exceptions
{
}

namespace SyneLin.DRDesignCalculator.IfcConvert
{
}

namespace SyneLin.DRDesignCalculator.Input
{
}

namespace SyneLin.DRDesignCalculator.Interface
{
}

namespace SyneLin.DRDesignCalculator.Message
{
}

namespace SyneLin.DRDesignCalculator.Msg
{
}

namespace SyneLin.DRDesignCalculator.Report
{
}

namespace SyneLin.DRDesignCalculator.Request
{
}

namespace SyneLin.DRDesignCalculator.Result.Concrete
{
}

namespace SyneLin.DRDesignCalculator.Result.Concrete.Evaluations
{
}

namespace SyneLin.DRDesignCalculator.Result.ConcreteStress
{
}

namespace SyneLin.DRDesignCalculator.Result.Extensions
{
}

namespace SyneLin.DRDesignCalculator.Result.Helpers
{
}

namespace SyneLin.DRDesignCalculator.Result.Reinforcement
{
}

namespace SyneLin.DRDesignCalculator.Result.Reinforcement.Eachreinforcementbar
{
}

namespace SyneLin.DRDesignCalculator.Result.Tendon
{
}

namespace SyneLin.DRDesignCalculator.ScenesSetup
{
}

namespace SyneLin.DRDesignCalculator.Scripts
{
}

namespace SyneLin.DRDesignCalculator.Section
{
}

namespace SyneLin.DRDesignCalculator.Serializable
{
}

namespace SyneLin.DRDesignCalculator.Setting
{
}

namespace SyneLin.DRDesignCalculator.ShearProvider
{
}

namespace SyneLin.DRDesignCalculator.ShearProvider.Algorithm
{
}

namespace SyneLin.DRDesignCalculator.ShearProvider.Results
{
}

namespace SyneLin.DRDesignCalculator.ShearProvider.Setup
{
}

namespace SyneLin.DRDesignCalculator.Solver
{
}

namespace SyneLin.DRDesignCalculator.Tools.BondModel
{
}

namespace SyneLin.DRDesignCalculator.Wrapper
{
}

namespace SyneLin.DRDesignCalculator.XmlConvert
{
}

namespace SyneLin.DRDesignCalculator2.BridgeService
{
}

namespace SyneLin.DRDesignCalculatorEnums
{
}

namespace SyneLin.DRDesignCalculatorService
{
}

namespace SyneLin.DRDesignCalculatorTranslator.Interface
{
}

namespace SyneLin.DRDesignDRModel2D
{
}

namespace SyneLin.DRDesignDRModel2DClearSript.GeneralFace
{
}

namespace SyneLin.DRDesignDRModel2DClearSript.IfcImport
{
}

namespace SyneLin.DRDesignFast
{
}

namespace SyneLin.DRDesignGeometry
{
}

namespace SyneLin.DRDesignModel
{
}

namespace SyneLin.DRDesignModel.WsGeometry
{
}

namespace SyneLin.DRDesignModel2DCore
{
}

namespace SyneLin.DRDesignModify
{
}

namespace SyneLin.DRDesignPresenter.Cad
{
}

namespace SyneLin.DRDesignPresenter.Cad.Designer
{
}

namespace SyneLin.DRDesignPresenter.CaseData
{
}

namespace SyneLin.DRDesignPresenter.CheckCombinations.ViewModel
{
}

namespace SyneLin.DRDesignPresenter.Commands
{
}

namespace SyneLin.DRDesignPresenter.DRDLegendItem
{
}

namespace SyneLin.DRDesignPresenter.DRDLegendItem.Section
{
}

namespace SyneLin.DRDesignPresenter.DRModel2D
{
}

namespace SyneLin.DRDesignPresenter.DRPlugIn
{
}

namespace SyneLin.DRDesignPresenter.Default
{
}

namespace SyneLin.DRDesignPresenter.Drw2D
{
}

namespace SyneLin.DRDesignPresenter.EquationDrawing
{
}

namespace SyneLin.DRDesignPresenter.Extensions
{
}

namespace SyneLin.DRDesignPresenter.Graph.Action
{
}

namespace SyneLin.DRDesignPresenter.Graph.Adapters
{
}

namespace SyneLin.DRDesignPresenter.Graph.Eyeshot2D
{
}

namespace SyneLin.DRDesignPresenter.KSystem
{
}

namespace SyneLin.DRDesignPresenter.KSystem.Prestress
{
}

namespace SyneLin.DRDesignPresenter.LoadEffects
{
}

namespace SyneLin.DRDesignPresenter.MemberCss
{
}

namespace SyneLin.DRDesignPresenter.MemberCss2D
{
}

namespace SyneLin.DRDesignPresenter.Model2D
{
}

namespace SyneLin.DRDesignPresenter.PaletteSettings
{
}

namespace SyneLin.DRDesignPresenter.Report
{
}

namespace SyneLin.DRDesignPresenter.ResultTable
{
}

namespace SyneLin.DRDesignPresenter.ScriptExport
{
}

namespace SyneLin.DRDesignPresenter.Text
{
}

namespace SyneLin.DRDesignReport
{
}

namespace SyneLin.DRDesignService
{
}

namespace SyneLin.DRDesignService.Publisher
{
}

namespace SyneLin.DRDesignTemplates
{
}

namespace SyneLin.DRDesignTemplates.Settings.FF
{
}

namespace SyneLin.DRDesignTranslators
{
}

namespace SyneLin.DRModel2DResultsClearScript
{
}

namespace SyneLin.DataAnalysis
{
}

namespace SyneLin.IdeaProject.Drawing
{
}

namespace SyneLin.IdeaProject.Drawing.Adapters
{
}

namespace SyneLin.IdeaProject.Drawing.TreeScene.DrawingItems
{
}

namespace SyneLin.IdeaProject.Drawing.TreeScene.DrawingItems.Statica
{
}

namespace SyneLin.IdeaProject.Drawing.TreeScene.DrawingItems.Statica.Crossections
{
}

namespace SyneLin.IdeaProject.Drawing.TreeScene.DrawingItems.Statica.LoadEffects
{
}

namespace SyneLin.IdeaProject.Drawing.UndoActions
{
}

namespace SyneLin.IdeaProject.Management
{
}

namespace SyneLin.IdeaProject.Wrappers
{
}

namespace SyneLin.LibDesign.Actions
{
}

namespace SyneLin.PartsSupplierData
{
}

namespace SyneLin.PictureGallery.Gallery
{
}

namespace SyneLin.PictureGalleryUI
{
}

namespace SyneLin.SyneLinCommand
{
}

namespace SyneLin.UI.ViewModel
{
}

namespace SyneLin.WsBaseCore.OperationsResults
{
}

namespace SyneLin.WsDRDesignServiceBase
{
}

namespace SyneLin.WsLib.DRDesignAppRunner
{
}

namespace SyneLin.WsLibCssService.Models.CrossSection
{
}

namespace SyneLin.WsLibCssServiceModel
{
}

namespace SyneLin.WsLibCssSolver
{
}

namespace SyneLin.WsLibMatService
{
}

namespace SyneLin.WsLibMatService.Models.Material
{
}

namespace SyneLin.WsOMClientLib.Wrapper
{
}

namespace SyneLin.WsProjectMgr
{
}

namespace SyneLin.WsStructure
{
}

namespace SyneLinDataBase.Materials
{
}

namespace SyneLinReportParameters.ReportParameters
{
}

namespace drdModeler.DataProviderService
{
}

namespace CI.CommonUI.Geometry
{
}

namespace CI.Controls.Common.Controller
{
}

namespace DRDModeler.DRDPlugIn.Print
{
}

namespace DRDModeler.DataProviderService.Data
{
}

namespace DRDModeler.Services.Common
{
}

namespace PrideZa.DRDesignCalculator.Result
{
}

namespace SyneLin.DRDesign.Export
{
}

namespace SyneLin.DRDesignBuilder.Result.Geometry
{
}

namespace DRDModeler.DRDPlugIn.Analysis.Check
{
}

namespace DRDModeler.DRDPlugIn.Export
{
}

namespace DRDModeler.DRDPlugIn.Service.Scene3D.Data
{
}

namespace GALVENO.StructModel.ServiceTypes.Data
{
}

namespace PrideZa.Translation.Common
{
}

namespace SyneLin.DRDesign.Check
{
}

namespace SyneLin.DRDesign.Setup.Data
{
}

namespace SyneLin.DRDesignCalculator.Data
{
}

namespace SyneLin.DRDesignDRModel2DClearSript.Common
{
}

namespace SyneLin.DRDesignPresenter.Common
{
}

namespace SyneLin.Security
{
}
