// Namespaces that this part's files import (using lines) but from which they use no type.
// Declaring them lets those files compile as they are written.
namespace CI.Applications.FrameModeler
{
}

namespace CI.GraphicModel.Primitives
{
}

namespace CI.ResultsServices
{
}

namespace Controls.Docking.ViewModels
{
}

namespace Controls.Statusbar
{
}

namespace GALVENO.Connection.Checkers
{
}

namespace GALVENO.LoopStructures
{
}

namespace GALVENO.PredefinedContructionProducts.Plugins
{
}

namespace GALVENO.SpatialStructures
{
}

namespace GALVENO.StructModel.Connectibles
{
}

namespace GALVENO.StructModel.Convert
{
}

namespace GALVENO.StructModel.Setup
{
}

namespace GALVENO.StructuralModelPresenter.PluginAdapterUI
{
}

namespace GALVENO.StructuralModelPresenterGUI.Commands
{
}

namespace GALVENO.StructuralModelPresenterGUI.Commands.Joints
{
}

namespace GALVENO.StructuralModelPresenterGUI.Handlers
{
}

namespace GALVENO.StructuralModelPresenterGUI.Resources.Culture
{
}

namespace GALVENO.StructuralModelPresenterGUI.Settings
{
}

namespace GALVENO.StructuralModelPresenterGUI.StructuralPresenterViewModel.DesignMember
{
}

namespace GALVENO.StructuralModelPresenterGUI.StructuralPresenterViewModel.Interconnect
{
}

namespace GALVENO.StructuralModelPresenterGUI.StructuralPresenterViewModel.Interconnect.Configs
{
}

namespace GALVENO.StructuralModelPresenterGUI.StructuralPresenterViewModel.Plates.Graph
{
}

namespace GALVENO.StructuralModelPresenterGUI.TaskPane
{
}

namespace GALVENO.StructuredModelTools
{
}

namespace GALVENO.UI.Controls.Tabs.Base
{
}

namespace GraphicModel.Entities
{
}

namespace PrideZa.ConnectionConversion
{
}

namespace PrideZa.StructuralModelTools.Graphical
{
}

namespace ResultsPresenter.ExpertTask
{
}

namespace StructuralModelPresenterGUI.Commands
{
}

namespace SyneLin.BimToConnections.Data
{
}

namespace SyneLin.BimToConnections.Service.Data
{
}

namespace SyneLin.WsExpert
{
}

namespace SyneLin.WsExpert.Model
{
}


namespace GALVENO.Services.Common.ServiceOne.Controller
{
}
