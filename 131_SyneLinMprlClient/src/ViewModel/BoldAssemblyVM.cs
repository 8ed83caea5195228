/*
 * Wraps a bolt-assembly record for binding. It turns the stored pairs of table ID and element ID
 * for the selected bolt, grade, nut and washer into display names, and passes the washer flags and
 * the preload flag through to the record. Each name is looked up on every read through GetElement.
 * A grade can be picked in a dialog filtered to bolt materials of the assembly's country code, and
 * a pick writes the new grade IDs back and raises a BoltGrade change.
 */
using CI.Common;
using SyneLin.MprlModel;
using SyneLin.MprlModel.Fasteners;
using SyneLin.MprlModel.StorageManager;
using Prism.Commands;
using System;
using System.Linq;
using System.Windows.Input;

namespace SyneLin.MprlClient.ViewModel
{
	public class BoldAssemblyVM : NotifyPropertyChangedImpl
	{
		IBoltAssembly elem;
		IStorage storage;
		public BoldAssemblyVM(IBoltAssembly elem, IStorage storage)
		{
			this.elem = elem;
			this.storage = storage;

			SelectBoltGrade = new DelegateCommand(OnSelectBoltGrade, CanExecute);
		}

		public ICommand SelectBoltGrade { get; set; }
		public IBoltAssembly Element { get { return elem; } }
		public string SelectedBolt
		{
			get
			{
				// Nothing is cached, so the name follows later changes to the IDs, and an element
				// not found in its table shows as an empty string.
				var el = this.GetElement(elem.SelectedBoltTableID, elem.SelectedBoltID);
				if (el == null) return "";
				return el.Name;
			}
			set { }
		}
		public string BoltGrade
		{
			get
			{
				var el = this.GetElement(elem.BoltGradeTableID, elem.BoltGradeID);
				if (el == null) return "";
				return el.Name;
			}
			set { }
		}
		public bool Preloaded
		{
			get { return (elem as IBoltAssembly2).Preloaded; }
			set { (elem as IBoltAssembly2).Preloaded = value; }
		}
		public string SelectedNut
		{
			get
			{
				var el = this.GetElement(elem.SelectedNutTableID, elem.SelectedNutID);
				if (el == null) return "";
				return el.Name;
			}
			set { }
		}
		public bool WasherAtHeat
		{
			get { return elem.WasherAtHeat; }
			set { elem.WasherAtHeat = value; }
		}

		public bool WasherAtNut
		{
			get { return elem.WasherAtNut; }
			set { elem.WasherAtNut = value; }
		}

		public string SelectedWasher
		{
			get
			{
				var el = this.GetElement(elem.SelectedWasherTableID, elem.SelectedWasherID);
				if (el == null) return "";
				return el.Name;
			}
			set { }
		}

		/// <summary>
		/// Returns the element whose UniqueElementId equals elemID within table tableID, or null
		/// when that table holds no such element.
		/// </summary>
		IMprlElementHeader GetElement(Guid tableID, Guid elemID)
		{
			var table = storage.GetTable(tableID);
			if (table == null)
			{
				// A table the given storage does not return is looked up in the XML storage
				// instead.
				var storg = StorageManager.Instance.GetStorageByType(StorageType.XML);
				table = storg.GetTable(tableID);
			}
			return table.FirstOrDefault(x => x.UniqueElementId.Equals(elemID));
		}

		void OnSelectBoltGrade()
		{
			var dlg = new MprlClient(StorageType.XML, null, StorageType.XML);
			IMprlFilter mprlFilter = new MprlFilter();
			mprlFilter.ContainerType = TableContainerType.Bolts;

			mprlFilter.MaterialFilter = MaterialType.Bolts;

			mprlFilter.CountryCodeFilter = (Element as IMprlFastener).CountryCode;

			dlg.ShowDialog(mprlFilter, System.Windows.Application.Current.MainWindow);
			// With no selected item the stored grade IDs are left as they were.
			if (dlg.SelectedItem != null)
			{
				Element.BoltGradeTableID = dlg.SelectedItem.DatabaseTableUniqueId;
				Element.BoltGradeID = dlg.SelectedItem.UniqueElementId;

				// The BoltGrade getter reads the IDs just written, but nothing else tells bound
				// views to read it again.
				this.OnPropertyChanged("BoltGrade");
			}
		}

		bool CanExecute()
		{
			return false;
		}
	}
}
