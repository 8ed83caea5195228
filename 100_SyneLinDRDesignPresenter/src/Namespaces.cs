// Namespaces that this part's files import (using lines) but from which they use no type that
// the tree holds. Declaring them lets those files compile as they are written; a type that a
// file does use from them shows in gaps.py under its own name.
namespace CI.GeometricAlgorithms
{
}

namespace CI.GeometricModel
{
}

namespace SyneLinServices
{
}

namespace SyneLin.DRDesignCalculator.Result.Forms
{
}

namespace SyneLin.DRDesignPresenter.Component
{
}

namespace SyneLin.DRDesign.DataModel.ComponentModel.Combination
{
}

namespace SyneLin.DRDesign.DataModel.ComponentModel.Element
{
}

namespace SyneLin.DRDesign.DataModel.Load.LC_Def
{
}

namespace SyneLin.DRDesign.DataModel.ConstructionLevel
{
}

namespace AnalysisModel.Elements
{
}

namespace AnalysisModel.Results.Nonlinear
{
}

namespace AnalysisModel.SupportingClasses
{
}

namespace CI.FEA.Common
{
}

namespace CI.GM2Ext.Mesh
{
}

namespace CI.GraphicModel.Annotation
{
}

namespace CI.GraphicModel.GUI.ColorScale
{
}

namespace CI.GraphicModel.GUI.ContourCurve
{
}

namespace CI.GraphicModel.GUI.Legend
{
}

namespace CI.GraphicModel.Predefined
{
}

namespace CI.GraphicModel.Rendering.Elements
{
}

namespace CI.GraphicModel.Serializer
{
}

namespace CI.GraphicModel.Shape3D
{
}

namespace CI.GraphicModel.Transformations
{
}

namespace CI.HelpFile
{
}

namespace CI.Presentation3D
{
}

namespace CI.Presenter2D
{
}

namespace CI.PresenterForms
{
}

namespace CI.SceneDrw2D.Items
{
}

namespace CI.SceneDrw2D.ScreenMarker
{
}

namespace CI.SceneDrw2D.SnapPoints.Hidden
{
}

namespace CI.SceneDrw2D.Viz
{
}

namespace CI.ServicesPnS2D
{
}

namespace CI.ServicesProcess.Triangulate2D
{
}

namespace CI.ServicesProcess2D
{
}

namespace CI.ServicesProcessCross2D
{
}

namespace CI.Utils.Interface
{
}

namespace CI.Utils.Services
{
}

namespace CI.Wpf.Controls.Converters
{
}

namespace GALVENO.Presenter.HelpersParsers
{
}

namespace GALVENO.Services.Setup.Metal.Eurocode
{
}

namespace GALVENO.UI.Presentation2D.BoundsControlPanel
{
}

namespace GALVENO.UI.Presentation2D.Elements
{
}

namespace GALVENO.UI.Presentation2D.FileLoader
{
}

namespace GALVENO.UI.Presentation2D.Mesh.Legend
{
}

namespace GALVENO.UI.Presentation2D.MeshDisplay
{
}

namespace GALVENO.UI.Presentation2D.Misc
{
}

namespace GALVENO.UI.Presentation2D.PresenterContainers
{
}

namespace GALVENO.UI.Presentation2D.ServicesPresent2d
{
}

namespace GALVENO.UI.Presentation2D.Values
{
}

namespace SyneLin.DRDesign.Design.Calculator
{
}

namespace SyneLin.DRDesign.Design.Common.Bars
{
}

namespace SyneLin.DRDesign.Design.Common.Bricks
{
}

namespace SyneLin.DRDesign.Design.Common.Calculations
{
}

namespace SyneLin.DRDesign.Dto
{
}

namespace SyneLin.DRDesign.Items
{
}

namespace SyneLin.DRDesign.Models.Base
{
}

namespace SyneLin.DRDesign.Results1D
{
}

namespace SyneLin.DRDesign.Strategy
{
}

namespace SyneLin.DRDesignCalculator.Data.Elements
{
}

namespace SyneLin.DRDesignCalculator.Mm
{
}

namespace SyneLin.DRDesignCalculator.Result.Enums
{
}

namespace SyneLin.DRDesignCalculator.Result.Local.ForcesInner
{
}

namespace SyneLin.DRDesignCalculator.Result.NonLinear
{
}

namespace SyneLin.DRDesignCalculator.ServiceInterface
{
}

namespace SyneLin.DRDesignCalculator.Wrapper.AreaOpti
{
}

namespace SyneLin.DRDesignPresenter.Converters
{
}

namespace SyneLin.DRDesignPresenter.LoadPresenter
{
}

namespace SyneLin.DRDesignPresenter.Wrappers
{
}

namespace SyneLin.DRDesignPresenter._01_Model.Builders
{
}

namespace SyneLin.DRDesignResults.Models.Strategy
{
}

namespace SyneLin.DRDesignResults.Result2DExpert.Models.PaperForce
{
}

namespace SyneLin.DRDesignUtils.Cross
{
}

namespace SyneLin.PresenterWPF
{
}

namespace SyneLin.ResultServices.ServiceInterface.TypeResult
{
}

namespace SyneLin.Software.DRD
{
}

namespace SyneLin.WsLibCssService.V56_1
{
}
