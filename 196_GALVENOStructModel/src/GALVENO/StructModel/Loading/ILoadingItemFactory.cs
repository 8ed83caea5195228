using CI.DataModel;

namespace GALVENO.StructModel.Loading
{
	/// <summary>
	/// Makes the loading items of a structural model (load groups, combinations, result classes)
	/// for its design code.
	/// </summary>
	public interface ILoadingItemFactory
	{
		/// <summary>A new dictionary of result classes, kept in the model.</summary>
		IResultClassProviderDictionary CreateResultClassProviderDictionary();

		/// <summary>A new dictionary of result classes that the model does not keep.</summary>
		IResultClassProviderDictionary CreateStandaloneResultClassProviderDictionary();

		/// <summary>A new result class, kept in the model.</summary>
		IResultClass CreateResultClass();

		/// <summary>Keeps in the model a result class that was made outside it.</summary>
		void AddResultClass(IResultClass resultClass);

		/// <summary>A new, empty item of a result class, kept in the model.</summary>
		ISelectionItemForResults CreateSelectionItemForResults();

		/// <summary>
		/// A new item of a result class for the load case or combination, taken with the factor;
		/// kept in the model when addToModel is true (an item of a result class that the model
		/// does not keep is not).
		/// </summary>
		ISelectionItemForResults CreateSelectionItemForResults(IModelItem loadItem, double coeff, bool addToModel);

		/// <summary>A new load case, kept in the model.</summary>
		ILoadCase CreateLoadCase();

		/// <summary>A new load on a line, held by the load case it is put into.</summary>
		ILoadOnLine CreateLoadOnLine();

		/// <summary>A new load in a point, held by the load case it is put into.</summary>
		ILoadInPoint CreateLoadInPoint();
	}
}
