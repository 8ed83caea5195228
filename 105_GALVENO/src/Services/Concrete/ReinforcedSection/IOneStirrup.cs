using GALVENO.StructModel.Libraries.Material;

namespace GALVENO.Services.Concrete.ReinforcedSection
{
	/// <summary>
	/// A set of stirrups of one diameter at one spacing.
	/// </summary>
	public interface IOneStirrup
	{
		int Id { get; set; }

		double Diameter { get; set; }

		/// <summary>The spacing of the stirrups along the member.</summary>
		double Distance { get; set; }

		/// <summary>The spacing the stirrups were designed for.</summary>
		double BaseDistance { get; set; }

		IMaterial Material { get; set; }

		/// <summary>Gets or sets whether the stirrup is taken in the shear check.</summary>
		bool ShearCheck { get; set; }

		/// <summary>Gets or sets whether the stirrup is taken in the torsion check.</summary>
		bool TorsionCheck { get; set; }

		/// <summary>Gets or sets whether the stirrup is taken in the check of the joint (interface) shear.</summary>
		bool JointCheck { get; set; }

		/// <summary>Gets or sets whether the stirrup is taken in the detailing check.</summary>
		bool Detailing { get; set; }

		/// <summary>Gets or sets the inner diameter of the mandrel the stirrup is bent on (the report's stirrup table reads it by this name).</summary>
		double InnerDiameterOfMandrel { get; set; }

		/// <summary>Gets or sets whether the stirrup is closed: its centre line ends where it starts.</summary>
		bool IsClosed { get; set; }

		/// <summary>Gives both end edges of an open stirrup the length.</summary>
		void SetStirrupEdgeLength(double length);

		/// <summary>The length of an open stirrup's end edge; null for a closed one.</summary>
		double? GetStirrupEdgeLength();

		/// <summary>Tells the section that this stirrup is the one now selected.</summary>
		void AddChangeActualSelectedStirrupEvent();

		/// <summary>True where the stirrup's bends are rounded by its mandrel (a mandrel diameter is given).</summary>
		bool RoundStirrupByDiameterOfMandrel();

		/// <summary>True where the stirrup was laid around longitudinal bars.</summary>
		bool StirrupDependedOnLongBars();
	}
}
