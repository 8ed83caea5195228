using System.Windows;
using GALVENO.StructModel.Libraries.Material;

namespace GALVENO.Services.Concrete.ReinforcedSection
{
	/// <summary>
	/// One bar of a reinforced section: where it lies and its diameter, area and material.
	/// </summary>
	public interface IReinfBarBase
	{
		int Id { get; set; }

		/// <summary>The centre of the bar in the section's plane.</summary>
		Point CentrePoint { get; set; }

		double Diameter { get; set; }

		/// <summary>Gives the bar the diameter.</summary>
		void SetBarDiameter(double diameter);

		/// <summary>The diameter the bar is drawn and placed with (a tendon's: that of a bar of its area).</summary>
		double GetBarDiameter();

		/// <summary>The area of the bar's cross-section.</summary>
		double As { get; }

		/// <summary>The number of bar areas the bar counts for (a bar of a slab layer stands for the bars of a unit width).</summary>
		double AreaCoeff { get; }

		IMaterial Material { get; set; }

		/// <summary>True where the bar is bent up; then it rises over the distance at the inclinations.</summary>
		bool BentUpBar { get; set; }

		double BentUpDistance { get; set; }

		/// <summary>The bar's inclinations in the planes XZ and YZ.</summary>
		double BarInclXZ { get; set; }

		double BarInclYZ { get; set; }

		/// <summary>Gets or sets the bar's kind for the fatigue check.</summary>
		FatigueTypeOfReinforcement ReinforcementType { get; set; }

		/// <summary>Gets or sets the diameter of the mandrel the bar is bent on, in bar diameters (the bar editor shows 4 for none).</summary>
		int MandrelDiameter { get; set; }

		/// <summary>Sets the bar's diameter; where the section keeps one diameter in all its layers, every longitudinal bar takes it. False where the diameter is unchanged.</summary>
		bool SetBarDiameterMultiChange(double diameter);
	}
}
