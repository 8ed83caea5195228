using System.Collections.Generic;
using GALVENO.Analysis;
using GALVENO.Services.Concrete.ReinforcedSection;

namespace GALVENO.Services.Concrete.SectionModel
{
	/// <summary>
	/// A reinforced section's calculation model: its concrete regions and bars with the strengths
	/// and limit strains that the kind of model takes.
	/// </summary>
	public class ReinforcedSectModel : IReinforcedSectModel
	{
		public ReinforcedSectModel(ReinfSectModelType modelType, IReinforcedSection master, IMatDiagramConcreteParam concreteParam)
		{
			this.ModelType = modelType;
			this.Master = master;
			this.ConcreteParam = concreteParam;
		}

		/// <inheritdoc/>
		public ReinfSectModelType ModelType { get; }

		/// <summary>Gets the section the model was made of.</summary>
		public IReinforcedSection Master { get; }

		/// <summary>Gets the parameters the concrete was taken for.</summary>
		public IMatDiagramConcreteParam ConcreteParam { get; }

		/// <inheritdoc/>
		public IList<ISectCompModel> SectCompModels { get; } = new List<ISectCompModel>();
	}
}
