// Namespaces that 110's files import (using lines) but from which they use no type. Declaring
// them lets those files compile as they are written; a type that a file does use from them shows
// in gaps.py under its own name.
namespace ResultsReader
{
}

namespace PrideZa.ConnectionTools.ResultsDrawing
{
}

namespace GALVENO.Services.UIProjection.ResultsDrawing
{
}

namespace GALVENO.UI.Services.Concrete.Tools
{
}

namespace CI.StructuralAnalysis.ModelOutput
{
}

namespace GALVENO.Results.Nlstress
{
}

namespace GALVENO.Results.Nlstress.Services
{
}

namespace SyneLin.Connections.DesignModel
{
}

namespace SyneLin.Connections.Constants
{
}

namespace GALVENO.Services.ResultsStorage
{
}

namespace PrideZa.ConnectionChecks.AlignmentCheck
{
}

namespace SyneLin.Connections.Generators
{
}

namespace PrideZa.AnalysisModelCreatorBase
{
}

namespace GALVENO.Services.PluginBase
{
}

namespace SyneLin.Connections.Rebar
{
}

namespace GALVENO.Results.Calculation
{
}

namespace CI.Wrapper
{
}

namespace GALVENO.StructModel.Loading.ForceDistribution
{
}

namespace GALVENO.Services.CheckResults.Factories
{
}

namespace SyneLin.Connections.Substructure
{
}

namespace GALVENO.Results.Extensions
{
}

namespace SyneLin.ConnectionBuilder.Common
{
}

namespace GALVENO.StructModel.Structure.AdditionalProperties
{
}

namespace CI.Tools
{
}

namespace ConModeler.Commands
{
}

namespace GALVENO.Results.Basic
{
}

namespace SyneLin.Connections.Structure.Member
{
}

namespace GALVENO.StructModel.Structure.Member
{
}

namespace GALVENO.Results.Extendable
{
}

namespace GALVENO.Results.ResultsProvider
{
}

namespace CI.ApplicationSettings.PreDesign.ConnectionParameters
{
}

namespace SyneLin.Connections.Loading
{
}

namespace K2Carrier
{
}

namespace K2Solver
{
}

namespace MaterialProperties
{
}

namespace ReinforcedConcrete
{
}

namespace ResultsProvider
{
}

namespace UnitRepository
{
}
