using CI.Common;
using SyneLin.MprlModel;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SyneLin.MprlClient.ViewModel
{
	/// <summary>
	/// The MPRL client dialog's model, as MprlClient opens it: the tables of the storage that the
	/// filter lets through, the elements of the chosen table narrowed by the text typed in the
	/// search box, and the element picked, which MprlClient takes as its SelectedItem when the
	/// dialog is confirmed.
	/// </summary>
	public class MainVM : NotifyPropertyChangedImpl
	{
		private readonly IStorage storage;
		private DatabaseTableDescription selectedTable;
		private IList<IMprlElementHeader> tableElements = new List<IMprlElementHeader>();
		private IList<IMprlElementHeader> elements = new List<IMprlElementHeader>();
		private string searchText = string.Empty;
		private IMprlElementHeader selectedElementHeader;

		/// <summary>
		/// Opens on the table of the element given and picks that element; with none given (or one
		/// whose table the filter leaves out) it opens on the first table with nothing picked.
		/// </summary>
		public MainVM(IStorage storage, IMprlFilter filter, IMprlElementHeader selected)
		{
			this.storage = storage;
			this.Tables = storage.GetDatabaseTree(filter);

			DatabaseTableDescription table = selected == null ? null : this.Tables.FirstOrDefault(t => t.TableUniqueID == selected.DatabaseTableUniqueId);
			this.SelectedTable = table ?? this.Tables.FirstOrDefault();
			if (table != null)
			{
				this.SelectedElementHeader = this.Elements.FirstOrDefault(e => e.UniqueElementId == selected.UniqueElementId);
			}
		}

		/// <summary>Gets the tables the filter lets through, in the storage's order.</summary>
		public IList<DatabaseTableDescription> Tables { get; }

		/// <summary>Gets or sets the table whose elements are listed.</summary>
		public DatabaseTableDescription SelectedTable
		{
			get { return this.selectedTable; }
			set
			{
				this.selectedTable = value;
				this.tableElements = value == null ? new List<IMprlElementHeader>() : this.storage.GetTable(value.TableUniqueID);
				this.OnPropertyChanged();
				this.UpdateElements();
			}
		}

		/// <summary>Gets or sets the text that the listed elements' names contain (in any case); empty lists them all.</summary>
		public string SearchText
		{
			get { return this.searchText; }
			set
			{
				this.searchText = value ?? string.Empty;
				this.OnPropertyChanged();
				this.UpdateElements();
			}
		}

		/// <summary>Gets the elements of the chosen table that the search text lets through.</summary>
		public IList<IMprlElementHeader> Elements
		{
			get { return this.elements; }
			private set
			{
				this.elements = value;
				this.OnPropertyChanged();
			}
		}

		/// <summary>Gets or sets the element picked; null when none is.</summary>
		public IMprlElementHeader SelectedElementHeader
		{
			get { return this.selectedElementHeader; }
			set
			{
				this.selectedElementHeader = value;
				this.OnPropertyChanged();
			}
		}

		private void UpdateElements()
		{
			this.Elements = this.tableElements
				.Where(e => this.searchText.Length == 0 || (e.Name != null && e.Name.IndexOf(this.searchText, StringComparison.OrdinalIgnoreCase) >= 0))
				.ToList();

			// An element that the new list no longer shows is no longer picked.
			if (this.selectedElementHeader != null && !this.elements.Contains(this.selectedElementHeader))
			{
				this.SelectedElementHeader = null;
			}
		}
	}
}
