/*
 * Declares three enums: two bit-flag sets meant to be combined with bitwise OR, and a plain
 * numbered step kind.
 */
using System;

namespace Sentinels
{
	[Flags]
	internal enum FeatureFlags : uint
	{
		Feature01 = 1,
		Feature02 = 2,
		Feature03 = 4,
		/// <summary>
		/// Bit value 8 is skipped here.
		/// </summary>
		Feature04 = 0x10,
		Feature05 = 0x20,
		Feature06 = 0x40,
		Feature07 = 0x80,
		Feature08 = 0x100,
		Feature09 = 0x200,
		Feature10 = 0x400,
		Feature11 = 0x800,
		Feature12 = 0x1000,
		Feature13 = 0x2000
	}
	[Flags]
	internal enum SettingFlags
	{
		Setting01 = 1,
		Setting02 = 2
	}
	/// <summary>
	/// No member is zero, so default(StepKind) matches no named step.
	/// </summary>
	internal enum StepKind : uint
	{
		Step01 = 1,
		Step02 = 2,
		Step03 = 3,
		Step04 = 4
	}
}
