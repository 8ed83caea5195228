using PrideZa.Structure.Results;

namespace App.Actions
{
	/// <summary>
	/// Sets the FEM results of the results.
	/// </summary>
	internal static class SingletonHolder1092
	{
		internal static void Invoke(Results results, FemResults femResults) => results.FemResults = femResults;
	}
}
