using System.Linq;

namespace CI.DataModel
{
	/// <summary>
	/// Base of the factories that create a model's items and keep them in the container storage:
	/// each kind of item is numbered by a counter of the factory, the new item taking the next id
	/// after those of the counter and of the items the container holds already (a model opened or copied).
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
		/// Keeps the item in the container of TInterface under the next id, after the counter's and the stored items' ids.
		/// </summary>
		protected void AddPersistentObj<TInterface>(object item, ref int lastId)
			where TInterface : class
		{
			var container = this.containerStorage.GetContainer<TInterface>();
			lastId = System.Math.Max(lastId, container.GetElements().Keys.DefaultIfEmpty(0).Max()) + 1;
			container.AddWithId((TInterface)item, lastId);
		}
	}
}
