using GALVENO.StructModel.Loading;

namespace StructuralModelTools
{
	/// <summary>A holder of the structural model operations' delegate cache and filters (StructuralModelOperations.DelegateCache): a test of a point load against a tolerance.</summary>
	internal static class SelfInstanceHolder018
	{
		internal static bool Invoke(ILoadInPoint load, double tolerance)
		{
			// What this stands for is in no file (its member can't be told from the call).
			return false;
		}
	}
}
