using SyneLin.OpenModel;

namespace CI.ApplicationSettings.Code
{
	/// <summary>
	/// The design code's check options.
	/// </summary>
	public interface ICodeSettings : ISettings
	{
		bool StopsAtLimitStrain { get; set; }

		bool IsGeomNonlinearity { get; set; }

		bool Detailing { get; set; }

		ConeBreakoutCheckType ConeBreakoutCheckType { get; set; }

		bool LocalDeformationCheck { get; set; }

		double FrictionCoeffSlipRes { get; set; }

		bool BaseMetalCapacity { get; set; }
	}
}
