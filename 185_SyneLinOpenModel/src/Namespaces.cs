// Namespaces of the open model that the parts import (using lines) but from which they use no
// type. Declaring them lets those files compile as they are written.
namespace SyneLin.OpenModel.Annotation
{
}

namespace SyneLin.OpenModel.Application
{
}

namespace SyneLin.OpenModel.BIM
{
}

namespace SyneLin.OpenModel.BaseNodes
{
}

namespace SyneLin.OpenModel.BaseTypes
{
}

namespace SyneLin.OpenModel.BasicMembers
{
}

namespace SyneLin.OpenModel.BeamJoint
{
}

namespace SyneLin.OpenModel.BimModel
{
}

namespace SyneLin.OpenModel.BoundaryCondition
{
}

namespace SyneLin.OpenModel.BuilderCode
{
}

namespace SyneLin.OpenModel.BuildingCodeSettings
{
}

namespace SyneLin.OpenModel.CSBlock
{
}

namespace SyneLin.OpenModel.Calculation
{
}

namespace SyneLin.OpenModel.CalculationModel
{
}

namespace SyneLin.OpenModel.CheckMember
{
}

namespace SyneLin.OpenModel.Code
{
}

namespace SyneLin.OpenModel.Collections
{
}

namespace SyneLin.OpenModel.ConcreteMemberData.ConcreteCalcSetup
{
}

namespace SyneLin.OpenModel.Connection.Parameters
{
}

namespace SyneLin.OpenModel.Connectivity
{
}

namespace SyneLin.OpenModel.Conversion.ExtendedJs
{
}

namespace SyneLin.OpenModel.CrossSection.ParameterSection
{
}

namespace SyneLin.OpenModel.CrossSection.Standard
{
}

namespace SyneLin.OpenModel.CrossSection.Surface
{
}

namespace SyneLin.OpenModel.DataInfo
{
}

namespace SyneLin.OpenModel.DataModel
{
}

namespace SyneLin.OpenModel.DesignParams
{
}

namespace SyneLin.OpenModel.DetailProperty
{
}

namespace SyneLin.OpenModel.Document
{
}

namespace SyneLin.OpenModel.Drawing
{
}

namespace SyneLin.OpenModel.EntireElements
{
}

namespace SyneLin.OpenModel.Extensions.StructuralIntegrity
{
}

namespace SyneLin.OpenModel.FEM.FEModel1D
{
}

namespace SyneLin.OpenModel.GeneralType
{
}

namespace SyneLin.OpenModel.Geometry.B2.Curve
{
}

namespace SyneLin.OpenModel.Geometry2d
{
}

namespace SyneLin.OpenModel.Geometry3D.Annotation
{
}

namespace SyneLin.OpenModel.Guid
{
}

namespace SyneLin.OpenModel.Interface
{
}

namespace SyneLin.OpenModel.Labels
{
}

namespace SyneLin.OpenModel.Library
{
}

namespace SyneLin.OpenModel.Licensing
{
}

namespace SyneLin.OpenModel.LoadCase
{
}

namespace SyneLin.OpenModel.Loads
{
}

namespace SyneLin.OpenModel.Materials
{
}

namespace SyneLin.OpenModel.Member
{
}

namespace SyneLin.OpenModel.Model.Cad
{
}

namespace SyneLin.OpenModel.Model.ModelData
{
}

namespace SyneLin.OpenModel.ModelExplorer
{
}

namespace SyneLin.OpenModel.Node
{
}

namespace SyneLin.OpenModel.Parts
{
}

namespace SyneLin.OpenModel.Plugin
{
}

namespace SyneLin.OpenModel.PrideZa
{
}

namespace SyneLin.OpenModel.Project
{
}

namespace SyneLin.OpenModel.Properties
{
}

namespace SyneLin.OpenModel.Reference
{
}

namespace SyneLin.OpenModel.Reinforcement
{
}

namespace SyneLin.OpenModel.Result.Info
{
}

namespace SyneLin.OpenModel.Result1D
{
}

namespace SyneLin.OpenModel.Results
{
}

namespace SyneLin.OpenModel.Scene
{
}

namespace SyneLin.OpenModel.Section
{
}

namespace SyneLin.OpenModel.SectionGeometry
{
}

namespace SyneLin.OpenModel.SectionSolid
{
}

namespace SyneLin.OpenModel.Serialization
{
}

namespace SyneLin.OpenModel.Settings
{
}

namespace SyneLin.OpenModel.SteelSection
{
}

namespace SyneLin.OpenModel.StructuralAnalysisModel
{
}

namespace SyneLin.OpenModel.Structure
{
}

namespace SyneLin.OpenModel.Structure2D
{
}

namespace SyneLin.OpenModel.Structure3D
{
}

namespace SyneLin.OpenModel.SupportCondition
{
}

namespace SyneLin.OpenModel.Tool
{
}

namespace SyneLin.OpenModel.UserObjects
{
}

namespace SyneLin.OpenModel.Utils
{
}

namespace SyneLin.OpenModel.Validation
{
}

namespace SyneLin.OpenModel.Visitors
{
}

namespace SyneLin.OpenModel.Weld.Parameter
{
}

// The open model's sibling libraries, imported by 035 in the same way.
namespace SyneLin.OpenModelCreator
{
}

namespace SyneLin.OpenModelExtension.Concrete
{
}

namespace SyneLin.OpenModelExtension.Reinforcement
{
}

namespace SyneLin.OpenModelExtension.Section
{
}

namespace SyneLin.OpenModelExtension.Tendon
{
}

namespace SyneLin.OpenModelServices
{
}

namespace SyneLin.OpenModelUtilities
{
}
