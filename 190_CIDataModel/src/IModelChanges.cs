namespace CI.DataModel
{
	/// <summary>
	/// Tells the listeners of a model which of its items were added or changed.
	/// </summary>
	public interface IModelChanges
	{
		/// <summary>Tells that the item was added.</summary>
		void NotifyItemAdd(IModelItem item);

		/// <summary>Tells that the item changed.</summary>
		void NotifyItemChange(IModelItem item);
	}
}
