namespace Singletons
{
	/// <summary>Holder of 075's start-up program: a model item's name.</summary>
	internal static class NameAccessor
	{
		internal static string Invoke(CI.DataModel.IModelItem item)
		{
			return item.Name;
		}
	}
}
