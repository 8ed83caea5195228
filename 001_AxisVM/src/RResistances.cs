/*
 * Marshaled struct whose layout is padded to 48 bytes beyond its single double.
 */
using System.Runtime.InteropServices;

namespace AxisVM
{
    [StructLayout(LayoutKind.Sequential, Pack = 8, Size = 48, CharSet = CharSet.Unicode)]
	internal struct RResistances
	{
        private double UB;
	}
}
