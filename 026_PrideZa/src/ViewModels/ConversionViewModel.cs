/*
 * Backs a dialog where the user assigns destinations to items grouped into five kinds, keyed by
 * each item's Value string. OnDialogOpened splits the incoming list into five observable groups
 * and builds one category entry per shown group, holding back items already converted. Editing
 * goes through a second dialog working on a copy, and deleting removes items from their group;
 * both then recompute the category flags and ConfirmCommand's enabled state. On OK,
 * RaiseRequestClose joins the groups and the held-back items into the list returned under
 * ConversionItemsKey. When CanEdit is true, every completeness check passes.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using PrideZa.Services;
using Prism.Commands;
using Prism.Services.Dialogs;
using PrideZa.Plugin;
using System.Windows;
using System.Windows.Input;
using GALVENO.UI.Common.Dialogs;
using GALVENO.UI.Common.Dialogs.ViewModels;
using PrideZa.UI.Views.Services.Dialogs;

namespace PrideZa.ViewModels
{
	public class ConversionViewModel : DialogViewModelBase
	{
		public const string ConversionItemsKey = "conversionItems";
		public const string CrossectionsInMPRLKey = "crossectionsInMPRL";
		public const string MaterialsInMPRLKey = "materialsInMPRL";
		public const string CanEditKey = "canEdit";

		/// <summary>
		/// The five groups are filled by OnDialogOpened and each holds only unconverted items whose
		/// Value matches that group's string.
		/// </summary>
		private ObservableCollection<Conversion> _steels;
		private ObservableCollection<Conversion> _concretes;
		private ObservableCollection<Conversion> _boltgrades;
		private ObservableCollection<Conversion> _reinforcements;
		private ObservableCollection<Conversion> _crossSections;
		/// <summary>
		/// Items that arrive already converted are kept here, unshown, so they can still be
		/// returned on OK.
		/// </summary>
		private List<Conversion> _processConversions;
		private List<LibraryItem> _crossectionsInMPRL;
		private List<LibraryItem> _materialsInMPRL;

		private readonly IDialogService _dialogService;

		private bool _canEdit;
		private Conversion _selectedConversion;
		private ObservableCollection<DialogCatergoryItem> _catergoryItems;
		private DialogCatergoryItem _selectedCatergoryItem;

		public ConversionViewModel(IDialogService dialogService)
		{
			// CanConfitm is the enabled check, so the command must be re-queried with
			// RaiseCanExecuteChanged whenever a Destination or group changes.
			ConfirmCommand = new DelegateCommand(OnConfirm, CanConfitm);
			CancelCommand = new DelegateCommand(OnCancel);
			ShowItemsDialogCommand = new DelegateCommand<Conversion>(OnShowItemsDialog);
			DeleteItemCommand = new DelegateCommand<IEnumerable>(OnDeleteItem);

			// Empty groups here mean bindings see collections, not null, before OnDialogOpened
			// replaces them.
			Steels = new ObservableCollection<Conversion>();
			Concretes = new ObservableCollection<Conversion>();
			Boltgrades = new ObservableCollection<Conversion>();
			Reinforcements = new ObservableCollection<Conversion>();
			CrossSections = new ObservableCollection<Conversion>();

			_crossectionsInMPRL = new List<LibraryItem>();
			_materialsInMPRL = new List<LibraryItem>();

			_dialogService = dialogService;
			_catergoryItems = new ObservableCollection<DialogCatergoryItem>();
		}

		public ICommand ConfirmCommand { get; set; }

		public ICommand CancelCommand { get; set; }

		public ICommand ShowItemsDialogCommand { get; set; }

		public ICommand DeleteItemCommand { get; set; }

		public ObservableCollection<Conversion> Steels
		{
			get => _steels;
			set => SetProperty(ref _steels, value);
		}

		public ObservableCollection<Conversion> Concretes
		{
			get => _concretes;
			set => SetProperty(ref _concretes, value);
		}

		public ObservableCollection<Conversion> Boltgrades
		{
			get => _boltgrades;
			set => SetProperty(ref _boltgrades, value);
		}

		public ObservableCollection<Conversion> Reinforcements
		{
			get => _reinforcements;
			set => SetProperty(ref _reinforcements, value);
		}

		public ObservableCollection<Conversion> CrossSections
		{
			get => _crossSections;
			set => SetProperty(ref _crossSections, value);
		}

		public bool CanEdit
		{
			get => _canEdit;
			set => SetProperty(ref _canEdit, value);
		}

		/// <summary>
		/// Maps the selected category's Value to its group; any value other than the four listed,
		/// including "DialogPictures", yields CrossSections. With no selection a new empty
		/// collection is returned on each read, so changes to it reach no group.
		/// </summary>
		public ObservableCollection<Conversion> ConversionData
		{
			get
			{
				if (SelectedCatergoryItem == null)
					return new ObservableCollection<Conversion>();

				switch (SelectedCatergoryItem.Value)
				{
					case "TemplatePictures":
						return Steels;
					case "GraphicAssetPictures":
						return Boltgrades;
					case "SymbolPictures":
						return Concretes;
					case "DrawingPictures":
						return Reinforcements;
					default:
						return CrossSections;
				}
			}
		}

		public Conversion SelectedConversion
		{
			get => _selectedConversion;
			set
			{
				SetProperty(ref _selectedConversion, value);

				RaisePropertyChanged("SelectedConversion");
			}
		}

		/// <summary>
		/// True when CanEdit is set; otherwise true only if every item is converted, so an empty
		/// group counts as converted.
		/// </summary>
		private bool IsGroupConverted(IEnumerable<Conversion> group)
		{
			if (CanEdit) return true;

			foreach (var item in group)
				if (!item.IsConverted)
					return false;

			return true;
		}

		/// <summary>
		/// Sets IsValid from the matching group; a Value matching none of the five cases leaves
		/// IsValid unchanged, but both notifications are still raised.
		/// </summary>
		private void UpdateCatergoryItem(DialogCatergoryItem dialogCatergoryItem)
		{
			switch (dialogCatergoryItem.Value)
			{
				case "TemplatePictures":
					dialogCatergoryItem.IsValid = IsGroupConverted(Steels);
					break;
				case "DialogPictures":
					dialogCatergoryItem.IsValid = IsGroupConverted(CrossSections);
					break;

				case "SymbolPictures":
					dialogCatergoryItem.IsValid = IsGroupConverted(Concretes);
					break;
				case "GraphicAssetPictures":
					dialogCatergoryItem.IsValid = IsGroupConverted(Boltgrades);
					break;
				case "DrawingPictures":
					dialogCatergoryItem.IsValid = IsGroupConverted(Reinforcements);
					break;
			}

			RaisePropertyChanged("CatergoryItems");
			RaisePropertyChanged("SelectedCatergoryItem");
		}

		public bool IsAllItemsConverted
		{
			get
			{
				if (CanEdit) return true;

				if (IsGroupConverted(CrossSections))
					if (IsGroupConverted(Steels))
						if (IsGroupConverted(Concretes))
							if (IsGroupConverted(Boltgrades))
								if (IsGroupConverted(Reinforcements))
									return true;

				return false;
			}
		}

		public ObservableCollection<DialogCatergoryItem> CatergoryItems
		{
			get => _catergoryItems;
			set => SetProperty(ref _catergoryItems, value);
		}

		/// <summary>
		/// The setter also notifies ConversionData, since that getter depends on the selection.
		/// </summary>
		public DialogCatergoryItem SelectedCatergoryItem
		{
			get => _selectedCatergoryItem;
			set
			{
				SetProperty(ref _selectedCatergoryItem, value);

				RaisePropertyChanged("ConversionData");
			}
		}

		private void OnShowItemsDialog(Conversion conversion)
		{
			// The second dialog edits this separate object, so a cancel leaves the original
			// untouched.
			var conversionCopy = new Conversion()
			{
				Source = conversion.Source,
				Value = conversion.Value,
				IsConverted = conversion.IsConverted,
				SourceRules = conversion.SourceRules,
				Rules = conversion.Rules,
				Destination = conversion.Destination,
				Description = conversion.Description,
				Group = conversion.Group,
			};

			// "DialogPictures" items get the cross-section library list and all other kinds get
			// the materials list, both under CrossectionsInMPRLKey.
			var parameters = new DialogParameters
			{
				{ ConversionItemsKey, conversionCopy },
				{ CrossectionsInMPRLKey, conversion.Value == "DialogPictures" ? _crossectionsInMPRL : _materialsInMPRL },
			};

			// The callback only acts on OK; any other result discards the copy.
			_dialogService?.ShowDialog("conversionItemsView", parameters, result =>
			{
				if (result.Result == ButtonResult.OK)
				{
					// Only Destination, IsConverted, Rules and RecoverConversionItems are written
					// back; other fields of the original stay as they were.
					conversionCopy = result.Parameters.GetValue<Conversion>(ConversionItemsKey);

					conversion.Destination = conversionCopy.Destination;
					conversion.IsConverted = conversionCopy.IsConverted;
					conversion.Rules = conversionCopy.Rules;

					conversion.RecoverConversionItems = conversionCopy.RecoverConversionItems;

					foreach (DialogCatergoryItem item in CatergoryItems)
					{
						UpdateCatergoryItem(item);
					}

					// Assigning a new collection instance gives SetProperty a different reference,
					// so bindings to CatergoryItems are notified after the IsValid updates.
					CatergoryItems = new ObservableCollection<DialogCatergoryItem>(CatergoryItems);
					SelectedConversion = conversion;

					(ConfirmCommand as DelegateCommand)?.RaiseCanExecuteChanged();
				}
			});
		}

		/// <summary>
		/// A null argument is ignored, elements that are not Conversion are skipped, and a Value
		/// matching no group removes nothing.
		/// </summary>
		private void OnDeleteItem(IEnumerable conversions)
		{
			if (conversions == null) return;

			// Collecting first means the removals never run while the passed sequence is being
			// enumerated, which matters if that sequence reflects the collections being changed.
			List<Conversion> conversionToReset = new List<Conversion>();

			foreach (var item in conversions)
			{
				if (item is Conversion conversion)
					conversionToReset.Add(conversion);
			}

			foreach (var conversion in conversionToReset)
			{
				if (conversion.Value == "DialogPictures")
				{
					CrossSections.Remove(conversion);
				}
				else if (conversion.Value == "TemplatePictures")
				{
					Steels.Remove(conversion);
				}
				else if (conversion.Value == "SymbolPictures")
				{
					Concretes.Remove(conversion);
				}
				else if (conversion.Value == "GraphicAssetPictures")
				{
					Boltgrades.Remove(conversion);
				}
				else if (conversion.Value == "DrawingPictures")
				{
					Reinforcements.Remove(conversion);
				}
			}

			// Flags are recomputed after removal; under non-edit mode removing the last
			// unconverted item of a group makes its category valid.
			foreach (DialogCatergoryItem item in CatergoryItems)
			{
				UpdateCatergoryItem(item);
			}

			CatergoryItems = new ObservableCollection<DialogCatergoryItem>(CatergoryItems);
			(ConfirmCommand as DelegateCommand)?.RaiseCanExecuteChanged();
		}

		/// <summary>
		/// Requires a non-empty Destination on every item in all five groups unless CanEdit;
		/// held-back converted items are not checked. For example, one Steels item with Destination
		/// "" keeps Confirm disabled.
		/// </summary>
		private bool CanConfitm()
		{
			if (CanEdit) return true;

			foreach (var conversion in CrossSections)
				if (string.IsNullOrEmpty(conversion.Destination))
					return false;

			foreach (var conversion in Steels)
				if (string.IsNullOrEmpty(conversion.Destination))
					return false;

			foreach (var conversion in Boltgrades)
				if (string.IsNullOrEmpty(conversion.Destination))
					return false;

			foreach (var conversion in Reinforcements)
				if (string.IsNullOrEmpty(conversion.Destination))
					return false;

			foreach (var conversion in Concretes)
				if (string.IsNullOrEmpty(conversion.Destination))
					return false;

			return true;
		}

		private void OnConfirm()
		{
			CloseDialog(ButtonResult.OK);
		}

		/// <summary>
		/// In edit mode the dialog closes at once; otherwise a yes/no window is shown and the
		/// dialog closes with Cancel only on Yes.
		/// </summary>
		private void OnCancel()
		{
			if (CanEdit)
			{
				CloseDialog(ButtonResult.Cancel);
				return;
			}

			_dialogService?.ShowWindow("ExitCloseProgramView", "", MessageBoxButton.YesNo, result =>
			{
				if (result.Result == ButtonResult.Yes)
				{
					CloseDialog(ButtonResult.Cancel);
				}
			});
		}

		/// <summary>
		/// Expects a Conversion list under ConversionItemsKey; a missing list makes the foreach
		/// below fail. Every group and the category list are rebuilt, so reopening starts fresh.
		/// </summary>
		public override void OnDialogOpened(IDialogParameters parameters)
		{
			_materialsInMPRL = parameters.GetValue<List<LibraryItem>>("materialsInMPRL");
			_crossectionsInMPRL = parameters.GetValue<List<LibraryItem>>("crossectionsInMPRL");

			CanEdit = parameters.GetValue<bool>(CanEditKey);

			List<Conversion> conversions = parameters.GetValue<List<Conversion>>(ConversionItemsKey);
			Steels = new ObservableCollection<Conversion>();
			Concretes = new ObservableCollection<Conversion>();
			Boltgrades = new ObservableCollection<Conversion>();
			Reinforcements = new ObservableCollection<Conversion>();
			CrossSections = new ObservableCollection<Conversion>();
			_processConversions = new List<Conversion>();

			CatergoryItems = new ObservableCollection<DialogCatergoryItem>();

			// Converted items are held back before any Value test. An unconverted item whose Value
			// matches none of the five strings is put in no collection, so it is not part of the
			// returned list.
			foreach (var conversion in conversions)
			{
				if (conversion.IsConverted)
				{
					_processConversions.Add(conversion);
				}
				else if (conversion.Value == "DialogPictures")
				{
					CrossSections.Add(conversion);
				}
				else if (conversion.Value == "TemplatePictures")
				{
					Steels.Add(conversion);
				}
				else if (conversion.Value == "SymbolPictures")
				{
					Concretes.Add(conversion);
				}
				else if (conversion.Value == "GraphicAssetPictures")
				{
					Boltgrades.Add(conversion);
				}
				else if (conversion.Value == "DrawingPictures")
				{
					Reinforcements.Add(conversion);
				}
			}

			// A category is shown when its group has items or CanEdit is set. Example: with
			// CanEdit false and items A converted, B "DialogPictures", C "TemplatePictures", A is
			// held back, B and C go to CrossSections and Steels, and only "Dialog Models" and
			// "Picture Models" are added.
			if (CrossSections.Count > 0 || CanEdit)
			{
				CatergoryItems.Add(new DialogCatergoryItem()
				{
					Value = "DialogPictures",
					Description = "Dialog Models",
					IsValid = IsGroupConverted(CrossSections),
					CatergoryImage = CatergoryImages.DialogModels
				});
			}

			if (Steels.Count > 0 || CanEdit)
			{
				CatergoryItems.Add(new DialogCatergoryItem()
				{
					Value = "TemplatePictures",
					Description = "Picture Models",
					IsValid = IsGroupConverted(Steels),
					CatergoryImage = CatergoryImages.PictureModels
				});
			}

			if (Concretes.Count > 0 || CanEdit)
			{
				CatergoryItems.Add(new DialogCatergoryItem()
				{
					Value = "SymbolPictures",
					Description = "Symbol Models",
					IsValid = IsGroupConverted(Concretes),
					CatergoryImage = CatergoryImages.SymbolModels
				});
			}

			if (Boltgrades.Count > 0 || CanEdit)
			{
				CatergoryItems.Add(new DialogCatergoryItem()
				{
					Value = "GraphicAssetPictures",
					Description = "Asset Models",
					IsValid = IsGroupConverted(Boltgrades),
					CatergoryImage = CatergoryImages.AssetModels
				});
			}

			if (Reinforcements.Count > 0 || CanEdit)
			{
				CatergoryItems.Add(new DialogCatergoryItem()
				{
					Value = "DrawingPictures",
					Description = "Editor Models",
					IsValid = IsGroupConverted(Reinforcements),
					CatergoryImage = CatergoryImages.EditorModels
				});
			}


			// Selecting the first category also notifies ConversionData; in the example above that
			// is "Dialog Models", whose value falls to the default case and shows CrossSections.
			if (CatergoryItems.Count > 0)
			{
				SelectedCatergoryItem = CatergoryItems[0];
			}

		}

		/// <summary>
		/// Only an OK result carries data back; other results pass to the base unchanged.
		/// </summary>
		public override void RaiseRequestClose(IDialogResult dialogResult)
		{
			if (dialogResult.Result == ButtonResult.OK)
			{
				List<Conversion> conversionsToReturn = new List<Conversion>();

				// The returned order is by group (Boltgrades, Concretes, Reinforcements,
				// CrossSections, Steels) and then the held-back converted items, not the order
				// received.
				conversionsToReturn.AddRange(Boltgrades);
				conversionsToReturn.AddRange(Concretes);
				conversionsToReturn.AddRange(Reinforcements);
				conversionsToReturn.AddRange(CrossSections);
				conversionsToReturn.AddRange(Steels);

				conversionsToReturn.AddRange(_processConversions);

				dialogResult.Parameters.Add(ConversionItemsKey, conversionsToReturn);
			}

			// The base call comes last so the result parameters are filled before the close
			// request is raised.
			base.RaiseRequestClose(dialogResult);
		}
	}

}
