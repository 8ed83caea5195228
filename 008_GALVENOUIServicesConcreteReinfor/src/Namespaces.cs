// Namespaces that this part's files import (using lines) but from which they use no type that
// the tree holds. Declaring them lets those files compile as they are written; a type that a
// file does use from them shows in gaps.py under its own name.
namespace CI.ReinfSectAppl.Concrete.Validators
{
}

namespace CI.SceneDrw3D
{
}

namespace GALVENO.AxisGeometries2D
{
}

namespace GALVENO.Basic.Abstract.Math
{
}

namespace GALVENO.CrossSection.SurfFndrs
{
}

namespace GALVENO.Geom2DClasses
{
}

namespace GALVENO.Geom3D.Abstract
{
}

namespace GALVENO.PolyRounding
{
}

namespace GALVENO.Presentation.Report.Dimensions
{
}

namespace GALVENO.Presentations
{
}

namespace GALVENO.Rebar
{
}

namespace GALVENO.SDF.Presentation2D
{
}

namespace GALVENO.SectionM
{
}

namespace GALVENO.ServPresentTypes
{
}

namespace GALVENO.Services.Concrete.ConcreteMaterial
{
}

namespace GALVENO.Services.Concrete.Diagrams
{
}

namespace GALVENO.Services.Concrete.GEO.Geometry2D
{
}

namespace GALVENO.Services.Concrete.Geom
{
}

namespace GALVENO.Services.Concrete.GeomElem
{
}

namespace GALVENO.Services.Concrete.GeomItem
{
}

namespace GALVENO.Services.Concrete.Math.Functions
{
}

namespace GALVENO.Services.Concrete.ReinforcedSections
{
}

namespace GALVENO.Services.Concrete.SteelMaterial
{
}

namespace GALVENO.Services.Geometry2D
{
}

namespace GALVENO.Services.ImportData
{
}

namespace GALVENO.Services.ModelChange
{
}

namespace GALVENO.Services.Presentation.ReinforcedSection
{
}

namespace GALVENO.Services.ReinfSectPresenter
{
}

namespace GALVENO.Services.ReinfSectionPresent.Concrete
{
}

namespace GALVENO.Services.Types.ReinforcedSection
{
}

namespace GALVENO.SoftComponents.DataTypes
{
}

namespace GALVENO.Solvers.Concrete.ReinforcedSection
{
}

namespace GALVENO.States2D
{
}

namespace GALVENO.TextIdProvider.BusinessService
{
}

namespace GALVENO.UI.Contracts
{
}

namespace GALVENO.UI.GeomItemPresentation
{
}

namespace GALVENO.UI.Models.RibbonTabModels
{
}

namespace GALVENO.UI.PtRegColor
{
}

namespace GALVENO.UI.ServicePresenter.ConstructorTest.Forces3DFactory
{
}

namespace GALVENO.UI.Services.Concrete.CrossSectionComposite
{
}

namespace GALVENO.UI.Services.Concrete.ReinfSect
{
}

namespace GALVENO.UI.Services.Concrete.ReinforcedSection.RebarPresentation
{
}

namespace GALVENO.UI.Services.Concrete.ReinforcedSection.ReinforcedSection
{
}

namespace GALVENO.UI.Services.Concrete.SceneDrw2D
{
}

namespace GALVENO.UI.Services.Concrete.SectionPresenter3d
{
}

namespace GALVENO.UI.Services.Concrete.Setup
{
}

namespace GALVENO.UI.Services.Concrete.StatesModels
{
}

namespace GALVENO.UI.Services.Contracts
{
}

namespace GALVENO.UI.ServicesPresentType
{
}

namespace GALVENO.UI.ServicesPresentation.Concrete.ReinfSect
{
}
