using GALVENO.Analysis;
using GALVENO.Services.Concrete.ReinforcedSection;

namespace GALVENO.Services.Concrete.SectionModel
{
	/// <summary>
	/// Builds the calculation model of a reinforced section.
	/// </summary>
	public interface IReinforcedSectModelFactory
	{
		/// <summary>
		/// Gets the model of the given type of a reinforced section, its concrete taken as the
		/// parameters say; fromHistory takes the model made of the section before, where there is one
		/// of that type.
		/// </summary>
		IReinforcedSectModel GetModel(ReinfSectModelType modelType, IReinforcedSection reinfSection, IMatDiagramConcreteParam concreteParam, bool fromHistory = false);
	}
}
