namespace CI.Common
{
	/// <summary>
	/// The licence entries of the concrete section check in <see cref="DE"/>'s data, by the number
	/// each name carries: the SIA moment and shear force redistribution and reduction, and the
	/// members of one axis, two-way slabs and staged sections.
	/// </summary>
	public enum eDataRScanner
	{
		bar1D1009 = 1009,
		solid2D1010 = 1010,
		stage1011 = 1011,
		momentRedist1019 = 1019,
		momentRedist1033 = 1033,
		shearForceRedist1037 = 1037,
		shearForceRedist1041 = 1041,
		shearForceRedist1046 = 1046,
	}
}
