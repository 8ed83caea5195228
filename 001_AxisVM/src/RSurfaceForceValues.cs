/*
 * Struct fixed at 168 bytes by Size, with 8-byte packing and Unicode strings.
 */
using System.Runtime.InteropServices;

namespace AxisVM
{
	[StructLayout(LayoutKind.Sequential, Pack = 8, Size = 168, CharSet = CharSet.Unicode)]
	internal struct RSurfaceForceValues
	{
		private double WG;
	}
}
