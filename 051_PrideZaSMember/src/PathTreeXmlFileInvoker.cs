using PrideZa.Structure.Results;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's report: gives the picture of the results that the report of a metal member shows (it takes the results; what it reads of them is in no file, so it gives nothing).</summary>
	internal static class PathTreeXmlFileInvoker
	{
		internal static object UpdateDirectory(Results results)
		{
			return null;
		}
	}
}
