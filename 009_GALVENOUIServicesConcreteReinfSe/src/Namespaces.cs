// Namespaces that this part's files import (using lines) but from which they use no type that
// the tree holds. Declaring them lets those files compile as they are written; a type that a
// file does use from them shows in gaps.py under its own name.
namespace App.Metadata
{
}

namespace CI.SceneDrw2D.Geometry2D
{
}

namespace CI.SceneDrw2D.Plot
{
}

namespace CI.SceneDrw2D.Presenters
{
}

namespace CI.SceneDrw2D.PropertyAccessors
{
}

namespace CI.SceneDrw2D.TextAnnotations
{
}

namespace GALVENO.AppRes.Presenters.Concrete.ReinforcedSection
{
}

namespace GALVENO.Base.Demo.Shapes
{
}

namespace GALVENO.ConcCalculations.BasicTypes
{
}

namespace GALVENO.Concrete.Design.ServicePoint
{
}

namespace GALVENO.Concrete.STModel
{
}

namespace GALVENO.ConcreteServices.Base
{
}

namespace GALVENO.CrossSection.ConcreteReinfSect
{
}

namespace GALVENO.Drawing
{
}

namespace GALVENO.GeomItemPresentation.Geometry2D.CrossSection2D
{
}

namespace GALVENO.GeomItemPresentation.RCS
{
}

namespace GALVENO.Graphics.Media.Shapes
{
}

namespace GALVENO.Graphics.Media2D
{
}

namespace GALVENO.Labeling
{
}

namespace GALVENO.Presentation.Geometry2D
{
}

namespace GALVENO.Presentation.Services
{
}

namespace GALVENO.Presentation3D.Services
{
}

namespace GALVENO.RCResults
{
}

namespace GALVENO.SceneDrw.Drw2D
{
}

namespace GALVENO.Services.BasicTypesCD
{
}

namespace GALVENO.Services.Concrete.ConcreteModel
{
}

namespace GALVENO.Services.Concrete.DesignInput
{
}

namespace GALVENO.Services.Concrete.GeometryItemsPresentation
{
}

namespace GALVENO.Services.Concrete.MaterialConc
{
}

namespace GALVENO.Services.Concrete.ReinfSectResults
{
}

namespace GALVENO.Services.Concrete.ReinforcedSection.ConcreteStressDiagrams
{
}

namespace GALVENO.Services.Concrete.ReinforcedSection.RCSPlasticAnalysisTypes.RebarPlasticAnalysisTypes.UltimateDef
{
}

namespace GALVENO.Services.Concrete.ReinforcedSection.ReinforcedSectionCalc.SectionDeformation
{
}

namespace GALVENO.Services.Concrete.ReinforcedSection.ReinforcementPresentationDXF
{
}

namespace GALVENO.Services.Concrete.ReinforcedSection.Service
{
}

namespace GALVENO.Services.Concrete.ReinforcedSection.StrainStrCriteria
{
}

namespace GALVENO.Services.Concrete.ReinforcementModel
{
}

namespace GALVENO.Services.Concrete.RslResults
{
}

namespace GALVENO.Services.Concrete.SectionModel.Surface
{
}

namespace GALVENO.Services.Concrete.SectionResult.ULS
{
}

namespace GALVENO.Services.Concrete.SectionResultSet
{
}

namespace GALVENO.Services.Concrete.ServicePoint.Results.EC2
{
}

namespace GALVENO.Services.Concrete.ServicePoint.Results.EC8
{
}

namespace GALVENO.Services.Concrete.ServicePoint.Services
{
}

namespace GALVENO.Services.Concrete.ServicesTypes
{
}

namespace GALVENO.Services.Concrete.StressStrain
{
}

namespace GALVENO.Services.ConcreteResultsTensionStiffening.Service
{
}

namespace GALVENO.Services.ConcreteStrMaterials.StrMaterial
{
}

namespace GALVENO.Services.GeomItemPresentation
{
}

namespace GALVENO.Services.MemberData.Concrete.Ec8.Part2Bridges
{
}

namespace GALVENO.Services.MemberData.Concrete.Gfrp
{
}

namespace GALVENO.Services.MemberData.Internal
{
}

namespace GALVENO.Services.PresentationTypes.Common
{
}

namespace GALVENO.Services.Types.Enums.Services.Types
{
}

namespace GALVENO.Services.Types.USLSCalcParams
{
}

namespace GALVENO.ServicesPresentationTypes.Concrete
{
}

namespace GALVENO.ServicesTypes
{
}

namespace GALVENO.StructBasicTypesPresent.Include
{
}

namespace GALVENO.StructModel.BasicTypes
{
}

namespace GALVENO.StructModel.Concrete.LimitStates.CrkStrBase
{
}

namespace GALVENO.StructModel.Constructions.Cs.Cross
{
}

namespace GALVENO.StructModel.ModelBase
{
}

namespace GALVENO.UI.Common.Common
{
}

namespace GALVENO.UI.Core
{
}

namespace GALVENO.UI.Geometries
{
}

namespace GALVENO.UI.Geometry.Presentation
{
}

namespace GALVENO.UI.Presentation2D.Annotations
{
}

namespace GALVENO.UI.Services.Concrete.Common
{
}

namespace GALVENO.UI.Services.Concrete.ConcColorsModel
{
}

namespace GALVENO.UI.Services.Concrete.DrawingUnit
{
}

namespace GALVENO.UI.Services.Concrete.General
{
}

namespace GALVENO.UI.Services.Concrete.ReinfSectPresenter
{
}

namespace GALVENO.UI.Services.Concrete.ReinforcedSection.ReinforcedSectionPresenter
{
}

namespace GALVENO.UI.Services.Concrete.ReinforcedSectionPresenter
{
}

namespace GALVENO.UI.Services.Concrete.Results.Request
{
}

namespace GALVENO.UI.Services.Concrete.SectionModel.Visualiz
{
}

namespace GALVENO.UI.Services.Concrete.ServicePoint.ReinfSectResultsPresenter
{
}

namespace GALVENO.UI.Services.DrawingUnit
{
}

namespace GALVENO.Utilities
{
}

namespace GALVENO.WM.ServicesPresentTypes
{
}
