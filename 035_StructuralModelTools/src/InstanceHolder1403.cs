using System.Windows;

namespace StructuralModelTools
{
	/// <summary>A holder of the structural model operations' delegate cache and filters (StructuralModelOperations.20): a coordinate of a 2D point.</summary>
	internal static class InstanceHolder1403
	{
		internal static double c949c1f9717b25ab294829b24496140f0(ref Point p)
		{
			// Which coordinate this stands for is in no file (the holder takes only the point).
			return 0;
		}
	}
}
