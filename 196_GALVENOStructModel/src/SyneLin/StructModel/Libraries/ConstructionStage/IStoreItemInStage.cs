using CI.DataModel;

namespace SyneLin.StructModel.Libraries.ConstructionStage
{
	/// <summary>
	/// A construction stage that items of the model (load cases, members...) can be put into.
	/// </summary>
	public interface IStoreItemInStage
	{
		/// <summary>Puts an item into the stage.</summary>
		/// <param name="item">The item.</param>
		void Add(IModelItem item);
	}
}
