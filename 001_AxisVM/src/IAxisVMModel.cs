using System.Runtime.InteropServices;

namespace AxisVM
{
	/// <summary>
	/// Plain stand-in for the AxisVM host's native IAxisVMModel interface (the host program is not
	/// rebuilt). The parts only hold a pointer to it and hand it on; the host owns the object.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 8)]
	public struct IAxisVMModel
	{
		private long handle;
	}
}
