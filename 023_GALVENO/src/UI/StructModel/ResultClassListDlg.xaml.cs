/*
 * A dialog that lists every result class of the structural model and lets the user add, edit or
 * remove them. The list view's source is a list of wrapped selection items. New and removed
 * classes are reported to the model's change notifications, and edited class ids are collected in
 * ListEditRC for the caller. Classes found in the provider's dictionary, or marked not editable,
 * are kept from removal. Once the window has loaded, its minimize and maximize buttons are removed
 * through Win32 style calls.
 */
using GALVENO.UI.StructModel.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace GALVENO.UI.StructModel
{
	using CI.Common;
	using CI.DataModel;
	using CI.DataModel.Loading;
	using GALVENO.StructModel;
	using GALVENO.StructModel.Loading;
	using GALVENO.StructModel.Structure;
	using Unity;

	/// <summary>
	/// Interaction logic for ResultClassListDlg.xaml
	/// </summary>
	public partial class ResultClassListDlg : Window
	{
		/// <summary>
		/// Win32 index of the window style word and the style bits for the maximize and minimize
		/// boxes, used to strip those buttons.
		/// </summary>
		private const int GWL_STYLE = -16;
		private const int WS_MAXIMIZEBOX = 0x10000;
		private const int WS_MINIMIZEBOX = 0x20000;

        /// <summary>
        /// The container.
        /// </summary>
        private IUnityContainer container;

		/// <summary>
		/// Source of listAll; the button handlers rebuild or extend it and then reassign
		/// ItemsSource to refresh the view.
		/// </summary>
		ListRC listRC;

		private IStructuralModel structuralModel;
		private ResultClassProviderData resultClassProviderData;
        private ResultClassProvider resultClassProvider;
		/// <summary>
		/// Ids of result classes edited successfully in this dialog; an id is added again each time
		/// it is edited.
		/// </summary>
		private IList<int> listEditRC;
		/// <summary>
		/// Ids that Remove never deletes; for these, Edit passes false as the edit flag.
		/// </summary>
		private IList<int> notEditableRC;

        public ResultClassListDlg(IUnityContainer container, IStructuralModel structuralModel, ResultClassProviderData resultClassProviderData, ResultClassProvider resultClassProvider, IList<int> notEditableRC)
		{
            this.InitializeComponent();
            this.structuralModel = structuralModel;
            this.resultClassProviderData = resultClassProviderData;
            this.resultClassProvider = resultClassProvider;


            this.listEditRC = new List<int>();
            this.container = container;
            this.notEditableRC = notEditableRC;

            this.listRC = new ListRC();


            // Each result class is wrapped in a selection item, in the container's enumeration
            // order.
            foreach (var item in structuralModel.ContainerStorage.GetContainer<IResultClass>().GetElements())
            {
                SelectionItemForResults obj = new SelectionItemForResults();
                obj.Init(item.Value, 1.0, true);
                listRC.Add(obj);
            }

			this.listAll.ItemsSource = this.listRC;
		}
		private void Window_Loaded(System.Object sender, System.Windows.RoutedEventArgs e)
		{
			// Done on Loaded because the style change needs the native window handle, which exists
			// only after the window has been created.
			this.HideMinimizeAndMaximizeButtons();
		}

		internal void HideMinimizeAndMaximizeButtons()
		{
			IntPtr hwnd = new System.Windows.Interop.WindowInteropHelper(this).Handle;
			long value = GetWindowLong(hwnd, GWL_STYLE);

			// Clears both button bits from the current style and keeps all other bits.
			SetWindowLong(hwnd, GWL_STYLE, (int)(value & ~WS_MAXIMIZEBOX & ~WS_MINIMIZEBOX));
		}

		[System.Runtime.InteropServices.DllImport("user32.dll")]
		internal static extern int SetWindowLong(IntPtr hwnd, int index, int value);
		[System.Runtime.InteropServices.DllImport("user32.dll")]
		internal static extern int GetWindowLong(IntPtr hwnd, int index);

		internal IList<int> ListEditRC
		{
			get { return listEditRC; }
		}

		private void Remove_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			if (this.listAll.SelectedItems.Count < 1)
			{
				return;
			}

			List<int> listForDeleteRC = new List<int>();

			if (sender != null)
            {
                var rcContainer = this.structuralModel.ContainerStorage.GetContainer<IResultClass>();
				foreach (var item in this.listAll.SelectedItems)
				{
					ISelectionItemForResults selectedItem = item as ISelectionItemForResults;

                    bool b = false;
                    // A class present in the provider's dictionary counts as in use and is not
                    // collected for deletion.
                    foreach (var item2 in resultClassProviderData.GetResultClassProviderDictionary().DictResultClass.Values)
                    {
                        if (item2.Id == (selectedItem.LoadItem as ElementBase).Id)
                        {
                            b = true;
                            break;
                        }
                    }
                    if (!b && !(notEditableRC.Contains((selectedItem.LoadItem as ElementBase).Id)))
                    {
                        listForDeleteRC.Add((selectedItem.LoadItem as ElementBase).Id);
                    }
				}

				if (listForDeleteRC.Count > 0)
				{
					// Answering No returns before the list is rebuilt, so nothing changes.
					if (System.Windows.MessageBox.Show(string.Format(Properties.Resources.DeleteRC), Properties.Resources.DeleteRCTitle, System.Windows.MessageBoxButton.YesNo, MessageBoxImage.Question) == System.Windows.MessageBoxResult.No)
						return;

					foreach (var i in listForDeleteRC)
					{


						IResultClass rc = rcContainer.GetElements()[i];
						// The change notification is sent while the class can still be fetched by
						// id, then it is removed.
						this.structuralModel.ModelChanges.NotifyItemDelete(rc as IModelItem);

						rcContainer.Remove(i);
					}
				}
				else
				{
					// Shown when none of the selected classes may be deleted; the list is still
					// rebuilt afterwards.
					System.Windows.MessageBox.Show(Properties.Resources.CantDeleteRC, Properties.Resources.DeleteRCTitle, System.Windows.MessageBoxButton.OK, MessageBoxImage.Warning);
				}

				// Rebuilt from the container so the list matches what remains after removal.
				this.listRC.Clear();

                foreach (var item in rcContainer.GetElements())
                {
                    SelectionItemForResults obj = new SelectionItemForResults();
                    obj.Init(item.Value, 1.0, true);
                    listRC.Add(obj);
                }




				// Setting ItemsSource to null and back forces the list view to regenerate its
				// rows.
				this.listAll.ItemsSource = null;
				this.listAll.ItemsSource = this.listRC;
			}
		}

		private void Edit_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			if (sender != null)
			{
				// Only the first selected item that is a selection item is edited; both outcomes
				// leave the loop.
				foreach (var item in this.listAll.SelectedItems)
				{
					ISelectionItemForResults selectedItem = item as ISelectionItemForResults;
					if (selectedItem != null)
					{
                        bool editNotControl = !(notEditableRC.Contains((selectedItem.LoadItem as IModelItem).Id));
                        // If the edit returns false, the id is not recorded.
                        if (!this.resultClassProvider.EditResultsClass(selectedItem.LoadItem as IResultClass, editNotControl))
                            break;

						this.listEditRC.Add((selectedItem.LoadItem as IResultClass).Id);
						break;
					}
				}

				this.listAll.ItemsSource = null;
				this.listAll.ItemsSource = this.listRC;

			}
		}

		private void New_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			if (sender != null)
			{
				// New classes start as ULS; a null result adds nothing, but the list is still
				// refreshed.
				IResultClass newRC = this.resultClassProvider.NewResultsClass(TypeResultsClass.ULS, true);

                if (newRC != null)
                {
                    SelectionItemForResults selItem = new SelectionItemForResults();
                    selItem.Init(newRC, 1.0, true);
                    this.listRC.Add(selItem);
                    this.structuralModel.ModelChanges.NotifyItemAdd(newRC);
                }

                this.listAll.ItemsSource = null;
                this.listAll.ItemsSource = this.listRC;
            }
		}

		private void SelectPossibleBtn_Click(object sender, System.Windows.RoutedEventArgs e)
		{
            if (sender != null)
            {
                // Adds to the selection every listed class that is not in the provider's
                // dictionary. This is the same test Remove applies, but without the notEditableRC
                // check.
                foreach (var item1 in this.listAll.Items)
                {
                    ISelectionItemForResults selectedItem = item1 as ISelectionItemForResults;
                    bool b = false;
                    foreach (var item2 in resultClassProviderData.GetResultClassProviderDictionary().DictResultClass.Values)
                    {
                        if (item2.Id == (selectedItem.LoadItem as ElementBase).Id)
                        {
                            b = true;
                            break;
                        }
                    }
                    if (!b)
                    {
                        this.listAll.SelectedItems.Add(selectedItem);
                    }
                }
            }
		}

        private void CloseBtn_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            // Setting DialogResult to false closes a window shown with ShowDialog and returns
            // false to the caller.
            this.DialogResult = false;
        }
    }
}
