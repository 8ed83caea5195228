using System.Windows;

namespace StructuralModelTools
{
	/// <summary>A holder of the structural model operations' delegate cache and filters (StructuralModelOperations.DelegateCache): a coordinate of a 2D point.</summary>
	internal static class Brook
	{
		internal static double Invoke(ref Point p)
		{
			// Which coordinate this stands for is in no file (the holder takes only the point).
			return 0;
		}
	}
}
