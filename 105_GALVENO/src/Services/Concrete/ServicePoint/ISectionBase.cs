using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace GALVENO.Services.Concrete.ServicePoint
{
	/// <summary>
	/// A checked section with its extremes: the sets of loads it is checked for.
	/// </summary>
	public interface ISectionBase : ISingleCheckSection
	{
		/// <summary>Gets the section's extremes, telling their changes.</summary>
		ObservableCollection<ISectionExtremeBase> SectionExtremes { get; }

		/// <summary>Gets the section's extremes.</summary>
		IList<ISectionExtremeBase> Extremes { get; }

		/// <summary>Adds an extreme with no loads to the section and gives it back.</summary>
		ISectionExtremeBase CreateExtremeEmpty1D();

		/// <summary>Adds the section's next extreme, its ULS and quasi-permanent SLS combinations on, and returns it.</summary>
		ISectionExtremeBase CreateSectionExtreme();
	}
}
