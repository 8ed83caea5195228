using CI.DataModel;

namespace GALVENO.StructModel.Loading
{
	/// <summary>
	/// Makes the loading items of a structural model for the Eurocode; the items that belong to
	/// the model go into its storage.
	/// </summary>
	public class LoadingItemFactoryEC : ILoadingItemFactory
	{
		private readonly IContainerStorage storage;

		public LoadingItemFactoryEC(IContainerStorage storage = null)
		{
			this.storage = storage;
		}

		/// <inheritdoc/>
		public IResultClassProviderDictionary CreateResultClassProviderDictionary()
		{
			var dictionary = new ResultClassProviderDictionary();
			this.storage?.GetContainer<IResultClassProviderDictionary>().Add(dictionary);
			return dictionary;
		}

		/// <inheritdoc/>
		public IResultClassProviderDictionary CreateStandaloneResultClassProviderDictionary()
		{
			return new ResultClassProviderDictionary();
		}

		/// <inheritdoc/>
		public IResultClass CreateResultClass()
		{
			var resultClass = new ResultClass();
			this.storage?.GetContainer<IResultClass>().Add(resultClass);
			return resultClass;
		}

		/// <inheritdoc/>
		public void AddResultClass(IResultClass resultClass)
		{
			this.storage?.GetContainer<IResultClass>().Add(resultClass);
		}

		/// <inheritdoc/>
		public ISelectionItemForResults CreateSelectionItemForResults()
		{
			var item = new SelectionItemForResults();
			this.storage?.GetContainer<ISelectionItemForResults>().Add(item);
			return item;
		}

		/// <inheritdoc/>
		public ISelectionItemForResults CreateSelectionItemForResults(IModelItem loadItem, double coeff, bool addToModel)
		{
			var item = new SelectionItemForResults { LoadItem = loadItem, Coeff = coeff };
			if (addToModel)
			{
				this.storage?.GetContainer<ISelectionItemForResults>().Add(item);
			}

			return item;
		}

		public ILoadCase CreateLoadCase()
		{
			var loadCase = new LoadCase();
			this.storage?.GetContainer<ILoadCase>().Add(loadCase);
			return loadCase;
		}

		public ILoadOnLine CreateLoadOnLine()
		{
			return new LoadOnLine();
		}

		public ILoadInPoint CreateLoadInPoint()
		{
			return new LoadInPoint();
		}
	}
}
