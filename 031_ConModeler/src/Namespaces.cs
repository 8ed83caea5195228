// Namespaces that the connection modeller's files import (using lines) but from which they use no
// type. Declaring them lets those files compile as they are written.
namespace ConModeler.PlateEditor.Service.Tools
{
}

namespace GALVENO.StructModel.Implant
{
}

namespace PrideZa.BaseOutput.Data
{
}

namespace SyneLin.WsBaseCore.DataProvider
{
}

namespace CI.AppInfo
{
}

namespace CI.CommonUI.State.ScenePlugin
{
}

namespace CI.Communication.Connection
{
}

namespace CI.ControlLibraryWpf.Graphics.GraphicsControl
{
}

namespace CI.CoordinateSys.Geometry3D
{
}

namespace CI.CrossSectionDB.Builder
{
}

namespace CI.DataMover
{
}

namespace CI.EyeshotAdapter
{
}

namespace CI.EyeshotAdapter.ScreenResolution
{
}

namespace CI.EyeshotAdapter.WebDraw
{
}

namespace CI.GraphicModel.Common.Exceptions
{
}

namespace CI.GraphicModel.Controls.Generic
{
}

namespace CI.HelperTools
{
}

namespace CI.HighFormat.NonConformity
{
}

namespace CI.MVVMBase
{
}

namespace CI.Primitives
{
}

namespace CI.ReportTools
{
}

namespace CI.ReportTools.Settings
{
}

namespace CI.SceneDrw2D.Drawing3D
{
}

namespace CI.StructModelTools.Utils
{
}

namespace CI.UnitSystem
{
}

namespace CI.UserInterface
{
}

namespace CI.WinUI.BaseElements
{
}

namespace CI.WorkServices.SourceStructure
{
}

namespace ConModeler.CommonTools
{
}

namespace ConModeler.ConDesigner
{
}

namespace ConModeler.Connection
{
}

namespace ConModeler.ConnectionBasicTypes.Filter
{
}

namespace ConModeler.ConnectionPlugIn.DataContract.FatigueData
{
}

namespace ConModeler.ConnectionPlugIn.DataContract.ModelData
{
}

namespace ConModeler.ConnectionPlugIn.DataContract.ReportCreatorSettings
{
}

namespace ConModeler.ConnectionPlugIn.DataProviderService
{
}

namespace ConModeler.ConnectionPlugIn.InputOutput
{
}

namespace ConModeler.ConnectionPlugIn.Items
{
}

namespace ConModeler.ConnectionPlugIn.Mapper
{
}

namespace ConModeler.ConnectionPlugIn.PDModel
{
}

namespace ConModeler.ConnectionPlugIn.Reports.Manager
{
}

namespace ConModeler.ConnectionPlugIn.Service.BoltAssembly
{
}

namespace ConModeler.ConnectionPlugIn.Service.Presenter
{
}

namespace ConModeler.ConnectionPlugIn.Service.Transfer
{
}

namespace ConModeler.ConnectionPlugIn.Service.Weld
{
}

namespace ConModeler.ConnectionPlugIn.Tasks._03_Tables
{
}

namespace ConModeler.ConnectionPlugIn.Tasks._04_Check
{
}

namespace ConModeler.ConnectionPlugIn.Templates
{
}

namespace ConModeler.ConnectionPlugIn.Tools
{
}

namespace ConModeler.ConnectionPlugIn.Vcs
{
}

namespace ConModeler.ConnectionPlugIn.View.Scene3D
{
}

namespace ConModeler.Data.SMT
{
}

namespace ConModeler.DataProviderService.ConFactory
{
}

namespace ConModeler.DataProviderService.DataProvider
{
}

namespace ConModeler.DataProviderService.ProfileDownload
{
}

namespace ConModeler.Modules.ToolsModules
{
}

namespace ConModeler.OperationalCommand
{
}

namespace ConModeler.PlateEditor.DataContract.Service
{
}

namespace ConModeler.Presenter.StyleData
{
}

namespace ConModeler.Print
{
}

namespace ConModeler.Report.HtmlReport.Common.ReportHelpers
{
}

namespace ConModeler.Report.HtmlReport.Common.ReportModelComponentCalculations
{
}

namespace ConModeler.Report.HtmlReport.Models
{
}

namespace ConModeler.Report.HtmlReport.PartsReports.DesignDecisions
{
}

namespace ConModeler.Report.HtmlReport.ReportModels
{
}

namespace ConModeler.Report.ReportModels
{
}

namespace ConModeler.ReportTools
{
}

namespace ConModeler.Settings.Designer
{
}

namespace ConModeler.Ws.ConModelerService.PlugIns
{
}

namespace GALVENO.Presenter.Drawing
{
}

namespace GALVENO.Presenter.Presenters
{
}

namespace GALVENO.Results.Presenter.CutSectionCanvas
{
}

namespace GALVENO.Services.Setup.Steel.British
{
}

namespace GALVENO.StructModel.Material
{
}

namespace GALVENO.StructModel.Sync.Service
{
}

namespace GALVENO.UI.Common.HtmlProtocol.Summarization
{
}

namespace GALVENO.UI.Common.ViewBox2D
{
}

namespace PrideZa.BasicsTypes
{
}

namespace PrideZa.ConConversion
{
}

namespace PrideZa.ConDesignProposer.Common.Utils
{
}

namespace PrideZa.ConnectionApi.Types
{
}

namespace PrideZa.ConnectionBasicTypes.Data.Bricks
{
}

namespace PrideZa.ConnectionBasicTypes.Data.ExtremeLimitData
{
}

namespace PrideZa.ConnectionBasicTypes.Geometry
{
}

namespace PrideZa.ConnectionCalculator.Checks.Welds
{
}

namespace PrideZa.ConnectionModel
{
}

namespace PrideZa.Localization
{
}

namespace PrideZa.ReportTools.Tables
{
}

namespace PrideZa.WebReport
{
}

namespace PrideZa.WsLibCssService
{
}

namespace StructuralModelTools.ConnectionSupport
{
}

namespace StructuralModelTools.Converters
{
}

namespace StructuralModelTools.Gcss.Service
{
}

namespace SyneLin.BaseOperations.WS
{
}

namespace SyneLin.BaseOperations.WS.Manager
{
}

namespace SyneLin.BaseOperations.WS.Resistance
{
}

namespace SyneLin.Checks
{
}

namespace SyneLin.Common.Drawing
{
}

namespace SyneLin.ConnectionCalculationEngine.CheckItemResults
{
}

namespace SyneLin.ConnectionCalculator.ConnectionContributions
{
}

namespace SyneLin.ConnectionDetailing
{
}

namespace SyneLin.ConnectionDetailing.MessageModel
{
}

namespace SyneLin.ConnectionPresenter.Anchors
{
}

namespace SyneLin.ConnectionPresenter.Connection
{
}

namespace SyneLin.ConnectionPresenter.Drawing3D
{
}

namespace SyneLin.ConnectionPresenter.Service
{
}

namespace SyneLin.ConnectionPresenter3DObjModels
{
}

namespace SyneLin.ConnectionPresenter3DObjModels.DragArrows
{
}

namespace SyneLin.Connections.ClassificationModel
{
}

namespace SyneLin.Connections.Comp
{
}

namespace SyneLin.Connections.Components.DesignCodes
{
}

namespace SyneLin.Connections.Controls
{
}

namespace SyneLin.Connections.Data.Commands
{
}

namespace SyneLin.Connections.Data.Helpers
{
}

namespace SyneLin.Connections.Data.PDesign
{
}

namespace SyneLin.Connections.DataItemCollection
{
}

namespace SyneLin.Connections.Equipment
{
}

namespace SyneLin.Connections.Exceptions
{
}

namespace SyneLin.Connections.Materials
{
}

namespace SyneLin.Connections.Model.Detailing
{
}

namespace SyneLin.Connections.StructModel
{
}

namespace SyneLin.Connections.Template
{
}

namespace SyneLin.Connections.Tools.Services
{
}

namespace SyneLin.Controls.PrintingTools
{
}

namespace SyneLin.Editors
{
}

namespace SyneLin.Geometry2D
{
}

namespace SyneLin.Geometry3D
{
}

namespace SyneLin.LibraryDxf
{
}

namespace SyneLin.Paths
{
}

namespace SyneLin.PlateEditor
{
}

namespace SyneLin.Presentation2D
{
}

namespace SyneLin.ResultsConnectionPresenter
{
}

namespace SyneLin.ResultsConnectionPresenter.DataContract
{
}

namespace SyneLin.ResultsConnectionPresenter.Graphics3D
{
}

namespace SyneLin.ViewPortJs
{
}

namespace SyneLin.WpfControls.Communication
{
}

namespace SyneLin.WsBase.Objects
{
}

namespace SyneLin.WsLibCssService.Fastener
{
}

namespace SyneLin.WsLibCssService.FatigueCombination
{
}

namespace SyneLin.WsLibCssService.PlugIn
{
}

namespace SyneLin.WsLibMath
{
}

namespace SyneLin.WsPerformCode
{
}

namespace CommunicationModel
{
}

namespace ConDataProvider.Base.Tools
{
}

namespace ConDataProvider.Service.BuilderUtils
{
}

namespace ConnectionMaterialModelNS.ConstitutiveEquations
{
}

namespace FemSolverAbstract
{
}

namespace IdeaLocalization
{
}

namespace IdeaProjectNS
{
}

namespace IdeaServices.Services.Connections
{
}

namespace SMT.Common
{
}

namespace Som.Progress
{
}

namespace StructureEx.Model
{
}

namespace KappaControl.Connection.ConnectionData
{
}

namespace KappaControl.ConnectionConHelper
{
}

namespace SyneLin.IdeaProject.Connections
{
}
