using CI.Geometry3D;
using GALVENO.StructModel.Loading;

namespace StructuralModelTools
{
	/// <summary>A holder of the structural model operations' delegate cache and filters (StructuralModelOperations.20): the point of a point load.</summary>
	internal static class LocaleResolver
	{
		internal static IPoint3D c4b4a9b57e2cf43911d0d352e2916ab93(ILoadInPoint load)
		{
			return load.Geometry;
		}
	}
}
