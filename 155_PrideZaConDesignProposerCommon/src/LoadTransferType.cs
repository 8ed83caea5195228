using System;

namespace PrideZa.ConDesignProposer.Common
{
	/// <summary>
	/// Flags, so Shear | Moment = 3.
	/// </summary>
	[Flags]
	public enum LoadTransferType
	{
		None = 0,
		Shear = 1,
		Moment = 2,
		Truss = 4,

		// Values that files of another version name (ConDataProviderService.ParametersLoads): appended, so stored numbers keep theirs.
		Unspecified = 8,
	}
}
