using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace CI.Common
{
	/// <summary>
	/// Base of the view models and data that tell their listeners which property changed.
	/// </summary>
	public class NotifyPropertyChangedImpl : INotifyPropertyChanged
	{
		/// <inheritdoc/>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>Tells the listeners that a property changed (null or empty: all of them).</summary>
		/// <param name="propertyName">The name of the property.</param>
		public void NotifyPropertyChanged([CallerMemberName] string propertyName = null)
		{
			this.OnPropertyChanged(propertyName);
		}

		/// <summary>Tells the listeners that a property changed (null or empty: all of them).</summary>
		/// <param name="propertyName">The name of the property.</param>
		public void RaisePropertyChanged([CallerMemberName] string propertyName = null)
		{
			this.OnPropertyChanged(propertyName);
		}

		/// <summary>
		/// Hands on a change of an object that this one holds: tells the listeners that the property
		/// holding it changed, with the held object and its own arguments
		/// (<see cref="ForwardedPropertyChangedEventArgs"/>), which the listeners read.
		/// </summary>
		/// <param name="propertyName">The name of the property that holds the sender.</param>
		/// <param name="sender">The held object that changed.</param>
		/// <param name="e">Its change.</param>
		protected void ForwardPropertyChanged(string propertyName, object sender, PropertyChangedEventArgs e)
		{
			this.PropertyChanged?.Invoke(this, new ForwardedPropertyChangedEventArgs(propertyName, sender, e));
		}

		/// <summary>Tells the listeners that a property changed (null or empty: all of them).</summary>
		/// <param name="propertyName">The name of the property.</param>
		protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
		{
			this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}
	}
}
