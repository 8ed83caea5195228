using GALVENO.Analysis;
using GALVENO.Services.Concrete.ReinforcedSection;

namespace GALVENO.Services.Concrete.SectionModel
{
	/// <summary>
	/// Gives the models of reinforced sections: made by a code's model creators, kept in a cache by
	/// their section, so that a model asked for again from history is not made twice.
	/// </summary>
	public class ReinforcedSectModelFactory : IReinforcedSectModelFactory
	{
		private readonly IModelCreatorFactory creatorFactory;

		public ReinforcedSectModelFactory(IModelCreatorFactory creatorFactory, ReinforcedSectModelCache modelCache)
		{
			this.creatorFactory = creatorFactory;
			this.ModelCache = modelCache ?? new ReinforcedSectModelCache();
		}

		/// <summary>Gets the models made so far, by their section.</summary>
		public ReinforcedSectModelCache ModelCache { get; }

		/// <inheritdoc/>
		public IReinforcedSectModel GetModel(ReinfSectModelType modelType, IReinforcedSection reinfSection, IMatDiagramConcreteParam concreteParam, bool fromHistory = false)
		{
			if (reinfSection == null || this.creatorFactory == null)
			{
				return null;
			}

			// The basic model is the section's geometry; all others are calculation models.
			var cache = modelType == ReinfSectModelType.Basic ? this.ModelCache.GeomModelCache : this.ModelCache.CalcModelCache;
			if (fromHistory && cache.TryGetValue(reinfSection, out IReinforcedSectModel previous) && previous.ModelType == modelType)
			{
				return previous;
			}

			IReinforcedSectModel model = this.creatorFactory.CreateModel(modelType, reinfSection, concreteParam);
			if (model != null)
			{
				cache[reinfSection] = model;
			}

			return model;
		}
	}
}
