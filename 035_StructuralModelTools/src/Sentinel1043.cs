using GALVENO.StructModel.Loading;

namespace StructuralModelTools
{
	/// <summary>A holder of the structural model operations' delegate cache and filters (StructuralModelOperations.20): a value of a point load that is compared with another load's.</summary>
	internal static class Sentinel1043
	{
		internal static object c4b4a9b57e2cf43911d0d352e2916ab93(ILoadInPoint load)
		{
			// What this stands for is in no file (its member can't be told from the call).
			return null;
		}
	}
}
