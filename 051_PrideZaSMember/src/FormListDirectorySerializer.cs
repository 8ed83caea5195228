using System.Linq;
using PrideZa.Structure.Presentation.ResultsData;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's report: gives the mode that a group of eigenvalues shares.</summary>
	internal static class FormListDirectorySerializer
	{
		internal static int UpdateDirectory(IGrouping<int, EigenValueData> group)
		{
			return group.Key;
		}
	}
}
