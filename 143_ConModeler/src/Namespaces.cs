// Namespaces that the part's files import (using lines) but from which they use no type.
// Declaring them lets those files compile as they are written.
namespace AnalysisModel.MathOperations
{
}

namespace AnalysisModel.SolverResultA3DB
{
}

namespace AnalysisModel.SolverResultK2
{
}

namespace CI.ApplicationSettings.User
{
}

namespace CI.CirculationSpace
{
}

namespace CI.CirculationSpace.Beams
{
}

namespace CI.CommonWs
{
}

namespace CI.Connections.UI
{
}

namespace CI.Connections.WS.DTO
{
}

namespace CI.CrossSection.GeometryOperations
{
}

namespace CI.CrossSectionService
{
}

namespace CI.LibraryTypes
{
}

namespace CI.MaterialModel
{
}

namespace CI.MemberModel
{
}

namespace CI.Model2D
{
}

namespace CI.ModelWs.Reader
{
}

namespace CI.Offsets
{
}

namespace CI.PublicModel
{
}

namespace CI.Quantities
{
}

namespace CI.ResultsStorage.JobProperties
{
}

namespace CI.SC.ConnectionData
{
}

namespace CI.ServiceTypes.AnalysisModel2
{
}

namespace CI.SkyObjects.SchematicDrawing
{
}

namespace CI.SkyObjects.TransactionDoing.Service.Design
{
}

namespace CI.Std
{
}

namespace CI.StructGeom2DA.Copy2D
{
}

namespace CI.Structural.Connections.Templates.ConModeler
{
}

namespace CI.TsdsStructuralAnalysis
{
}

namespace CI.Types.Basic
{
}

namespace CI.WSTransmitter
{
}

namespace ConModeler.Common
{
}

namespace ConModeler.Communication.Connections
{
}

namespace ConModeler.Connection2D
{
}

namespace ConModeler.Connection2D.ToolProviders
{
}

namespace ConModeler.ConnectionPlugIn.Adapters
{
}

namespace ConModeler.ConnectionPlugIn.BelowPlateAnchorDesigner
{
}

namespace ConModeler.ConnectionPlugIn.ConnectionMenu
{
}

namespace ConModeler.ConnectionPlugIn.Data
{
}

namespace ConModeler.ConnectionPlugIn.DataContract.Global
{
}

namespace ConModeler.ConnectionPlugIn.DataContract.SolverModel
{
}

namespace ConModeler.ConnectionPlugIn.DataContract.UI
{
}

namespace ConModeler.ConnectionPlugIn.FEM
{
}

namespace ConModeler.ConnectionPlugIn.FilterTools
{
}

namespace ConModeler.ConnectionPlugIn.PreviewPoints
{
}

namespace ConModeler.ConnectionPlugIn.Service.Connections.Commands
{
}

namespace ConModeler.ConnectionPlugIn.Service.MPRL
{
}

namespace ConModeler.ConnectionPlugIn.Service.Services
{
}

namespace ConModeler.ConnectionPlugIn.TypeDefinitions
{
}

namespace ConModeler.ConnectionPlugIn.ViewModel
{
}

namespace ConModeler.ConnectionPlugIn.ViewModels.LibraryViewModels.BeamCmds
{
}

namespace ConModeler.ConnectionPlugIn.ViewModels.LibraryViewModels.BeamCmds.Stub
{
}

namespace ConModeler.Controls.Diagnostic
{
}

namespace ConModeler.Conv2IDEACon
{
}

namespace ConModeler.DataContracts
{
}

namespace ConModeler.Dialogs
{
}

namespace ConModeler.Globals
{
}

namespace ConModeler.Helpers
{
}

namespace ConModeler.Models
{
}

namespace ConModeler.Service
{
}

namespace ConModeler.Services
{
}

namespace ConModeler.WPFResultsPresenter
{
}

namespace GALVENO.Services.DesignCodes.Steel
{
}

namespace GALVENO.Services.Helpers.Results.ResC3
{
}

namespace GALVENO.Services.Setup.Code.ECEN
{
}

namespace GALVENO.Services.Setup.Common.ECEN
{
}

namespace GALVENO.StructModel.Businness
{
}

namespace GALVENO.StructModel.Components
{
}

namespace GALVENO.StructModel.Master
{
}

namespace GALVENO.StructModel.Operations.CssOperations
{
}

namespace GALVENO.StructModel.Operations.Plates
{
}

namespace GALVENO.StructModel.PartModel.Parameters
{
}

namespace GALVENO.StructModel.PartOpening
{
}

namespace GALVENO.StructModel.Plates
{
}

namespace GALVENO.StructModel.ReferenceHelpers
{
}

namespace GALVENO.StructModel.Relationships
{
}

namespace GALVENO.StructModel.Relays
{
}

namespace GALVENO.StructModel.Service
{
}

namespace GALVENO.StructModel.Setting
{
}

namespace GALVENO.StructModel.Translators.FEM.Connections
{
}

namespace GALVENO.UI.Common.Common3DPreview
{
}

namespace GALVENO.UI.Common.Input
{
}

namespace GALVENO.UI.Common.ModeChanges
{
}

namespace GALVENO.UI.Common.Output
{
}

namespace GALVENO.UI.Common.Present
{
}

namespace GALVENO.UI.Common.SelectionBuilding
{
}

namespace GALVENO.UI.Common.TemporaryObjects
{
}

namespace GALVENO.UI.PViews.Common
{
}

namespace GALVENO.UI.PViews.Common.LibraryAccess
{
}

namespace PrideZa.Api.ConIdea.Rendering.DrawingModel
{
}

namespace PrideZa.ConDesignProposer.Common.DTO
{
}

namespace PrideZa.ConDesignProposerCommon.Commands
{
}

namespace PrideZa.ConDesignProposerCommon.Data
{
}

namespace PrideZa.ConDesignProposerCommon.Model
{
}

namespace PrideZa.ConnectionBasicTypes.Definitions
{
}

namespace PrideZa.ConnectionChecks.Data
{
}

namespace PrideZa.FemSolver
{
}

namespace PrideZa.FemSolver.Commands
{
}

namespace PrideZa.Translation.Contract
{
}

namespace SyneLin.CalculationModel
{
}

namespace SyneLin.Checkbones.CM.Mechanical.Cutting
{
}

namespace SyneLin.Cipl.Mprl
{
}

namespace SyneLin.Common.UserPreferences
{
}

namespace SyneLin.ConnectionBase
{
}

namespace SyneLin.ConnectionBasicTypes
{
}

namespace SyneLin.ConnectionBuilder.Code
{
}

namespace SyneLin.ConnectionCalculator.SupportingAreaCalculator
{
}

namespace SyneLin.ConnectionEngineService.Service
{
}

namespace SyneLin.ConnectionPresenter.Core.Model
{
}

namespace SyneLin.ConnectionPresenter.Reports
{
}

namespace SyneLin.Connections.ApplicationSettings
{
}

namespace SyneLin.Connections.Builders
{
}

namespace SyneLin.Connections.Cmd
{
}

namespace SyneLin.Connections.Commands.CommandsMeta
{
}

namespace SyneLin.Connections.Commands.DataProviders
{
}

namespace SyneLin.Connections.CrossSectionBuilder
{
}

namespace SyneLin.Connections.DataModel
{
}

namespace SyneLin.Connections.General
{
}

namespace SyneLin.Connections.Geometry
{
}

namespace SyneLin.Connections.IdeaFactories
{
}

namespace SyneLin.Connections.Interop
{
}

namespace SyneLin.Connections.LinearStiffnessClassification
{
}

namespace SyneLin.Connections.MaterialCheck
{
}

namespace SyneLin.Connections.Model.Operations
{
}

namespace SyneLin.Connections.Model.Plates
{
}

namespace SyneLin.Connections.Model.Providers
{
}

namespace SyneLin.Connections.Model.Welds
{
}

namespace SyneLin.Connections.Presenter
{
}

namespace SyneLin.Connections.Service
{
}

namespace SyneLin.Connections.Tools.Geometry.Model
{
}

namespace SyneLin.Connections.Tools.Validation
{
}

namespace SyneLin.DimModel
{
}

namespace SyneLin.FsdKeys
{
}

namespace SyneLin.IdeaProject.ProjectFile
{
}

namespace SyneLin.LibCss
{
}

namespace SyneLin.ModelHelpers
{
}

namespace SyneLin.MprlModel.CrossSections
{
}

namespace SyneLin.MprlModel.Fasteners
{
}

namespace SyneLin.PostProcessorServices
{
}

namespace SyneLin.WsCommon.Helpers
{
}

namespace SyneLin.WsCommon.PrideZa.WsBasicTypes
{
}

namespace SyneLin.WsLibConnection.Codes
{
}

namespace SyneLin.WsLibCssService.Codes
{
}

namespace SyneLin.WsLibCssService.Css
{
}

namespace SyneLin.WsLibCssService.SectionGeometry
{
}

namespace SyneLin.WsLibCssService.SectionStability.Css
{
}

namespace SyneLin.WsLibPluginIde
{
}

namespace SyneLin.WsLibService
{
}

namespace SyneLin.WsServices.Message
{
}

namespace SyneLin.WsServices.Message.Messages.DocumentService
{
}

namespace SyneLin.WsWcfService
{
}

namespace CI.ApplicationSettings.PreDesign.Result
{
}

namespace CI.Extensions.LibWS
{
}

namespace CI.SteelSetup
{
}

namespace CI.SteelSetup.American
{
}

namespace CI.SteelSetup.BasicUI.Model
{
}

namespace CI.SteelSetup.Eng
{
}

namespace CI.SteelSetup.DataModel.Elements
{
}

namespace COM
{
}

namespace ConModeler.ConnectionPlugIn.Connection
{
}

namespace ConModeler.ConnectionPlugIn.CrossSection.CssPropertyCodeViewModels
{
}

namespace ConModeler.ConnectionPlugIn.Tools
{
}

namespace ConModeler.ConnectionPlugIn.Tools.Helpers
{
}

namespace ConModeler.ConnectionPlugIn.Tools.OperationTools
{
}

namespace ConModeler.Model
{
}

namespace ConModeler.Model.ViewsCollection.DataCommand
{
}

namespace ConnectionCommands.Tools
{
}

namespace Connections
{
}

namespace Connections.RequestData
{
}

namespace GALVENO.UI.Form
{
}

namespace PrideZa.ConnectionBasicTypes.CrossSection
{
}

namespace PrideZa.PlugInUtils.PropertiesInternalizer
{
}

namespace SyneLin.Connections.View.Tools
{
}

namespace SyneLin.Connections.Tools.Extensions
{
}

namespace SyneLin.WsLibCssService.Models
{
}

namespace GALVENO.StructModel.Connection.Inspection
{
}

namespace GALVENO.StructModel.Connection.Model.Parts
{
}

namespace ConModeler.ConnectionPlugIn.Modifications
{
}

namespace GALVENO.UI.Common.CIMath
{
}

namespace OmInterface
{
}

namespace Datamodel
{
}

namespace MiscUtility
{
}

namespace Reporting
{
}

namespace ConBaseExport
{
}

namespace BaseModel
{
}

namespace ModelChecker
{
}

namespace Loads
{
}

namespace StructureCondition
{
}

namespace ResultsConnection
{
}

namespace ConItemForAnalysersPlugin
{
}

namespace MessagesForUser
{
}

namespace AnalysisModelCreatorConnection.Helpers
{
}

namespace ConnectionCalculator
{
}

namespace SyneLin.ConnectionBuilder.Tools
{
}

namespace SyneLin.ConnectionBuilder.Model
{
}
