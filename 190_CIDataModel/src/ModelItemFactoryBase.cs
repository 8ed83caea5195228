namespace CI.DataModel
{
	/// <summary>
	/// Base of the factories that create a model's items and keep them in the container storage:
	/// each kind of item is numbered by a counter of the factory, the new item taking the next id.
	/// </summary>
	public class ModelItemFactoryBase
	{
		private readonly IContainerStorage containerStorage;

		public ModelItemFactoryBase(IContainerStorage containerStorage)
		{
			this.containerStorage = containerStorage;
		}

		protected TInterface CreatePersistentObj<TClass, TInterface>(ref int lastId)
			where TClass : TInterface, new()
			where TInterface : class
		{
			TInterface item = new TClass();
			this.AddPersistentObj<TInterface>(item, ref lastId);
			return item;
		}

		/// <summary>
		/// Keeps the item in the container of TInterface under the counter's next id.
		/// </summary>
		protected void AddPersistentObj<TInterface>(object item, ref int lastId)
			where TInterface : class
		{
			lastId++;
			this.containerStorage.GetContainer<TInterface>().AddWithId((TInterface)item, lastId);
		}
	}
}
