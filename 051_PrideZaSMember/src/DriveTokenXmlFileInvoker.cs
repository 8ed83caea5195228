using System.Collections.Generic;
using CI.DataModel;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app: Empties the list of items the scene builder has added.</summary>
	internal static class DriveTokenXmlFileInvoker
	{
		internal static void UpdateDirectory(List<IModelItem> cache)
		{
			cache.Clear();
		}
	}
}
