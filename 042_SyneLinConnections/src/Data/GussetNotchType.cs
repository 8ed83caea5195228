namespace SyneLin.Connections.Data
{
	/// <summary>
	/// None must stay first so a default-initialised value means no notch.
	/// </summary>
	public enum GussetNotchType { None, Rectangle, Roundings_A, Roundings_B,

		// Values that files of another version name (ConDataExtend, GussetLibCmd3, LibCmdDefines): appended, so stored numbers keep theirs.
		RoundingsA = 4,
		RoundingsB = 5,
		No = 6,
		Both = 7,
		Steel = 8 }
}
