using System.Collections.Generic;
using System.Linq;
using GALVENO.Services.Concrete.ReinforcedSection;

namespace GALVENO.Services.Concrete.SectionModel
{
	/// <summary>
	/// The calculation and geometry models already made of reinforced sections, kept by the section
	/// they were made of (their master), so that a section's model is not made twice.
	/// </summary>
	public class ReinforcedSectModelCache
	{
		/// <summary>Gets the calculation models, by their section.</summary>
		public Dictionary<IReinforcedSection, IReinforcedSectModel> CalcModelCache { get; } = new Dictionary<IReinforcedSection, IReinforcedSectModel>();

		/// <summary>Gets the geometry models, by their section.</summary>
		public Dictionary<IReinforcedSection, IReinforcedSectModel> GeomModelCache { get; } = new Dictionary<IReinforcedSection, IReinforcedSectModel>();

		/// <summary>Forgets the models made of the section (it has changed).</summary>
		public void RemoveMaster(IReinforcedSection master)
		{
			if (master == null)
			{
				return;
			}

			this.CalcModelCache.Remove(master);
			this.GeomModelCache.Remove(master);
		}

		/// <summary>Forgets the models of all sections.</summary>
		public void Clear()
		{
			this.CalcModelCache.Clear();
			this.GeomModelCache.Clear();
		}
	}
}
