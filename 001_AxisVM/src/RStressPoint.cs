/*
 * Struct fixed at 16 bytes by Size, double the width of its one double.
 */
using System.Runtime.InteropServices;

namespace AxisVM
{
	[StructLayout(LayoutKind.Sequential, Pack = 8, Size = 16, CharSet = CharSet.Unicode)]
	internal struct RStressPoint
	{
		private double VV;
	}
}
