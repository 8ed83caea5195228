using System.Windows;

namespace GALVENO.StructModel.Libraries.CrossSection.Fibres
{
	/// <summary>
	/// A fibre of a cross-section: a point of the section where stresses are looked at.
	/// </summary>
	public interface ICssFibre
	{
		/// <summary>The fibre's place in the section's plane.</summary>
		Point Position { get; set; }

		/// <summary>The number of the material the fibre lies in.</summary>
		int MaterialNumber { get; set; }
	}
}
