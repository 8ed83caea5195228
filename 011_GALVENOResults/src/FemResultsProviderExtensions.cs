using CI.DataModel;
using GALVENO.StructModel.Loading;

namespace GALVENO.Results
{
	/// <summary>
	/// <see cref="IFemResultsProvider.GetResultsVal"/> in the form that 010's 2D results service and
	/// ResultsData call it: the values come out, null where there are none.
	/// </summary>
	public static class FemResultsProviderExtensions
	{
		public static void GetResultsVal(this IFemResultsProvider provider, TypeResults typeResults, IModelItem item, FEMIdent section, double dx, ref CombiDescription combi, out float[] values)
		{
			values = null;
			provider.GetResultsVal(typeResults, item, section, dx, ref combi, ref values);
		}
	}
}
