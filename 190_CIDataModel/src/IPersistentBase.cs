using System.ComponentModel;

namespace CI.DataModel
{
	/// <summary>
	/// A stored object that tells when its values change and that must be saved again.
	/// </summary>
	public interface IPersistentBase : INotifyPropertyChanged
	{
		/// <summary>Marks the object changed, so that the next save writes it.</summary>
		void Modify();
	}
}
