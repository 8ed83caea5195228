using PrideZa.Structure.Presentation.ResultsData;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's report: gives the load case (load effect) of a nonlinear result's row.</summary>
	internal static class PartitionTokenDirectorySerializer
	{
		internal static int UpdateDirectory(NLAResultTableData row)
		{
			return row.LoadEffectId;
		}
	}
}
