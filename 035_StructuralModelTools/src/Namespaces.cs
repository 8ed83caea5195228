// Namespaces that 035's files import (using lines) but from which they use no type. Declaring
// them lets those files compile as they are written.
namespace CI.CrossSection.Analytic
{
}

namespace CI.CrossSection.Code
{
}

namespace CI.CrossSection.Connecting
{
}

namespace CI.CrossSection.Cross
{
}

namespace CI.CrossSection.ECEN
{
}

namespace CI.CrossSection.Products
{
}

namespace CI.CrossSection.ReinforcedSection
{
}

namespace CI.CrossSection.Stl
{
}

namespace CI.CrossSection.Stored
{
}

namespace CI.DataStorage
{
}

namespace CI.DataStorage.Container
{
}

namespace CI.DataStorage.Core.Logger
{
}

namespace CI.DataStorage.Types
{
}

namespace CI.Exceptions
{
}

namespace CI.Generic
{
}

namespace CI.Language
{
}

namespace CI.Logging
{
}

namespace CI.Material.Connecting
{
}

namespace CI.Material.Metal
{
}

namespace CI.Material.Reinforcing
{
}

namespace CI.MaterialModels
{
}

namespace CI.MaterialModels.Concrete
{
}

namespace CI.MaterialModels.CrossSection.IntegrationService
{
}

namespace CI.ReinforcedSection.Fibers
{
}

namespace CI.ReinforcedSection.Utilities
{
}

namespace CI.SWCCCheckData
{
}

namespace CI.Section
{
}

namespace CI.Section.CentralStressState
{
}

namespace CI.Section.CentralStressState.Max2018
{
}

namespace CI.Section.ReinforcedSection.Max2018
{
}

namespace CI.Service
{
}

namespace CI.ServiceTypes.Geometry2D
{
}

namespace CI.SoftwareConverter.BarBuckling
{
}

namespace CI.SoftwareConverter.Creators
{
}

namespace CI.SoftwareConverter.IO
{
}

namespace CI.Stress
{
}

namespace CI.Struct.Calculation
{
}

namespace CI.StructStatic
{
}

namespace CI.StructuralElements.Code
{
}

namespace CI.StructuralElements.Connecting
{
}

namespace CI.StructuralElements.Connecting.Dto
{
}

namespace CI.StructuralElements.FE1D
{
}

namespace CI.StructuralElements.Libraries.AssemblyGrade
{
}

namespace CSCParameter
{
}

namespace CallanixTools.Extensions
{
}

namespace CostEstimationTools
{
}

namespace CrossSections
{
}

namespace CrossSectionsStandards
{
}

namespace CrossSectionsStandards.CrossSectionSizes
{
}

namespace CrossSectionsStandards.Standards
{
}

namespace CrossSectionsStandards_Reinforcement
{
}

namespace GALVENO.Services.CsToXml.Objects
{
}

namespace GALVENO.Services.FilePath
{
}

namespace GALVENO.StructModel.ApiServices
{
}

namespace GALVENO.StructModel.Assessment.Connections
{
}

namespace GALVENO.StructModel.BuildModel
{
}

namespace GALVENO.StructModel.BuildModel.Structure
{
}

namespace GALVENO.StructModel.Building
{
}

namespace GALVENO.StructModel.CalculationModel
{
}

namespace GALVENO.StructModel.Components
{
}

namespace GALVENO.StructModel.Connectivity
{
}

namespace GALVENO.StructModel.CrossSections
{
}

namespace GALVENO.StructModel.Derived
{
}

namespace GALVENO.StructModel.Dummies.CrossSecData
{
}

namespace GALVENO.StructModel.DupStruct
{
}

namespace GALVENO.StructModel.Export.CCM
{
}

namespace GALVENO.StructModel.Export.CCM.CP.ReinforcementBeam
{
}

namespace GALVENO.StructModel.Export.CCM.Loadings
{
}

namespace GALVENO.StructModel.Export.CCM.Nodes
{
}

namespace GALVENO.StructModel.Export.CCM.Struct
{
}

namespace GALVENO.StructModel.Geometry.Lines
{
}

namespace GALVENO.StructModel.Geometry.Meshes
{
}

namespace GALVENO.StructModel.IApp
{
}

namespace GALVENO.StructModel.IO.XML
{
}

namespace GALVENO.StructModel.Imp
{
}

namespace GALVENO.StructModel.Importers.FormsObjectStiffConcrete
{
}

namespace GALVENO.StructModel.Importers.FormsObjectStiffConcrete.FileIo.Model
{
}

namespace GALVENO.StructModel.Importers.Generic
{
}

namespace GALVENO.StructModel.Importers.IfcObjects
{
}

namespace GALVENO.StructModel.Interfaces.CrossSection
{
}

namespace GALVENO.StructModel.Loadings
{
}

namespace GALVENO.StructModel.Loadings.Combination
{
}

namespace GALVENO.StructModel.LoadsOverview
{
}

namespace GALVENO.StructModel.Model.Geometry
{
}

namespace GALVENO.StructModel.Model.StructuralElements
{
}

namespace GALVENO.StructModel.ModelTypes.CrossSection
{
}

namespace GALVENO.StructModel.Models.Builders.Block.Parameters.Model
{
}

namespace GALVENO.StructModel.Models.Knots
{
}

namespace GALVENO.StructModel.Models.Loadings
{
}

namespace GALVENO.StructModel.Nodal
{
}

namespace GALVENO.StructModel.Nodal.Element.Beam
{
}

namespace GALVENO.StructModel.NonUniformity
{
}

namespace GALVENO.StructModel.Position
{
}

namespace GALVENO.StructModel.Reinforcing
{
}

namespace GALVENO.StructModel.SemanticModel.HelperInterfaces.CrossSection
{
}

namespace GALVENO.StructModel.SemanticModel.ModelComponents.CrossSection
{
}

namespace GALVENO.StructModel.StructuralElements.ReinforcedConcrete
{
}

namespace GALVENO.StructModel.StructuralScheme
{
}

namespace GALVENO.StructModel.StructuralScheme.Connections
{
}

namespace GALVENO.StructModel.StructuralScheme.Hints
{
}

namespace GALVENO.StructModel.Structure.Attributes
{
}

namespace GALVENO.StructModel.Structure.Custom
{
}

namespace GALVENO.StructModel.Structure.IDEA
{
}

namespace GALVENO.StructModel.Structure.Prop.Section
{
}

namespace GALVENO.StructModel.Structure.ReinforcedConcreteStructure
{
}

namespace GALVENO.StructModel.Structure.ShellClasses
{
}

namespace GALVENO.StructModel.Structure.SpatialStructure
{
}

namespace GALVENO.StructModel.Structure.SteelStructure.SteelStructure
{
}

namespace GALVENO.StructModel.StructureOverlap
{
}

namespace GALVENO.StructModel.Structures
{
}

namespace GALVENO.StructModel.Trans
{
}

namespace GALVENO.StructModel.Types
{
}

namespace GALVENO.StructModel.Utilities
{
}

namespace MCTConvertor
{
}

namespace MaterialService
{
}

namespace ModelCode
{
}

namespace MprlCreator
{
}

namespace MprlService
{
}

namespace OpenModelHelper.Elements1D
{
}

namespace OpenModelHelper.Loading
{
}

namespace PrideZa.Api.Project
{
}

namespace PrideZa.Plugin.ConvertUtils
{
}

namespace PrideZa.Plugins
{
}

namespace PrideZa.Plugins.Extensions
{
}

namespace PrideZa.Plugins.Utilities
{
}

namespace PrideZa.StructuralMaterials
{
}

namespace PrideZa.TalkToRcsWebServices.ReinforcedSection
{
}

namespace PrideZa.TalkToRcsWebServices.ReinforcedSection.Mprl
{
}

namespace PrideZa.Utility
{
}

namespace StructuralModelTools.Blocks
{
}

namespace StructuralModelTools.Code
{
}

namespace StructuralModelTools.Creator.Settings
{
}

namespace StructuralModelTools.Exceptions
{
}

namespace StructuralModelTools.Geometry
{
}

namespace StructuralModelTools.Guids
{
}

namespace StructuralModelTools.Intersections
{
}

namespace StructuralModelTools.Models
{
}

namespace StructuralModelTools.StructuralModelTransform
{
}

namespace StructuralModelTools.SupportForApi
{
}

namespace StructuralModelTools.Validator
{
}

namespace StructuralModelTools.XMLObjects
{
}

namespace StructuralModelTools.XMLObjects.OpenModel
{
}

namespace SyneLin.MPRL.MotherPolypointList
{
}

namespace SyneLin.MprlService.ReinforcedSection
{
}
