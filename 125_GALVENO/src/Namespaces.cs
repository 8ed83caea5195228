// Namespaces that this part's files import (using lines) but from which they use no type.
// Declaring them lets those files compile as they are written.
namespace CI.Arch
{
}

namespace CI.ControlLibraryWpf.ModernUIWpf.ModernTab
{
}

namespace CI.GraphicModel.UncoiledModel
{
}

namespace CI.GraphicModel.UncoiledModel.Validators
{
}

namespace CI.SceneDrw2D.Viewport
{
}

namespace CI.Setup
{
}

namespace CI.Setup.Steel
{
}

namespace CI.Setup.Steel.ECEN
{
}

namespace CodeStorages.Util
{
}

namespace GALVENO.AppErrorHandler
{
}

namespace GALVENO.CRSCheckData
{
}

namespace GALVENO.Drawing2D
{
}

namespace GALVENO.Drawing2D.Colors
{
}

namespace GALVENO.Drawing2D.Colors.ColorResolvers
{
}

namespace GALVENO.Drawing2D.Labels
{
}

namespace GALVENO.Graph2D.Services.ResultsPresenter
{
}

namespace GALVENO.IO.SwccData
{
}

namespace GALVENO.PresenterSetup.ColorSetup
{
}

namespace GALVENO.PresenterSetup.LabelSetup
{
}

namespace GALVENO.PresenterSetup.Presentation
{
}

namespace GALVENO.PresenterSetup.Presentation.Presenter3D
{
}

namespace GALVENO.PresenterSetup.Setup.LineSetup
{
}

namespace GALVENO.PresenterSetup.Setup.PointSetup
{
}

namespace GALVENO.PresenterSetup.Setup.TextSetup
{
}

namespace GALVENO.ProjectController.CsToMem
{
}

namespace GALVENO.ProjectController.Project
{
}

namespace GALVENO.ProjectController.Project.IdeaDesignOptions
{
}

namespace GALVENO.Results.CobFree
{
}

namespace GALVENO.Results.Infra
{
}

namespace GALVENO.Results.ResultsCore
{
}

namespace GALVENO.Results.ResultsServices.CSS
{
}

namespace GALVENO.Results.ResultsServices.Member
{
}

namespace GALVENO.SWCCCheckData
{
}

namespace GALVENO.SWCCDesignData
{
}

namespace GALVENO.SWCCDesignData.CheckData
{
}

namespace GALVENO.SWCCUtilities
{
}

namespace GALVENO.ServiceOnePresentation.GeometryComponent
{
}

namespace GALVENO.ServiceOnePresentation.ResultsPresentation
{
}

namespace GALVENO.ServicePresentationManager.ItemPresenters3D.GeometrySelectionObserver
{
}

namespace GALVENO.ServicePresentationManager.ItemPresenters3D.ObserverItems
{
}

namespace GALVENO.ServiceProvider
{
}

namespace GALVENO.ServiceProvider.ResultsSettings
{
}

namespace GALVENO.Services.Connection.Steel
{
}

namespace GALVENO.Services.Execution
{
}

namespace GALVENO.Services.ServiceOne
{
}

namespace GALVENO.Services.ServiceOneCalcCommon.Message
{
}

namespace GALVENO.Services.Setup.Steel.SettingsMaterial
{
}

namespace GALVENO.Services.Steel.EN
{
}

namespace GALVENO.Services.Steel.ServiceOne.Controller
{
}

namespace GALVENO.Services.Steel.ServiceOne.DataModel
{
}

namespace GALVENO.Services.Steel.ServiceOne.Plugin
{
}

namespace GALVENO.Services.Steel.ServiceOne.PresentationUtilities
{
}

namespace GALVENO.Services.Steel.ServiceOne.Property
{
}

namespace GALVENO.Services.Steel.ServiceOne.UserEvents
{
}

namespace GALVENO.SketchClasses
{
}

namespace GALVENO.SketchClasses.Entity
{
}

namespace GALVENO.SketchClasses.PresenterScene
{
}

namespace GALVENO.SketchClasses.Services
{
}

namespace GALVENO.StructModel.DataModel
{
}

namespace GALVENO.StructModel.FastenerOld
{
}

namespace GALVENO.StructModel.Geom
{
}

namespace GALVENO.StructModel.Loading.Convention
{
}

namespace GALVENO.StructModel.MemberGroup
{
}

namespace GALVENO.StructModel.Nodes
{
}

namespace GALVENO.StructModel.Nodes.EventType
{
}

namespace GALVENO.Structural.Tools.Controller
{
}

namespace GALVENO.StructuralElements.Collection
{
}

namespace GALVENO.StructuralElements.CrossSection
{
}

namespace GALVENO.StructuralElements.MemberGroup
{
}

namespace GALVENO.StructuralElements.MemberHinge
{
}

namespace GALVENO.StructuralItems.Geometry3D.Point
{
}

namespace GALVENO.StructureModel3D
{
}

namespace GALVENO.UI.Common.MemberTypes
{
}

namespace GALVENO.UI.CommonUI.Views
{
}

namespace GALVENO.UI.ControllerInfo
{
}

namespace GALVENO.UI.ControllerInfo.Units
{
}

namespace GALVENO.UI.Controls
{
}

namespace GALVENO.UI.DynamicPresentation
{
}

namespace GALVENO.UI.Membership
{
}

namespace GALVENO.UI.Presentation2D.ViewCube
{
}

namespace GALVENO.UI.Project.Services
{
}

namespace GALVENO.UI.ProjectUI.Control
{
}

namespace GALVENO.UI.Services.ConfigurationLibrary
{
}

namespace GALVENO.UI.Services.ServiceOne.Calculation
{
}

namespace GALVENO.UI.Services.ServiceOne.ChangeHandling
{
}

namespace GALVENO.UI.Services.ServiceOne.CheckVisualization
{
}

namespace GALVENO.UI.Services.ServiceOne.DataHandling
{
}

namespace GALVENO.UI.Services.ServiceOne.FEARunning
{
}

namespace GALVENO.UI.Services.ServiceOne.FEARunning.FeaVizualization
{
}

namespace GALVENO.UI.Services.ServiceOne.FEARunning.Settings
{
}

namespace GALVENO.UI.Services.ServiceOne.Initialize
{
}

namespace GALVENO.UI.Services.ServiceOne.LTBRestraints.NewEditVM
{
}

namespace GALVENO.UI.Services.ServiceOne.Layout
{
}

namespace GALVENO.UI.Services.ServiceOne.PresentationLayer.PresentationController
{
}

namespace GALVENO.UI.Services.ServiceOne.Protocol
{
}

namespace GALVENO.UI.Services.ServiceOne.UncoiledView2D.MappingTools
{
}

namespace GALVENO.UI.Services.ServiceOne.UncoiledView2D.StructuralElements
{
}

namespace GALVENO.UI.Services.ServiceOne.Verification
{
}

namespace GALVENO.UI.Services.ServiceOnePluginView
{
}

namespace GALVENO.UI.Services.ServiceOnePluginView.Tool.MultiCheck
{
}

namespace GALVENO.UI.Services.ServiceOneTool.Tool
{
}

namespace GALVENO.UI.Services.Steel.ServiceOne.Dialogs.DesignGroupCreator
{
}

namespace GALVENO.UI.Services.Steel.ServiceOne.Dialogs.DesignOptionCreator
{
}

namespace GALVENO.UI.Services.Steel.ServiceOne.Views
{
}

namespace GALVENO.UI.ServicesPresentation.Messages
{
}

namespace GALVENO.UI.ServicesPresentation.Tabs
{
}

namespace GALVENO.UI.StructModel.ImplicitPointSelector
{
}

namespace GALVENO.UI.StructModel.SelectionViewModels
{
}

namespace GALVENO.UI.StructModel.SelectionViewModels.Selectors
{
}

namespace GALVENO.UI.StructModel.SelectionViewModels.SupportItem.Nodes
{
}

namespace GALVENO.UI.StructModel.SelectionViewModels.SupportItem.SurfaceInterfaces
{
}

namespace GALVENO.UIHelpers.Commands
{
}

namespace GALVENO.Utils
{
}

namespace IRSWebServices.Util
{
}

namespace ServiceDocMan.Controllers
{
}

namespace ServiceDocMan.ModelDescribingFormatting
{
}

namespace ServiceDocMan.ModelDescribingFormatting.DrawingEntityCreators
{
}

namespace ServiceDocMan.ModelDescribingFormatting.Measures
{
}

namespace ServiceDocMan.ModelProperties.Format
{
}

namespace ServiceDocMan.UserInterface
{
}

namespace StructModel.Converters.ResearchData
{
}

namespace GALVENO.UI.Common.Controller
{
}
