using CI.Geometry3D;

namespace StructuralModelTools
{
	/// <summary>A holder of the structural model operations' delegate cache and filters (StructuralModelOperations.DelegateCache): a coordinate of a 3D point.</summary>
	internal static class SingletonHolder1354
	{
		internal static double Invoke(IPoint3D p)
		{
			// Which coordinate this stands for is in no file (the holder takes only the point).
			return 0;
		}
	}
}
