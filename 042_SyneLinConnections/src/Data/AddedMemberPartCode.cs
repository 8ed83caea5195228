namespace SyneLin.Connections.Data
{
	/// <summary>
	/// End is declared first, so it is the default value zero, not Begin.
	/// </summary>
	public enum AddedMemberPartCode
	{
		End,
		Begin,

		// Values that files of another version name (CutBeamByBeamLibCmd, EndPlateLibCmd, FinPlateLibCmd, FinPlateLibCmd2, LibCmdDefines, StiffenerLibCmd, TimberConnectingPlateLibCmd, TonguePlateLibCmd2): appended, so stored numbers keep theirs; a second name of one of its own values stands for that value.
		PlusPart = 2,
		MinusPart = 3,
		Plus = PlusPart,
		Minus = MinusPart,
		Auto = 6,
		None = 7,
		OutCut = 8,
		NoCopy = 9,
		LeftBase = 10
	}
}
