namespace Singletons
{
	/// <summary>Holder of 075's start-up program: the container of a type's items.</summary>
	internal static class ServiceHolder119
	{
		internal static CI.DataModel.IContainer Invoke(CI.DataModel.IContainerStorage storage, System.Type itemType, bool create)
		{
			return storage.GetContainer(itemType);
		}
	}
}
