/*
 * Largest struct here: Size fixes its sequential layout at 1552 bytes, packed to 8.
 */
using System.Runtime.InteropServices;

namespace AxisVM
{
	[StructLayout(LayoutKind.Sequential, Pack = 8, Size = 1552, CharSet = CharSet.Unicode)]
	internal struct RSurfaceForces
	{
		private long WJ;
	}
}
