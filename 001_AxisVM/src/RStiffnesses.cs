/*
 * Sequential struct fixed at 48 bytes by Size, with 8-byte packing for interop.
 */
using System.Runtime.InteropServices;

namespace AxisVM
{
	[StructLayout(LayoutKind.Sequential, Pack = 8, Size = 48, CharSet = CharSet.Unicode)]
	internal struct RStiffnesses
	{
		private double TZ;
	}
}
