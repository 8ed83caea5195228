using CI.Geometry3D;
using GALVENO.StructModel.Loading;

namespace StructuralModelTools
{
	/// <summary>A holder of the structural model operations' delegate cache and filters (StructuralModelOperations.DelegateCache): the point of a point load.</summary>
	internal static class SingletonHolder1173
	{
		internal static IPoint3D Invoke(LoadInPoint load)
		{
			return load.Geometry;
		}
	}
}
