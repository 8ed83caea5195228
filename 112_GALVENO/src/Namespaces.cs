// Namespaces that this part's files import (using lines) but from which they use no type that
// the tree holds. Declaring them lets those files compile as they are written; a type that a
// file does use from them shows in gaps.py under its own name.
namespace AG.Geo3D.Intersect3D
{
}

namespace CI.Abstract.DataModel
{
}

namespace CI.Abstract.Diagnostics
{
}

namespace CI.Codes.CiCode
{
}

namespace CI.CommonUI.Converters
{
}

namespace CI.ConcCalculations.Concrete
{
}

namespace CI.ConcreteResultsEC2
{
}

namespace CI.Convertors
{
}

namespace CI.Details.Shapes
{
}

namespace CI.Drawing
{
}

namespace CI.GUIDataModel
{
}

namespace CI.GraphicModel.GraphicEntities
{
}

namespace CI.GraphicModel.Shapes
{
}

namespace CI.LibrariesPresentation.Support.Localization
{
}

namespace CI.Log
{
}

namespace CI.Plugins
{
}

namespace CI.PrestressCalculations
{
}

namespace CI.ProjectOperations
{
}

namespace CI.ProjectServices
{
}

namespace CI.ReinfSect.RebarInSection
{
}

namespace CI.ReinforcedSection.EC2
{
}

namespace CI.Report.BaseTypes
{
}

namespace CI.SceneDraw3D
{
}

namespace CI.SceneDrw2D.DrwObject
{
}

namespace CI.ServiceOne.Controller
{
}

namespace CI.StrUIServices
{
}

namespace CI.StructuralElements.Stress
{
}

namespace CI.StructureScene
{
}

namespace CI.Toolkit
{
}

namespace CI.XmlSerialazible
{
}

namespace CIS.Composite.Khh.StructModel.Loads
{
}

namespace Dml.TdStructure
{
}

namespace FixedStructureHelper
{
}

namespace GALVENO.AG.Geo2D
{
}

namespace GALVENO.Adapter.Concrete.Ec2
{
}

namespace GALVENO.ApplicationCore.UnityCore
{
}

namespace GALVENO.BasicResults
{
}

namespace GALVENO.CalculationParamsProviders
{
}

namespace GALVENO.CheckStressLimitations
{
}

namespace GALVENO.Collections.Concrete
{
}

namespace GALVENO.CommonUI.Presenters
{
}

namespace GALVENO.ConcServicePresentationManager.PresentationHelpers
{
}

namespace GALVENO.Concrete.ConcreteSetup.NonConformity
{
}

namespace GALVENO.Concrete.CoreAdapters7.SingleCheck
{
}

namespace GALVENO.Concrete.Ec2.ChangeTypesForTendonBars
{
}

namespace GALVENO.Concrete.FEM.Abstract
{
}

namespace GALVENO.Concrete.ReinforcedSection.Setup
{
}

namespace GALVENO.Concrete.ReinforcedSection.XmlRestorers
{
}

namespace GALVENO.Concrete.SectionResults
{
}

namespace GALVENO.Concrete.Services.Prestress.PsStatesService.JsonSerializer
{
}

namespace GALVENO.Concrete.SingleCheckProject.BuilderProxy
{
}

namespace GALVENO.Concrete.SingleCheckProject.Data.Failure
{
}

namespace GALVENO.Concrete.SingleCheckProject.DataModelNext.StressedReinforcement
{
}

namespace GALVENO.Concrete.SingleCheckProject.ResultServices
{
}

namespace GALVENO.Concrete.SingleCheckProject.Setup
{
}

namespace GALVENO.Concrete.SingleCheckProject.StagedCalc
{
}

namespace GALVENO.Concrete.SingleCheckProject.VisualModel
{
}

namespace GALVENO.Concrete.SingleCheckProjectUI.Viewer.ViewModels
{
}

namespace GALVENO.Concrete.SinglecheckProject
{
}

namespace GALVENO.ConcreteSetup
{
}

namespace GALVENO.ConcreteSolution
{
}

namespace GALVENO.ControlLibraryWpf.Common.Doc
{
}

namespace GALVENO.Controller
{
}

namespace GALVENO.Coordinates.Interfaces
{
}

namespace GALVENO.CrossSectionCommon.Boundaries
{
}

namespace GALVENO.CrossSectionCommon.Serializing.Xml
{
}

namespace GALVENO.DocumentModel.Common
{
}

namespace GALVENO.Engineering.Common.Calculations
{
}

namespace GALVENO.Epures1DCommon
{
}

namespace GALVENO.Geometric2D
{
}

namespace GALVENO.Georgia.Commands
{
}

namespace GALVENO.Global
{
}

namespace GALVENO.Graph2D.Drawing
{
}

namespace GALVENO.Graph2D.Drawing.Axis
{
}

namespace GALVENO.Graph2D.EventArguments
{
}

namespace GALVENO.Graph2D.GraphRender
{
}

namespace GALVENO.Graph2D.Grid
{
}

namespace GALVENO.Graph2D.Widgets
{
}

namespace GALVENO.Graph2DBasicTypes.Canvas.Util
{
}

namespace GALVENO.Graph2DBasicTypes.Data
{
}

namespace GALVENO.Infrastructure.Renderer.UI.Viewer.ViewModels
{
}

namespace GALVENO.Lib.Concrete.CrackWidthAndDecompression.ECS
{
}

namespace GALVENO.LibsPresenter.Attribute
{
}

namespace GALVENO.LoggingModule
{
}

namespace GALVENO.MVVM
{
}

namespace GALVENO.MaterialModel.Strength
{
}

namespace GALVENO.ModelConverter
{
}

namespace GALVENO.Models.Structural.Geometry
{
}

namespace GALVENO.PresentationSetupTypes
{
}

namespace GALVENO.PresentationSetupTypes.Presentation
{
}

namespace GALVENO.PresentationSetupTypes.StrModel
{
}

namespace GALVENO.PType.Controller.Controller
{
}

namespace GALVENO.PresentationServices.Common
{
}

namespace GALVENO.PresenterCommands.Common
{
}

namespace GALVENO.PresenterSetup.Presenter.UpdateStructModel
{
}

namespace GALVENO.PresenterSetup.ViewModel
{
}

namespace GALVENO.Prestress.Analysis.Rcs
{
}

namespace GALVENO.Prestress.BendingResistance
{
}

namespace GALVENO.Prestress.Calculation.Loads
{
}

namespace GALVENO.Prestress.Calculations
{
}

namespace GALVENO.Prestress.Common.Envelopes
{
}

namespace GALVENO.Prestress.ControlForces
{
}

namespace GALVENO.Prestress.CrackWidthCalculation.Expressions
{
}

namespace GALVENO.Prestress.DataControler
{
}

namespace GALVENO.Prestress.PrestressCalculations
{
}

namespace GALVENO.Prestress.PrestressedSection
{
}

namespace GALVENO.Prestress.ScriptTools
{
}

namespace GALVENO.Prestress.ShearResistance
{
}

namespace GALVENO.Prestress.StressStrainDialog.ModelView
{
}

namespace GALVENO.Prestress.StructuralElements
{
}

namespace GALVENO.Prestress.TendonDesignerProject.Calculation
{
}

namespace GALVENO.Prestress.TendonDesignerProject.Concrete.TendonContainer
{
}

namespace GALVENO.Prestress.TendonDesignerProject.Converter
{
}

namespace GALVENO.Prestress.TendonDesignerProject.Data
{
}

namespace GALVENO.Prestress.TendonDesignerProject.Enums
{
}

namespace GALVENO.Prestress.TendonDesignerProject.FairControl
{
}

namespace GALVENO.Prestress.TendonDesignerProject.Run
{
}

namespace GALVENO.Prestress.TendonDesignerProject.Shapes
{
}

namespace GALVENO.Prestress.TendonDesignerProjectCore
{
}

namespace GALVENO.Prestress.Warnings
{
}

namespace GALVENO.PrestressCalculations.Bonded
{
}

namespace GALVENO.PrestressCalculations.General
{
}

namespace GALVENO.PrestressCalculations.Unbonded
{
}

namespace GALVENO.ProjectUI
{
}

namespace GALVENO.Reinforce.DrawModel.Rebar
{
}

namespace GALVENO.Reinforce.Models.Begonia
{
}

namespace GALVENO.Reinforce.Presenter
{
}

namespace GALVENO.Reinforce.PresenterHelpers.Common
{
}

namespace GALVENO.ReinforcedSection.Base.Core
{
}

namespace GALVENO.ReinforcedSection.Component
{
}

namespace GALVENO.ReinforcedSection.PdfComposer.Qdraw.Primitives
{
}

namespace GALVENO.ReinforcedSection.Presenter
{
}

namespace GALVENO.ReinforcedSection.PrestressCS
{
}

namespace GALVENO.ReinforcedSection.ReinforcedSettingsDialog
{
}

namespace GALVENO.ReinforcedSection.WpfCanvas.Primitives
{
}

namespace GALVENO.ReportHandling.ReportExtensions
{
}

namespace GALVENO.Reporting.Common
{
}

namespace GALVENO.Reporting.HtmlProjectWrapper
{
}

namespace GALVENO.Results.Checker
{
}

namespace GALVENO.Results.InternalForces
{
}

namespace GALVENO.ResultsServices
{
}

namespace GALVENO.SGUI.Concrete
{
}

namespace GALVENO.SL
{
}

namespace GALVENO.SL.Components
{
}

namespace GALVENO.SL.StressPoints
{
}

namespace GALVENO.SThinTypes
{
}

namespace GALVENO.SceneDrw3D
{
}

namespace GALVENO.Services.BsGeneratorConcrete
{
}

namespace GALVENO.Services.Concrete.AnchorageLengths
{
}

namespace GALVENO.Services.Concrete.BarSectionSizes
{
}

namespace GALVENO.Services.Concrete.CrackWidthAndDecompression
{
}

namespace GALVENO.Services.Concrete.Deflection
{
}

namespace GALVENO.Services.Concrete.Ec
{
}

namespace GALVENO.Services.Concrete.Ec2.Residuals
{
}

namespace GALVENO.Services.Concrete.Element
{
}

namespace GALVENO.Services.Concrete.MaterialsServices.Concrete
{
}

namespace GALVENO.Services.Concrete.Model3D.ResultToDrw
{
}

namespace GALVENO.Services.Concrete.NonConformity.PrestressedNonConformity
{
}

namespace GALVENO.Services.Concrete.Rcs.MemberResultGetters.FatigueReinforced
{
}

namespace GALVENO.Services.Concrete.ReinforcedSection.ChangeTypesForTendonBars
{
}

namespace GALVENO.Services.Concrete.ReinforcedSection.MaterialSetup
{
}

namespace GALVENO.Services.Concrete.ReinforcementProtocol
{
}

namespace GALVENO.Services.Concrete.SectionPoint
{
}

namespace GALVENO.Services.Concrete.ServicePoint.Geometry
{
}

namespace GALVENO.Services.Concrete.ServicePoint.LineSections
{
}

namespace GALVENO.Services.Concrete.ServicePoint.PositionSections
{
}

namespace GALVENO.Services.Concrete.ServicePoint.Results.Controls
{
}

namespace GALVENO.Services.Concrete.ServicePoint.SapJoinedReinforcement
{
}

namespace GALVENO.Services.Concrete.ServicePoint.SectionDesigners
{
}

namespace GALVENO.Services.Concrete.ServicePoint.SurfaceSections
{
}

namespace GALVENO.Services.Concrete.Services.CheckServices.CrossSectionCheckService
{
}

namespace GALVENO.Services.Concrete.StiffnessSection
{
}

namespace GALVENO.Services.Infos
{
}

namespace GALVENO.Services.Linear
{
}

namespace GALVENO.Services.Locks
{
}

namespace GALVENO.Services.MemberData.Concrete.Rebar
{
}

namespace GALVENO.Services.Messaging2
{
}

namespace GALVENO.Services.Metadata
{
}

namespace GALVENO.Services.NanoCad
{
}

namespace GALVENO.Services.NodalState
{
}

namespace GALVENO.Services.Nodes.Ec2
{
}

namespace GALVENO.Services.NonConformity.PrestressedNonConformity.BlockOfAnchorages
{
}

namespace GALVENO.Services.Presentation.ShapeCheckData
{
}

namespace GALVENO.Services.Presenter
{
}

namespace GALVENO.Services.PresenterSetup.FRCM.Operations.UserAPI
{
}

namespace GALVENO.Services.PresenterSetup.PlanDrawing.Axes
{
}

namespace GALVENO.Services.Prestress.CalculatorEc2.ShorttermLosses
{
}

namespace GALVENO.Services.Prestress.Doc
{
}

namespace GALVENO.Services.Prestress.Document.EquivalentLoad
{
}

namespace GALVENO.Services.Prestress.Ecp
{
}

namespace GALVENO.Services.Prestress.ExchangeItems
{
}

namespace GALVENO.Services.Prestress.PrestressedCs
{
}

namespace GALVENO.Services.Prestress.SIA262
{
}

namespace GALVENO.Services.Prestress.ServiceOne.Controller
{
}

namespace GALVENO.Services.Prestress.ServicePoint.Setup
{
}

namespace GALVENO.Services.Prestress.TendonBars
{
}

namespace GALVENO.Services.PrestressedDesign
{
}

namespace GALVENO.Services.Report
{
}

namespace GALVENO.Services.ResultsServices.CombiCheckResult
{
}

namespace GALVENO.Services.SharedData
{
}

namespace GALVENO.Setup.Geometry
{
}

namespace GALVENO.Shell.Odyssey.Concrete
{
}

namespace GALVENO.Solution.Concrete
{
}

namespace GALVENO.StructModel.Analyses
{
}

namespace GALVENO.StructModel.Calculation.FESection.WorkingResult
{
}

namespace GALVENO.StructModel.Checks
{
}

namespace GALVENO.StructModel.Cloning
{
}

namespace GALVENO.StructModel.ConstrainedStructure
{
}

namespace GALVENO.StructModel.EN
{
}

namespace GALVENO.StructModel.EntityRelationShip
{
}

namespace GALVENO.StructModel.Infos
{
}

namespace GALVENO.StructModel.Inputs.ConstructionStage
{
}

namespace GALVENO.StructModel.Inputs.LoadCombination.LyrOut
{
}

namespace GALVENO.StructModel.Inputs.LoadCombination.MultCreep
{
}

namespace GALVENO.StructModel.Inputs.LoadCombination.StructureAge
{
}

namespace GALVENO.StructModel.Loading.Input
{
}

namespace GALVENO.StructModel.Loading.LoadGenerators
{
}

namespace GALVENO.StructModel.Loading.LyrOut
{
}

namespace GALVENO.StructModel.Loads
{
}

namespace GALVENO.StructModel.Metadata
{
}

namespace GALVENO.StructModel.Objects
{
}

namespace GALVENO.StructModel.Original
{
}

namespace GALVENO.StructModel.Presentation.StructPresEditors
{
}

namespace GALVENO.StructModel.PresentationAttributes
{
}

namespace GALVENO.StructModel.Prestress
{
}

namespace GALVENO.StructModel.Services.StructuralModelGenerators
{
}

namespace GALVENO.StructModel.Standards
{
}

namespace GALVENO.StructModel.StrIncrem
{
}

namespace GALVENO.StructModel.Structure.LSA
{
}

namespace GALVENO.StructModel.Structure.Point
{
}

namespace GALVENO.StructModel.Structure.VolumeElements
{
}

namespace GALVENO.StructModel.StructureElements.MeshElements.MeshLines
{
}

namespace GALVENO.StructModel.StructureElements.MeshElements.Volume
{
}

namespace GALVENO.StructModel.StructureFeatures.DoubleCurvedBridge
{
}

namespace GALVENO.StructModelPresentTypes
{
}

namespace GALVENO.StructModelPresentation.ModelerTools
{
}

namespace GALVENO.StructModelPresentation.Prestress.Commands
{
}

namespace GALVENO.StructModelPresentation.ViewModel
{
}

namespace GALVENO.StructuralElements
{
}

namespace GALVENO.StructuralElements.ResultBeam
{
}

namespace GALVENO.StructuralModelPresenter.Presenter2D
{
}

namespace GALVENO.UI.Common.Document
{
}

namespace GALVENO.UI.Common.HtmlProtocol.Tables
{
}

namespace GALVENO.UI.Common.ListWarningMembers
{
}

namespace GALVENO.UI.Common.Logging
{
}

namespace GALVENO.UI.Common.RawDataConvertedDataBinding
{
}

namespace GALVENO.UI.Common.SecondaryViewModels
{
}

namespace GALVENO.UI.Common.Undo
{
}

namespace GALVENO.UI.Common.ViewModels.Checks
{
}

namespace GALVENO.UI.CommonModel
{
}

namespace GALVENO.UI.Concrete.Presenters.CheckLimitStatePresentation.CheckLimitStateLinearVM
{
}

namespace GALVENO.UI.Concrete.Presenters.SingleClickPresentation.ConcreteVMs
{
}

namespace GALVENO.UI.Converters
{
}

namespace GALVENO.UI.Drawing.ModelAdapter3D
{
}

namespace GALVENO.UI.Drawing.VisualElementsDrawning
{
}

namespace GALVENO.UI.Drawing.VisualElementsIO
{
}

namespace GALVENO.UI.Drawing.VisualElementsManager
{
}

namespace GALVENO.UI.Loading
{
}

namespace GALVENO.UI.Loading.Presenters
{
}

namespace GALVENO.UI.Loads.Roads
{
}

namespace GALVENO.UI.Presentation.DesignMemberEditor
{
}

namespace GALVENO.UI.Presenters.Doc.Wpf.Panels
{
}

namespace GALVENO.UI.ProjectUI
{
}

namespace GALVENO.UI.ResultsServices
{
}

namespace GALVENO.UI.SceneDrw2D
{
}

namespace GALVENO.UI.Serialization
{
}

namespace GALVENO.UI.Services.Concrete.ConcreteProject
{
}

namespace GALVENO.UI.Services.Concrete.Ec2.Common
{
}

namespace GALVENO.UI.Services.Concrete.ServicePoint.Controls
{
}

namespace GALVENO.UI.Services.Cracks
{
}

namespace GALVENO.UI.Services.Export.Reports
{
}

namespace GALVENO.UI.Services.LoadBalancing
{
}

namespace GALVENO.UI.Services.Presenters.ToolBar
{
}

namespace GALVENO.UI.Services.Prestress.AboutTD
{
}

namespace GALVENO.UI.Services.Prestress.Commands
{
}

namespace GALVENO.UI.Services.Prestress.Common
{
}

namespace GALVENO.UI.Services.Prestress.Controls.Begonia
{
}

namespace GALVENO.UI.Services.Prestress.Controls.Common.Dialogs
{
}

namespace GALVENO.UI.Services.Prestress.Document.DetailingReinforcement
{
}

namespace GALVENO.UI.Services.Prestress.Document.Input.TendonInSlab
{
}

namespace GALVENO.UI.Services.Prestress.Document.ResultLoss.Diagram
{
}

namespace GALVENO.UI.Services.Prestress.Presentation
{
}

namespace GALVENO.UI.Services.Prestress.Presenters.EquivalentLoad
{
}

namespace GALVENO.UI.Services.Prestress.Presenters.TendonDoc
{
}

namespace GALVENO.UI.Services.Prestress.PrestressDiagram
{
}

namespace GALVENO.UI.Services.Prestress.PrestressRecalculation
{
}

namespace GALVENO.UI.Services.Prestress.ServiceOne.Controller
{
}

namespace GALVENO.UI.Services.Prestress.Services.ViewModels.Commands
{
}

namespace GALVENO.UI.Services.Prestress.Services.ViewModels.Utilities
{
}

namespace GALVENO.UI.Services.Prestress.Settings.PresentationSettings.PrefSettView
{
}

namespace GALVENO.UI.Services.Prestress.Settings.ProtokolSetting
{
}

namespace GALVENO.UI.Services.Prestress.Settings.TendonDesignerSettings
{
}

namespace GALVENO.UI.Services.Prestress.StatusBar
{
}

namespace GALVENO.UI.Services.Prestress.StressCalculation.Views
{
}

namespace GALVENO.UI.Services.Prestress.Utils
{
}

namespace GALVENO.UI.Services.Prestress.Version1_0
{
}

namespace GALVENO.UI.Services.Prestress.View
{
}

namespace GALVENO.UI.Services.Prestress.ViewModel
{
}

namespace GALVENO.UI.Services.Prestress.ViewModels
{
}

namespace GALVENO.UI.Services.Prestress.ViewModels.Ribbon
{
}

namespace GALVENO.UI.Services.Prestress.Views
{
}

namespace GALVENO.UI.Services.Prestress.Workers
{
}

namespace GALVENO.UI.Services.Resbeton.VM.Ribbon
{
}

namespace GALVENO.UI.Services.Results.Presenters
{
}

namespace GALVENO.UI.Services.TrasfTemplate
{
}

namespace GALVENO.UI.Stressing
{
}

namespace GALVENO.UI.Structural
{
}

namespace GALVENO.UI.TemplateFileManagement
{
}

namespace GALVENO.UI.ViewModels
{
}

namespace GALVENO.UI.WpfCanvas
{
}

namespace GALVENO.WsBase
{
}

namespace PresenterRegion
{
}

namespace Prestress.Documents
{
}

namespace Prestress.Service.DeadAnchorageCheck
{
}

namespace PrideZa.Contract
{
}

namespace PrideZa.PresentationResources
{
}

namespace PrideZa.ReportHandling.ConcreteReport
{
}

namespace PrideZa.ReportHandling.GraphReport.Items
{
}

namespace PrideZa.ReportHandling.ReportExtension
{
}

namespace PrideZa.ReportHandling.ReportFilters.ReportExtension
{
}

namespace PrideZa.ReportHandling.StructuralElementExtension
{
}

namespace PrideZa.WebBrowser.WPF
{
}

namespace PrideZaUI.PrideZaWebServices
{
}

namespace Prisma
{
}

namespace RcsModule.Common
{
}

namespace RcsModule.ConcCalculations.Calculation.FireDesign
{
}

namespace RcsModule.ConcCalculations.DataAccess
{
}

namespace RcsModule.ConcCalculations.DataContract
{
}

namespace RcsModule.Controller
{
}

namespace RcsModule.Factories
{
}

namespace RcsModule.Primitives
{
}

namespace RcsModule.Visualiser.ViewModel
{
}

namespace RcsModule.Visualizer.ViewModel
{
}

namespace ResultForCombi.Services
{
}

namespace ServiceDocMan
{
}

namespace SettingsModel
{
}

namespace StructModel.Structure
{
}

namespace StructuralModelTools.BaseTypes.SectionRepresentation
{
}

namespace StructuralModelTools.CrossSectionTools
{
}

namespace StructuralModelTools.GeoTools
{
}

namespace StructuralModelTools.StraightPart
{
}

namespace StructuralModelTools.SupportForMprl
{
}

namespace StructuralModelTools.TendonTools
{
}

namespace StructuralModelToolsConverters
{
}

namespace SyneLin.BaseControls
{
}

namespace SyneLin.BasicTypes.Geometry
{
}

namespace SyneLin.BasicTypes.Geometry2D
{
}

namespace SyneLin.ConcreteBuilder.Checking
{
}

namespace SyneLin.ConcreteBuilder.Data
{
}

namespace SyneLin.ConcreteBuilder.General
{
}

namespace SyneLin.ConcreteBuilder.Input
{
}

namespace SyneLin.ConcreteBuilder.ReinforcedSections.Transformed
{
}

namespace SyneLin.ConcreteBuilder.Shared
{
}

namespace SyneLin.Controls.ViewModels
{
}

namespace SyneLin.DesignMemberProperty.PlugIn
{
}

namespace SyneLin.DomainLayer
{
}

namespace SyneLin.OM.Property
{
}

namespace SyneLin.PresentationModelCore
{
}

namespace SyneLin.Prestress.DataContract
{
}

namespace SyneLin.StressStrain
{
}

namespace SyneLin.StructModel.Enums
{
}

namespace SyneLin.StructModel.Geometry
{
}

namespace SyneLin.StructModel.Integration
{
}

namespace SyneLin.StructModel.Structure
{
}

namespace SyneLin.StructuralModelPresenter2D.ElementPresenters
{
}

namespace SyneLin.StructuralModelPresenter2D.SceneObjectTools
{
}

namespace UI.Common.ProtocolExport
{
}

namespace UI.Common.ProtocolTree
{
}

namespace XmlMappingManager
{
}

namespace PrideZa.Support.GenericProgressWindow
{
}

namespace CI.DataModelResults.Design
{
}

namespace GALVENO.ControlLibraryWpf.Extensions
{
}

namespace GALVENO.ControlLibraryWpf.GraphicModel
{
}

namespace GALVENO.GMC
{
}

namespace GALVENO.GMC.Graph2D
{
}

namespace GALVENO.Measure
{
}

namespace GALVENO.UI.Common.UnitsExtensions
{
}

namespace GALVENO.UI.Styles
{
}

namespace GALVENO.Utilities.XmlSerializer.DependencyMark
{
}

namespace GALVENO.WPF.ControlLibrary
{
}

namespace GALVENO.UI.Services.Prestress.Util
{
}

namespace GALVENO.UI.Common.Commands.PropertyGrid
{
}

namespace GALVENO.UI.Common.Controls.ElementPresenters
{
}

namespace GALVENO.PrestressCalculations.Loads
{
}

namespace GALVENO.Concrete.SingleCheckProject.ResultServices.Proxy
{
}

namespace GALVENO.ReinforcedSection.Reinforcement
{
}

namespace CB
{
}

namespace CI.Common.Services
{
}

namespace CI.Details.Code
{
}

namespace CI.Diagnostics
{
}

namespace CI.Geometry
{
}

namespace CI.Geometry.D3
{
}

namespace CI.Loading
{
}

namespace CI.Material.Concrete
{
}

namespace CI.ReinfSect
{
}

namespace CI.ReinforcedSection
{
}

namespace CI.ServiceTypes
{
}

namespace CI.ServicesPresentTypes
{
}

namespace CI.StructuralElements
{
}

namespace GALVENO.ConcCalculations
{
}

namespace GALVENO.Concrete.Ec2
{
}

namespace GALVENO.Concrete.FEM
{
}

namespace GALVENO.Concrete.ReinforcedSection
{
}

namespace GALVENO.Concrete.SingleCheckProjectUI.Viewer
{
}

namespace GALVENO.ConcreteResults.CombiData
{
}

namespace GALVENO.Coordinates
{
}

namespace GALVENO.DocumentModel
{
}

namespace GALVENO.Geometry2DBasicTypes
{
}

namespace GALVENO.Graph2DBasicTypes
{
}

namespace GALVENO.Graph2DBasicTypes.Canvas
{
}

namespace GALVENO.Infrastructure.Renderer.UI.Viewer
{
}

namespace GALVENO.LibrariesPresentation
{
}

namespace GALVENO.Loading.DesignParameters
{
}

namespace GALVENO.Loading.Wind
{
}

namespace GALVENO.Presentation
{
}

namespace GALVENO.PresenterSetup
{
}

namespace GALVENO.Prestress
{
}

namespace GALVENO.Prestress.CrackWidthCalculation
{
}

namespace GALVENO.Prestress.TendonDesignerProject.Concrete
{
}

namespace GALVENO.PrestressCalculations
{
}

namespace GALVENO.RcsModule
{
}

namespace GALVENO.RcsModule.Views.Tasks.Models
{
}

namespace GALVENO.ReinfSectPresenter
{
}

namespace GALVENO.Reinforce.Models
{
}

namespace GALVENO.Reinforce.PresenterHelpers
{
}

namespace GALVENO.ReinforcedSection
{
}

namespace GALVENO.ReinforcedSection.Base
{
}

namespace GALVENO.ReinforcedSection.PdfComposer
{
}

namespace GALVENO.ReinforcedSection.WpfCanvas
{
}

namespace GALVENO.Reporting
{
}

namespace GALVENO.ServiceTypes.Concrete
{
}

namespace GALVENO.Services.Concrete.MaterialsServices
{
}

namespace GALVENO.Services.Concrete.NonConformity
{
}

namespace GALVENO.Services.Concrete.Rcs.MemberResultGetters
{
}

namespace GALVENO.Services.Concrete.ServiceOne.Results.Controls
{
}

namespace GALVENO.Services.Nodes
{
}

namespace GALVENO.Services.PresenterSetup.PlanDrawing
{
}

namespace GALVENO.Services.Prestress.CalculatorEc2
{
}

namespace GALVENO.ServicesCommon
{
}

namespace GALVENO.Setup
{
}

namespace GALVENO.Shell.Odyssey
{
}

namespace GALVENO.StructModel.Concrete
{
}

namespace GALVENO.StructModel.Geometry
{
}

namespace GALVENO.StructModel.Inputs.LoadCombination
{
}

namespace GALVENO.StructModel.Libraries.Materials
{
}

namespace GALVENO.StructModel.Resources.Core
{
}

namespace GALVENO.StructModel.Services
{
}

namespace GALVENO.StructModel.Structure.Prestress
{
}

namespace GALVENO.StructModel.StructureElements
{
}

namespace GALVENO.StructModel.Tools.TraceHelpers
{
}

namespace GALVENO.UI.Common.ViewModels
{
}

namespace GALVENO.UI.Concrete.Presenters.CheckLimitStatePresentation
{
}

namespace GALVENO.UI.Concrete.SectionModel
{
}

namespace GALVENO.UI.Models
{
}

namespace GALVENO.UI.Services.Concrete
{
}

namespace GALVENO.UI.Services.Prestress.Document.ResultLoss
{
}

namespace GALVENO.UI.Services.Prestress.View.Design
{
}

namespace GALVENO.Utils.Geometry2D.Structures
{
}

namespace LibrariesPresentation
{
}

namespace PrideZa.ReportHandling.GraphReport
{
}

namespace PrideZa.ReportHandling.ReportFilters
{
}

namespace PrideZa.WebBrowser
{
}

namespace RcsModule
{
}

namespace RcsModule.ConcCalculations
{
}

namespace SyneLin.ConcreteBuilder.Builder.ChangeTypesForTendonBars
{
}

namespace SyneLin.ImportUI
{
}

namespace SyneLin.StructModel
{
}

namespace SyneLin.StructModel.Libraries
{
}

namespace SyneLin.StructModel.Loading
{
}

namespace SyneLin.StructuralModelPresenter2D
{
}

namespace SyneLin.TemplateFileManager
{
}

namespace SyneLin.TemplateFileManager.Service
{
}

namespace SyneLin.WsBasicTypes
{
}

namespace UI.Common
{
}

namespace UI.Common.HtmlProtocol
{
}

namespace CI.ConcreteResults.HtmlProtocol.Options
{
}

namespace CI.Converter.Tendon
{
}

namespace CI.ErrorHandler
{
}

namespace GALVENO.Concrete.ReinforcedSection.Section
{
}

namespace GALVENO.LibrariesPresentation.Settings
{
}

namespace GALVENO.Loading.Service.Results
{
}

namespace GALVENO.Loading.Service.Results.Group
{
}

namespace GALVENO.Models.SYNELIN.Tendon
{
}

namespace GALVENO.Models.Structural.Tendon
{
}

namespace GALVENO.PresterssUI.Common.Configuration
{
}

namespace GALVENO.PresterssUI.Service.Results.Document.DistributedLoad
{
}

namespace GALVENO.Prestress.Calculations.Prestress
{
}

namespace GALVENO.Prestress.LoadAction
{
}

namespace GALVENO.Services.Concrete.MaterialsServices.Tendon
{
}

namespace GALVENO.Services.Tendons
{
}

namespace GALVENO.StructModel.Loading.Parameters.Materials
{
}

namespace GALVENO.StructModel.Structure.Properties
{
}

namespace GALVENO.UI.Common.Results.Checks
{
}

namespace GALVENO.UI.Common.Units
{
}

namespace GALVENO.UI.Presentation.Services.Prestress
{
}

namespace GALVENO.UI.Services.Prestress.Detailing
{
}

namespace GALVENO.UI.Services.Prestress.Document.ResultTable.Stress
{
}

namespace GALVENO.UI.Services.Prestress.ToolBar.Toolbar
{
}

namespace GALVENO.WpfTools.Extensions
{
}

namespace PrideZa.TendonDesignerProject.GeometryEditorVM.CrossSectionConfigurator
{
}

namespace SyneLin.ConcCalculationsDm.Results
{
}
