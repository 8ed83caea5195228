using CI.Math;

namespace DRDModeler.DRDPlugIn
{
	/// <summary>
	/// Small numeric helpers of the plug-in's view models.
	/// </summary>
	public static class PlugInUtils
	{
		/// <summary>
		/// True where the two values differ by the tolerance or less.
		/// </summary>
		public static bool ApproxEqual(double value, double other, double tolerance)
		{
			return Numerical.ApproxEqual(value, other, tolerance);
		}
	}
}
