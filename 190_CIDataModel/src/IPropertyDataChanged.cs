namespace CI.DataModel
{
	/// <summary>
	/// Data that tells its listeners when one of its properties changed.
	/// </summary>
	public interface IPropertyDataChanged
	{
		/// <summary>Tells the listeners that the property changed.</summary>
		void NotifyPropertyChanged(string property);
	}
}
