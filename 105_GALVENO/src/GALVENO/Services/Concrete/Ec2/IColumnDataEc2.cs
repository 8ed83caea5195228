using GALVENO.Services.MemberData.Concrete;

namespace GALVENO.Services.Concrete.Ec2
{
	/// <summary>
	/// The column data of one span of a concrete member checked to EN 1992-1-1.
	/// </summary>
	public interface IColumnDataEc2 : IColumnData
	{
		/// <summary>Gets or sets how the imperfections and second order effects are taken into account.</summary>
		EffectConsideredType EffectConsidered { get; set; }

		/// <summary>Gets or sets whether geometric imperfections are taken into account at the ultimate limit state.</summary>
		bool GeometricImperfectionsULS { get; set; }

		/// <summary>Gets or sets whether geometric imperfections are taken into account at the serviceability limit state.</summary>
		bool GeometricImperfectionsSLS { get; set; }

		/// <summary>Gets or sets how the imperfections of the column are input (the basic page or the user's values).</summary>
		InputValue ImperfectionsInput { get; set; }
	}
}
