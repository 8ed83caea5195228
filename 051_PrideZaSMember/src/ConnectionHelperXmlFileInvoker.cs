using System.Collections.Generic;
using CI.DataModel;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app: Appends a model item to the list of items the scene builder has added.</summary>
	internal static class ConnectionHelperXmlFileInvoker
	{
		internal static void UpdateDirectory(List<IModelItem> cache, IModelItem item)
		{
			cache.Add(item);
		}
	}
}
