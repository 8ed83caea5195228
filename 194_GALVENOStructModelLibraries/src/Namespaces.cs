// Namespaces of the structural-model libraries that the parts import (using lines); most hold no
// type of their own. Declaring them lets those files compile as they are written.
namespace GALVENO.StructModel.Libraries.AssemblyGrade
{
}

namespace GALVENO.StructModel.Libraries.Assignment
{
}

namespace GALVENO.StructModel.Libraries.Bolt
{
}

namespace GALVENO.StructModel.Libraries.BoltList
{
}

namespace GALVENO.StructModel.Libraries.Cases
{
}

namespace GALVENO.StructModel.Libraries.CheckMember
{
}

namespace GALVENO.StructModel.Libraries.Combination
{
}

namespace GALVENO.StructModel.Libraries.Common.BasicTypes.Structures
{
}

namespace GALVENO.StructModel.Libraries.Concrete
{
}

namespace GALVENO.StructModel.Libraries.ConcreteSetup
{
}

namespace GALVENO.StructModel.Libraries.Connection.Others
{
}

namespace GALVENO.StructModel.Libraries.ConstructionStage
{
}

namespace GALVENO.StructModel.Libraries.Cracking
{
}

namespace GALVENO.StructModel.Libraries.CrossSection.Attributes
{
}

namespace GALVENO.StructModel.Libraries.CrossSection.CBuilders
{
}

namespace GALVENO.StructModel.Libraries.CrossSection.CSBackground
{
}

namespace GALVENO.StructModel.Libraries.CrossSection.Common
{
}

namespace GALVENO.StructModel.Libraries.CrossSection.CrossSectionCalc
{
}

namespace GALVENO.StructModel.Libraries.CrossSection.Definitions.SectionTypes
{
}

namespace GALVENO.StructModel.Libraries.CrossSection.ECCS
{
}

namespace GALVENO.StructModel.Libraries.CrossSection.Fibres
{
}

namespace GALVENO.StructModel.Libraries.CrossSection.Inputs
{
}

namespace GALVENO.StructModel.Libraries.CrossSection.Metadata
{
}

namespace GALVENO.StructModel.Libraries.CrossSection.Parameters
{
}

namespace GALVENO.StructModel.Libraries.CrossSection.Polygon
{
}

namespace GALVENO.StructModel.Libraries.CrossSection.Pss
{
}

namespace GALVENO.StructModel.Libraries.CrossSection.ReinfBar
{
}

namespace GALVENO.StructModel.Libraries.CrossSection.Section.ConcreteSection
{
}

namespace GALVENO.StructModel.Libraries.CrossSection.ShapeLib
{
}

namespace GALVENO.StructModel.Libraries.CrossSection.Store
{
}

namespace GALVENO.StructModel.Libraries.CrossSection.StressStrainCrossSectionPoints
{
}

namespace GALVENO.StructModel.Libraries.CrossSection.ThinWall
{
}

namespace GALVENO.StructModel.Libraries.CrossSection.WeldSection
{
}

namespace GALVENO.StructModel.Libraries.CrossSectionRC
{
}

namespace GALVENO.StructModel.Libraries.CrossSections.CrossSectionTypes
{
}

namespace GALVENO.StructModel.Libraries.Cs
{
}

namespace GALVENO.StructModel.Libraries.DataModel
{
}

namespace GALVENO.StructModel.Libraries.FabSettings
{
}

namespace GALVENO.StructModel.Libraries.Fastener
{
}

namespace GALVENO.StructModel.Libraries.Index
{
}

namespace GALVENO.StructModel.Libraries.InternalForces
{
}

namespace GALVENO.StructModel.Libraries.Load.LoadCase
{
}

namespace GALVENO.StructModel.Libraries.Load.Predefined
{
}

namespace GALVENO.StructModel.Libraries.Load.Prestress
{
}

namespace GALVENO.StructModel.Libraries.Loading.LoadingCheckResult
{
}

namespace GALVENO.StructModel.Libraries.Material.AUS
{
}

namespace GALVENO.StructModel.Libraries.Material.American
{
}

namespace GALVENO.StructModel.Libraries.Material.CHN
{
}

namespace GALVENO.StructModel.Libraries.Material.Canadian
{
}

namespace GALVENO.StructModel.Libraries.Material.DEU
{
}

namespace GALVENO.StructModel.Libraries.Material.EN
{
}

namespace GALVENO.StructModel.Libraries.Material.EN1992_SIA
{
}

namespace GALVENO.StructModel.Libraries.Material.Ec2
{
}

namespace GALVENO.StructModel.Libraries.Material.Euronorm
{
}

namespace GALVENO.StructModel.Libraries.Material.Factories
{
}

namespace GALVENO.StructModel.Libraries.Material.GFRP
{
}

namespace GALVENO.StructModel.Libraries.Material.HKG
{
}

namespace GALVENO.StructModel.Libraries.Material.IND
{
}

namespace GALVENO.StructModel.Libraries.Material.Interface
{
}

namespace GALVENO.StructModel.Libraries.Material.KOR
{
}

namespace GALVENO.StructModel.Libraries.Material.MatSupport
{
}

namespace GALVENO.StructModel.Libraries.Material.MatVector
{
}

namespace GALVENO.StructModel.Libraries.Material.Operation
{
}

namespace GALVENO.StructModel.Libraries.Material.SIA.SIANA
{
}

namespace GALVENO.StructModel.Libraries.Material.Standards
{
}

namespace GALVENO.StructModel.Libraries.MaterialDataBase
{
}

namespace GALVENO.StructModel.Libraries.Materials.Concrete
{
}

namespace GALVENO.StructModel.Libraries.ModalDialog
{
}

namespace GALVENO.StructModel.Libraries.NodalSupport
{
}

namespace GALVENO.StructModel.Libraries.Profile.Snappers
{
}

namespace GALVENO.StructModel.Libraries.Prop.Section
{
}

namespace GALVENO.StructModel.Libraries.Rebars
{
}

namespace GALVENO.StructModel.Libraries.ReinforcedSection
{
}

namespace GALVENO.StructModel.Libraries.Reinforcement
{
}

namespace GALVENO.StructModel.Libraries.Section.StandardSections
{
}

namespace GALVENO.StructModel.Libraries.Section.Steel.ECEN
{
}

namespace GALVENO.StructModel.Libraries.Section.Steel.SIA
{
}

namespace GALVENO.StructModel.Libraries.Sections.Base
{
}

namespace GALVENO.StructModel.Libraries.Sections.Polys
{
}

namespace GALVENO.StructModel.Libraries.Settings
{
}

namespace GALVENO.StructModel.Libraries.Setup
{
}

namespace GALVENO.StructModel.Libraries.Shading
{
}

namespace GALVENO.StructModel.Libraries.Standard.AISC360_05
{
}

namespace GALVENO.StructModel.Libraries.SteelSetup
{
}

namespace GALVENO.StructModel.Libraries.StructMaterial
{
}
