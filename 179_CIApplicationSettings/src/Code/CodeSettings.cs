using SyneLin.OpenModel;

namespace CI.ApplicationSettings.Code
{
	/// <summary>
	/// The design code's check options as saved in the project's settings file.
	/// </summary>
	public class CodeSettings : ICodeSettings
	{
		public bool StopsAtLimitStrain { get; set; }

		public bool IsGeomNonlinearity { get; set; }

		public bool Detailing { get; set; }

		public ConeBreakoutCheckType ConeBreakoutCheckType { get; set; }

		public bool LocalDeformationCheck { get; set; }

		public double FrictionCoeffSlipRes { get; set; }

		public bool BaseMetalCapacity { get; set; }

		public CI.Units.EUnitSystem UnitSystem { get; set; }

		public SettingsType GetSettingsType() => SettingsType.Code;
	}
}
