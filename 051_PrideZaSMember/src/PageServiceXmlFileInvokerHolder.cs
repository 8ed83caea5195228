using System.Collections.Generic;
using CI.DataModel;

namespace PrideZa.SMember
{
	/// <summary>
	/// The holder call of <see cref="PageServiceXmlFileInvoker"/> (declared in Page.cs with its field only), given to it as a
	/// static extension member: takes the items the scene builder added last time out of the scene's data model.
	/// </summary>
	internal static class PageServiceXmlFileInvokerHolder
	{
		extension(PageServiceXmlFileInvoker)
		{
			internal static void UpdateDirectory(IDataModel target, List<IModelItem> cache)
			{
				target.RemoveDataElements(cache);
			}
		}
	}
}
