using System;

namespace GALVENO.StructModel.Loading
{
	/// <summary>
	/// The faces of a member's cross-section that a load along a line acts on (a surface load of
	/// some width); flags, so that a load may act on several faces at once. None (the default) is a
	/// load on the member's axis.
	/// </summary>
	[Flags]
	public enum Border
	{
		None = 0,
		Upper = 1,
		Under = 2,
		Left = 4,
		Right = 8,
		All = Upper | Under | Left | Right
	}
}
