/*
 * Ribbon view model for the materials tab. It turns ribbon commands into additions, copies, edits,
 * replacements and user-database saves of materials, bolt assemblies and cross-sections held in a
 * Redux store. Each handler reads the current State and finds the selected item by Id. It then
 * builds a new or copied item and dispatches ApplyNewModelData, often from a callback given to a
 * dialog or library helper that rereads the store before it dispatches. New Ids are the largest
 * existing key of that container plus one. OnStateChanged runs from a store subscription and keeps
 * the four enable flags in step with the selection and with container generation. Each handler
 * logs a failure and shows it in an error dialog instead of throwing.
 */
using SyneLin.MprlEditor;
using SyneLin.MprlEditor.Commands;
using SyneLin.WsLibCssService;
using PrideZa.Diagnostics;
using PrideZa.Plugin;
using PrideZa.Store.Common;
using PrideZa.Store.Model;
using PrideZa.Store.States;
using PrideZa.Public;
using Prism.Commands;
using Prism.Services.Dialogs;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Windows.Input;
using GALVENO;
using CI.DataModel;
using CI.Model.Utils;
using GALVENO.StructModel.Libraries;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.UI.Common.Mvvm;
using Redux;
using PrideZa.Store.Actions;
using System.Reactive.Linq;
using SyneLin.MprlModel.DataContract;
using SyneLin.MprlModel;

namespace PrideZa.ViewModels.Ribbon
{
	public class MaterialsTabViewModel : ReduxViewModelBase<State>
	{
		/// <summary>
		/// Backing fields for the enable flags below. In this class only OnStateChanged sets them,
		/// through the properties.
		/// </summary>
		private bool editIsEnabled;

		private bool changeIsEnabled;

		private bool saveIsEnabled;

		/// <summary>
		/// Takes a string parameter, which OnAction matches against a single known value.
		/// </summary>
		public ICommand ActionCommand { get; set; }

		/// <summary>
		/// Takes a string parameter, which OnAdd routes to one of the add flows.
		/// </summary>
		public ICommand AddCommand { get; set; }

		public ICommand EditCommand { get; set; }

		public ICommand ChangeCommand { get; set; }

		public ICommand SaveCommand { get; set; }

		public ICommand CopyCommand { get; set; }

		private bool copyIsEnabled;

		public bool EditIsEnabled
		{
			get
			{
				return this.editIsEnabled;
			}
			set
			{
				SetProperty(ref this.editIsEnabled, value, "EditIsEnabled");
			}
		}

		public bool ChangeIsEnabled
		{
			get
			{
				return this.changeIsEnabled;
			}
			set
			{
				SetProperty(ref this.changeIsEnabled, value, "ChangeIsEnabled");
			}
		}

		public bool SaveIsEnabled
		{
			get
			{
				return this.saveIsEnabled;
			}
			set
			{
				SetProperty(ref this.saveIsEnabled, value, "SaveIsEnabled");
			}
		}

		public bool CopyIsEnabled
		{
			get
			{
				return this.copyIsEnabled;
			}
			set
			{
				SetProperty(ref this.copyIsEnabled, value, "CopyIsEnabled");
			}
		}

		/// <summary>
		/// Always true, so the non-default branches of OnStateChanged also set SaveIsEnabled to
		/// false. Saving stays disabled whatever is selected.
		/// </summary>
		public bool ApplicationUserMode
		{
			get
			{
				return true;
			}
		}

		private readonly IIdeaLogger ideaLogger = PrideZa.Plugin.Logger.IdeaLogger.CreateLogger<MaterialsTabViewModel>(LoggerCreationOptions.SyneLinLogger);

		public MaterialsTabViewModel(
			IStore<State> store,
			IDialogService dialogService)
			: base(store, dialogService)
		{
			// Anonymous types compare by member values. OnStateChanged therefore runs only when
			// the selected item or the container-generating result changes, not on every dispatch.
			store.DistinctUntilChanged(s => new { s.SelectedItem, IsContainerGenerating = s.IsContainerGenerating() }).Subscribe(OnStateChanged);
			ActionCommand = new DelegateCommand<string>(OnAction);
			AddCommand = new DelegateCommand<string>(OnAdd);
			// Edit, Save, Change and Copy act on the current selection and take no parameter.
			EditCommand = new DelegateCommand(OnEdit);
			SaveCommand = new DelegateCommand(OnSave);
			ChangeCommand = new DelegateCommand(OnChange);
			CopyCommand = new DelegateCommand(OnCopy);
		}

		/// <summary>
		/// Shows the editor as a modal window. Any failure while creating or showing it is logged
		/// and reported, not rethrown.
		/// </summary>
		private void OpenMprlEditor()
		{
			try
			{
				global::SyneLin.MprlEditor.MainWindow mainWindow = new global::SyneLin.MprlEditor.MainWindow();
				mainWindow.InitDataContext(new MprlEditorCtrlArgs());
				mainWindow.ShowDialog();
			}
			catch (Exception ex)
			{
				this.ideaLogger.Error("OnEditMprlDB -> Editing Mprl DB", ex, null);
				base.dialogService.ShowError(ex.Message, DialogTexts.ErrorTitle, null);
			}
		}

		/// <summary>
		/// Adds a cross-section under the next free Id. For example, keys {2, 5} give 6, and an
		/// empty container gives 1. When there are no cross-sections and also no materials, the
		/// user is told to add a material first and the steel material flow starts instead, so this
		/// call adds no cross-section.
		/// </summary>
		private void OnAddCss()
		{
			ideaLogger.Debug("Start", null);
			try
			{
				State state = store.GetState();
				CodeType codeType = state.UISettings.CurrentCountry.ToCodeType();
				ImmutableDictionary<int, ICrossSection> containers = state.ModelData.GetContainers<ICrossSection>();
				int newId;
				if (containers.Any())
				{
					newId = containers.Keys.Max() + 1;
				}
				else
				{
					newId = 1;
					// The material container is checked only when the cross-section container is
					// empty. With existing cross-sections it is not looked at here.
					if (!state.ModelData.GetContainers<IMaterial>().Keys.Any())
					{
						base.dialogService.ShowInformation(DialogTexts.AddMaterialFirst, null, null);
						OnAddSteelMaterial();
						return;
					}
				}
				// AddNewCrossSection gets the new Id and a callback that receives the created
				// cross-section plus lists of new and updated materials.
				state.AddNewCrossSection(newId, delegate(ICrossSection newCss, IList<IMaterial> newMaterials, IList<IMaterial> updatedMaterials)
				{
					// The state is read again when the callback runs, so store changes made while
					// the dialog was open are kept.
					ContainerStorageImmutable storage = store.GetState().ModelData;
					// Default materials for the current country are seeded into this local storage
					// only. They reach the store only through the dispatch below.
					if (storage.GetContainer<IMaterial>().Count <= 0)
					{
						IList<IMaterial> materials = DefaultLibrary.GetMaterials(codeType);
						storage = storage.SetMaterials(materials);
					}
					// New materials are applied before updated ones, so the updated list is the
					// last one set on the storage.
					if (newMaterials.Count > 0)
					{
						storage = storage.SetMaterials(newMaterials);
					}
					if (updatedMaterials.Count > 0)
					{
						storage = storage.SetMaterials(updatedMaterials);
					}
					// The new cross-section and the merged storage reach the store in a single
					// action.
					store.Dispatch(StoreActions.ApplyNewModelData(newCss, storage));
				});
			}
			catch (Exception ex)
			{
				ideaLogger.Error("OnAddCss failed", ex, null);
				base.dialogService.ShowError(ex.Message, DialogTexts.ErrorTitle, null);
			}
		}

		/// <summary>
		/// Opens the material dialog seeded with the country's default steel data.
		/// DefaultIfEmpty(0) gives the first material Id 1; otherwise the Id is the largest Id plus
		/// one, e.g. {1, 4} gives 5.
		/// </summary>
		private void OnAddSteelMaterial()
		{
			ideaLogger.Debug("Start", null);
			try
			{
				State state = store.GetState();
				MaterialMprlData defaultMprlData = DefaultLibrary.CreateSteelMpru(state.UISettings.CurrentCountry.ToCodeType());
				int newId = state.ModelData.GetContainers<IMaterial>().Keys.DefaultIfEmpty(0).Max() + 1;
				this.AddMaterial(defaultMprlData, newId);
			}
			catch (Exception ex)
			{
				ideaLogger.Error("OnAddSteelMaterial failed", ex, null);
				base.dialogService.ShowError(ex.Message, DialogTexts.ErrorTitle, null);
			}
		}

		/// <summary>
		/// Same flow as OnAddSteelMaterial, seeded with default concrete data.
		/// </summary>
		private void OnAddConcreteMaterial()
		{
			ideaLogger.Debug("Start", null);
			try
			{
				State state = store.GetState();
				MaterialMprlData defaultMprlData = DefaultLibrary.CreateConcreteMpru(state.UISettings.CurrentCountry.ToCodeType());
				int newId = state.ModelData.GetContainers<IMaterial>().Keys.DefaultIfEmpty(0).Max() + 1;
				this.AddMaterial(defaultMprlData, newId);
			}
			catch (Exception ex)
			{
				ideaLogger.Error("OnAddConcreteMaterial failed", ex, null);
				base.dialogService.ShowError(ex.Message, DialogTexts.ErrorTitle, null);
			}
		}

		/// <summary>
		/// Same flow as OnAddSteelMaterial, seeded with default bolt grade data. The Id still comes
		/// from the material container.
		/// </summary>
		private void OnAddBoltGrade()
		{
			ideaLogger.Debug("Start", null);
			try
			{
				State state = store.GetState();
				MaterialMprlData defaultMprlData = DefaultLibrary.CreateBoltGradeMpru(state.UISettings.CurrentCountry.ToCodeType());
				int newId = state.ModelData.GetContainers<IMaterial>().Keys.DefaultIfEmpty(0).Max() + 1;
				this.AddMaterial(defaultMprlData, newId);
			}
			catch (Exception ex)
			{
				ideaLogger.Error("OnAddBoltGrade failed", ex, null);
				base.dialogService.ShowError(ex.Message, DialogTexts.ErrorTitle, null);
			}
		}

		/// <summary>
		/// The helper gets the current model data and the next bolt-assembly Id. Its callback
		/// rereads the store, merges any new and updated materials and dispatches the assembly with
		/// that storage.
		/// </summary>
		private void OnAddBoltAssembly()
		{
			ideaLogger.Debug("Start", null);
			try
			{
				State state = store.GetState();
				int newId = state.ModelData.GetContainers<IBoltAssembly>().Keys.DefaultIfEmpty(0).Max() + 1;
				CountryCode currentCountry = state.UISettings.CurrentCountry;
				DefaultLibrary.NewFactoryBoltGradeAssemblyVM(state.ModelData, newId, currentCountry, delegate(IBoltAssembly newBoltAssembly, IList<IMaterial> newMaterials, IList<IMaterial> updatedMaterials)
				{
					ContainerStorageImmutable containerStorageImmutable = store.GetState().ModelData;
					if (newMaterials.Count > 0)
					{
						containerStorageImmutable = containerStorageImmutable.SetMaterials(newMaterials);
					}
					if (updatedMaterials.Count > 0)
					{
						containerStorageImmutable = containerStorageImmutable.SetMaterials(updatedMaterials);
					}
					store.Dispatch(StoreActions.ApplyNewModelData(newBoltAssembly, containerStorageImmutable));
				});
			}
			catch (Exception ex)
			{
				ideaLogger.Error("OnAddBoltAssembly failed", ex, null);
				base.dialogService.ShowError(ex.Message, DialogTexts.ErrorTitle, null);
			}
		}

		/// <summary>
		/// Dispatches a shallow copy of the selected material or bolt assembly that keeps its Id
		/// and has IsReadOnly cleared, so the item stands for the same entry but is editable. Any
		/// other selected type matches neither branch, and nothing is dispatched.
		/// </summary>
		private void OnEdit()
		{
			ideaLogger.Debug("Start", null);
			try
			{
				State state = store.GetState();
				SelectedItem selectedItem = state.SelectedItem;
				if (typeof(IMaterial).IsAssignableFrom(selectedItem.SelectedType))
				{
					IMaterial source = state.ModelData.GetContainer<IMaterial>().FirstOrDefault((IMaterial x) => (x.Id == selectedItem.SelectedId));
					IMaterial material = ModelItemHelper.CreateShallowCopy2<IModelItem>(source) as IMaterial;
					// Id is set from the source after copying, so the copy's Id matches the
					// selection whatever CreateShallowCopy2 does with it.
					material.Id = source.Id;
					material.IsReadOnly = false;
					store.Dispatch(StoreActions.ApplyNewModelData(material, store.GetState().ModelData));
				}
				else if (typeof(IBoltAssembly).IsAssignableFrom(selectedItem.SelectedType))
				{
					IBoltAssembly source2 = state.ModelData.GetContainer<IBoltAssembly>().FirstOrDefault((IBoltAssembly x) => (x.Id == selectedItem.SelectedId));
					IBoltAssembly bA = ModelItemHelper.CreateShallowCopy2<IModelItem>(source2) as IBoltAssembly;
					bA.Id = source2.Id;
					bA.IsReadOnly = false;
					store.Dispatch(StoreActions.ApplyNewModelData(bA, store.GetState().ModelData));
				}
			}
			catch (Exception ex)
			{
				ideaLogger.Error("OnEdit failed", ex, null);
				base.dialogService.ShowError(ex.Message, DialogTexts.ErrorTitle, null);
			}
		}

		/// <summary>
		/// Duplicates the selected material, bolt assembly or cross-section under the next free Id
		/// of its own container. For example, materials {1, 3} give the copy Id 4. Materials and
		/// bolt assemblies are copied with CreateShallowCopy2.
		/// </summary>
		private void OnCopy()
		{
			ideaLogger.Debug("Start", null);
			try
			{
				State state = store.GetState();
				SelectedItem selectedItem = state.SelectedItem;
				if (typeof(IMaterial).IsAssignableFrom(selectedItem.SelectedType))
				{
					IMaterial item = ModelItemHelper.CreateShallowCopy2<IModelItem>(state.ModelData.GetContainer<IMaterial>().FirstOrDefault((IMaterial x) => x.Id == selectedItem.SelectedId)) as IMaterial;
					item.Id = state.ModelData.GetContainers<IMaterial>().Keys.DefaultIfEmpty(0).Max() + 1;
					store.Dispatch(StoreActions.ApplyNewModelData(item, state.ModelData));
				}
				else if (typeof(IBoltAssembly).IsAssignableFrom(selectedItem.SelectedType))
				{
					IBoltAssembly iBoltAssembly = ModelItemHelper.CreateShallowCopy2<IModelItem>(state.ModelData.GetContainer<IBoltAssembly>().FirstOrDefault((IBoltAssembly x) => x.Id == selectedItem.SelectedId)) as IBoltAssembly;
					iBoltAssembly.Id = state.ModelData.GetContainers<IBoltAssembly>().Keys.DefaultIfEmpty(0).Max() + 1;
					store.Dispatch(StoreActions.ApplyNewModelData(iBoltAssembly, store.GetState().ModelData));
				}
				else if (typeof(ICrossSection).IsAssignableFrom(selectedItem.SelectedType))
				{
					// Cross-sections are copied with Clone, and the copy then receives the new Id.
					ICrossSection iCrossSection = state.ModelData.GetContainer<ICrossSection>().FirstOrDefault((ICrossSection x) => x.Id == selectedItem.SelectedId).Clone() as ICrossSection;
					iCrossSection.Id = state.ModelData.GetContainers<ICrossSection>().Keys.DefaultIfEmpty(0).Max() + 1;
					store.Dispatch(StoreActions.ApplyNewModelData(iCrossSection, state.ModelData));
				}
			}
			catch (Exception ex)
			{
				ideaLogger.Error("OnCopy failed", ex, null);
				base.dialogService.ShowError(ex.Message, DialogTexts.ErrorTitle, null);
			}
		}

		/// <summary>
		/// Writes the selected material or bolt assembly to the user database through
		/// AddMprlElementDataToUserDBCmd. It then dispatches a copy that keeps the Id and has
		/// IsReadOnly set. The command runs first, so if it throws, the dispatch is skipped and the
		/// catch reports the error.
		/// </summary>
		private void OnSave()
		{
			ideaLogger.Debug("Start", null);
			try
			{
				State state = store.GetState();
				SelectedItem selectedItem = state.SelectedItem;
				AddMprlElementDataToUserDBCmd command = new AddMprlElementDataToUserDBCmd();
				AddMprlElementDataToUserDBCmdArg commandArg = new AddMprlElementDataToUserDBCmdArg();
				if (typeof(IMaterial).IsAssignableFrom(selectedItem.SelectedType))
				{
					IMaterial source = state.ModelData.GetContainer<IMaterial>().FirstOrDefault((IMaterial x) => (x.Id == selectedItem.SelectedId));
					IMaterial material = ModelItemHelper.CreateShallowCopy2<IModelItem>(source) as IMaterial;
					material.Id = source.Id;
					material.IsReadOnly = true;
					MprlElementData data = material.ToMprlElelemtData();
					PropertyDescriptor propertyDescriptor = data.Properties.FirstOrDefault((PropertyDescriptor x) => x.PropertyName == "MaterialType");
					TableContainerType containerType = TableContainerType.Single;
					// The MaterialType property is compared as text. Only a Timber value selects
					// the Single_Wood table; every other value keeps Single.
					if (propertyDescriptor.Value.ToString() == MaterialType.Timber.ToString())
					{
						containerType = TableContainerType.Single_Wood;
					}
					commandArg.Header = data;
					commandArg.TableType = containerType;
					commandArg.Version = null;
					command.Execute(commandArg);
					store.Dispatch(StoreActions.ApplyNewModelData(material, state.ModelData));
				}
				else if (typeof(IBoltAssembly).IsAssignableFrom(selectedItem.SelectedType))
				{
					IBoltAssembly source2 = state.ModelData.GetContainer<IBoltAssembly>().FirstOrDefault((IBoltAssembly x) => (x.Id == selectedItem.SelectedId));
					IBoltAssembly bA = ModelItemHelper.CreateShallowCopy2<IModelItem>(source2) as IBoltAssembly;
					bA.Id = source2.Id;
					bA.IsReadOnly = true;
					MprlElementData data2 = bA.ToMprlElelemtData();
					PropertyDescriptor propertyDescriptor2 = data2.Properties.FirstOrDefault((PropertyDescriptor x) => x.PropertyName == "MaterialType");
					// Bolt assemblies always use the Bolt_grade table.
					TableContainerType containerType2 = TableContainerType.Bolt_grade;
					commandArg.Header = data2;
					commandArg.TableType = containerType2;
					commandArg.Version = null;
					command.Execute(commandArg);
					store.Dispatch(StoreActions.ApplyNewModelData(bA, state.ModelData));
				}
			}
			catch (Exception ex)
			{
				ideaLogger.Error("OnSave failed", ex, null);
				base.dialogService.ShowError(ex.Message, DialogTexts.ErrorTitle, null);
			}
		}

		/// <summary>
		/// Replaces the selected item with one built from defaults while keeping its Id. For
		/// cross-sections and bolt assemblies, the callback only records the action, which is
		/// dispatched after the helper returns. Materials go through AddMaterial, which dispatches
		/// on its own, so the selection is not cleared for them.
		/// </summary>
		private void OnChange()
		{
			ideaLogger.Debug("Start", null);
			try
			{
				IAction actionToDispatchFirst = null;
				State state = store.GetState();
				SelectedItem selectedItem = state.SelectedItem;
				CountryCode currentCountry = state.UISettings.CurrentCountry;
				if (typeof(ICrossSection).IsAssignableFrom(selectedItem.SelectedType))
				{
					ICrossSection currentCss = state.ModelData.GetContainer<ICrossSection>().FirstOrDefault((ICrossSection x) => x.Id == selectedItem.SelectedId);
					// This Id is only handed to AddNewCrossSection. The callback then puts the
					// existing cross-section's Id on the result.
					int newId = state.ModelData.GetContainers<ICrossSection>().Keys.Max() + 1;
					state.AddNewCrossSection(newId, delegate(ICrossSection newCss, IList<IMaterial> newMaterials, IList<IMaterial> updatedMaterials)
					{
						newCss.Id = currentCss.Id;
						actionToDispatchFirst = StoreActions.ApplyNewModelData(newCss, store.GetState().ModelData);
					});
				}
				else if (typeof(IMaterial).IsAssignableFrom(selectedItem.SelectedType))
				{
					IMaterial material = state.ModelData.GetContainer<IMaterial>().FirstOrDefault((IMaterial x) => x.Id == selectedItem.SelectedId);
					MaterialType materialType = material.GetItemMaterialType();
					MaterialMprlData defaultMprlData = this.GetDefaultMprlData(materialType, currentCountry.ToCodeType());
					this.AddMaterial(defaultMprlData, material.Id);
				}
				else if (typeof(IBoltAssembly).IsAssignableFrom(selectedItem.SelectedType))
				{
					IBoltAssembly boltAssembly = state.ModelData.GetContainer<IBoltAssembly>().FirstOrDefault((IBoltAssembly x) => x.Id == selectedItem.SelectedId);
					DefaultLibrary.NewFactoryBoltGradeAssemblyVM(state.ModelData, boltAssembly.Id, currentCountry, delegate(IBoltAssembly newBoltAssembly, IList<IMaterial> newMaterials, IList<IMaterial> updatedMaterials)
					{
						ContainerStorageImmutable storage = store.GetState().ModelData;
						if (newMaterials.Count > 0)
						{
							storage = storage.SetMaterials(newMaterials);
						}
						if (updatedMaterials.Count > 0)
						{
							storage = storage.SetMaterials(updatedMaterials);
						}
						actionToDispatchFirst = StoreActions.ApplyNewModelData(newBoltAssembly, storage);
					});
				}
				// Still null when no callback set it before this point, or when the material
				// branch ran. In that case nothing is dispatched here.
				if (actionToDispatchFirst != null)
				{
					// Chain keeps the order: the replacement is applied first, and
					// SelectItem(null) then clears the selection.
					store.Dispatch(StoreActions.Chain(ImmutableList.Create(actionToDispatchFirst), StoreActions.SelectItem(null)));
				}
			}
			catch (Exception ex)
			{
				ideaLogger.Error("OnChange failed", ex, null);
				base.dialogService.ShowError(ex.Message, DialogTexts.ErrorTitle, null);
			}
		}

		/// <summary>
		/// Opens the material dialog seeded with defaultMaterial. Its callback builds an IMaterial
		/// under newId and dispatches it with the store's model data as read at that moment. The
		/// OnAdd flows pass a fresh Id; OnChange passes the selected material's own Id.
		/// </summary>
		private void AddMaterial(MaterialMprlData defaultMaterial, int newId)
		{
			ideaLogger.Debug(string.Format("Start newId = {0}", newId), null);
			MprlMaterialDialog.GetNewMaterial(defaultMaterial, delegate (MaterialMprlData resultMaterial)
			{
				// A null dialog result dispatches nothing.
				if (resultMaterial != null)
				{
					// The result's MaterialId is overwritten, so the caller's Id replaces whatever
					// the dialog returned.
					resultMaterial.MaterialId = newId;
					MaterialData materialData = new MaterialData
					{
						MprlData = resultMaterial,
						Type = resultMaterial.Type
					};
					IMaterial material2 = materialData.ToIMaterial();
					store.Dispatch(StoreActions.ApplyNewModelData(material2, store.GetState().ModelData));
				}
			}, false);
		}

		/// <summary>
		/// Maps each of the six listed material types to the country's default data. Any other type
		/// gets bare data with only Type set and Guid.Empty as Id.
		/// </summary>
		private MaterialMprlData GetDefaultMprlData(MaterialType type, CodeType codeType)
		{
			switch (type)
			{
				case MaterialType.Steel:
					return DefaultLibrary.CreateSteelMpru(codeType);
				case MaterialType.Concrete:
					return DefaultLibrary.CreateConcreteMpru(codeType);
				case MaterialType.BoldGrade:
					return DefaultLibrary.CreateBoltGradeMpru(codeType);
				case MaterialType.Stainless:
					return DefaultLibrary.CreateStainlessMpru(codeType);
				case MaterialType.Timber:
					return DefaultLibrary.CreateTimberMpru(codeType);
				case MaterialType.Aluminium:
					return DefaultLibrary.CreateAluminiumMpru(codeType);
			}
			MaterialMprlData materialMprlData = new MaterialMprlData
			{
				Type = type,
				Id = Guid.Empty
			};
			return materialMprlData;
		}

		/// <summary>
		/// Checks cross-section first, then material, then bolt assembly. Returns null when nothing
		/// is selected, when the type matches none of them, when no item has the selected Id, or
		/// when the found item is not an ILibraryItem.
		/// </summary>
		private ILibraryItem GetSelectedLibraryItem(State state)
		{
			if (typeof(ICrossSection).IsAssignableFrom(state.SelectedItem?.SelectedType))
			{
				ICrossSection crossSectionData = state.ModelData.GetContainer<ICrossSection>().FirstOrDefault((ICrossSection x) => x.Id == state.SelectedItem.SelectedId);
				ILibraryItem item = crossSectionData as ILibraryItem;
				return item;
			}
			if (typeof(IMaterial).IsAssignableFrom(state.SelectedItem?.SelectedType))
			{
				IMaterial material = state.ModelData.GetContainer<IMaterial>().FirstOrDefault((IMaterial x) => x.Id == state.SelectedItem.SelectedId);
				ILibraryItem item = material as ILibraryItem;
				return item;
			}
			if (typeof(IBoltAssembly).IsAssignableFrom(state.SelectedItem?.SelectedType))
			{
				IBoltAssembly boltAssembly = state.ModelData.GetContainer<IBoltAssembly>().FirstOrDefault((IBoltAssembly x) => x.Id == state.SelectedItem.SelectedId);
				ILibraryItem item = boltAssembly as ILibraryItem;
				return item;
			}
			return null;
		}

		/// <summary>
		/// Recomputes all four enable flags from the state. Save and Change need an available form,
		/// no container generation, and a selected material or bolt assembly. Copy and Edit need an
		/// available form and a selected cross-section, material or bolt assembly, and they ignore
		/// container generation.
		/// </summary>
		private void OnStateChanged(State state)
		{
			bool editableType = typeof(IMaterial).IsAssignableFrom(state.SelectedItem?.SelectedType) || typeof(IBoltAssembly).IsAssignableFrom(state.SelectedItem?.SelectedType);
			if (this.IsFormAvailable() && !state.IsContainerGenerating() && editableType)
			{
				if (typeof(IMaterial).IsAssignableFrom(state.SelectedItem?.SelectedType))
				{
					IMaterial iMaterial = state.ModelData.GetContainer<IMaterial>().FirstOrDefault((IMaterial x) => x.Id == state.SelectedItem.SelectedId);
					// Default library items can be neither changed nor saved. Other items can be
					// changed when CanBeChanged allows it.
					if (IsDefaultLibraryItem(iMaterial as ILibraryItem))
					{
						this.SaveIsEnabled = false;
						this.ChangeIsEnabled = false;
					}
					else
					{
						this.ChangeIsEnabled = iMaterial.CanBeChanged();
						this.SaveIsEnabled = !this.ApplicationUserMode;
					}
				}
				else if (typeof(IBoltAssembly).IsAssignableFrom(state.SelectedItem?.SelectedType))
				{
					IBoltAssembly iBoltAssembly = state.ModelData.GetContainer<IBoltAssembly>().FirstOrDefault((IBoltAssembly x) => x.Id == state.SelectedItem.SelectedId);
					if (IsDefaultLibraryItem(iBoltAssembly as ILibraryItem))
					{
						this.SaveIsEnabled = false;
						this.ChangeIsEnabled = false;
					}
					else
					{
						this.ChangeIsEnabled = iBoltAssembly.CanBeChanged();
						this.SaveIsEnabled = !this.ApplicationUserMode;
					}
				}
			}
			else
			{
				this.SaveIsEnabled = false;
				this.ChangeIsEnabled = false;
			}
			bool editableType2 = typeof(ICrossSection).IsAssignableFrom(state.SelectedItem?.SelectedType) || typeof(IMaterial).IsAssignableFrom(state.SelectedItem?.SelectedType) || typeof(IBoltAssembly).IsAssignableFrom(state.SelectedItem?.SelectedType);
			bool copyEnabled;
			if (this.IsFormAvailable() && editableType2)
			{
				ILibraryItem selectedLibraryItem = this.GetSelectedLibraryItem(state);
				// A selection that yields no ILibraryItem still enables Copy. Only the DefaultItem
				// flag disables it.
				if (selectedLibraryItem != null)
				{
					copyEnabled = (selectedLibraryItem.Flags != LibraryItemFlags.DefaultItem);
				}
				else
				{
					copyEnabled = true;
				}
			}
			else
			{
				copyEnabled = false;
			}
			this.CopyIsEnabled = copyEnabled;
			this.EditIsEnabled = (this.IsFormAvailable() && editableType2);
		}

		/// <summary>
		/// Only the "RunAtomationSequence" parameter opens the editor; other values are ignored.
		/// </summary>
		private void OnAction(string param)
		{
			if (param == "RunAtomationSequence")
			{
				this.OpenMprlEditor();
			}
		}

		/// <summary>
		/// "CSS" adds a cross-section, "MATERIAL" steel, "MATERIAL_MPRU_CONCRETE" concrete,
		/// "MATERIAL_MPRU_BOLCHASSI" a bolt grade, and "MATERIAL_ASSEMBLY" a bolt assembly. Any
		/// other value does nothing.
		/// </summary>
		private void OnAdd(string param)
		{
			if (param == "CSS")
			{
				OnAddCss();
			}
			else if (param == "MATERIAL")
			{
				OnAddSteelMaterial();
			}
			else if (param == "MATERIAL_MPRU_CONCRETE")
			{
				OnAddConcreteMaterial();
			}
			else if (param == "MATERIAL_MPRU_BOLCHASSI")
			{
				OnAddBoltGrade();
			}
			else if (param == "MATERIAL_ASSEMBLY")
			{
				OnAddBoltAssembly();
			}
		}

		/// <summary>
		/// Uses exact equality, so Flags holding DefaultItem together with any other value does not
		/// count as a default item.
		/// </summary>
		internal static bool IsDefaultLibraryItem(ILibraryItem item)
		{
			return item.Flags == LibraryItemFlags.DefaultItem;
		}
	}
}
