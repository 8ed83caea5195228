// Namespaces that this part's files import (using lines) but from which they use no type that
// the tree holds. Declaring them lets those files compile as they are written; a type that a
// file does use from them shows in gaps.py under its own name.
namespace Analysis.Distributions
{
}

namespace CI.ConcCalculationsEC2
{
}

namespace CI.ConcreteCalc.Slender
{
}

namespace CI.ConcreteResultsGFRP
{
}

namespace CI.ConcreteService.Layouts
{
}

namespace CI.ConcreteSetup
{
}

namespace CI.Construction
{
}

namespace CI.ControlLibraryWpf.Controls
{
}

namespace CI.Diagnostics.Trace
{
}

namespace CI.Dialogs
{
}

namespace CI.FileFormat
{
}

namespace CI.FileQuantity
{
}

namespace CI.HelperUI.ValueConverters
{
}

namespace CI.Interface
{
}

namespace CI.Literals
{
}

namespace CI.Material.Concrete.Ec2
{
}

namespace CI.MemberDataDB
{
}

namespace CI.OutputData.TypesToIdea
{
}

namespace CI.ReinfDependent
{
}

namespace CI.ReinfSectPresenter
{
}

namespace CI.ReinfSectionResultPresenter
{
}

namespace CI.SSCheck.Concrete
{
}

namespace CI.SceneDrw2D.Controls
{
}

namespace CI.SceneDrw2D.DrwPrimitive
{
}

namespace CI.SceneDrw2D.ReinfSection
{
}

namespace CI.Utility.Functions
{
}

namespace CI.v3DEngine
{
}

namespace DataContracts.ConcreteAccordance
{
}

namespace GALVENO.Annotations
{
}

namespace GALVENO.Calculation
{
}

namespace GALVENO.ConcCalculationsEC2
{
}

namespace GALVENO.ConcCalculationsSIA
{
}

namespace GALVENO.ConcProjectsPres
{
}

namespace GALVENO.ConcServicePresentation.ExportImport
{
}

namespace GALVENO.ConcServicePresentation.MNKappaEnvelop
{
}

namespace GALVENO.ConcServicePresentation.Presenters.Common
{
}

namespace GALVENO.ConcServicePresentation.Presenters.Mprl
{
}

namespace GALVENO.ConcServicePresentation.Presenters.PresenterHelpers
{
}

namespace GALVENO.ConcServicePresentation.Presenters.ResultsPresentations
{
}

namespace GALVENO.ConcServicePresentation.SettingDocument
{
}

namespace GALVENO.ConcServicePresentation.StatusBar
{
}

namespace GALVENO.ConcServicePresentation.ToolBar.Ribbon.LoadEffects
{
}

namespace GALVENO.ConcServicePresentation.ToolBar.Ribbon.MemberData
{
}

namespace GALVENO.ConcServicePresentation.Validation
{
}

namespace GALVENO.ConcServicePresentation.ViewModel
{
}

namespace GALVENO.Concrete.AnalysisParams.ViewModel
{
}

namespace GALVENO.Concrete.BasicTypes
{
}

namespace GALVENO.Concrete.Calculations.Errors
{
}

namespace GALVENO.Concrete.CheckProject
{
}

namespace GALVENO.Concrete.Codes
{
}

namespace GALVENO.Concrete.Commands
{
}

namespace GALVENO.Concrete.Common
{
}

namespace GALVENO.Concrete.CommonUI
{
}

namespace GALVENO.Concrete.CssProj
{
}

namespace GALVENO.Concrete.EC2.Calculations
{
}

namespace GALVENO.Concrete.Input
{
}

namespace GALVENO.Concrete.Main
{
}

namespace GALVENO.Concrete.MainApplicationProject.PathManager
{
}

namespace GALVENO.Concrete.PresentationBase
{
}

namespace GALVENO.Concrete.ReinforcedSection.Exceptions
{
}

namespace GALVENO.Concrete.ReinforcedSection.Proxy3D
{
}

namespace GALVENO.Concrete.ReinforcedSection.SpatialProxy
{
}

namespace GALVENO.Concrete.ReinforcedSectionEC2
{
}

namespace GALVENO.Concrete.ReinforcementTendonCover
{
}

namespace GALVENO.Concrete.Results.Ec2.GeneralAnalysis
{
}

namespace GALVENO.Concrete.Results.General
{
}

namespace GALVENO.Concrete.Results.ReinforcedSectResult
{
}

namespace GALVENO.Concrete.SDK.SetupState
{
}

namespace GALVENO.Concrete.SectionModel
{
}

namespace GALVENO.Concrete.ServicePoint
{
}

namespace GALVENO.Concrete.ServicePresentation
{
}

namespace GALVENO.Concrete.Services.ControlLibrary
{
}

namespace GALVENO.Concrete.Services.Geometry.StructModel.ServicePoint
{
}

namespace GALVENO.Concrete.Services.Load
{
}

namespace GALVENO.Concrete.Services.Setup
{
}

namespace GALVENO.Concrete.ServicesCommon
{
}

namespace GALVENO.Concrete.Setup.ClQ
{
}

namespace GALVENO.Concrete.Setup.ClS
{
}

namespace GALVENO.Concrete.Setup.ConcSet
{
}

namespace GALVENO.Concrete.Setup.ConfSet.Factors
{
}

namespace GALVENO.Concrete.Setup.ConfSet.SynthesisExpos
{
}

namespace GALVENO.Concrete.Setup.ECS
{
}

namespace GALVENO.Concrete.Setup.Steel
{
}

namespace GALVENO.Concrete.SingleCheckProject.Answers
{
}

namespace GALVENO.Concrete.SingleCheckProject.Ec2
{
}

namespace GALVENO.Concrete.SingleCheckProject.Output
{
}

namespace GALVENO.Concrete.SingleCheckProject.Preferences
{
}

namespace GALVENO.Concrete.StatusOfCrossSection
{
}

namespace GALVENO.Concrete.Tool
{
}

namespace GALVENO.Concrete.ValueContainers
{
}

namespace GALVENO.Concrete.Verification
{
}

namespace GALVENO.ConcreteResultsEC2
{
}

namespace GALVENO.ConcreteResultsSIA
{
}

namespace GALVENO.CoreServices.ServicePoint.ViewModels
{
}

namespace GALVENO.CrossSection.Cut
{
}

namespace GALVENO.CrossSectionDrw
{
}

namespace GALVENO.CrossSectionPresent.Presenter2D
{
}

namespace GALVENO.DesignMemberZoneEditor
{
}

namespace GALVENO.Diagnostics
{
}

namespace GALVENO.GView.Core.GUI.Enums
{
}

namespace GALVENO.GView.Core.Math
{
}

namespace GALVENO.GeomItemPresentation.MeshConfiguration
{
}

namespace GALVENO.GeomItemPresentation.Presenters.Result
{
}

namespace GALVENO.HdsViz
{
}

namespace GALVENO.IO.BasicTypes
{
}

namespace GALVENO.Input.ApplicationModel.UI
{
}

namespace GALVENO.LimitState.Result
{
}

namespace GALVENO.Material.Standard
{
}

namespace GALVENO.Presentation2DLib
{
}

namespace GALVENO.Printing.OpenXmlPowerTools
{
}

namespace GALVENO.RF.ServicePoint.Presenters
{
}

namespace GALVENO.Ref
{
}

namespace GALVENO.ReinfSect
{
}

namespace GALVENO.ReinfSectFactory
{
}

namespace GALVENO.ReinfSectModelBase
{
}

namespace GALVENO.ReinfSectPresenter.Concrete.ReinforcedSection.AddData
{
}

namespace GALVENO.ReinfSectPresenter.Concrete.ReinforcedSection.Calculate
{
}

namespace GALVENO.ReinfSectPresenter.Presenter2D
{
}

namespace GALVENO.ReinfSectResultsPresenter.Concrete.ReinforcedSection.AddData
{
}

namespace GALVENO.ReinfSectResultsPresenter.Presenter2D
{
}

namespace GALVENO.ReinforcedSection.Presenters
{
}

namespace GALVENO.ReinformentMprlXtpImp
{
}

namespace GALVENO.Report
{
}

namespace GALVENO.Reports.OpenXml.ServicePoint
{
}

namespace GALVENO.Results.Checks.ConcreteCheckItems
{
}

namespace GALVENO.Results.Checks.ConcreteMaterialCheck
{
}

namespace GALVENO.Results.Containers
{
}

namespace GALVENO.Results.Iteration
{
}

namespace GALVENO.ResultsLimitState
{
}

namespace GALVENO.SDK.Plugins
{
}

namespace GALVENO.Sentry
{
}

namespace GALVENO.Service.ServicesEnums
{
}

namespace GALVENO.ServicePoint.Services
{
}

namespace GALVENO.ServicePresentation
{
}

namespace GALVENO.Services.AnnexNationalConstants
{
}

namespace GALVENO.Services.Base.Presenters
{
}

namespace GALVENO.Services.Commons
{
}

namespace GALVENO.Services.Concrete.Annotations
{
}

namespace GALVENO.Services.Concrete.ApiData
{
}

namespace GALVENO.Services.Concrete.ConcShortTerm
{
}

namespace GALVENO.Services.Concrete.CrCapacityForInteractionDiagram
{
}

namespace GALVENO.Services.Concrete.CrossSectionViewModel
{
}

namespace GALVENO.Services.Concrete.DataModel
{
}

namespace GALVENO.Services.Concrete.DataServices
{
}

namespace GALVENO.Services.Concrete.Dimension
{
}

namespace GALVENO.Services.Concrete.Load
{
}

namespace GALVENO.Services.Concrete.MaterialServices
{
}

namespace GALVENO.Services.Concrete.Metadata.SingleCheckReport
{
}

namespace GALVENO.Services.Concrete.MprlImpXtp
{
}

namespace GALVENO.Services.Concrete.ReinfSect
{
}

namespace GALVENO.Services.Concrete.ReinfSectPresenter
{
}

namespace GALVENO.Services.Concrete.ReinfSectResultsPresenter
{
}

namespace GALVENO.Services.Concrete.ReinforcedSection.ReinforcementMeaning
{
}

namespace GALVENO.Services.Concrete.ReinforcedSection.SoftwareMembraneData
{
}

namespace GALVENO.Services.Concrete.ReinforcementTendonCover
{
}

namespace GALVENO.Services.Concrete.SectionModel.Ec2
{
}

namespace GALVENO.Services.Concrete.SectionModel.ResultModel
{
}

namespace GALVENO.Services.Concrete.SectionModel.SIA
{
}

namespace GALVENO.Services.Concrete.ServicePoint.Calculations.SIA
{
}

namespace GALVENO.Services.Concrete.ServicePoint.Check.Ec2
{
}

namespace GALVENO.Services.Concrete.ServicePoint.ResultModel
{
}

namespace GALVENO.Services.Concrete.ServicePoint.Results.AnalysisOutputCustomization
{
}

namespace GALVENO.Services.Concrete.ServicePoint.Results.Common
{
}

namespace GALVENO.Services.Concrete.ServicePoint.Results.Ec2.Check
{
}

namespace GALVENO.Services.Concrete.ServicePoint.Results.SIA.StagedSections
{
}

namespace GALVENO.Services.Concrete.ServicePoint.Results.Sia2020
{
}

namespace GALVENO.Services.Concrete.ServicePoint.Results.Templates
{
}

namespace GALVENO.Services.Concrete.ServicePoint.SoftwareMembraneData
{
}

namespace GALVENO.Services.Concrete.ServicePointModel
{
}

namespace GALVENO.Services.Concrete.StageSimulation
{
}

namespace GALVENO.Services.Concrete.Standards
{
}

namespace GALVENO.Services.Concrete.StressesCalculation
{
}

namespace GALVENO.Services.Concrete.TemplateLoadSetup
{
}

namespace GALVENO.Services.Concrete.Terms
{
}

namespace GALVENO.Services.Concrete.Tolerance
{
}

namespace GALVENO.Services.ConcreteProject
{
}

namespace GALVENO.Services.Data
{
}

namespace GALVENO.Services.Geometry
{
}

namespace GALVENO.Services.Libraries.Services
{
}

namespace GALVENO.Services.Load
{
}

namespace GALVENO.Services.MemberData.Concrete.EC2
{
}

namespace GALVENO.Services.NonConformity.Concrete
{
}

namespace GALVENO.Services.RcsEurocodes.ReinforcedSection
{
}

namespace GALVENO.Services.RcsEurocodes.ServicePoint
{
}

namespace GALVENO.Services.ReinforcedSection
{
}

namespace GALVENO.Services.ServicePoint.LimitStateManager
{
}

namespace GALVENO.Services.ServicesPresent.Concrete
{
}

namespace GALVENO.Services.ServicesPresentTypes
{
}

namespace GALVENO.Services.Setup.Concrete.EC2.ClassSetup
{
}

namespace GALVENO.Services.Setup.Concrete.GFRP
{
}

namespace GALVENO.Services.UI
{
}

namespace GALVENO.StructModel.Analyse
{
}

namespace GALVENO.StructModel.Common
{
}

namespace GALVENO.StructModel.Concrete.ConcSetup
{
}

namespace GALVENO.StructModel.DataServices.DraftGeneratorDataProvider
{
}

namespace GALVENO.StructModel.MainData
{
}

namespace GALVENO.StructModel.MainStructure
{
}

namespace GALVENO.StructModel.Wpf.Geo
{
}

namespace GALVENO.TikZPreviewGenerator
{
}

namespace GALVENO.UI.Biax
{
}

namespace GALVENO.UI.Common.DocControls
{
}

namespace GALVENO.UI.Common.Helpers
{
}

namespace GALVENO.UI.Common.HtmlProtocol.Converter
{
}

namespace GALVENO.UI.Common.HtmlProtocol.VM
{
}

namespace GALVENO.UI.Common.ResultsUI
{
}

namespace GALVENO.UI.Common.SingleCheck
{
}

namespace GALVENO.UI.Common.TaskManagement
{
}

namespace GALVENO.UI.Common.UnitPresenters
{
}

namespace GALVENO.UI.Common.ValueContainer
{
}

namespace GALVENO.UI.Common.Windows
{
}

namespace GALVENO.UI.Common.ctrlIndexFile
{
}

namespace GALVENO.UI.Concrete.AnalysisParams.ViewModel
{
}

namespace GALVENO.UI.Concrete.General
{
}

namespace GALVENO.UI.Concrete.Libraries.ReinforcedSection
{
}

namespace GALVENO.UI.Concrete.Load
{
}

namespace GALVENO.UI.Concrete.Openings
{
}

namespace GALVENO.UI.Concrete.ReinforcedSection.Presenters.Editation
{
}

namespace GALVENO.UI.Concrete.ReinforcedSectionPresent
{
}

namespace GALVENO.UI.Concrete.SectionModel.Concrete
{
}

namespace GALVENO.UI.Concrete.ServicePoint.Helpers
{
}

namespace GALVENO.UI.Concrete.ServicePoint.Interactions
{
}

namespace GALVENO.UI.Concrete.ServicePoint.LoadImport
{
}

namespace GALVENO.UI.Concrete.ServicePoint.Results
{
}

namespace GALVENO.UI.Concrete.ServicePoint.Presenters.CodeValuesPresenter.CodeValuesPresenterEC2
{
}

namespace GALVENO.UI.Concrete.ServicePoint.Presenters.CrossSection.Cuts
{
}

namespace GALVENO.UI.Concrete.ServicePoint.Presenters.CrossSection.Editation
{
}

namespace GALVENO.UI.Concrete.ServicePoint.Presenters.CrossSection.ReinforcedSection
{
}

namespace GALVENO.UI.Concrete.ServicePoint.Presenters.CrossSection.Reinforcement.InputData
{
}

namespace GALVENO.UI.Concrete.ServicePoint.Presenters.Ec2.Ec2Fire
{
}

namespace GALVENO.UI.Concrete.ServicePoint.Presenters.Geometry
{
}

namespace GALVENO.UI.Concrete.ServicePoint.Presenters.MaterialsSelect
{
}

namespace GALVENO.UI.Concrete.ServicePoint.Presenters.ProjectDataPresentation
{
}

namespace GALVENO.UI.Concrete.ServicePoint.Presenters.RCitems
{
}

namespace GALVENO.UI.Concrete.ServicePoint.Presenters.SectionExtremeResults
{
}

namespace GALVENO.UI.Concrete.ServicePoint.Presenters.SectionResults
{
}

namespace GALVENO.UI.Concrete.ServicePoint.Presenters.SingleCheckProject.ContainerViewModels
{
}

namespace GALVENO.UI.Concrete.ServicePoint.SpatialProxy
{
}

namespace GALVENO.UI.Concrete.ServicePoint.ViewModel.Attributes
{
}

namespace GALVENO.UI.Concrete.ServicePoint.ViewModel.BottomPanels
{
}

namespace GALVENO.UI.Concrete.ServicePoint.ViewModel.BottomTabs.Analysis
{
}

namespace GALVENO.UI.Concrete.ServicePoint.ViewModel.BottomTabs.Crosssection
{
}

namespace GALVENO.UI.Concrete.ServicePoint.ViewModel.BottomTabs.CrsStrain
{
}

namespace GALVENO.UI.Concrete.ServicePoint.ViewModel.BottomTabs.CrsStress
{
}

namespace GALVENO.UI.Concrete.ServicePoint.ViewModel.BottomTabs.Crw
{
}

namespace GALVENO.UI.Concrete.ServicePoint.ViewModel.BottomTabs.FatigTimesFactor
{
}

namespace GALVENO.UI.Concrete.ServicePoint.ViewModel.BottomTabs.FatigueFactors
{
}

namespace GALVENO.UI.Concrete.ServicePoint.ViewModel.BottomTabs.FatigueStress
{
}

namespace GALVENO.UI.Concrete.ServicePoint.ViewModel.BottomTabs.Information
{
}

namespace GALVENO.UI.Concrete.ServicePoint.ViewModel.BottomTabs.Mcr
{
}

namespace GALVENO.UI.Concrete.ServicePoint.ViewModel.BottomTabs.Mrd
{
}

namespace GALVENO.UI.Concrete.ServicePoint.ViewModel.BottomTabs.Mrg
{
}

namespace GALVENO.UI.Concrete.ServicePoint.ViewModel.BottomTabs.Mrsl
{
}

namespace GALVENO.UI.Concrete.ServicePoint.ViewModel.BottomTabs.Msl
{
}

namespace GALVENO.UI.Concrete.ServicePoint.ViewModel.BottomTabs.Plots
{
}

namespace GALVENO.UI.Concrete.ServicePoint.ViewModel.BottomTabs.Skf
{
}

namespace GALVENO.UI.Concrete.ServicePoint.ViewModel.BottomTabs.Sls
{
}

namespace GALVENO.UI.Concrete.ServicePoint.ViewModel.BottomTabs.StressStrain
{
}

namespace GALVENO.UI.Concrete.ServicePoint.ViewModel.EC2
{
}

namespace GALVENO.UI.Concrete.ServicePoint.ViewModel.ManualMember
{
}

namespace GALVENO.UI.Concrete.ServicePoint.ViewModel.ReinforcedSection
{
}

namespace GALVENO.UI.Concrete.ServicePoint.ViewModel.ResultPresentation
{
}

namespace GALVENO.UI.Concrete.ServicePoint.ViewModel.SectionExtremeResults
{
}

namespace GALVENO.UI.Concrete.ServicePoint.Win
{
}

namespace GALVENO.UI.Concrete.ServicePoint.XtraReport.Design
{
}

namespace GALVENO.UI.Concrete.ServicePointProject
{
}

namespace GALVENO.UI.Concrete.ServicesPresentation.DesignEngine
{
}

namespace GALVENO.UI.Concrete.ServicesPresentation.ViewModel
{
}

namespace GALVENO.UI.Concrete.TreeModelViewModel.Tree
{
}

namespace GALVENO.UI.ControlLibrary
{
}

namespace GALVENO.UI.DefaultSoftBehavior
{
}

namespace GALVENO.UI.DialogBoxes
{
}

namespace GALVENO.UI.Infrastructure.UiGroup
{
}

namespace GALVENO.UI.Misc
{
}

namespace GALVENO.UI.PerstProvider
{
}

namespace GALVENO.UI.Presenters.Concrete.ReinfSectResultsPresenter
{
}

namespace GALVENO.UI.ProjectDataEC
{
}

namespace GALVENO.UI.ProjectWizardStates
{
}

namespace GALVENO.UI.Providers
{
}

namespace GALVENO.UI.ServicePoint.Common.AnswerProvider
{
}

namespace GALVENO.UI.ServiceUI
{
}

namespace GALVENO.UI.Services.Common
{
}

namespace GALVENO.UI.Services.Concrete.Converters
{
}

namespace GALVENO.UI.Services.Concrete.Global.Presenters.HtmlTables
{
}

namespace GALVENO.UI.Services.Concrete.MprlImpXtp
{
}

namespace GALVENO.UI.Services.Concrete.RegionNamesProvider
{
}

namespace GALVENO.UI.Services.Concrete.ReinforcedSection.AddData
{
}

namespace GALVENO.UI.Services.Concrete.ReinforcedSection.Presenters
{
}

namespace GALVENO.UI.Services.Concrete.ReinforcementTendonCover
{
}

namespace GALVENO.UI.Services.Concrete.ServicePoint.Dialogs
{
}

namespace GALVENO.UI.Services.Concrete.ServicePoint.Results.EC2.Check
{
}

namespace GALVENO.UI.Services.Concrete.ServicesPresentation
{
}

namespace GALVENO.UI.Services.ErrorMessages
{
}

namespace GALVENO.UI.Services.General
{
}

namespace GALVENO.UI.Services.Libraries.ReinforcedSection
{
}

namespace GALVENO.UI.Services.Loads
{
}

namespace GALVENO.UI.Services.Protocol.Design
{
}

namespace GALVENO.UI.Services.Service.ServicePoint
{
}

namespace GALVENO.UI.Services.ServicesCalculation
{
}

namespace GALVENO.UI.Services.Setting
{
}

namespace GALVENO.UI.Services.Setup.Converters
{
}

namespace GALVENO.UI.Services.StructModel
{
}

namespace GALVENO.UI.StructModel.Libraries.MatConControler
{
}

namespace GALVENO.UI.StructModel.Libraries.Material.Filter
{
}

namespace GALVENO.UI.StructureModel
{
}

namespace GALVENO.UI.UserControls.Services.ServiceProjectResult
{
}

namespace GALVENO.UI3D
{
}

namespace IoMan
{
}

namespace PrideZa.BimApiLink
{
}

namespace PrideZa.DocGen.Interop
{
}

namespace PrideZa.ForceTranslation
{
}

namespace PrideZa.Plugin.Concrete
{
}

namespace PrideZa.Plugin.Utilities
{
}

namespace PrideZa.SceneDrw2D
{
}

namespace PrideZa.Sentry
{
}

namespace PrideZa.ServicePointProject
{
}

namespace PrideZa.Spreadsheets.Abstractions
{
}

namespace PrideZa.TopologyInfo
{
}

namespace PrideZa.WebBrowser.ProtocolExport
{
}

namespace SyneLin.Icons
{
}

namespace SyneLin.MprlEditor.Commands
{
}

namespace SyneLin.RsDocument
{
}

namespace SyneLin.TemplateFileManager.Service.DataContract
{
}

namespace SyneLin.TemplateFileManagerUI.TemplateOperations
{
}

namespace SyneLin.TemplateFileManagerUI.UI
{
}

namespace SyneLin.Types
{
}

namespace SyneLin.WsBase.Controls.Ws
{
}

namespace CI.Construction.View
{
}

namespace CI.SingleCheckProject
{
}

namespace GALVENO.Concrete.Calculations.CalculationControl
{
}

namespace GALVENO.Concrete.ReinforcedSection.Proxy
{
}

namespace GALVENO.Concrete.ServicePoint.Results
{
}

namespace GALVENO.Concrete.SingleCheckProject.Results
{
}

namespace GALVENO.Concrete.Tools
{
}

namespace GALVENO.Concrete.Utils
{
}

namespace GALVENO.ConcreteResults
{
}

namespace GALVENO.Extensions
{
}

namespace GALVENO.MaterialData
{
}

namespace GALVENO.SDK.Model
{
}

namespace GALVENO.SDK.Proxy
{
}

namespace GALVENO.Services.Component
{
}

namespace GALVENO.Services.Concrete.Constants
{
}

namespace GALVENO.Services.Concrete.Joint
{
}

namespace GALVENO.Services.Concrete.ProjectData
{
}

namespace GALVENO.Services.Concrete.ReinforcedSection.Properties
{
}

namespace GALVENO.Services.Concrete.Results
{
}

namespace GALVENO.Services.Concrete.ServicePoint.Results.CrossSection
{
}

namespace GALVENO.Services.Concrete.ServicePoint.Results.Ec2.Utils
{
}

namespace GALVENO.StructModel.Structure.CrossSection
{
}

namespace GALVENO.UI.Common.HtmlProtocol.Extensions
{
}

namespace GALVENO.UI.Common.HtmlProtocol.Protocol
{
}

namespace GALVENO.UI.Concrete.ReinforcedSection.Presenters.Protocol
{
}

namespace GALVENO.UI.Concrete.ServicePoint.Presenters.CrossSection.Model
{
}

namespace GALVENO.UI.Concrete.ServicePoint.Presenters.Results
{
}

namespace GALVENO.UI.Concrete.ServicePoint.View
{
}

namespace GALVENO.UI.Concrete.ServicePoint.ViewModel.ActionStages
{
}

namespace GALVENO.UI.Concrete.ServicePoint.ViewModel.BottomTabs.TimeAxis
{
}

namespace GALVENO.UI.Concrete.ServicePoint.ViewModel.Protocol
{
}

namespace GALVENO.UI.Concrete.ServicePoint.XtraReport.Message
{
}

namespace GALVENO.UI.Concrete.TreeModelViewModel.Selection
{
}

namespace GALVENO.UI.Services.Constants
{
}

namespace SyneLin.TemplateFileManager.Model
{
}

namespace CI.ArchiveData
{
}

namespace CI.BasicTypes.Basic
{
}

namespace CI.Common.Logging
{
}

namespace CI.Common.Logging.Sentry
{
}

namespace CI.Common.Scripts
{
}

namespace CI.Common.UIlib.Translation
{
}

namespace CI.Common.UIlib.Visitors
{
}

namespace CI.CommonUI.Controls
{
}

namespace CI.ConcCalculations.Total.Control
{
}

namespace CI.ConcCalculationsSIA.Empty
{
}

namespace CI.ConcResultsEC2.ServicePoint.Results
{
}

namespace CI.ConcService.Presentation
{
}

namespace CI.ConcService.Presentation.SectionResultsFactory
{
}

namespace CI.ConcreteResults.Fatigue
{
}

namespace CI.CrossSectionService
{
}

namespace CI.DataModel.Services
{
}

namespace CI.Diagnostic
{
}

namespace CI.Finance.Lib
{
}

namespace CI.GeomItemPresentation.Tendon
{
}

namespace CI.Geometry2D.Crossings
{
}

namespace CI.Math.Algo
{
}

namespace CI.ProjectData.ServicePoint
{
}

namespace CI.ServicePointDE.Concrete.Results
{
}

namespace CI.ServiceTypes.Concrete.MemberData.Ec2
{
}

namespace CI.SingleCheckProject.ViewsServices
{
}

namespace CI.Utils
{
}

namespace GALVENO.Beta.ConcSetup
{
}

namespace GALVENO.Beta.ConcSetup.CrossSection.Reinforcement.ShapeI
{
}

namespace GALVENO.CommonUI.Settings.Data
{
}

namespace GALVENO.CommonUI.Settings.Data.ButtonSetting
{
}

namespace GALVENO.CommonUI.Settings.Dialog
{
}

namespace GALVENO.CommonUI.Settings.Spreadsheet
{
}

namespace GALVENO.ConcServicePresentation.PresenterBuilders.SectionPresenters
{
}

namespace GALVENO.ConcServicePresentation.Presenters.RcsModelerPresentation
{
}

namespace GALVENO.ConcServicePresentation.ToolBar.Ribbon.Calculation.Command
{
}

namespace GALVENO.ConcServicePresentation.ToolBar.Ribbon.General.Commands
{
}

namespace GALVENO.ConcServicePresentation.Utility
{
}

namespace GALVENO.ConcServicePresentation.Windows
{
}

namespace GALVENO.Concrete.ControlLibraryWpf.Controls
{
}

namespace GALVENO.Concrete.CrossSection.CssCreators
{
}

namespace GALVENO.Concrete.DataModel.CrossSection
{
}

namespace GALVENO.Concrete.ReinforcedSection.EditorPresentation
{
}

namespace GALVENO.Concrete.ServicePoint.AddData
{
}

namespace GALVENO.Concrete.ServicePoint.Results.ReinforcedSectResult
{
}

namespace GALVENO.Concrete.SingleCheckProject.Checker
{
}

namespace GALVENO.Concrete.SingleCheckProject.Checks.Sections
{
}

namespace GALVENO.Concrete.SingleCheckProject.ConcreteResults
{
}

namespace GALVENO.Concrete.SingleCheckProject.ConcreteSetup
{
}

namespace GALVENO.Concrete.SingleCheckProject.Controller
{
}

namespace GALVENO.Concrete.SingleCheckProject.MemberCheckResult
{
}

namespace GALVENO.Concrete.SingleCheckProject.SlsLimits
{
}

namespace GALVENO.Concrete.SingleCheckProject.StructSetup
{
}

namespace GALVENO.Concrete.Spandrel.Results.ReinforcedSectResult
{
}

namespace GALVENO.ConcreteResults.Reinforcement
{
}

namespace GALVENO.ConcreteResults.Results
{
}

namespace GALVENO.ConcreteResults.ResultsControl
{
}

namespace GALVENO.ControlLibrary
{
}

namespace GALVENO.CrossSection.Components
{
}

namespace GALVENO.CrossSection.Hybrid
{
}

namespace GALVENO.CrossSection.Presenters.Editation.Reinforcement.Editation
{
}

namespace GALVENO.CrossSection.Visitors
{
}

namespace GALVENO.HelperClass
{
}

namespace GALVENO.LibConLib
{
}

namespace GALVENO.Localize
{
}

namespace GALVENO.Logging
{
}

namespace GALVENO.MaM.Storage.Concrete.Materials.ConcreteND
{
}

namespace GALVENO.MainApplication.Presentation.Libraries.CrossSection
{
}

namespace GALVENO.MainApplicationProject.Common.Dialog
{
}

namespace GALVENO.MainApplicationProject.Common.WPFStandards
{
}

namespace GALVENO.Nuget.FontAwesome
{
}

namespace GALVENO.PresentationService.Concrete
{
}

namespace GALVENO.PresentationService.Concrete.PostProcessing
{
}

namespace GALVENO.Results.GFRP
{
}

namespace GALVENO.Results.GFRP.Psm
{
}

namespace GALVENO.Results.ResultsGeoTypes.CrossSection
{
}

namespace GALVENO.Services.Concrete.Attributes.Prestress
{
}

namespace GALVENO.Services.Concrete.Calculations
{
}

namespace GALVENO.Services.Concrete.Eurocode
{
}

namespace GALVENO.Services.Concrete.LibrariesConcrete
{
}

namespace GALVENO.Services.Concrete.Protocol
{
}

namespace GALVENO.Services.Concrete.Protocol.Check
{
}

namespace GALVENO.Services.Concrete.ReinfSTMReport
{
}

namespace GALVENO.Services.Concrete.ReinfSectAttribCross
{
}

namespace GALVENO.Services.Concrete.ReinfSectMprl
{
}

namespace GALVENO.Services.Concrete.ReinforcedSection.Calculations
{
}

namespace GALVENO.Services.Concrete.ReinforcedSection.CrossSection.Reinforcement.Rectan
{
}

namespace GALVENO.Services.Concrete.ReinforcedSection.CrossSection.Reinforcement.ShapeI
{
}

namespace GALVENO.Services.Concrete.ReinforcedSection.Providers.CrossSection
{
}

namespace GALVENO.Services.Concrete.ReinforcedSection.Services
{
}

namespace GALVENO.Services.Concrete.Results.ServiceResults
{
}

namespace GALVENO.Services.Concrete.ServicePoint.Results.Ec2.Utils.ResultTables.ConcShortTerm
{
}

namespace GALVENO.Services.Concrete.StressLosses
{
}

namespace GALVENO.Services.ConnectionToUser
{
}

namespace GALVENO.Services.LibrariesConcrete.CrossSection
{
}

namespace GALVENO.Services.LongTerm
{
}

namespace GALVENO.Services.MemberData.Concrete.SIA.Geometry
{
}

namespace GALVENO.Services.NonConformity.Concrete.Ec2
{
}

namespace GALVENO.Services.Protocol.ForceEquilibriumCheck
{
}

namespace GALVENO.Services.Section.Concrete
{
}

namespace GALVENO.Services.Section.Concrete.CrossSectionEditor
{
}

namespace GALVENO.Services.Standard
{
}

namespace GALVENO.StructModel.Collection
{
}

namespace GALVENO.StructModel.Diff
{
}

namespace GALVENO.StructModel.HelpClasses
{
}

namespace GALVENO.StructModel.StructBasic
{
}

namespace GALVENO.TemplateFileManager.Interfaces
{
}

namespace GALVENO.UI.Common.ComboBoxable
{
}

namespace GALVENO.UI.Common.Controls.IdeaGrid
{
}

namespace GALVENO.UI.Common.Controls.ParagraphEditor
{
}

namespace GALVENO.UI.Common.PropertiesEditor
{
}

namespace GALVENO.UI.Common.Util
{
}

namespace GALVENO.UI.Common.Utilities
{
}

namespace GALVENO.UI.CommonUI.GeomItemPresentation.Templates
{
}

namespace GALVENO.UI.CommonUI.PresentationInit
{
}

namespace GALVENO.UI.Concrete.CalcSettings
{
}

namespace GALVENO.UI.Concrete.CalculationSetting
{
}

namespace GALVENO.UI.Concrete.ConcreteCrossSectionData
{
}

namespace GALVENO.UI.Concrete.Controls.CrossSection.Reinforcement.TendonPresenter
{
}

namespace GALVENO.UI.Concrete.Controls.Main
{
}

namespace GALVENO.UI.Concrete.Controls.Properties
{
}

namespace GALVENO.UI.Concrete.CrossSectionEditor
{
}

namespace GALVENO.UI.Concrete.CrossSectionEditor.PrestressNone
{
}

namespace GALVENO.UI.Concrete.CrossSectionView
{
}

namespace GALVENO.UI.Concrete.Presentation.Controls
{
}

namespace GALVENO.UI.Concrete.Presentation.Libraries
{
}

namespace GALVENO.UI.Concrete.PresentationInit
{
}

namespace GALVENO.UI.Concrete.Presenters.Common
{
}

namespace GALVENO.UI.Concrete.Presenters.CommonData
{
}

namespace GALVENO.UI.Concrete.ServicePoint.CrossSections
{
}

namespace GALVENO.UI.Concrete.ServicePoint.Presenters.CrossSection.Reinforcement.Main
{
}

namespace GALVENO.UI.Concrete.ServicePoint.Presenters.CrossSection.Reinforcement.Model
{
}

namespace GALVENO.UI.Concrete.ServicePoint.UserSettings
{
}

namespace GALVENO.UI.Concrete.ServicePoint.View.ChangeSection
{
}

namespace GALVENO.UI.Concrete.ServicePoint.ViewModel.Protocol.Check
{
}

namespace GALVENO.UI.Concrete.ServicePoint.ViewModels.CrossSection.Reinforcement.Editation
{
}

namespace GALVENO.UI.Concrete.ServicePoint.Views.CrossSection.Components
{
}

namespace GALVENO.UI.Concrete.ServicePoint.Views.CrossSection.Components.CompConcrete
{
}

namespace GALVENO.UI.Concrete.ServicePoint.Views.CrossSection.Components.CompConcrete.Layers
{
}

namespace GALVENO.UI.Concrete.WebBrowserUI
{
}

namespace GALVENO.UI.DataProvider
{
}

namespace GALVENO.UI.Interactions
{
}

namespace GALVENO.UI.Mvp.Application
{
}

namespace GALVENO.UI.NodeCheck.EC3
{
}

namespace GALVENO.UI.NodeCheck.EC3.AddData
{
}

namespace GALVENO.UI.Presentation2D.DrawingTools
{
}

namespace GALVENO.UI.Presenters.ToolbarButtons
{
}

namespace GALVENO.UI.RC
{
}

namespace GALVENO.UI.Services.Common.MenuRibbonToolbar.Menu
{
}

namespace GALVENO.UI.Services.Common.MenuRibbonToolbar.Setting
{
}

namespace GALVENO.UI.Services.Common.MenuRibbonToolbar.Setting.MenuResult
{
}

namespace GALVENO.UI.Services.Concrete.Calculation
{
}

namespace GALVENO.UI.Services.Concrete.FlowPresentation
{
}

namespace GALVENO.UI.Services.Concrete.GFRP.Protocol
{
}

namespace GALVENO.UI.Services.Concrete.IntDiagram
{
}

namespace GALVENO.UI.Services.Concrete.ReinforcedSection.ReinfSectResults
{
}

namespace GALVENO.UI.Services.Concrete.ReinforcedSection.Setup
{
}

namespace GALVENO.UI.Services.CrossSections
{
}

namespace GALVENO.UI.Services.Interfaces
{
}

namespace GALVENO.UI.Services.ProjectTreeBrowser
{
}

namespace GALVENO.UI.ServicesPresentation.Presenters.Common.Metro
{
}

namespace GALVENO.UI.WpfControlLibrary
{
}

namespace GALVENO.UIlib.Composite
{
}

namespace GALVENO.Utility2D
{
}

namespace GALVENO.WC.GridClasses.Composite
{
}

namespace GALVENO.WC.ValueBinding
{
}

namespace PrideZa.ServicesPresenter.Input
{
}

namespace PrideZa.Spreadsheets.Abstractions.Concrete.SpreadsheetsServicePoint
{
}

namespace PrideZa.SyneLinModelLibrary
{
}

namespace PrideZa.TranslationManager
{
}

namespace GALVENO.UI.Concrete.Export
{
}

namespace GALVENO.UI.Concrete.ServicePoint.CheckMember
{
}

namespace GALVENO.UI.Concrete.ServicePoint.Commands
{
}

namespace GALVENO.UI.Concrete.ServicePoint.Data
{
}

namespace GALVENO.UI.Concrete.ServicePoint.Presenters.Section
{
}

namespace GALVENO.UI.Constants
{
}

namespace GALVENO.ConcServicePresentation.Helpers
{
}

namespace GALVENO.Operations
{
}

namespace GALVENO.ReinfSectData
{
}

namespace GALVENO.UI.Concrete.Services.Presenters.CrossSection.Reinforcement.Rectan
{
}

namespace GALVENO.UI.Concrete.Services.Presenters.CrossSection.Reinforcement.ShapeI
{
}

namespace GALVENO.UI.CrossSection
{
}

namespace GALVENO.ConcServicePresentation.DesignMembers
{
}

namespace Models.TimeAxis
{
}

namespace GALVENO.Analysis.Distributions
{
}

namespace GALVENO.UI.Concrete.ServicePoint.ConcServicePresAppRes
{
}
