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

		/// <summary>Adds an extreme with the section's first limit states checked and gives it back.</summary>
		ISectionExtremeBase CreateSectionExtreme();

		/// <summary>Gets or sets the section's position on its member.</summary>
		double Position { get; set; }

		/// <summary>Gets or sets the kind of the section.</summary>
		SectionType SectionType { get; set; }

		/// <summary>Gets or sets the section's position for the fire resistance check (columns, walls and base plates).</summary>
		FireSectionPosition FireSectionPosition { get; set; }
	}
}
