// Namespaces that this part's files import (using lines) but from which they use no type that
// the tree holds. Declaring them lets those files compile as they are written; a type that a
// file does use from them shows in gaps.py under its own name.
namespace CI.CalcServices.Servises.ConcSectionCalcService.Ec2
{
}

namespace CI.CalcServices.Servises.ConcSectionCalcService.SIA
{
}

namespace CI.ConcreteFem
{
}

namespace CI.Dm.ProCalc
{
}

namespace CI.MaterialBasis.Interactions
{
}

namespace CI.OM
{
}

namespace CI.ProductInformation
{
}

namespace CI.ReinforcedSection.Interface
{
}

namespace CI.ReinforcedSectionResults
{
}

namespace GALVENO.Concrete.Concrete
{
}

namespace GALVENO.Concrete.SingleCheckProject.Builder.Column
{
}

namespace GALVENO.Concrete.SingleCheckProject.Common
{
}

namespace GALVENO.Concrete.SingleCheckProject.Property
{
}

namespace GALVENO.Services.Calculations.Common
{
}

namespace GALVENO.Services.Calculations.ConcreteCalculations
{
}

namespace GALVENO.Services.Cmn
{
}

namespace GALVENO.Services.Concrete.ConcreteSetup
{
}

namespace GALVENO.Services.Concrete.Memberdata
{
}

namespace GALVENO.Services.ConcreteMember
{
}

namespace GALVENO.Services.Draw
{
}

namespace GALVENO.Services.ResultProvider
{
}

namespace GALVENO.Services.ResultsCreator
{
}

namespace GALVENO.StructModel.BarElement
{
}

namespace GALVENO.StructModel.ExternalModuleSupport.SectionResults
{
}

namespace GALVENO.StructModel.Geometry.Profiles
{
}

namespace GALVENO.StructModel.Geometry2D
{
}

namespace GALVENO.StructModel.Load
{
}

namespace GALVENO.StructModel.Structure.EntityFilter
{
}

namespace K2SolverBridge
{
}

namespace StructureModule.ExternalData
{
}

namespace SyneLin.ConcreteDesign
{
}

namespace SyneLin.StructModel.Construction
{
}

namespace SyneLin.TaskAssignment.TasksInput.FollowingSources
{
}

namespace CI.CheckResultStorage
{
}

namespace CI.OM.Loading
{
}

namespace GALVENO.StructModel.Extensions
{
}

namespace GALVENO.StructModel.Structure.Sections
{
}

namespace GALVENO.StructModel.Supports
{
}

namespace CI.CheckResultStorage.SingleCheck
{
}

namespace GALVENO.Services.Concrete.ServiceOne.Results
{
}

namespace GALVENO.StructModel.Loading.Selection.Items
{
}
