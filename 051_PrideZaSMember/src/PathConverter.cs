using CI.DataModel;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's property grids (ReduxPropertyGridViewModelBase): gives the name of a model item.</summary>
	internal static class PathConverter
	{
		internal static string UpdateDirectory(IModelItem item)
		{
			return item.Name;
		}
	}
}
