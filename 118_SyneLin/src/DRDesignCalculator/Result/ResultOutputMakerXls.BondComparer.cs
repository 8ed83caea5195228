/*
 * Compares bond elements by tolerance and maps each bar element of a nonlinear result mesh to its
 * group key.
 */
using System.Collections.Generic;
using System.Windows;
using AnalysisModel;
using CI.BasicTypes;
using CI.Geometry3D;
using CI.Math;
using CI.Spreadsheets;
using CI.Spreadsheets.Deprecated;
using CI.Spreadsheets.Deprecated.Format;
using SyneLin.DRDesign;
using SyneLin.DRDesign.Result;

namespace SyneLin.DRDesignCalculator.Result
{
	public partial class ResultOutputMakerXls
	{
		class DataBondElementComparer : IEqualityComparer<DataBondElement1D>
		{
			public bool Equals(DataBondElement1D x, DataBondElement1D y)
			{
				// Only the first four values are compared, each within tolerance 1e-10.
				for (int i = 0; i < 4; i++)
				{
					if (!MathUtils.EqualTol(x[i], y[i], 1e-10f))
					{
						return false;
					}
				}
				return true;
			}

			public int GetHashCode(DataBondElement1D obj)
			{
				// Tolerance equality cannot yield consistent hashes, so a constant hash sends
				// every lookup to Equals.
				return 1;
			}
		}
		private static IDictionary<IFemElement1D, int> MapElementsByGroup(IDRDResultNonLinear resultNonlinear)
		{
			Dictionary<IFemElement1D, int> dictionary = new Dictionary<IFemElement1D, int>();
			foreach (KeyValuePair<int, IList<IFemElement1D>> item in resultNonlinear.Mesh.Elements1DBars)
			{
				foreach (IFemElement1D item2 in item.Value)
				{
					// Add throws if an element is listed under two group keys.
					dictionary.Add(item2, item.Key);
				}
			}
			return dictionary;
		}
	}  
}
