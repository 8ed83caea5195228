using System.Collections.Generic;
using GALVENO.StructModel.Libraries.CrossSection;

namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// The source geometry of a group of pretensioned strands: laid in the cross-section found at
	/// a position along the beam, and draped along it.
	/// </summary>
	public interface ITendonSourceGeometryPretensionedGroupBase : ITendonSourceGeometry
	{
		/// <summary>Gets the cross-section the strands are laid in.</summary>
		ICrossSection ActualCrossection { get; }

		/// <summary>Gets or sets the position along the beam of the cross-section the strands are laid in.</summary>
		double PositionOfCss { get; set; }

		/// <summary>Gets or sets whether <see cref="PositionOfCss"/> is relative to the beam's length.</summary>
		bool RelativePositionOfCss { get; set; }

		/// <summary>Gets or sets the reference geometry the group is laid along.</summary>
		ITendonReferenceGeometry ReferenceGeometry { get; set; }

		/// <summary>Gets the drape points of the group.</summary>
		ITendonSourceGeometryPretensionedDrapes Drapes { get; }

		/// <summary>Gets a value indicating whether strands of the group lie over each other.</summary>
		bool IsOverlappedItems { get; }

		/// <summary>Gives the strands' positions in the cross-section, and the points of the cross-section they are laid from.</summary>
		IList<System.Windows.Point> GetPositionsInCss(out IList<System.Windows.Point> positionsInComponent);
	}
}
