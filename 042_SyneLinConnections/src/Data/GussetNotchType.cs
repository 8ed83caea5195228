namespace SyneLin.Connections.Data
{
	/// <summary>
	/// None must stay first so a default-initialised value means no notch.
	/// </summary>
	public enum GussetNotchType { None, Rectangle, Roundings_A, Roundings_B,

		// Values that files of another version name (ConDataExtend, GussetLibCmd3, LibCmdDefines): appended, so stored numbers keep theirs; a second name of one of its own values stands for that value.
		RoundingsA = Roundings_A,
		RoundingsB = Roundings_B,
		No = None,
		Both = 7,
		Steel = 8 }
}
