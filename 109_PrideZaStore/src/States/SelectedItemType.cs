using System;

namespace PrideZa.Store.States
{
	/// <summary>
	/// Each type is one bit, so types can be combined; for example, ConnectionPoint | Member gives
	/// 3.
	/// </summary>
	[Flags]
	public enum SelectedItemType
	{
		None = 0,
		ConnectionPoint = 1 << 0,
		Member = 1 << 1,
		Rcs = 1 << 2,
		Point = 1 << 3,
		Member1D = 1 << 4,
		PointSupport = 1 << 5,
		RigidLink = 1 << 6,
		DesignMember = 1 << 7,
		Material = 1 << 10,
		/// <summary>
		/// cross section
		/// </summary>
		CrossSection = 1 << 11,
		BoltAssembly = 1 << 12,
		/// <summary>
		/// Local is a separate flag bit that can be combined with any item type bit.
		/// </summary>
		Local = 1 << 20
	}
}
