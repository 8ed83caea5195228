using System.Configuration;

namespace PrideZaLib.Properties
{
	/// <summary>
	/// The size of the launcher's window, kept between runs.
	/// </summary>
	public sealed class SyneLinSettings : ApplicationSettingsBase
	{
		public static SyneLinSettings Default { get; } = (SyneLinSettings)Synchronized(new SyneLinSettings());

		[UserScopedSetting]
		[DefaultSettingValue("800")]
		public double WindowWidth
		{
			get { return (double)this[nameof(WindowWidth)]; }
			set { this[nameof(WindowWidth)] = value; }
		}

		[UserScopedSetting]
		[DefaultSettingValue("600")]
		public double WindowHeight
		{
			get { return (double)this[nameof(WindowHeight)]; }
			set { this[nameof(WindowHeight)] = value; }
		}
	}
}
