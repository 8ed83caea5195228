using CI.DataModel;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app: Gives the id of a model item.</summary>
	internal static class ResourceLoader
	{
		internal static int UpdateDirectory(IModelItem item)
		{
			return item.Id;
		}
	}
}
