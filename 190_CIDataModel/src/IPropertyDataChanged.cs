namespace CI.DataModel
{
	/// <summary>
	/// Data that tells its listeners when one of its properties changed.
	/// </summary>
	public interface IPropertyDataChanged
	{
		/// <summary>Tells the listeners that the property changed (all of them where none is named).</summary>
		void NotifyPropertyChanged(string property = null);
	}
}
