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
		Truss = 4
	}
}
