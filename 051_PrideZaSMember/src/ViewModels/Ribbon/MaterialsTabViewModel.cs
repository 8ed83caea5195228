/*
 * Drives the ribbon's materials tab, turning button commands into dialogs and store dispatches
 * that add, edit, copy, save or replace materials, bolt assemblies and cross-sections in the
 * project database. Each handler reads the current SMemberState, looks up the selected item by
 * identifier, builds a new or copied model object, and dispatches the action returned by an
 * UpdateMpls call. New identifiers are always one above the highest one already in the matching
 * container. The constructor subscribes to selection changes, and OnStateChanged recomputes the
 * four enable flags that the ribbon buttons bind to.
 */
using GALVENO;
using CI.CommonUI;
using CI.DataModel;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Structure;
using CommonServiceLocator;
using SyneLin.MprlEditor;
using SyneLin.MprlEditor.Commands;
using SyneLin.MprlModel;
using SyneLin.MprlModel.DataContract;
using SyneLin.WsLibCssService;
using PrideZa.AppAutomation;
using PrideZa.Diagnostics;
using PrideZa.Plugin;
using PrideZa.SMember.ViewModels;
using PrideZa.SMember.ViewModels.Ribbon;
using PrideZa.SMemberStore.States;
using Prism.Commands;
using Prism.Services.Dialogs;
using Redux;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Windows.Input;
using PrideZa.SMember.Plugins;
namespace PrideZa.SMember.ViewModels.Ribbon;

/// <summary>
/// Class MaterialsTabViewModel.
/// Implements the <see cref="Prism.Mvvm.BindableBase" />
/// </summary>
/// <seealso cref="Prism.Mvvm.BindableBase" />
public class MaterialsTabViewModel : ReduxViewModelBase
{
	/// <summary>
	/// Backing fields for the enable flags; they are written only through the properties so that
	/// SetProperty can raise change notifications.
	/// </summary>
	private bool editIsEnabled;

	private bool changeIsEnabled;

	private bool saveIsEnabled;

	private bool copyIsEnabled;

	/// <summary>
	/// Taken once, when the instance is created, and then used by every handler's catch block.
	/// </summary>
	private readonly IIdeaLogger ideaLogger = IdeaLogger.Current;

	/// <summary>
	/// Gets or sets the action command.
	/// </summary>
	/// <value>The action command.</value>
	public ICommand ActionCommand { get; set; }

	/// <summary>
	/// Gets or sets the add command.
	/// </summary>
	/// <value>The add command.</value>
	public ICommand AddCommand { get; set; }

	/// <summary>
	/// Gets or sets the edit command.
	/// </summary>
	/// <value>The edit command.</value>
	public ICommand EditCommand { get; set; }

	/// <summary>
	/// Gets or sets the change command.
	/// </summary>
	/// <value>The change command.</value>
	public ICommand ChangeCommand { get; set; }

	/// <summary>
	/// Gets or sets the save command.
	/// </summary>
	/// <value>The save command.</value>
	public ICommand SaveCommand { get; set; }

	/// <summary>
	/// Gets or sets the copy command.
	/// </summary>
	/// <value>The copy command.</value>
	public ICommand CopyCommand { get; set; }

	/// <summary>
	/// Gets or sets the edit is enabled.
	/// </summary>
	/// <value>The edit is enabled.</value>
	public bool EditIsEnabled
	{
		get
		{
			return editIsEnabled;
		}
		set
		{
			SetProperty(ref editIsEnabled, value);
		}
	}

	/// <summary>
	/// Gets or sets the change is enabled.
	/// </summary>
	/// <value>The change is enabled.</value>
	public bool ChangeIsEnabled
	{
		get
		{
			return changeIsEnabled;
		}
		set
		{
			SetProperty(ref changeIsEnabled, value);
		}
	}

	/// <summary>
	/// Gets or sets the save is enabled.
	/// </summary>
	/// <value>The save is enabled.</value>
	public bool SaveIsEnabled
	{
		get
		{
			return saveIsEnabled;
		}
		set
		{
			SetProperty(ref saveIsEnabled, value);
		}
	}

	/// <summary>
	/// Gets or sets the copy is enabled.
	/// </summary>
	/// <value>The copy is enabled.</value>
	public bool CopyIsEnabled
	{
		get
		{
			return copyIsEnabled;
		}
		set
		{
			SetProperty(ref copyIsEnabled, value);
		}
	}

	/// <summary>
	/// Gets a value indicating whether [application user mode].
	/// </summary>
	/// <value><c>true</c> if [application user mode]; otherwise, <c>false</c>.</value>
	public bool ApplicationUserMode
	{
		get
		{
			AppStateNotPersistent appStateNotPersistent = store.GetState().AppStateNotPersistent;
			if (appStateNotPersistent.ApplicationMode != ApplicationMode.User)
			{
				return appStateNotPersistent.ApplicationMode == ApplicationMode.EmbededApp;
			}
			return true;
		}
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="MaterialsTabViewModel" /> class.
	/// </summary>
	/// <param name="store">The store.</param>
	/// <param name="dialogService">The dialog service.</param>
	public MaterialsTabViewModel(IStore<SMemberState> store, IDialogService dialogService)
		: base(store, dialogService)
	{
		// The anonymous projection compares by the values of its two properties, so OnStateChanged
		// runs only when the selected item or the cut-project-part flag changes. A change of
		// application mode alone does not recompute the flags.
		store.DistinctUntilChanged((SMemberState s) => new
		{
			SelectedItemItem = s.SelectedItemItem,
			IsSelectionFromCutProjectPart = s.IsSelectionFromCutProjectPart
		}).Subscribe(OnStateChanged);
		// Only the "MprlEditor" parameter does anything here; any other string is silently
		// ignored.
		this.ActionCommand = new DelegateCommand<string>(delegate(string param)
		{
			if (param == "MprlEditor")
			{
				OpenMprlEditor();
			}
		});
		this.AddCommand = new DelegateCommand<string>(OnAddAction);
		this.EditCommand = new DelegateCommand(OnEdit);
		this.SaveCommand = new DelegateCommand(OnSave);
		this.ChangeCommand = new DelegateCommand(OnChange);
		this.CopyCommand = new DelegateCommand(OnCopy);
	}

	/// <summary>
	/// ShowDialog is modal, so the ribbon is blocked until the editor window closes. Any failure
	/// while building, initializing or showing the window is logged and shown to the user instead
	/// of being thrown.
	/// </summary>
	private void OpenMprlEditor()
	{
		try
		{
			MainWindow mainWindow = new MainWindow();
			mainWindow.Initialize(MprlServiceSettings.Instance.MaterialServicePort);
			mainWindow.ShowDialog();
		}
		catch (Exception ex)
		{
			ideaLogger.LogError("SectionsListViewModel.OpenMprlEditor", ex);
			dialogService.ShowError(ex.Message, DefaultProperties.ErrorMessageBoxTitle, null);
		}
	}

	/// <summary>
	/// Hands the next free cross-section id to state.NewMaterial. The callback dispatches the new
	/// cross-section together with the lists of materials it created or updated; if the callback is
	/// never invoked, nothing is dispatched.
	/// </summary>
	private void OnAddCss()
	{
		try
		{
			SMemberState state = store.GetState();
			// DefaultIfEmpty(0) makes the first id 1 when the container is empty; with ids {2, 5,
			// 9} the new id is 10. Gaps between ids are never reused.
			int num = state.Database.ProjectDB.CrossSections.GetIdentifiers().DefaultIfEmpty(0).Max() + 1;
			state.NewMaterial(num, delegate(ICrossSection newCss, IList<IMaterial> newMaterials, IList<IMaterial> updatedMaterials)
			{
				store.Dispatch(newCss.UpdateMpls(newMaterials, updatedMaterials));
			});
		}
		catch (Exception ex)
		{
			ideaLogger.LogError("SectionsListViewModel.OnAddCss", ex);
			dialogService.ShowError(ex.Message, DefaultProperties.ErrorMessageBoxTitle, null);
		}
	}

	/// <summary>
	/// Steel, concrete and bolt-grade additions share one path. Each takes the country's default
	/// record for the type, reserves the next free material id, and lets AddMaterial open the
	/// selector.
	/// </summary>
	private void OnAddSteelMaterial()
	{
		try
		{
			SMemberState state = store.GetState();
			// The project's country code, converted to a CodeType, selects which design code's
			// default material is preloaded into the selector.
			MaterialMprlData defaultMprlData = GetDefaultMprlData(MaterialType.Steel, state.Project.ProjectData.CodeSettings.CountryCode.ToCodeType());
			int newId = state.Database.ProjectDB.Materials.GetIdentifiers().DefaultIfEmpty(0).Max() + 1;
			AddMaterial(defaultMprlData, newId);
		}
		catch (Exception ex)
		{
			ideaLogger.LogError("SectionsListViewModel.OnAddSteelMaterial", ex);
			dialogService.ShowError(ex.Message, DefaultProperties.ErrorMessageBoxTitle, null);
		}
	}

	private void OnAddConcreteMaterial()
	{
		try
		{
			SMemberState state = store.GetState();
			MaterialMprlData defaultMprlData = GetDefaultMprlData(MaterialType.Concrete, state.Project.ProjectData.CodeSettings.CountryCode.ToCodeType());
			int newId = state.Database.ProjectDB.Materials.GetIdentifiers().DefaultIfEmpty(0).Max() + 1;
			AddMaterial(defaultMprlData, newId);
		}
		catch (Exception ex)
		{
			ideaLogger.LogError("SectionsListViewModel.OnAddConcreteMaterial", ex);
			dialogService.ShowError(ex.Message, DefaultProperties.ErrorMessageBoxTitle, null);
		}
	}

	private void OnAddBoltGrade()
	{
		try
		{
			SMemberState state = store.GetState();
			MaterialMprlData defaultMprlData = GetDefaultMprlData(MaterialType.Bolt, state.Project.ProjectData.CodeSettings.CountryCode.ToCodeType());
			int newId = state.Database.ProjectDB.Materials.GetIdentifiers().DefaultIfEmpty(0).Max() + 1;
			AddMaterial(defaultMprlData, newId);
		}
		catch (Exception ex)
		{
			ideaLogger.LogError("SectionsListViewModel.OnAddBoltGrade", ex);
			dialogService.ShowError(ex.Message, DefaultProperties.ErrorMessageBoxTitle, null);
		}
	}

	/// <summary>
	/// Bolt assemblies keep their own id sequence, separate from materials. NewBoltAssembly takes
	/// the raw CountryCode rather than a CodeType, and the dispatch happens inside its callback.
	/// </summary>
	private void OnAddBoltAssembly()
	{
		try
		{
			SMemberState state = store.GetState();
			int newId = state.Database.ProjectDB.BoltAssemblies.GetIdentifiers().DefaultIfEmpty(0).Max() + 1;
			CountryCode country = state.Project.ProjectData.CodeSettings.CountryCode;
			state.Database.ProjectDB.NewBoltAssembly(newId, country, delegate(IBoltAssembly newBoltAssembly, IList<IMaterial> newMaterials, IList<IMaterial> updatedMaterials)
			{
				// The project database is passed along, unlike the cross-section path, so that the
				// update can work with the assembly's related materials.
				store.Dispatch(newBoltAssembly.UpdateMpls(newMaterials, updatedMaterials, state.Database.ProjectDB));
			});
		}
		catch (Exception ex)
		{
			ideaLogger.LogError("SectionsListViewModel.OnAddBoltAssembly", ex);
			dialogService.ShowError(ex.Message, DefaultProperties.ErrorMessageBoxTitle, null);
		}
	}

	/// <summary>
	/// Dispatches a shallow copy of the selected material or bolt assembly under the same
	/// identifier, so the stored item is replaced by one marked with EditIsAllowed(false). Other
	/// selection types fall through the switch and do nothing.
	/// </summary>
	private void OnEdit()
	{
		try
		{
			SMemberState state = store.GetState();
			SelectedItemItem selectedItem = state.SelectedItemItem;
			switch (selectedItem.SelectedItemType)
			{
			case SelectedItemTypeType.Material:
			{
				IMaterial material = state.Database.ProjectDB.GetContainer<IMaterial>().FirstOrDefault((IMaterial x) => x.GetIdentifier() == selectedItem.Identifier);
				IMaterial iMaterial2 = ModelItemHelper.CreateShallowCopy2<IModelItem>(material) as IMaterial;
				// SetDefaults gets the original identifier, so the copy takes the place of the
				// selected item instead of being added beside it.
				iMaterial2.SetDefaults(material.GetIdentifier());
				iMaterial2.EditIsAllowed(allowed: false);
				store.Dispatch(new List<IMaterial> { iMaterial2 }.UpdateMpls());
				break;
			}
			case SelectedItemTypeType.BoltAssembly:
			{
				IBoltAssembly original = state.Database.ProjectDB.GetContainer<IBoltAssembly>().FirstOrDefault((IBoltAssembly x) => x.GetIdentifier() == selectedItem.Identifier);
				IBoltAssembly boltAssembly = ModelItemHelper.CreateShallowCopy2<IModelItem>(original) as IBoltAssembly;
				boltAssembly.SetDefaults(original.GetIdentifier());
				boltAssembly.EditIsAllowed(allowed: false);
				// Empty lists are passed because no new or changed materials come with this edit.
				store.Dispatch(boltAssembly.UpdateMpls(new List<IMaterial>(), new List<IMaterial>(), state.Database.ProjectDB));
				break;
			}
			}
		}
		catch (Exception ex)
		{
			ideaLogger.LogError("SectionsListViewModel.OnEdit", ex);
			dialogService.ShowError(ex.Message, DefaultProperties.ErrorMessageBoxTitle, null);
		}
	}

	/// <summary>
	/// Duplicates the selected item under a new id, next after the highest id in its own container.
	/// Cross-sections go through Clone(), while materials and bolt assemblies are shallow-copied.
	/// </summary>
	private void OnCopy()
	{
		try
		{
			SMemberState state = store.GetState();
			SelectedItemItem selectedItem = state.SelectedItemItem;
			switch (selectedItem.SelectedItemType)
			{
			case SelectedItemTypeType.Css:
			{
				ICrossSection crossSection = state.Database.ProjectDB.GetContainer<ICrossSection>().FirstOrDefault((ICrossSection x) => x.GetIdentifier() == selectedItem.Identifier).Clone() as ICrossSection;
				crossSection.SetDefaults(state.Database.ProjectDB.CrossSections.GetIdentifiers().DefaultIfEmpty(0).Max() + 1);
				List<IMaterial> list = new List<IMaterial>();
				// The same empty list is passed as both the new-materials and the
				// updated-materials argument.
				store.Dispatch(crossSection.UpdateMpls(list, list));
				break;
			}
			case SelectedItemTypeType.Material:
			{
				IMaterial iMaterial2 = ModelItemHelper.CreateShallowCopy2<IModelItem>(state.Database.ProjectDB.GetContainer<IMaterial>().FirstOrDefault((IMaterial x) => x.GetIdentifier() == selectedItem.Identifier)) as IMaterial;
				iMaterial2.SetDefaults(state.Database.ProjectDB.Materials.GetIdentifiers().DefaultIfEmpty(0).Max() + 1);
				store.Dispatch(new List<IMaterial> { iMaterial2 }.UpdateMpls());
				break;
			}
			case SelectedItemTypeType.BoltAssembly:
			{
				IBoltAssembly boltAssembly = ModelItemHelper.CreateShallowCopy2<IModelItem>(state.Database.ProjectDB.GetContainer<IBoltAssembly>().FirstOrDefault((IBoltAssembly x) => x.GetIdentifier() == selectedItem.Identifier)) as IBoltAssembly;
				boltAssembly.SetDefaults(state.Database.ProjectDB.BoltAssemblies.GetIdentifiers().DefaultIfEmpty(0).Max() + 1);
				store.Dispatch(boltAssembly.UpdateMpls(new List<IMaterial>(), new List<IMaterial>(), state.Database.ProjectDB));
				break;
			}
			}
		}
		catch (Exception ex)
		{
			ideaLogger.LogError("SectionsListViewModel.OnCopy", ex);
			dialogService.ShowError(ex.Message, DefaultProperties.ErrorMessageBoxTitle, null);
		}
	}

	/// <summary>
	/// Writes the selected material or bolt assembly into the user database through
	/// AddMprlElementDataToUserDBCmd, then dispatches the copy, marked EditIsAllowed(true), back
	/// into the project under its original identifier. The user-database command runs before the
	/// dispatch.
	/// </summary>
	private void OnSave()
	{
		try
		{
			SMemberState state = store.GetState();
			SelectedItemItem selectedItem = state.SelectedItemItem;
			AddMprlElementDataToUserDBCmd addMprlElementDataToUserDBCmd = new AddMprlElementDataToUserDBCmd();
			AddMprlElementDataToUserDBCmdArg addMprlElementDataToUserDBCmdArg = new AddMprlElementDataToUserDBCmdArg();
			switch (selectedItem.SelectedItemType)
			{
			case SelectedItemTypeType.Material:
			{
				IMaterial material = state.Database.ProjectDB.GetContainer<IMaterial>().FirstOrDefault((IMaterial x) => x.GetIdentifier() == selectedItem.Identifier);
				IMaterial iMaterial2 = ModelItemHelper.CreateShallowCopy2<IModelItem>(material) as IMaterial;
				iMaterial2.SetDefaults(material.GetIdentifier());
				iMaterial2.EditIsAllowed(allowed: true);
				MprlElementData mprlDataFromCiObject = iMaterial2.GetMprlDataFromCiObject();
				// The table type is chosen from the "MaterialType" descriptor's default value. For
				// example, a descriptor whose value prints as Reinforcement goes to the
				// Reinforcement table, and every other material type goes to the Material table.
				PropertyDescriptor propertyDescriptor = mprlDataFromCiObject.PropertyDescriptors.FirstOrDefault((PropertyDescriptor x) => x.Id == "MaterialType");
				TableContainerType tableContainerType = TableContainerType.Material;
				if (propertyDescriptor.DefaultValue.ToString() == MaterialType.Reinforcement.ToString())
				{
					tableContainerType = TableContainerType.Reinforcement;
				}
				addMprlElementDataToUserDBCmdArg.MaterialClassBasedOnCi = tableContainerType;
				addMprlElementDataToUserDBCmdArg.MprlElementData = mprlDataFromCiObject;
				// The cross-section class is cleared because only material and bolt-assembly
				// records are saved on this path.
				addMprlElementDataToUserDBCmdArg.CrossSectionClassBasedOnCi = null;
				addMprlElementDataToUserDBCmd.Execute(addMprlElementDataToUserDBCmdArg);
				store.Dispatch(iMaterial2.UpdateMpls(state.Database.ProjectDB));
				break;
			}
			case SelectedItemTypeType.BoltAssembly:
			{
				IBoltAssembly original = state.Database.ProjectDB.GetContainer<IBoltAssembly>().FirstOrDefault((IBoltAssembly x) => x.GetIdentifier() == selectedItem.Identifier);
				IBoltAssembly boltAssembly = ModelItemHelper.CreateShallowCopy2<IModelItem>(original) as IBoltAssembly;
				boltAssembly.SetDefaults(original.GetIdentifier());
				boltAssembly.EditIsAllowed(allowed: true);
				MprlElementData mprlDataFromCiObject2 = boltAssembly.GetMprlDataFromCiObject();
				// Bolt assemblies always go to the BoltAssembly table, without checking a
				// descriptor.
				addMprlElementDataToUserDBCmdArg.MaterialClassBasedOnCi = TableContainerType.BoltAssembly;
				addMprlElementDataToUserDBCmdArg.MprlElementData = mprlDataFromCiObject2;
				addMprlElementDataToUserDBCmdArg.CrossSectionClassBasedOnCi = null;
				addMprlElementDataToUserDBCmd.Execute(addMprlElementDataToUserDBCmdArg);
				store.Dispatch(boltAssembly.UpdateMpls(state.Database.ProjectDB));
				break;
			}
			}
		}
		catch (Exception ex)
		{
			ideaLogger.LogError("SectionsListViewModel.OnSave", ex);
			dialogService.ShowError(ex.Message, DefaultProperties.ErrorMessageBoxTitle, null);
		}
	}

	/// <summary>
	/// Replaces the selected item with a freshly chosen one that keeps the selected item's
	/// identifier. Materials reopen the selector seeded with their type's default, bolt assemblies
	/// are rebuilt through NewBoltAssembly, and cross-sections are rebuilt and then applied to the
	/// active member.
	/// </summary>
	private void OnChange()
	{
		try
		{
			IAction actionToDispatchFirst = null;
			SMemberState state = store.GetState();
			SelectedItemItem selectedItem = state.SelectedItemItem;
			CountryCode countryCode = state.Project.ProjectData.CodeSettings.CountryCode;
			switch (selectedItem.SelectedItemType)
			{
			case SelectedItemTypeType.Material:
			{
				IMaterial iMaterial2 = state.Database.ProjectDB.GetContainer<IMaterial>().FirstOrDefault((IMaterial x) => x.GetIdentifier() == selectedItem.Identifier);
				// The existing material's type picks the default record, so a concrete material is
				// replaced from the concrete defaults.
				MaterialType defaultMprlDataId = iMaterial2.GetMaterialType();
				MaterialMprlData obj = GetDefaultMprlData(defaultMprlDataId, countryCode.ToCodeType());
				// Passing the existing identifier instead of a new one makes the chosen material
				// take the place of the selected one.
				AddMaterial(obj, iMaterial2.GetIdentifier());
				break;
			}
			case SelectedItemTypeType.BoltAssembly:
			{
				IBoltAssembly boltAssembly = state.Database.ProjectDB.GetContainer<IBoltAssembly>().FirstOrDefault((IBoltAssembly x) => x.GetIdentifier() == selectedItem.Identifier);
				// The callback only stores the action. It is dispatched after the switch, with a
				// Refresh, only if NewBoltAssembly has run the callback before returning;
				// otherwise actionToDispatchFirst is still null at that point and nothing is sent.
				state.Database.ProjectDB.NewBoltAssembly(boltAssembly.GetIdentifier(), countryCode, delegate(IBoltAssembly newBoltAssembly, IList<IMaterial> newMaterials, IList<IMaterial> updatedMaterials)
				{
					actionToDispatchFirst = newBoltAssembly.UpdateMpls(newMaterials, updatedMaterials, state.Database.ProjectDB);
				});
				break;
			}
			case SelectedItemTypeType.Css:
			{
				ICrossSection crossSection = state.Database.ProjectDB.GetContainer<ICrossSection>().FirstOrDefault((ICrossSection x) => x.GetIdentifier() == selectedItem.Identifier);
				// The new id is only a temporary value for NewMaterial; SetDefaults in the
				// callback puts the selected cross-section's identifier back.
				int newId2 = state.Database.ProjectDB.CrossSections.GetIdentifiers().Max() + 1;
				state.NewMaterial(newId2, delegate(ICrossSection newCss, IList<IMaterial> newMaterials, IList<IMaterial> updatedMaterials)
				{
					int memberId = state.AppStateNotPersistent.ActiveMember.Id;
					IReinforcedDesignMember member = state.GetReinforcedDesignMember(memberId);
					newCss.SetDefaults(crossSection.GetIdentifier());
					// The order matters. The new cross-section's materials are registered first,
					// then the active member is pointed at the updated cross-section, and finally
					// the model is refreshed, all in one dispatched sequence.
					store.Dispatch(newCss.UpdateMpls(newMaterials, updatedMaterials).ToSequence().Then(member.UpdateCrossSection(state.Database.ProjectDB, new MemberUpdateOptions())).Then(ModelActions.Refresh(null)));
				});
				break;
			}
			}
			if (actionToDispatchFirst != null)
			{
				store.Dispatch(actionToDispatchFirst.ToSequence().Then(ModelActions.Refresh(null)));
			}
		}
		catch (Exception ex)
		{
			ideaLogger.LogError("SectionsListViewModel.OnChange", ex);
			dialogService.ShowError(ex.Message, DefaultProperties.ErrorMessageBoxTitle, null);
		}
	}

	/// <summary>
	/// The selector reports its result through the callback. A null result is ignored, so nothing
	/// is dispatched and no id is consumed. Otherwise the result is forced onto newId, converted
	/// through MaterialData into an IMaterial, and dispatched as a one-item update.
	/// </summary>
	private void AddMaterial(MaterialMprlData defaultMaterial, int newId)
	{
		defaultMaterial.OpenMaterialSelector(delegate(MaterialMprlData resultMaterial)
		{
			if (resultMaterial != null)
			{
				// Overwrites whatever identifier the selector returned, so the caller decides
				// between adding under a new id and replacing under an existing one.
				resultMaterial.Identifier = newId;
				MaterialData obj = new MaterialData();
				obj.SetMaterialMprlData(resultMaterial);
				// The material type is set separately from the MPRL data, using the type read back
				// from the result.
				obj.MaterialType = resultMaterial.GetMaterialType();
				IMaterial materialFromMaterialData = obj.GetMaterialFromMaterialData();
				store.Dispatch(new List<IMaterial> { materialFromMaterialData }.UpdateMpls());
			}
		}, false);
	}

	/// <summary>
	/// Seven named types return the code-specific default for that type. Unknown, Beam, Cable, All
	/// and any unlisted value fall through to a bare MaterialMprlData that carries only the type
	/// and an empty country id.
	/// </summary>
	private MaterialMprlData GetDefaultMprlData(MaterialType type, CodeType codeType)
	{
		switch (type)
		{
		case MaterialType.Unknown:
		case MaterialType.Beam:
		case MaterialType.Cable:
		case MaterialType.All:
			break;
		case MaterialType.Steel:
			return codeType.GetDefaultSteelMaterial();
		case MaterialType.Concrete:
			return codeType.GetDefaultConcreteMaterial();
		case MaterialType.Bolt:
			return codeType.GetDefaultBoltMaterial();
		case MaterialType.Weld:
			return codeType.GetDefaultWeldMaterial();
		case MaterialType.Reinforcement:
			return codeType.GetDefaultReinforcementMaterial();
		case MaterialType.BoltAssembly:
			return codeType.GetDefaultBoltAssemblyMaterial();
		}
		MaterialMprlData materialMprlData = new MaterialMprlData();
		materialMprlData.SetMaterialType(type);
		materialMprlData.SetCsCountries(Guid.Empty);
		return materialMprlData;
	}

	/// <summary>
	/// Save and Edit are only available in user or embedded mode, for a material or bolt assembly
	/// that is not selected from a cut project part. Copy and Change have their own rule, worked
	/// out below.
	/// </summary>
	private void OnStateChanged(SMemberState state)
	{
		SelectedItemItem selectedItemItem = state.SelectedItemItem;
		bool isMaterial;
		if (selectedItemItem == null)
		{
			isMaterial = false;
		}
		else
		{
			isMaterial = selectedItemItem.GetSelectedItemType() == SelectedItemTypeType.Material;
		}
		bool isMaterialOrBolt;
		if (!isMaterial)
		{
			SelectedItemItem selectedItemItem2 = state.SelectedItemItem;
			if (selectedItemItem2 == null)
			{
				isMaterialOrBolt = false;
			}
			else
			{
				isMaterialOrBolt = selectedItemItem2.GetSelectedItemType() == SelectedItemTypeType.BoltAssembly;
			}
		}
		else
		{
			isMaterialOrBolt = true;
		}
		// For example, a default material selected in user mode gets Save enabled and Edit
		// disabled, while a non-default one gets the reverse.
		if (ApplicationUserMode && !state.IsSelectionFromCutProjectPart && isMaterialOrBolt)
		{
			SelectedItemItem selectedItemItem3 = state.SelectedItemItem;
			SelectedItemTypeType? valueOrDefault = selectedItemItem3?.GetSelectedItemType();
			if (valueOrDefault.HasValue)
			{
				switch (valueOrDefault.GetValueOrDefault())
				{
				case SelectedItemTypeType.Material:
				{
					IMaterial iMaterial = state.Database.ProjectDB.GetContainer<IMaterial>().FirstOrDefault((IMaterial x) => x.GetIdentifier() == state.SelectedItemItem.Identifier);
					// Save and Edit are always set as opposites here; the only case where both are
					// false is the else branch.
					SaveIsEnabled = iMaterial.GetIsDefaultMaterial();
					EditIsEnabled = !SaveIsEnabled;
					break;
				}
				case SelectedItemTypeType.BoltAssembly:
				{
					IBoltAssembly boltAssembly = state.Database.ProjectDB.GetContainer<IBoltAssembly>().FirstOrDefault((IBoltAssembly x) => x.GetIdentifier() == state.SelectedItemItem.Identifier);
					SaveIsEnabled = boltAssembly.GetIsDefaultMaterial();
					EditIsEnabled = !SaveIsEnabled;
					break;
				}
				}
			}
		}
		else
		{
			// Clears both flags together, whether nothing is selected, a cross-section is
			// selected, the item comes from a cut project part, or the mode is not user or
			// embedded.
			SaveIsEnabled = (EditIsEnabled = false);
		}
		SelectedItemItem selectedItemItem4 = state.SelectedItemItem;
		bool isCss;
		if (selectedItemItem4 == null)
		{
			isCss = false;
		}
		else
		{
			isCss = selectedItemItem4.GetSelectedItemType() == SelectedItemTypeType.Css;
		}
		bool isCopyable;
		if (isCss)
		{
			isCopyable = true;
		}
		else
		{
			SelectedItemItem selectedItemItem5 = state.SelectedItemItem;
			bool isMaterialItem;
			if (selectedItemItem5 == null)
			{
				isMaterialItem = false;
			}
			else
			{
				isMaterialItem = selectedItemItem5.GetSelectedItemType() == SelectedItemTypeType.Material;
			}
			if (isMaterialItem)
			{
				isCopyable = true;
			}
			else
			{
				SelectedItemItem selectedItemItem6 = state.SelectedItemItem;
				if (selectedItemItem6 == null)
				{
					isCopyable = false;
				}
				else
				{
					isCopyable = selectedItemItem6.GetSelectedItemType() == SelectedItemTypeType.BoltAssembly;
				}
			}
		}
		// A null selection counts as not copyable, so Copy and Change turn off whenever nothing is
		// selected.
		bool cSCanEdit = isCopyable;
		// Copy and Change are available for cross-sections, materials and bolt assemblies whenever
		// the application is in user or embedded mode, regardless of the cut-project-part isMaterial.
		CopyIsEnabled = (ChangeIsEnabled = ApplicationUserMode && cSCanEdit);
	}

	/// <summary>
	/// Maps the ribbon's parameter strings to the add handlers. An unrecognised string does
	/// nothing, and no exception is raised.
	/// </summary>
	private void OnAddAction(string param)
	{
		if (param == "MaterialAdd")
		{
			OnAddSteelMaterial();
		}
		else if (param == "MaterialConcrAdd")
		{
			OnAddConcreteMaterial();
		}
		else if (param == "SteelCSAdd")
		{
			OnAddCss();
		}
		else if (param == "BoltGradeAdd")
		{
			OnAddBoltGrade();
		}
		else if (param == "BoltAssemblyAdd")
		{
			OnAddBoltAssembly();
		}
	}
}
