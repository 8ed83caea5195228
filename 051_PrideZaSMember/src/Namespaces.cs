// Namespaces that 051's files import (using lines) but from which they use no type that the tree
// holds. Declaring them lets those files compile as they are written; a type that a file does use
// from them shows in gaps.py under its own name.
namespace CI.Const
{
}

namespace CI.IGraphicTypes
{
}

namespace CI.LibCssModel
{
}

namespace CI.StructuralElements.Libraries.Concrete
{
}

namespace CI.StructuralElements.Libraries.Steel
{
}

namespace CI.StructuralElements.Plates
{
}

namespace CI.Structure
{
}

namespace GALVENO.Concrete.SingleCheckProject.API
{
}

namespace GALVENO.ServicePresentationManager.Selection
{
}

namespace GALVENO.Services.Checks
{
}

namespace GALVENO.Services.Concrete.Common
{
}

namespace GALVENO.Services.Concrete.Ec3
{
}

namespace GALVENO.Services.Concrete.Ec4
{
}

namespace GALVENO.StructModel.Layout
{
}

namespace GALVENO.StructModel.Loading.Load
{
}

namespace GALVENO.UI.Common.Extensions
{
}

namespace GALVENO.UI.Common.Views
{
}

namespace GALVENO.UI.Telemetry
{
}

namespace PrideZa.ConnectionBasicTypes.Messages
{
}

namespace PrideZa.ConnectionBasicTypes.RequestModel
{
}

namespace PrideZa.ConnectionBasicTypes.SMemberTypes
{
}

namespace PrideZa.ConnectionBasicTypes.Types
{
}

namespace PrideZa.ConnectionChecks.ViewModels
{
}

namespace PrideZa.ConnectionRestApi
{
}

namespace PrideZa.Public.Connections
{
}

namespace PrideZa.Public.Materials
{
}

namespace PrideZa.ReportTools.ReportModel
{
}

namespace PrideZa.SMember.Automation
{
}

namespace PrideZa.SMember.Commands
{
}

namespace PrideZa.SMember.ConnectionChecks
{
}

namespace PrideZa.SMember.Controls
{
}

namespace PrideZa.SMember.Design
{
}

namespace PrideZa.SMember.Extensions
{
}

namespace PrideZa.SMember.Localization
{
}

namespace PrideZa.SMember.Logging
{
}

namespace PrideZa.SMember.Messages
{
}

namespace PrideZa.SMember.Plugins
{
}

namespace PrideZa.SMember.Providers
{
}

namespace PrideZa.SMember.Stores
{
}

namespace PrideZa.SMember.UI
{
}

namespace PrideZa.SMember.Utilities
{
}

namespace PrideZa.SMember.Utils
{
}

namespace PrideZa.SMember.ViewModels.ConnectionEditor
{
}

namespace PrideZa.SMember.ViewModels.Dock
{
}

namespace PrideZa.SMember.ViewModels.Events
{
}

namespace PrideZa.SMember.ViewModels.Tree
{
}

namespace PrideZa.SMember.Views.Plugins
{
}

namespace PrideZa.SMember.Views.Settings
{
}

namespace PrideZa.SMember.Views.Utility
{
}

namespace PrideZa.SMember.Wizard.CaseFact
{
}

namespace PrideZa.SMember.Wizard.Processor
{
}

// NodeTopologyView imports it; its WizardViewModel is pending.
namespace PrideZa.SMember.Wizard.ViewModels
{
}

namespace PrideZa.SMemberBasicTypes
{
}

namespace PrideZa.SMemberStore.Actions.Display
{
}

namespace PrideZa.SMemberStore.Actions.SMember
{
}

namespace PrideZa.SMemberStore.Actions.SMemberDesign
{
}

namespace PrideZa.SMemberStore.AppAction
{
}

namespace PrideZa.SMemberStore.Models
{
}

namespace PrideZa.SMemberStore.Selectors
{
}

namespace PrideZa.SMemberStore.Store
{
}

namespace PrideZa.SMemberStore.Utils
{
}

namespace PrideZa.SMemberStore.Views
{
}

namespace PrideZa.SettingsUI.ViewModel
{
}

namespace PrideZa.StructuralModelPresenter
{
}

namespace PrideZa.Structure.Analysis
{
}

namespace PrideZa.Structure.Materials
{
}

namespace PrideZa.Structure.Presentation.SharedDrawers
{
}

namespace PrideZa.Structure.StructBuilder
{
}

namespace PrideZa.Structure.Utils
{
}

namespace PrideZa.Utilities
{
}

namespace PrideZa.WebBrowser.Converters
{
}

namespace PrideZa.WebBrowser.Store
{
}

namespace PropertyGrid.Models.ItemsActions
{
}

namespace SyneLin.Common.Addins
{
}

namespace SyneLin.Common.Utils
{
}

namespace SyneLin.ConnectionPresenter.Structure
{
}

namespace SyneLin.Connections.Formulas
{
}

namespace SyneLin.Connections.Model.Codes
{
}

namespace SyneLin.Connections.Model.Tools
{
}

namespace SyneLin.Controls.ObjectEditors
{
}

namespace SyneLin.Controls.PropertyGrid.Associations
{
}

namespace SyneLin.Controls.PropertyGrid.PropertyGridHelpers
{
}

namespace SyneLin.MprlModel.DataBases
{
}

namespace SyneLin.ResultsConnectionPresenter
{
}

namespace SyneLin.WsLibCssService.Service
{
}

namespace IdeaOut_GUID
{
}

namespace ConModeler.SMember.Common.ViewModel.Materials
{
}

namespace PrideZa.SMember.Views.ModelActions
{
}

namespace CI.CrossSectionTypes.Entities
{
}

namespace ModelStructures.GraphicModel
{
}

namespace CI.CommonStructService.Doc
{
}

namespace CI.CommonUI.Infrastructure
{
}

namespace CI.ControlLibraryWpf.VirtualScene.Tools
{
}

namespace CI.CrossSection.Dwg
{
}

namespace CI.CrossSection.UI
{
}

namespace CI.CrossSectionTypes.Intf
{
}

namespace CI.DataModel.Filtration
{
}

namespace CI.IGraphicsServices.Commands
{
}

namespace CI.SceneDrw2D.GraphicObjects
{
}

namespace CI.SceneDrw2D.Messages
{
}

namespace CI.ServicesCommon
{
}

namespace CI.StructuralElements.Entities
{
}

namespace CI.StructuralElements.UI.Common.Utils
{
}

namespace CI.Structure.Results
{
}

namespace ConModeler.Modules.ConnectivityChecks
{
}

namespace ConModeler.Serialization.Intf
{
}

namespace GALVENO.Services.Interfaces.Structure
{
}

namespace GALVENO.StructModel.Csg
{
}

namespace GALVENO.StructModel.GraphicRepresentation
{
}

namespace GALVENO.StructModel.OpenModel.Proxy
{
}

namespace GALVENO.StructModel.Resources
{
}

namespace GALVENO.UI.Common.Controls.PropertyGrid.Editors
{
}

namespace GALVENO.UI.Common.Structure.Presentation
{
}

namespace PrideZa.BimInterface.Geometry3D
{
}

namespace PrideZa.EyeshotTools.Entities.Connection
{
}

namespace PrideZa.EyeshotTools.Entities.Model
{
}

namespace PrideZa.SMember.DataContracts.Structure
{
}

namespace PrideZa.SMember.Model
{
}

namespace PrideZa.SMember.Models.Report
{
}

namespace PrideZa.SMember.ShapeTypes
{
}

namespace PrideZa.SMember.UI.Common
{
}

namespace PrideZa.SMember.UI.Common.Events
{
}

namespace PrideZa.SMember.UI.WPFGLViewer
{
}

namespace PrideZa.SMember.ViewModels.PropertyGrid
{
}

namespace PrideZa.SMember.ViewModels.Results.General
{
}

namespace PrideZa.SMember.Views.LoadCaseGenerator
{
}

namespace PrideZa.SettingsUI.Controls.Analysis
{
}

namespace PrideZa.SettingsUI.Controls.Design
{
}

namespace PrideZa.Structure.Business.Extensions.Services
{
}

namespace PrideZa.Structure.Solver
{
}

namespace PrideZa.SMember.ViewModels.Report
{
}

namespace PrideZa.StructureStore.Actions
{
}

namespace PrideZa.WS.Diagnostics
{
}

namespace SyneLin.Plugin.Framework
{
}
