using System;
using System.Windows;
using GALVENO.Concrete.StructModel.Libraries.CrossSection;

namespace GALVENO.StructModel.Libraries.CrossSection
{
	/// <summary>
	/// A cut through a cross-section: a line through a point in a direction, and the side of it whose
	/// part of the section is taken.
	/// </summary>
	public interface ICssCut : ICloneable
	{
		/// <summary>Gets the name the cut is listed by.</summary>
		string Name { get; }

		/// <summary>Gets or sets the point the cut line goes through.</summary>
		Point Point { get; set; }

		/// <summary>Gets or sets how the direction is given.</summary>
		DirectionType DirectionType { get; set; }

		/// <summary>Gets or sets the direction of the cut line: the axis for a vertical or horizontal cut, else the cut's own vector.</summary>
		Vector Direction { get; set; }

		/// <summary>Gets or sets the side of the line whose part is taken.</summary>
		IntegrationSide Side { get; set; }

		/// <summary>Tells the section's listeners that this cut is now the selected one.</summary>
		void AddChangeActualSelectedCutEvent();
	}
}
