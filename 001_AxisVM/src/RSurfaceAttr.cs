/*
 * Sequential interop struct padded to 96 bytes by Size, starting with one long.
 */
using System.Runtime.InteropServices;

namespace AxisVM
{
    [StructLayout(LayoutKind.Sequential, Pack = 8, Size = 96, CharSet = CharSet.Unicode)]
	internal struct RSurfaceAttr
	{
		private long SP;
	}
}
