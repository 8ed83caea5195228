namespace PrideZa.Structure.Presentation
{
	/// <summary>
	/// The unit settings that 020's OpenProjectAction falls back to: the default unit system that the
	/// first-run setup stores in the shared app settings, by its name.
	/// </summary>
	public sealed class UnitSettings
	{
		public static UnitSettings Current { get; } = new UnitSettings();

		public string GetUnitSystemId() => SyneLin.WsBase.Properties.SharedAppSettings.Default.DefaultUnitSystem;
	}
}
