/*
 * Lets the user pick one library item, grouped by standard (or by table and standard), and records
 * the choice on a shared Conversion object. OnDialogOpened reads the item list and the Conversion
 * from the dialog parameters, builds the distinct groups and restores any earlier selection.
 * Changing SelectedGroup re-filters ItemList through SelectItems, and changing SelectedItem writes
 * the choice into ConverseItem. Closing with OK puts that Conversion into the result parameters.
 */
using GALVENO.UI.Common.Dialogs.ViewModels;
using PrideZa.Plugin;
using PrideZa.Services;
using Prism.Commands;
using Prism.Services.Dialogs;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Input;
using ButtonResult = Prism.Services.Dialogs.ButtonResult;

namespace PrideZa.ViewModels
{
	public class ItemsDialogViewModel : DialogViewModelBase
	{
		public const string ItemsKey = "Items";
		public const string ConversionItemsKey = "ConversionItem";

		/// <summary>
		/// Characteristic for creating new item
		/// </summary>
		private Conversion _converseItem;

		/// <summary>
		/// list of items which are shown in the correct group
		/// </summary>
		private ObservableCollection<string> _itemList;
		/// <summary>
		/// list of all groups in section
		/// </summary>
		private ObservableCollection<(string, string)> _groupList;
		/// <summary>
		/// Group which is selected in dialog
		/// </summary>
		private (string, string) _selectedGroup;
		/// <summary>
		/// Selected item of specific group
		/// </summary>
		private string _selectedItem;

		public ItemsDialogViewModel()
		{
			this.PropertyChanged += this.ItemsDialogViewModel_PropertyChanged;

			this.ConfirmCommand = new DelegateCommand(this.OnConfirm, this.CanConfirm).ObservesProperty(() => this.SelectedItem);
		}

		public (string, string) SelectedGroup
		{
			get { return this._selectedGroup; }
			set { this.SetProperty(ref this._selectedGroup, value); }
		}

		public string SelectedItem
		{
			get { return this._selectedItem; }
			set { this.SetProperty(ref this._selectedItem, value); }
		}

		public List<LibraryItem> Database { get; set; }

		public Conversion ConverseItem
		{
			get { return this._converseItem; }
			set { this.SetProperty(ref this._converseItem, value); }
		}

		public ObservableCollection<string> ItemList
		{
			get { return this._itemList; }
			set { this.SetProperty(ref this._itemList, value); }
		}

		public ObservableCollection<(string, string)> GroupList
		{
			get { return this._groupList; }
			set { this.SetProperty(ref this._groupList, value); }
		}

		public ICommand ConfirmCommand { get; set; }

		private bool CanConfirm()
		{
			// Checks the Conversion rather than SelectedItem, so clearing the selection to an
			// empty string disables confirmation.
			return this.ConverseItem != null && !string.IsNullOrEmpty(this.ConverseItem.SelectedItem);
		}

		private void OnConfirm()
		{
			this.RaiseRequestClose(ButtonResult.OK);
		}

		private void ItemsDialogViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			var property = e.PropertyName;

			if (property == nameof(this.SelectedGroup))
			{
				this.SelectItems(this.SelectedGroup);
			}
			else if (property == nameof(this.SelectedItem))
			{
				// ConverseItem must already be set before this runs, which OnDialogOpened ensures
				// by assigning it before SelectedItem. Clearing writes empty strings, not null.
				if (!string.IsNullOrEmpty(this.SelectedItem))
				{
					this.ConverseItem.IsSelectedName = true;
					this.ConverseItem.SelectedItem = this.SelectedItem;
					this.ConverseItem.SelectedGroup = this.SelectedGroup.Item2;
				}
				else
				{
					this.ConverseItem.IsSelectedName = false;
					this.ConverseItem.SelectedItem = "";
					this.ConverseItem.SelectedGroup = "";
				}
				// The timestamp is refreshed for both a selection and a clear.
				this.ConverseItem.Updated = DateTime.Now;
			}
		}

		public void MouseDoubleClickEvent()
		{
			if (IsDoubleClickAllowed)
			{
				// Goes through the override below, so ConverseItem is returned just as with
				// Confirm.
				this.RaiseRequestClose(ButtonResult.OK);
			}
		}

		public override void OnDialogOpened(IDialogParameters parameters)
		{
			this.Database = parameters.GetValue<List<LibraryItem>>(Conversion.LibraryKey);
			this.ConverseItem = parameters.GetValue<Conversion>(ConversionItemsKey);

			this.ItemList = new ObservableCollection<string>();
			this.GroupList = new ObservableCollection<(string, string)>();

			(string, string) firstGroup = (string.Empty, string.Empty);

			var lastItem = string.Empty;
			foreach (LibraryItem item in this.Database.EnsureNotNull())
			{
				(string, string) group = ("", item.GetStandard());

				if (this.ConverseItem.GroupBy == Conversion.GroupByTable)
				{
					group = (item.GetTable(), item.GetStandard());
				}

				// Items with an empty standard are still listed but add no group.
				if (item.GetStandard() != string.Empty)
				{
					if (!this.GroupList.Contains(group))
					{
						this.GroupList.Add(group);
					}
				}

				if (item.GetName() == this.ConverseItem.SelectedItem)
				{
					// The loop keeps going after a match, so when several items match, the last
					// one sets the restored group.
					if (string.IsNullOrEmpty(this.ConverseItem.SelectedGroup) || item.Standard == this.ConverseItem.SelectedGroup)
					{
						firstGroup = group;
						this.SelectedGroup = group;
						lastItem = this.ConverseItem.SelectedItem;
					}
				}

				this.ItemList.Add(item.GetName());
			}

			if (this.GroupList.Count > 0)
			{
				// Falls back to the first group when no earlier selection matched.
				this.SelectItems(firstGroup.Item2 != string.Empty ? firstGroup : this.GroupList[0]);
			}

			if (!string.IsNullOrEmpty(lastItem))
			{
				// Set after the lists are built, so the handler copies the restored group's
				// standard into ConverseItem.SelectedGroup.
				this.SelectedItem = lastItem;
			}
		}

		public override void RaiseRequestClose(IDialogResult dialogResult)
		{
			if (dialogResult.Result == ButtonResult.OK)
			{
				// Only OK returns the edited Conversion, and any other result adds nothing.
				dialogResult.Parameters.Add(ConversionItemsKey, this.ConverseItem);
			}

			base.RaiseRequestClose(dialogResult);
		}

		private void SelectItems((string, string) group)
		{
			this.ItemList.Clear();

			// A group with an empty standard shows every item unfiltered.
			if (group.Item2 == string.Empty)
			{
				this.Database.ForEach(item => this.ItemList.Add(item.GetName()));
				return;
			}

			this.Database.ForEach(item =>
			{
				// In table mode both the table and the standard must match. Otherwise the standard
				// alone decides.
				if (this.ConverseItem.GroupBy == Conversion.GroupByTable)
				{
					if (group.Item2 == item.GetStandard() && group.Item1 == item.GetTable())
					{
						this.ItemList.Add(item.GetName());
					}
				}
				else if (group.Item2 == item.GetStandard())
				{
					this.ItemList.Add(item.GetName());
				}
			});
		}
	}
}
