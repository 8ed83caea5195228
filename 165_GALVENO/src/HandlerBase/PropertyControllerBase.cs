/*
 * Manages the modeless property dialog that the container resolves under the name
 * "PropEditModelessDlg". ShowPropertyWindow fills the dialog from the controller's property data
 * context, keeps a copy of the element in the window's Tag, wires the OK, Cancel and Apply
 * commands and starts listening for property changes. Apply and OK push dirty changes to the
 * element and its geometry and write the element to the default-items container. Cancel restores
 * the Tag copy to that container, but only if such a write happened since the window opened.
 * Subclasses provide the copy through ElementBaseCopyTo.
 */
using System;
using System.Linq;
using System.Windows;
using System.ComponentModel;
using CI.DataModel;
using GALVENO.UI.Common.PropertyPresentation;
using Unity;
using Prism.Commands;

namespace GALVENO.HandlerBase
{
	public abstract class PropertyControllerBase
	{
		#region Private Fields

		private readonly IHandlerController handlerController;
		/// <summary>
		/// Set when UpdateContainer writes the edited element, and cleared when the window is shown
		/// and after a rollback; RollbackObjectToContainer acts only while it is true.
		/// </summary>
		private bool isUpdateToContainer = false;
		/// <summary>
		/// Set by any property change or container update, and read by CanExcute.
		/// </summary>
		private bool isPropertyValueChanged = false;
		private PropertyViewModel propViewModel;

		#endregion

		#region Protected Properties

		protected IHandlerController HandlerController
		{
			get
			{
				return handlerController;
			}
		}

		#endregion

		#region Constructor

		public PropertyControllerBase(IHandlerController handlerController)
		{
			this.handlerController = handlerController;
		}

		#endregion

		#region Abstraction

		/// <summary>
		/// Must return a snapshot that later edits do not change, because Cancel writes this copy
		/// back to the container.
		/// </summary>
		protected abstract ElementBase ElementBaseCopyTo(ElementBase dataElement);

		#endregion

		#region Public Methods

		public virtual void ShowPropertyWindow()
		{
			object dataContext = handlerController.PropertyObjectDataContext;

			// The dialog is resolved by name on every call, so showing, hiding, change handling
			// and rollback all rely on the container returning the same window instance.
			IPropertyDialog propertyWindDlg = handlerController.Container.Resolve<Window>("PropEditModelessDlg") as IPropertyDialog;

			Window window = propertyWindDlg as Window;

			// Update the status of update to container.
			isUpdateToContainer = false;
			// With no window or no data context the dialog is not shown, but isUpdateToContainer
			// has already been cleared.
			if (window != null)
			{
				if (dataContext != null)
				{
					window.Title = dataContext.ToString();
					// The copy is taken before DataContext is set and before change tracking
					// starts, so it holds the values from before editing.
					window.Tag = ElementBaseCopyTo(dataContext as ElementBase);
					window.DataContext = dataContext;
					BindPropertyViewCommand(propertyWindDlg);

					SubscribePropertyChangeEvent();
					isPropertyValueChanged = false;

					window.Owner = handlerController.MainViewWindow;
					window.Top = window.Owner.Width * 0.3;
					window.Left = window.Owner.Height * 0.95;
					window.Show();
				}
			}
		}

		public void HidePropertyWindow()
		{
			IPropertyDialog propertyWindDlg = handlerController.Container.Resolve<Window>("PropEditModelessDlg") as IPropertyDialog;

			HidePropertyWindow(propertyWindDlg);
		}

		public void RollbackObjectToContainer()
		{
			Window window = handlerController.Container.Resolve<Window>("PropEditModelessDlg");
			ElementBase oldDataElement = window.Tag as ElementBase;

			// Rolls back only when UpdateContainer has run since ShowPropertyWindow; the copy is
			// written to the container under its runtime type.
			if (oldDataElement != null && isUpdateToContainer == true)
			{
				Type type = oldDataElement.GetType();
				handlerController.DefaultItemsContainer.UpdateDefaultItem(type, oldDataElement);
				isUpdateToContainer = false;
			}
			
		}

		#endregion

		#region Protedted Methods

		protected void SubscribePropertyChangeEvent()
		{
			ElementBase element = handlerController.PropertyObjectDataContext as ElementBase;
			if (element != null)
			{
				// Removing the handler before adding it keeps a repeated show from attaching it
				// twice.
				element.PropertyChanged -= this.OnPropertyChanged;
				element.PropertyChanged += this.OnPropertyChanged;
			}
		}

		protected void UnSubscribePropertyChangeEvent()
		{
			ElementBase element = handlerController.PropertyObjectDataContext as ElementBase;
			if (element != null)
			{
				element.PropertyChanged -= this.OnPropertyChanged;
			}
		}

		/// <summary>
		/// Any change enables Apply in the dialog and marks the element dirty, so that
		/// RefreshDataModel will push it.
		/// </summary>
		protected void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			isPropertyValueChanged = true;

			IPropertyDialog propertyWindDlg = handlerController.Container.Resolve<Window>("PropEditModelessDlg") as IPropertyDialog;

			if (propertyWindDlg != null)
				propertyWindDlg.CanApplyChanges = true;

			ElementBase data = sender as ElementBase;
			if (data != null && !data.IsDirty)
				data.IsDirty = true;
		}

		#endregion

		#region Private Methods

		protected void BindPropertyViewCommand(IPropertyDialog propertyWindDlg)
		{
			propViewModel = new PropertyViewModel();

			if (propertyWindDlg != null)
			{
				// OK applies the changes and then hides the window; Cancel rolls back and then
				// hides; Apply only refreshes and keeps the window open.
				propViewModel.ExecuteOkCommand = new DelegateCommand<Object>(
					obj =>
					{
						RefreshDataModel();
						HidePropertyWindow(propertyWindDlg);
					}
				);

				propViewModel.ExecuteCancelCommand = new DelegateCommand<Object>(
					obj =>
					{
						RollbackObjectToContainer();
						HidePropertyWindow(propertyWindDlg);
					}
				);
				propViewModel.ExecuteApplyCommand = ExecuteApplyCommmand(new Object());

				propertyWindDlg.ViewModel = propViewModel;
			}
		}

		private void FocusToViewport()
		{
			handlerController.Viewport.Focus();
		}

		private DelegateCommand<Object> ExecuteApplyCommmand(Object obj)
		{
			return new DelegateCommand<Object>(
					input =>
					{
						RefreshDataModel();
					}
				);
		}

		/// <summary>
		/// A dirty element raises all its change notifications, refreshes its dirty geometry and is
		/// marked clean. The container is updated for every IPropertyDataChanged context, dirty or
		/// not.
		/// </summary>
		private void RefreshDataModel()
		{
			IPropertyDataChanged propObject = handlerController.PropertyObjectDataContext as IPropertyDataChanged; 
			
			if (propObject != null)
			{
				ElementBase modelElement = propObject as ElementBase;
				if (modelElement != null && modelElement.IsDirty)
				{
					modelElement.NotifyAllChanges();
					RefreshGeometryModel(modelElement);

					modelElement.IsDirty = false;
				}

				UpdateContainer();
			}
		}

		private void RefreshGeometryModel(ElementBase el)
		{
			IGeometryElementBase geometryElement = el as IGeometryElementBase;
			if (geometryElement != null && geometryElement.Geometry != null
				&& geometryElement.Geometry.IsDirty)
			{
				geometryElement.Geometry.NotifyAllChanges();
				geometryElement.Geometry.IsDirty = false;
			}

		}

		private void UpdateContainer()
		{
			// When user edit properties from tree, update to containter.
			if (handlerController.Viewport.ViewState != CI.GraphicModel.ViewportState.Disposed)
			{
				// Runs only while the viewport is not disposed; the flags set below are what later
				// allow a rollback.
				handlerController.DefaultItemsContainer.UpdateDefaultItem(
					handlerController.PropertyObjectDataContext.GetType(),
					handlerController.PropertyObjectDataContext as ElementBase);

				isPropertyValueChanged = true;
				isUpdateToContainer = true;
			}
		}

		private bool CanExcute(Object obj)
		{
			return isPropertyValueChanged;
		}

		private void HidePropertyWindow(IPropertyDialog propertyWindDlg)
		{
			Window window = propertyWindDlg as Window;
			if (window != null)
				window.Hide();

			// Hiding always stops change tracking and gives focus back to the viewport, whichever
			// command closed the window.
			UnSubscribePropertyChangeEvent();
			FocusToViewport();
		}

		#endregion
	}
}
