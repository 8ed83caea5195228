/*
 * Sequential 8-byte-packed struct; the Size attribute fixes its marshaled layout at 192 bytes.
 */
using System.Runtime.InteropServices;

namespace AxisVM
{
	[StructLayout(LayoutKind.Sequential, Pack = 8, Size = 192, CharSet = CharSet.Unicode)]
	public struct RReleases
	{
		private long WC;
	}
}
