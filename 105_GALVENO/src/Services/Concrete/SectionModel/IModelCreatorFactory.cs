using GALVENO.Analysis;
using GALVENO.Services.Concrete.ReinforcedSection;

namespace GALVENO.Services.Concrete.SectionModel
{
	/// <summary>
	/// Makes the models of reinforced sections by the rules of one design code.
	/// </summary>
	public interface IModelCreatorFactory
	{
		/// <summary>
		/// Makes the model of the given type of a section; null for a model type that could not be read.
		/// </summary>
		IReinforcedSectModel CreateModel(ReinfSectModelType modelType, IReinforcedSection reinfSection, IMatDiagramConcreteParam concreteParam);
	}
}
