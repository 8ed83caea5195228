using System.Collections.Generic;
using CI.DataModel;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app: Counts the items the scene builder has added.</summary>
	internal static class BuilderTreeXmlFileInvoker
	{
		internal static int UpdateDirectory(List<IModelItem> cache)
		{
			return cache.Count;
		}
	}
}
