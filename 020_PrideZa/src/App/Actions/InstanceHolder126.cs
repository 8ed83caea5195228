using PrideZa.Structure.Results;

namespace App.Actions
{
	/// <summary>
	/// The FEM results of the results.
	/// </summary>
	internal static class InstanceHolder126
	{
		internal static FemResults Invoke(Results results) => results.FemResults;
		internal static FemResults Call(Results results) => results.FemResults;
	}
}
