using System.ComponentModel;
using Prism.Mvvm;
using Prism.Services.Dialogs;

namespace GALVENO.UI.Common.Mvvm
{
	/// <summary>
	/// The base of the view models: it tells the views of the changes of its properties, and keeps the dialog
	/// service that it opens its dialogs with.
	/// </summary>
	public class ViewModelBase : BindableBase
	{
		/// <summary>Initializes a new instance of the <see cref="ViewModelBase"/> class with no dialog service.</summary>
		public ViewModelBase()
			: this(null)
		{
		}

		/// <summary>Initializes a new instance of the <see cref="ViewModelBase"/> class.</summary>
		/// <param name="dialogService">The service that the view model opens its dialogs with, or null.</param>
		public ViewModelBase(IDialogService dialogService)
		{
			this.DialogService = dialogService;
		}

		/// <summary>Gets the service that the view model opens its dialogs with.</summary>
		protected IDialogService DialogService { get; }

		/// <summary>Tells the views that a property changed.</summary>
		/// <param name="propertyName">The name of the property.</param>
		protected void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
		{
			this.OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
		}

		/// <summary>Tells the views that a property changed (the name 026's view models call it by).</summary>
		/// <param name="propertyName">The name of the property.</param>
		protected void RaiseNotify(string propertyName)
		{
			this.OnPropertyChanged(propertyName);
		}

		/// <summary>Tells the views that every property changed.</summary>
		protected void RaiseAllPropertiesChanged()
		{
			this.OnPropertyChanged(new PropertyChangedEventArgs(string.Empty));
		}

		/// <summary>Tells the views that a property changed (the name 051's view models call it by).</summary>
		/// <param name="propertyName">The name of the property.</param>
		protected void ViewPropertyChanged(string propertyName)
		{
			this.OnPropertyChanged(propertyName);
		}

		/// <summary>Tells the views that every property changed (the name 051's view models call it by,
		/// after a change of the state that their properties read).</summary>
		protected void WhenPropertyChanged()
		{
			this.RaiseAllPropertiesChanged();
		}
	}
}
