using System.Collections.Generic;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's report: gives how many values a row has.</summary>
	internal static class ServerLayoutDirectorySerializer
	{
		internal static int UpdateDirectory(IList<object> values)
		{
			return values.Count;
		}
	}
}
