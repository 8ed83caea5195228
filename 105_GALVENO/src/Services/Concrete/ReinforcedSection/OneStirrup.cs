using CI.Geometry2D;
using GALVENO.StructModel.Libraries.Material;

namespace GALVENO.Services.Concrete.ReinforcedSection
{
	/// <summary>
	/// A stirrup of a section: its centre line, diameter, spacing along the member and material.
	/// </summary>
	public class OneStirrup : IOneStirrup
	{
		public int Id { get; set; }

		public double Diameter { get; set; }

		public double Distance { get; set; }

		public double BaseDistance { get; set; }

		public IMaterial Material { get; set; }

		/// <summary>Gets or sets the centre line of the stirrup in the section's plane.</summary>
		public IPolyLine2D Geometry { get; set; }

		/// <summary>Gets whether the stirrup is closed: its centre line ends where it starts (the report's stirrup table reads it by this name).</summary>
		public bool IsClosed => this.Geometry != null && this.Geometry.IsClosed;

		public bool ShearCheck { get; set; }

		public bool TorsionCheck { get; set; }

		public bool JointCheck { get; set; }

		public bool Detailing { get; set; }

		public double InnerDiameterOfMandrel { get; set; }
	}
}
