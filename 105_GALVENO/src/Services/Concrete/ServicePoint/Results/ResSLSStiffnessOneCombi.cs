using CI.Geometry2D;

namespace GALVENO.Services.Concrete.ServicePoint.Results
{
	/// <summary>
	/// The stiffnesses of a section in one serviceability combination: the characteristics of the
	/// uncracked (I) and cracked (II) section and their neutral axis depths.
	/// </summary>
	public class ResSLSStiffnessOneCombi : ResOneCombiExtended
	{
		/// <summary>Gets or sets the characteristics of the uncracked section.</summary>
		public ISectModelCalcChar Chars_I { get; set; }

		/// <summary>Gets or sets the characteristics of the cracked section.</summary>
		public ISectModelCalcChar Chars_II { get; set; }

		/// <summary>Gets or sets the depth of the compression zone of the uncracked section.</summary>
		public double Xu_I { get; set; }

		/// <summary>Gets or sets the depth of the compression zone of the cracked section.</summary>
		public double Xu_II { get; set; }
	}
}
