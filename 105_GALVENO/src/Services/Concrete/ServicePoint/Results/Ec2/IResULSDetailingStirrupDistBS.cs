using System.Collections.Generic;
using GALVENO.Results.Checks;

namespace GALVENO.Services.Concrete.ServicePoint.Results.Ec2
{
	/// <summary>
	/// The detailing check of the links' spacing by the UK national annex (NA to BS EN 1992-1-1,
	/// 9.5.3(3)): the confinement the links give the core of a rectangular or circular section,
	/// worked out from the distances between the bars they restrain.
	/// </summary>
	public interface IResULSDetailingStirrupDistBS : IResultCheckBase
	{
		/// <summary>Gets the confinement effectiveness factors of the section and of the spacing.</summary>
		double alpha_n { get; }

		double alpha_s { get; }

		/// <summary>Gets the mechanical volumetric ratio of the links.</summary>
		double omega_wd { get; }

		/// <summary>Gets the spacing of the links.</summary>
		double s { get; }

		/// <summary>Gets whether the core is circular (D0) or rectangular (b0, h0 and the distances bi).</summary>
		bool IsCircle { get; }

		double D0 { get; }

		double b0 { get; }

		double h0 { get; }

		/// <summary>Gets the distances between the consecutive restrained bars.</summary>
		IList<double> bi { get; }

		/// <summary>Gets the value worked out and the least value it must reach.</summary>
		double Check { get; }

		double MinLimitCheck { get; }
	}
}
