using System.Collections.Generic;
using GALVENO.Analysis;

namespace GALVENO.Services.Concrete.SectionModel
{
	/// <summary>
	/// The calculation model of a reinforced section: its components (concrete, bars, tendons) in one plane.
	/// </summary>
	public interface IReinforcedSectModel
	{
		/// <summary>Gets the kind of model (ultimate, serviceability, ...) it was made for.</summary>
		ReinfSectModelType ModelType { get; }

		/// <summary>Gets the models of the section's components.</summary>
		IList<ISectCompModel> SectCompModels { get; }
	}
}
