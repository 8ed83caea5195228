using System.Runtime.InteropServices;

namespace AxisVM
{
	/// <summary>
	/// Plain stand-in for the AxisVM host's native IAxisVMCrossSection interface (the host program
	/// is not rebuilt): the values the host fills in for one cross-section, read by the converters.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 8)]
	public struct IAxisVMCrossSection
	{
		private double size1;
		private double size2;
		private double thickness1;
		private double thickness2;
		private double thickness3;
		private double spacing;
		private double rotation;

		/// <summary>The values as the host fills them in (in metres and radians).</summary>
		public IAxisVMCrossSection(double size1, double size2, double thickness1, double thickness2, double thickness3, double spacing, double rotation)
		{
			this.size1 = size1; this.size2 = size2; this.thickness1 = thickness1; this.thickness2 = thickness2;
			this.thickness3 = thickness3; this.spacing = spacing; this.rotation = rotation;
		}

		public double GetSize1() { return size1; }
		public double GetSize2() { return size2; }
		public double GetThickness1() { return thickness1; }
		public double GetThickness2() { return thickness2; }
		public double GetThickness3() { return thickness3; }
		public double GetSpacing() { return spacing; }
		public double GetRotation() { return rotation; }
	}
}
