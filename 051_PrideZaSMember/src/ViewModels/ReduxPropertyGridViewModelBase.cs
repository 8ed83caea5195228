/*
 * Builds a keyed set of property-grid items, some from the Redux store state, and exposes them
 * through PropertyCollection. The dictionary behind that property is created on first read. While
 * it exists, each Add helper creates one item and hands it, in turn, the inverse of readOnly, the
 * category id, the display name and any tooltip or member paths. The helper then registers the
 * item under pgid or, failing that, the property or category name. ResetProperties drops the
 * dictionary, so Add calls register nothing until the next read rebuilds it; the same keys are
 * later looked up by SetReadOnly and SetVisibility.
 */
using System;
using System.Collections.Generic;
using GALVENO.UI.Common.Controls;
using ConModeler.ConnectionPlugIn;
using Redux;
using System.Linq;
using System.Windows.Input;
using SyneLin.Connections.Data;
using PrideZa.SMemberStore.Actions;
using PrideZa.SMemberStore.States;
using PrideZa.SMember.PropertyGrid;
using Unity;
using System.Security.RightsManagement;
using System.Windows;
using System.Windows.Controls;
using Prism.Events;
using SyneLin.Common;
using SyneLin.WsBase;
using SyneLin.Controls.PropertyGrid;
using PrideZa.Diagnostics;
using SyneLin.Controls.PropertyGrid.PropertyGridHelpers;
using Prism.Services.Dialogs;
using PrideZa.AppAutomation;

namespace PrideZa.SMember.ViewModels
{
	/// <summary>
	/// Should be base classes for the property grid visualisation and 
	/// Control or Member categories.
	/// </summary>
	public abstract class ReduxPropertyGridViewModelBase : ReduxViewModelBase
	{
		#region Private fields

		/// <summary>
		/// Protected constants, so derived classes can pass them as categoryId to the Add helpers
		/// and to AddCategory.
		/// </summary>
		protected const string DefaultCategory = "dc";
		protected const string WeldCategory = "wc";
		/// <summary>
		/// Created once per instance; in this class it is used only by UpdateModel when a null
		/// model is passed.
		/// </summary>
		readonly IIdeaLogger ideaLogger = BookmarkSettings.UpdateDirectory(Page.UpdateDirectory(21969), (LoggerCreationOptions)0);

		/// <summary>
		/// Keyed by pgid or, when pgid is null, the property or category name. Null means no grid
		/// is being built: AddPGItem then discards items and GetPGItem finds nothing.
		/// </summary>
		private Dictionary<string, IPropertyGridItem> propertyCollection;

		#endregion Private fields

		#region Protected constructors

		/// <summary>
		/// The store and dialog service go to the base class and units are kept for Units. The
		/// aggregator and ds may be null; without an aggregator no subscription is made, so the
		/// view model never reacts to units-settings changes.
		/// </summary>
		protected ReduxPropertyGridViewModelBase(IStore<SMemberState> store, IUnitsProvider units, IEventAggregator eventAggregator = null, IDialogService ds = null)
			: base(store, ds)
		{
			Units = units;

			if (eventAggregator != null)
			{
				// ThreadOption.UIThread makes Prism invoke the handler on the UI thread even when
				// the event is published from a worker thread.
				eventAggregator.GetEvent<UnitsSettingsChangedEvent>().Subscribe(OnUnitsSettingsChanged, ThreadOption.UIThread);
			}
		}

		#endregion Protected constructors

		#region Event handlers

		/// <summary>
		/// The bool payload is ignored; this makes the same call that RaiseAllGridPropertiesChanged
		/// starts with, but without its per-item loop.
		/// </summary>
		private void OnUnitsSettingsChanged(bool a)
		{
			ViewManager.UpdateDirectory(this, Page.UpdateDirectory(21717));
		}

		#endregion Event handlers

		#region Public properties

		public ICommand CssActionCommand { get; private set; }
		public ICommand MaterialActionCommand { get; private set; }

		public ICommand MemberTypeActionCommand { get; private set; }

		/// <summary>
		/// Get a collection of the properties that will be shown in the prpoerty grid.
		/// </summary>
		public IEnumerable<IPropertyGridItem> PropertyCollection
		{
			// The first read after construction or ResetProperties creates the dictionary and then
			// runs the two calls on this, in that order; later reads skip them while the
			// dictionary exists. Each read returns a new list, so later Add calls do not change a
			// list a caller already holds.
			get
			{
				if (propertyCollection == null)
				{
					propertyCollection = ControlList.UpdateDirectory();
					FileInvoker.UpdateDirectory(this);
					QueueDesigner.UpdateDirectory(this);
				}

				return MenuItemOptions.UpdateDirectory(propertyCollection).ToList();
			}
		}

		#endregion Public properties

		#region Protected properties

		/// <summary>
		/// Get-only, so it is fixed by the constructor and is null if the caller passed null.
		/// </summary>
		protected IUnitsProvider Units { get; }

		#endregion Protected properties

		#region Internal methods

		/// <summary>
		/// Does nothing in the base class; overriding it is optional.
		/// </summary>
		internal virtual void UpdateVisibility()
		{ }

		#endregion Internal methods

		#region Protected methods

		/// <summary>
		/// Reads state from the store with no null check, so the store must be non-null here. When
		/// source is null the view model itself is passed as the source. Like every Add helper it
		/// returns the item even when no dictionary exists and nothing was registered.
		/// </summary>
		protected PGItem AddBeamSelector(string categoryId, string propertyName, string displayName, int dmId, IConnectionCmdData mod, string tooltip = null, object source = null, bool readOnly = false, string pgid = null)
		{
			var state = ViewDictionary.UpdateDirectory(store);
			var item = StubAttribute.UpdateDirectory(propertyName, source ?? this, state, dmId, mod);

			ActivatorQueue.UpdateDirectory(item, !readOnly);
			WindowContext.UpdateDirectory(item, categoryId);
			StoreLoader.UpdateDirectory(item, displayName);
			DiskQueue.UpdateDirectory(item, tooltip);

			SetPgId(item, pgid);
			AddPGItem(pgid ?? propertyName, item);

			return item;
		}

		/// <summary>
		/// Uses the same creation call as AddEnum, AddCss and AddMaterial but passes null buttons;
		/// a null selectedValuePath is passed through unchanged.
		/// </summary>
		protected PGItem AddCombo(string categoryId, string propertyName, string displayName, IEnumerable<object> collection, string displayMemberPath, string selectedValuePath = null, object source = null, bool readOnly = false, string pgid = null)
		{
			var item = ImageToken.UpdateDirectory(propertyName, source ?? this, collection, null);

			ActivatorQueue.UpdateDirectory(item, !readOnly);
			WindowContext.UpdateDirectory(item, categoryId);
			StoreLoader.UpdateDirectory(item, displayName);
			DeviceContext.UpdateDirectory(item, displayMemberPath);
			SolutionSet.UpdateDirectory(item, selectedValuePath);

			SetPgId(item, pgid);
			AddPGItem(pgid ?? propertyName, item);

			return item;
		}

		/// <summary>
		/// Internal rather than protected, and the display and value paths go through different
		/// calls than in AddCombo.
		/// </summary>
		internal PGItem AddRadio(string categoryId, string propertyName, string displayName, IEnumerable<object> collection, string displayMemberPath, string selectedValuePath = null, object source = null, bool readOnly = false, string pgid = null)
		{
			var item = FormConverter.UpdateDirectory(propertyName, source ?? this, collection);

			ActivatorQueue.UpdateDirectory(item, !readOnly);
			WindowContext.UpdateDirectory(item, categoryId);
			StoreLoader.UpdateDirectory(item, displayName);
			WindowTable.UpdateDirectory(item, displayMemberPath);
			ActivatorLoader.UpdateDirectory(item, selectedValuePath);

			SetPgId(item, pgid);
			AddPGItem(pgid ?? propertyName, item);

			return item;
		}

		/// <summary>
		/// Created by the same call as AddNumber and AddString; of the three, only AddNumber can
		/// also attach a unit.
		/// </summary>
		protected PGItem AddBool(string categoryId, string propertyName, string displayName, string tooltip = null, object source = null, bool readOnly = false, string pgid = null)
		{
			var item = Line.UpdateDirectory(propertyName, source ?? this);

			ActivatorQueue.UpdateDirectory(item, !readOnly);
			WindowContext.UpdateDirectory(item, categoryId);
			StoreLoader.UpdateDirectory(item, displayName);
			DiskQueue.UpdateDirectory(item, tooltip);

			SetPgId(item, pgid);
			AddPGItem(pgid ?? propertyName, item);

			return item;
		}

		/// <summary>
		/// SetPgId takes a PGItem, so a category sets pgid through its own call, and only when pgid
		/// is non-null. With pgid null the category is keyed by categoryId, e.g.
		/// AddCategory(DefaultCategory, "General") is stored under DefaultCategory.
		/// </summary>
		protected PGCategory AddCategory(string categoryId, string categoryDisplayName, string pgid = null)
		{
			var item = IconList.UpdateDirectory(categoryId);
			PageStream.UpdateDirectory(item, categoryDisplayName);

			if (pgid != null)
			{
				DatabaseSet.UpdateDirectory(item, pgid);
			}

			AddPGItem(pgid ?? categoryId, item);

			return item;
		}

		protected PGItem AddCss(string categoryId, string propertyName, string displayName, Action onEdit, Action onAdd, object source = null, bool readOnly = false, string pgid = null)
		{
			// The command is created once and reused by later calls; the action given to it runs a
			// non-null callback and ignores a null one.
			if (CommandSettings.UpdateDirectory(this) == null)
			{
				FunctionTree.UpdateDirectory(this, IconSet.UpdateDirectory(new Action<Action>(a => { if (a != null) MemoryQueueXmlFileInvoker.UpdateDirectory(a); })));
			}
			// A null store gives null state and a null collection, and the mode check below then
			// falls to the add-only branch.
			var state = store != null ? ViewDictionary.UpdateDirectory(store) : null;
			var cssCollection = state != null ? AssistantEditor.UpdateDirectory(RegistryHelper.UpdateDirectory(TemplateDictionary.UpdateDirectory(DatabaseAttribute.ExitAddin(state)))) : null;
			PGComboButtons.ComboButton[] btns;
			// Example: in Editor or EditorAndDesign mode the buttons are [edit with onEdit, add
			// with onAdd]; in any other mode, or with no state, only [add with onAdd].
			if (state != null && (MenuItemToken.UpdateDirectory(DatabaseSite.UpdateDirectory(state)) == ApplicationMode.Editor || MenuItemToken.UpdateDirectory(DatabaseSite.UpdateDirectory(state)) == ApplicationMode.EditorAndDesign))
				btns = new PGComboButtons.ComboButton[] { DriveQueue.UpdateDirectory(CommandSettings.UpdateDirectory(this), onEdit), ControlOptions.UpdateDirectory(CommandSettings.UpdateDirectory(this), onAdd) };
			else
				btns = new PGComboButtons.ComboButton[] { ControlOptions.UpdateDirectory(CommandSettings.UpdateDirectory(this), onAdd) };
			var item = ImageToken.UpdateDirectory(propertyName, source ?? this, cssCollection, btns);

			ActivatorQueue.UpdateDirectory(item, !readOnly);
			WindowContext.UpdateDirectory(item, categoryId);
			StoreLoader.UpdateDirectory(item, displayName);
			DeviceContext.UpdateDirectory(item, Page.UpdateDirectory(21754));

			SetPgId(item, pgid);
			AddPGItem(pgid ?? propertyName, item);

			return item;
		}

		/// <summary>
		/// Unlike the other helpers this one can return null, so callers must check the result.
		/// </summary>
		protected PGItem AddMemberData(string categoryId, string propertyName, string displayName, Action onEdit, Action onAdd, object source = null, bool readOnly = false, string pgid = null)
		{
			// Created lazily like the command in AddCss, but through a different accessor.
			if (EditorOptions.UpdateDirectory(this) == null)
			{
				Device.UpdateDirectory(this, IconSet.UpdateDirectory(new Action<Action>(a => { if (a != null) MemoryQueueXmlFileInvoker.UpdateDirectory(a); })));
			}
			var state = store != null ? ViewDictionary.UpdateDirectory(store) : null;
			// With no store, no state, or a null source object read from the state, nothing is
			// created or registered.
			if (state == null || BuilderList.UpdateDirectory(TemplateDictionary.UpdateDirectory(DatabaseAttribute.ExitAddin(state))) == null)
			{
				return null;
			}
			var items = state != null ? DeviceTree.UpdateDirectory(BuilderList.UpdateDirectory(TemplateDictionary.UpdateDirectory(DatabaseAttribute.ExitAddin(state)))) : null;
			// Both the edit and add buttons are always supplied here, whatever the application
			// mode, unlike AddCss.
			var item = ImageToken.UpdateDirectory(propertyName, source ?? this, items, new PGComboButtons.ComboButton[] { DriveQueue.UpdateDirectory(EditorOptions.UpdateDirectory(this), onEdit), ControlOptions.UpdateDirectory(EditorOptions.UpdateDirectory(this), onAdd) });

			ActivatorQueue.UpdateDirectory(item, !readOnly);
			WindowContext.UpdateDirectory(item, categoryId);
			StoreLoader.UpdateDirectory(item, displayName);
			DeviceContext.UpdateDirectory(item, Page.UpdateDirectory(4134));

			SetPgId(item, pgid);
			AddPGItem(pgid ?? propertyName, item);

			return item;
		}

		/// <summary>
		/// Registers a caller-built item as is: the key is pgid itself with no fallback name, and
		/// no category, label or editability is applied.
		/// </summary>
		protected void AddCustomItem(IPropertyGridItem item, string pgid)
		{
			AddPGItem(pgid, item);
		}

		/// <summary>
		/// Takes nothing from the store, so it works without one; the container and the collection
		/// and filter property names go to the item, and the key falls back to valuePropertyName.
		/// </summary>
		protected PGItem AddEntitySelector(
			string categoryId,
			IUnityContainer container,
			string valuePropertyName,
			string collectionPropName,
			string selectedFilterPropertyName,
			RequiredPartTypeDescritionArray filter,
			string displayName,
			string tooltip = null,
			object source = null,
			bool readOnly = false,
			string pgid = null)
		{
			var item = OptionsConverter.UpdateDirectory(valuePropertyName, source ?? this, collectionPropName, selectedFilterPropertyName, filter, container);

			ActivatorQueue.UpdateDirectory(item, !readOnly);
			WindowContext.UpdateDirectory(item, categoryId);
			StoreLoader.UpdateDirectory(item, displayName);
			DiskQueue.UpdateDirectory(item, tooltip);

			SetPgId(item, pgid);
			AddPGItem(pgid ?? valuePropertyName, item);

			return item;
		}

		/// <summary>
		/// Same steps as AddEntitySelector2 and AddEntitySelector3 but created without a mod
		/// argument; all three read store state with no null check.
		/// </summary>
		protected PGItem AddEntitySelector_obsolete(string categoryId, string propertyName, string displayName, RequiredPartTypeDescritionArray filter, int dmId, string tooltip = null, object source = null, bool readOnly = false, string pgid = null)
		{
			var state = ViewDictionary.UpdateDirectory(store);
			var item = EditorDesigner.UpdateDirectory(propertyName, source ?? this, state, filter, dmId);

			ActivatorQueue.UpdateDirectory(item, !readOnly);
			WindowContext.UpdateDirectory(item, categoryId);
			StoreLoader.UpdateDirectory(item, displayName);
			DiskQueue.UpdateDirectory(item, tooltip);

			SetPgId(item, pgid);
			AddPGItem(pgid ?? propertyName, item);

			return item;
		}

		/// <summary>
		/// Differs from AddEntitySelector3 only in the creation call; the arguments and the
		/// remaining setup match.
		/// </summary>
		protected PGItem AddEntitySelector2(string categoryId, string propertyName, string displayName, RequiredPartTypeDescritionArray filter, int dmId, IConnectionCmdData mod, string tooltip = null, object source = null, bool readOnly = false, string pgid = null)
		{
			var state = ViewDictionary.UpdateDirectory(store);
			var item = ConfigTree.UpdateDirectory(propertyName,
				source ?? this,
				state,
				filter,
				dmId,
				mod);

			ActivatorQueue.UpdateDirectory(item, !readOnly);
			WindowContext.UpdateDirectory(item, categoryId);
			StoreLoader.UpdateDirectory(item, displayName);
			DiskQueue.UpdateDirectory(item, tooltip);

			SetPgId(item, pgid);
			AddPGItem(pgid ?? propertyName, item);

			return item;
		}

		protected PGItem AddEntitySelector3(
			string categoryId,
			string propertyName,
			string displayName,
			RequiredPartTypeDescritionArray filter,
			int dmId,
			IConnectionCmdData mod,
			string tooltip = null,
			object source = null,
			bool readOnly = false,
			string pgid = null)
		{
			var state = ViewDictionary.UpdateDirectory(store);
			var item = XmlFileSite.UpdateDirectory(propertyName, source ?? this, state, filter, dmId, mod);

			ActivatorQueue.UpdateDirectory(item, !readOnly);
			WindowContext.UpdateDirectory(item, categoryId);
			StoreLoader.UpdateDirectory(item, displayName);
			DiskQueue.UpdateDirectory(item, tooltip);

			SetPgId(item, pgid);
			AddPGItem(pgid ?? propertyName, item);

			return item;
		}

		/// <summary>
		/// Returns a PGCombo and, unlike the other item helpers, never calls SetPgId, so pgid only
		/// serves as the dictionary key. It also sets a tooltip, which AddCombo does not.
		/// </summary>
		protected PGCombo AddEnum(string categoryId, string propertyName, string displayName, string tooltip, IEnumerable<ListItemData> items, object source = null, string displayMemberPath = null, string selectedValuePath = null, bool readOnly = false, string pgid = null)
		{
			var combo = ImageToken.UpdateDirectory(propertyName, source ?? this, items, null);

			ActivatorQueue.UpdateDirectory(combo, !readOnly);
			WindowContext.UpdateDirectory(combo, categoryId);
			StoreLoader.UpdateDirectory(combo, displayName);
			DeviceContext.UpdateDirectory(combo, displayMemberPath);
			SolutionSet.UpdateDirectory(combo, selectedValuePath);
			DiskQueue.UpdateDirectory(combo, tooltip);

			AddPGItem(pgid ?? propertyName, combo);

			return combo;
		}

		protected PGItem AddMaterial(string categoryId, string propertyName, string displayName, Action onAdd, object source = null, bool readOnly = false, string pgid = null)
		{
			// Lazy, reused command, as in AddCss, held through its own accessor.
			if (DiskEventArgs.UpdateDirectory(this) == null)
			{
				WindowScope.UpdateDirectory(this, IconSet.UpdateDirectory(new Action<Action>(a => { if (a != null) MemoryQueueXmlFileInvoker.UpdateDirectory(a); })));
			}
			// No null check, so the store must be non-null.
			var state = ViewDictionary.UpdateDirectory(store);
			var matCol = new List<System.Tuple<string, string>>();
			// An entry built with an empty first value is added before the loop, so the list holds
			// one entry more than the materials enumerated; e.g. three materials give four
			// entries.
			DialogAttribute.UpdateDirectory(matCol, BookmarkConverter.UpdateDirectory(string.Empty, OptionsOptions.UpdateDirectory(Page.UpdateDirectory(21771), ConnectionDictionary.UpdateDirectory())));
			foreach (var x in DiskToken.UpdateDirectory(EmulatorSet.UpdateDirectory(TemplateDictionary.UpdateDirectory(DatabaseAttribute.UpdateDirectory(state)))))
			{
				// The id is copied into a local because the next call takes it by ref.
				int id = ResourceLoader.UpdateDirectory(x);
				DialogAttribute.UpdateDirectory(matCol, BookmarkConverter.UpdateDirectory(ControlSerializer.UpdateDirectory(Page.UpdateDirectory(21786), PackageTable.UpdateDirectory(ref id)), PathConverter.UpdateDirectory(x)));
			}
			// Only an add button is offered; there is no edit action for materials.
			var item = ImageToken.UpdateDirectory(propertyName, source ?? this, matCol, new PGComboButtons.ComboButton[] { ControlOptions.UpdateDirectory(DiskEventArgs.UpdateDirectory(this), onAdd) });

			ActivatorQueue.UpdateDirectory(item, !readOnly);
			WindowContext.UpdateDirectory(item, categoryId);
			StoreLoader.UpdateDirectory(item, displayName);
			DeviceContext.UpdateDirectory(item, Page.UpdateDirectory(21789));
			// Both member paths are fixed here rather than taken as parameters.
			SolutionSet.UpdateDirectory(item, Page.UpdateDirectory(21800));

			SetPgId(item, pgid);
			AddPGItem(pgid ?? propertyName, item);

			return item;
		}

		protected PGItem AddNumber(string categoryId, string propertyName, string displayName, string tooltip = null, IUnitData unit = null, object source = null, bool readOnly = false, string pgid = null)
		{
			var item = Line.UpdateDirectory(propertyName, source ?? this);

			ActivatorQueue.UpdateDirectory(item, !readOnly);
			WindowContext.UpdateDirectory(item, categoryId);
			StoreLoader.UpdateDirectory(item, displayName);
			DiskQueue.UpdateDirectory(item, tooltip);
			SetPgId(item, pgid);
			// The unit is applied only when given, after SetPgId; a null unit leaves the item as
			// created.
			if (unit != null)
			{
				ImageFactory.UpdateDirectory(item, unit);
			}
			AddPGItem(pgid ?? propertyName, item);

			return item;
		}

		protected PGItem AddPoint3D(string categoryId, string propertyName, string displayName, string tooltip = null, IUnitData unit = null, object source = null, bool readOnly = false, string pgid = null)
		{
			// The unit goes into the creation call directly, so a null unit is passed through
			// rather than skipped.
			var item = Pciture.UpdateDirectory(propertyName, source ?? this, unit);

			ActivatorQueue.UpdateDirectory(item, !readOnly);
			WindowContext.UpdateDirectory(item, categoryId);
			StoreLoader.UpdateDirectory(item, displayName);
			DiskQueue.UpdateDirectory(item, tooltip);

			SetPgId(item, pgid);
			AddPGItem(pgid ?? propertyName, item);

			return item;
		}

		protected PGItem AddString(string categoryId, string propertyName, string displayName, string tooltip = null, object source = null, bool readOnly = false, string pgid = null)
		{
			// Same creation call as AddBool and AddNumber; only the arguments the caller passes
			// differ.
			var item = Line.UpdateDirectory(propertyName, source ?? this);

			ActivatorQueue.UpdateDirectory(item, !readOnly);
			WindowContext.UpdateDirectory(item, categoryId);
			StoreLoader.UpdateDirectory(item, displayName);
			DiskQueue.UpdateDirectory(item, tooltip);

			SetPgId(item, pgid);
			AddPGItem(pgid ?? propertyName, item);

			return item;
		}

		protected PGItem AddWeldEditor(string categoryId, string propertyName, string displayName, string tooltip = null, object source = null, bool readOnly = false, string pgid = null)
		{
			// Reads store state with no null check; the item is created from the state alone, with
			// no filter, dmId or mod.
			var state = ViewDictionary.UpdateDirectory(store);
			var item = IconTable.UpdateDirectory(propertyName, source ?? this, state);
			ActivatorQueue.UpdateDirectory(item, !readOnly);
			WindowContext.UpdateDirectory(item, categoryId);
			StoreLoader.UpdateDirectory(item, displayName);
			DiskQueue.UpdateDirectory(item, tooltip);
			SetPgId(item, pgid);
			AddPGItem(pgid ?? propertyName, item);

			return item;
		}

		/// <summary>
		/// True only from the dictionary's creation in the PropertyCollection getter until the next
		/// ResetProperties; Add calls made while it is false register nothing.
		/// </summary>
		protected bool CanBuildProperties()
		{
			return propertyCollection != null;
		}

		protected abstract void BuildProperties();

		protected void RaiseAllGridPropertiesChanged()
		{
			// Made even when no dictionary exists, so this first call always happens.
			ViewManager.UpdateDirectory(this, Page.UpdateDirectory(21717));

			if (propertyCollection == null)
			{
				return;
			}

			// Items for which DiskCollection returns true are skipped; for each other item the
			// call is repeated with the value PcitureType gives for it, and repeated values are
			// not removed here, unlike in UpdateModel.
			foreach (var p in MenuItemOptions.UpdateDirectory(propertyCollection).Where(i => !DiskCollection.UpdateDirectory(i)))
			{
				ViewManager.UpdateDirectory(this, PcitureType.UpdateDirectory(p));
			}
		}

		/// <summary>
		/// Does not rebuild; the next PropertyCollection read does. Until then SetReadOnly,
		/// SetVisibility and the Add helpers have no dictionary to work on.
		/// </summary>
		protected void ResetProperties()
		{
			propertyCollection = null;
		}

		/// <summary>
		/// Does nothing when no dictionary exists or the id is unknown. Passes the inverse of
		/// readOnly, as the Add helpers do.
		/// </summary>
		protected void SetReadOnly(string id, bool readOnly)
		{
			var prop = GetPGItem(id);
			if (prop != null)
			{
				DialogType.UpdateDirectory(prop, !readOnly);
			}
		}

		/// <summary>
		/// Same silent no-op on an unknown id; unlike SetReadOnly, the flag is passed unchanged.
		/// </summary>
		protected void SetVisibility(string id, bool visible)
		{
			var prop = GetPGItem(id);
			if (prop != null)
			{
				GroupType.UpdateDirectory(prop, visible);
			}
		}

		/// <summary>
		/// A null model is only logged and nothing is copied. Otherwise, when rows exist, the row names, with
		/// duplicates removed, are turned into the name-to-name map that is passed on together with
		/// the model.
		/// </summary>
		protected void UpdateModel(object model)
		{
			if (model == null)
			{
				FormToken.UpdateDirectory(ideaLogger, Page.UpdateDirectory(21811), null);
			}
			else if (propertyCollection != null)
			{
				// Uses the same filter as RaiseAllGridPropertiesChanged. Distinct is required
				// because ToDictionary throws ArgumentException on a repeated key; names A, B, A
				// give {A→A, B→B}. A non-null model with no dictionary does nothing, not even a
				// log entry.
				RegistryStream.UpdateDirectory(this, model, MenuItemOptions.UpdateDirectory(propertyCollection).Where(i => !DiskCollection.UpdateDirectory(i)).Select(i => PcitureType.UpdateDirectory(i)).Distinct().ToDictionary(i => i, i => i), false, false);
			}
		}
		#endregion Protected methods

		#region Private methods
		/// <summary>
		/// A null pgid leaves the item unchanged, so callers can pass their optional pgid straight
		/// through.
		/// </summary>
		private static void SetPgId(PGItem item, string pgid)
		{
			if (pgid != null)
			{
				PartitionHelper.UpdateDirectory(item, pgid);
			}
		}

		/// <summary>
		/// The field is read once into a local; with no dictionary the item is dropped silently,
		/// though the Add helper that called this still returns it.
		/// </summary>
		private void AddPGItem(string id, IPropertyGridItem item)
		{
			var p = propertyCollection;
			if (p == null)
			{
				return;
			}

			BookmarkHelper.UpdateDirectory(p, id, item);
		}

		/// <summary>
		/// Null when there is no dictionary or the key is absent; SetReadOnly and SetVisibility
		/// rely on this to skip the update.
		/// </summary>
		private IPropertyGridItem GetPGItem(string id)
		{
			IPropertyGridItem item;
			if (propertyCollection != null)
			{
				if (StubContext.UpdateDirectory(propertyCollection, id, out item))
				{
					return item;
				}
			}

			return null;
		}

		#endregion Private methods
	}
}
