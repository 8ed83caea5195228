using System;
using Prism.Mvvm;
using Prism.Services.Dialogs;

namespace GALVENO.UI.Common.Dialogs.ViewModels
{
	/// <summary>
	/// The base of the view models of the dialogs that the dialog service opens: it keeps the dialog's title,
	/// and closes the dialog with a result when the view model asks for it.
	/// </summary>
	public abstract class DialogViewModelBase : BindableBase, IDialogAware
	{
		private string title;

		/// <inheritdoc/>
		public event Action<IDialogResult> RequestClose;

		/// <inheritdoc/>
		public string Title
		{
			get => this.title;
			set => this.SetProperty(ref this.title, value);
		}

		/// <summary>Gets or sets the dialog's title, the one that <see cref="Title"/> gives.</summary>
		public string DialogTitle
		{
			get => this.Title;
			set => this.Title = value;
		}

		/// <inheritdoc/>
		public virtual bool CanCloseDialog()
		{
			return true;
		}

		/// <inheritdoc/>
		public virtual void OnDialogClosed()
		{
		}

		/// <inheritdoc/>
		public virtual void OnDialogOpened(IDialogParameters parameters)
		{
		}

		/// <summary>Closes the dialog with a result.</summary>
		/// <param name="dialogResult">The result.</param>
		public virtual void RaiseRequestClose(IDialogResult dialogResult)
		{
			this.RequestClose?.Invoke(dialogResult);
		}

		/// <summary>Closes the dialog with the result of a button.</summary>
		/// <param name="result">The button.</param>
		public void RaiseRequestClose(ButtonResult result)
		{
			this.RaiseRequestClose(new DialogResult(result));
		}
	}
}
