// Namespaces of the frame modeler that its files import (using lines) but from which no type is
// written. Declaring them lets a file that uses no type from them compile as it is written; a type
// that a file does use from them shows in gaps.py under its own name.
namespace FrameModeler.GlobalSolution.DataModel
{
}

namespace FrameModeler.GlobalSolution.Icons
{
}

namespace FrameModeler.ResultDevice
{
}

namespace FrameModeler.DataModel.Holders
{
}

namespace FrameModeler.BLibrary
{
}

// The main region controller's (pending) imports, where no type of them is written yet: the
// frame modeler's controls and tools, the scene plug-in and its layers, the solver model, the
// project, stage, results and data-provider parts of the Ws common library, and the scene's
// layers and selection handler.
namespace FrameModeler.Controls
{
}

namespace FrameModeler.Tools
{
}

namespace SyneLin.Scene.PlugIn.Layers
{
}

namespace SyneLin.SolverModel
{
}

namespace SyneLin.Common.Project
{
}

namespace SyneLin.GraphScene.PlugIn.Scene
{
}

namespace SyneLin.WsCommon.DataProvider
{
}

namespace SyneLin.WsCommon.Stage
{
}

namespace SyneLin.WsCommon.Results
{
}

namespace GALVENO.UI.Common.SceneDrw.Layers
{
}

namespace GALVENO.UI.Common.SelectionHandler
{
}

namespace SyneLin.Common.Command
{
}

namespace SyneLin.Controls.Modeler
{
}

namespace SyneLin.IdeaProject.Design
{
}
