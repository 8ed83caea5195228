using GALVENO.StructModel.Loading;

namespace StructuralModelTools
{
	/// <summary>A holder of the structural model operations' delegate cache and filters (StructuralModelOperations.DelegateCache): a value of a point load that is compared with another load's.</summary>
	internal static class InstanceHolder1374
	{
		internal static object Invoke(LoadInPoint load)
		{
			// What this stands for is in no file (its member can't be told from the call).
			return null;
		}
	}
}
