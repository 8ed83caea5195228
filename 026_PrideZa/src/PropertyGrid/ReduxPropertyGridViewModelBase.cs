/*
 * Builds and maintains the rows of a property grid for view models backed by a Redux store of
 * State. Derived classes fill the grid in BuildProperties by calling the Add* helpers. These
 * create grid items bound by property name to a source object (this by default) and register them
 * in one dictionary keyed by pgid or by property name. The dictionary is created lazily on the
 * first read of PropertyCollection, built once, then adjusted by UpdateVisibility; ResetProperties
 * discards it so the next read rebuilds it. SetVisibility, SetReadOnly,
 * RaiseAllGridPropertiesChanged and UpdateModel later work on rows found by those same keys.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prism.Events;
using Prism.Services.Dialogs;
using Redux;
using PrideZa.Store.States;
using GALVENO.StructModel.Structure;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using SyneLin.Common;
using SyneLin.Controls.PropertyGrid;
using GALVENO.UI.Common.Controls;
using GALVENO.UI.Common.Mvvm;
using SyneLin.WsBase;
using System.Windows.Input;
using SyneLin.WsBasicTypes;
using Unity;
using PrideZa.AppAutomation;
using CI.Common.CheckMember;
using CI.DataModel;
using CI.DataModel.GridData;

namespace PrideZa.PropertyGrid
{
    /// <summary>
    /// Subclasses implement BuildProperties, which runs inside the PropertyCollection getter while
    /// the dictionary exists, so Add* calls made there are kept.
    /// </summary>
    public abstract class ReduxPropertyGridViewModelBase : ReduxViewModelBase<State>
    {
        protected const string DefaultCategory = "dc";
        protected const string WeldCategory = "wc";

        #region  Members

        /// <summary>
        /// Rows keyed by pgid, or by property or category id when no pgid is given. This is null
        /// until PropertyCollection is first read and again after ResetProperties; while it is
        /// null, Add* calls still create items but do not store them, and lookups return nothing.
        /// </summary>
        private Dictionary<string, IPropertyGridItem> propertyCollection;

        #endregion

        /// <summary>
        /// The event aggregator is optional; without it, changes to unit settings do not re-notify
        /// the grid. The subscription delivers on the UI thread, so the handler can raise change
        /// notifications directly.
        /// </summary>
        protected ReduxPropertyGridViewModelBase(IStore<State> store, IUnitsProvider units, IEventAggregator eventAggregator = null, IDialogService ds = null)
            : base(store, ds)
        {
            Units = units;

            if (eventAggregator != null)
            {
                eventAggregator.GetEvent<UnitsSettingsChangedEvent>().Subscribe(OnUnitsSettingsChanged, ThreadOption.UIThread);
            }
        }

        /// <summary>
        /// The flag carried by the event is ignored; any unit change re-notifies the whole grid
        /// item list so bound views read it again.
        /// </summary>
        private void OnUnitsSettingsChanged(bool a)
        {
            RaisePropertyChanged(StoreConstants.PropertyGridItems);
        }

        #region PGItems

        /// <summary>
        /// The edit and add commands are created by the first AddCss call and shared by every
        /// cross-section row; each button passes its own Action as the command parameter.
        /// </summary>
        public ICommand EditCssActionCommand { get; private set; }
        public ICommand AddCssActionCommand { get; private set; }
        public ICommand MaterialActionCommand { get; private set; }
        public ICommand MemberTypeActionCommand { get; private set; }


        public IEnumerable<IPropertyGridItem> PropertyCollection
        {
            get
            {
                // On first read the dictionary must exist before BuildProperties, because
                // AddPGItem drops items while it is null, and UpdateVisibility runs last so it can
                // find rows by key.
                if (propertyCollection == null)
                {
                    propertyCollection = new Dictionary<string, IPropertyGridItem>();
                    BuildProperties();
                    UpdateVisibility();
                }

                // Returns a fresh list on each read, so callers cannot change the stored
                // dictionary through it.
                return propertyCollection.Values.ToList();
            }
        }

        protected IUnitsProvider Units { get; }

        #endregion

        protected abstract void BuildProperties();

        internal virtual void UpdateVisibility()
        {
        }

        /// <summary>
        /// Example: AddCombo("dc", "Kind", "Kind", items, "Name") stores the row under "Kind"; a
        /// second row on the same property needs a distinct pgid, or Dictionary.Add throws
        /// ArgumentException. This combo has no buttons.
        /// </summary>
        internal PGItem AddCombo(string categoryId, string propertyName, string displayName, IEnumerable<object> collection, string displayMemberPath, string selectedValuePath = null, object source = null, bool readOnly = false, string pgid = null)
        {
            var pgItem = new PGComboButtons(propertyName, source ?? this, collection, null)
            {
                IsReadOnly = !readOnly,
                Category = categoryId,
                DisplayName = displayName,
                DisplayMemberPath = displayMemberPath,
                SelectedValuePath = selectedValuePath
            };

            SetPgId(pgItem, pgid);

            AddPGItem(pgid ?? propertyName, pgItem);

            return pgItem;
        }

        protected PGItem AddBool(string categoryId, string propertyName, string displayName, string tooltip = null, object source = null, bool readOnly = false, string pgid = null)
        {
            var pgItem = new PGItem(propertyName, source ?? this)
            {
                IsReadOnly = !readOnly,
                Category = categoryId,
                DisplayName = displayName,
                Tooltip = tooltip
            };

            SetPgId(pgItem, pgid);

            AddPGItem(pgid ?? propertyName, pgItem);

            return pgItem;
        }

        /// <summary>
        /// Categories are keyed by category id, so a category and a property with the same name
        /// collide unless one of them has a pgid.
        /// </summary>
        internal PGCategory AddCategory(string categoryId, string categoryDisplayName, string pgid = null)
        {
            var pgItem = new PGCategory(categoryId);
            pgItem.DisplayName = categoryDisplayName;
            if (pgid != null)
                pgItem.Pgid = pgid;

            AddPGItem(pgid ?? categoryId, pgItem);

            return pgItem;
        }

        /// <summary>
        /// The combo lists the cross sections from the session's cross-section supplier and shows
        /// each by its DisplayLabel.
        /// </summary>
        protected PGItem AddCss(string categoryId, string propertyName, string displayName, Action onEdit, Action onAdd, object source = null, bool readOnly = false, string pgid = null)
        {
            if (EditCssActionCommand == null)
            {
                // CanExecute asks CanEditCss each time the grid queries it, so the current
                // selection is checked then, not once at creation.
                EditCssActionCommand = new RelayCommand<Action>((a) => a?.Invoke(), (_) => CanEditCss());
            }

            if (AddCssActionCommand == null)
            {
                AddCssActionCommand = new RelayCommand<Action>((a) => a?.Invoke());
            }

            var state = store?.GetState();

            var cssList = state?.WsSessionState.GetCrossSectionSupplier().FillEditorsCssCollection();

            // Without a state (no store) only the add button is offered, as the lines above guard
            // it with ?.
            var buttons = state?.GetIomEditorMode() == ApplicationMode.EditSubmodel || state?.GetIomEditorMode() == ApplicationMode.EditSubmodelWorkspace
                ? new[]
            {
                EditCssActionCommand.ToEditButton(onEdit),
                AddCssActionCommand.ToAddButton(onAdd)
            }
                : new[] { AddCssActionCommand.ToAddButton(onAdd) };

            var pgItem = new PGComboButtons(propertyName, source ?? this, cssList, buttons)
            {
                IsReadOnly = !readOnly,
                Category = categoryId,
                DisplayName = displayName,
                DisplayMemberPath = "DisplayLabel"
            };

            SetPgId(pgItem, pgid);

            AddPGItem(pgid ?? propertyName, pgItem);

            return pgItem;

        }

        /// <summary>
        /// Only the first selected object that is a design member is examined. Editing is allowed
        /// when none of its 1D members has an element for which IsJoint is true. Example: if that
        /// member has two 1D members and one element of either is a joint, the result is false.
        /// </summary>
        private bool CanEditCss()
        {
            var state = store?.GetState();
            var selectedObjects = state?.ModelState.SelectedMembers?.Select(x => state.GetSelectedObject(x));
            
            var designMembers = selectedObjects?
                .Select(x => x as IDesignMember)
                .Where(y => y != null)
                .ToList();

            // designMembers is null when there is no state or no selected members, and editing is
            // then refused.
            if (designMembers != null && designMembers.Count() > 0)
            {
                return !designMembers[0].Members.OfType<IMember1D>()
                    .SelectMany((IMember1D m) => m.GetAllElements())
                    .Any((IElement1D x) => x.IsJoint());
            }

            return false;
        }

        protected void AddCustomItem(IPropertyGridItem item, string pgid)
        {
            AddPGItem(pgid, item);
        }

        /// <summary>
        /// Unlike the Add* helpers, this item is not registered in the collection and source has no
        /// fallback to this; it is only returned, so it can be passed to AddCustomItem. Its pgid is
        /// always set here.
        /// </summary>
        protected PGItem GetSelectMemberItem(string pgid, string categoryId, string propertyName, string displayName, string tooltip, object source, IUnityContainer container, bool readOnly = false)
        {
            var pgItem = new SelecetMemberItemPGItem(propertyName, source, container)
            {
                Category = categoryId,
                DisplayName = displayName,
                Tooltip = tooltip,
                IsReadOnly = !readOnly
            };

            pgItem.Pgid = pgid;

            return pgItem;
        }

        /// <summary>
        /// Shows the given list items in a combo without buttons; the row key is pgid or, failing
        /// that, the property name.
        /// </summary>
        protected PGCombo AddEnum(string categoryId, string propertyName, string displayName, string tooltip, IEnumerable<ListItemData> items, object source = null, string displayMemberPath = null, string selectedValuePath = null, bool readOnly = false, string pgid = null)
        {
            var pgItem = new PGComboButtons(propertyName, source ?? this, items, null)
            {
                IsReadOnly = !readOnly,
                Category = categoryId,
                DisplayName = displayName,
                DisplayMemberPath = displayMemberPath,
                SelectedValuePath = selectedValuePath,
                Tooltip = tooltip
            };

            AddPGItem(pgid ?? propertyName, pgItem);

            return pgItem;
        }

        protected PGItem AddMaterial(string categoryId, string propertyName, string displayName, Action onAdd, object source = null, bool readOnly = false, string pgid = null)
        {
            if (MaterialActionCommand == null)
            {
                MaterialActionCommand = new RelayCommand<Action>((a) => a?.Invoke());
            }

            // Unlike AddCss, the store is read here without a null check, so this helper needs a
            // store.
            var state = store.GetState();

            var materials = new List<Tuple<string, string>>();
            // The first entry pairs an empty key with "None", so the combo offers a choice of no
            // material.
            materials.Add(new Tuple<string, string>(string.Empty, "None"));

            foreach (IMaterial material in state.VisualSupplier.GetMaterialSupplier().GetMaterials())
            {
                // Example: a material with Id 5 named "Steel" adds ("M5", "Steel"); the combo
                // shows Item2 and writes Item1, "M5", to the bound property.
                materials.Add(new Tuple<string, string>("M" + material.Id.ToString(), material.Name));
            }

            var pgItem = new PGComboButtons(propertyName, source ?? this, materials, new PGComboButtons.ComboButton[] { MaterialActionCommand.ToAddButton(onAdd) }) 
            {
                IsReadOnly = !readOnly,
                Category = categoryId,
                DisplayName = displayName,
                DisplayMemberPath = "Item2",
                SelectedValuePath = "Item1"
            };

            SetPgId(pgItem, pgid);

            AddPGItem(pgid ?? propertyName, pgItem);

            return pgItem;
        }

        protected PGItem AddNumber(string categoryId, string propertyName, string displayName, string tooltip = null, IUnitData unit = null, object source = null, bool readOnly = false, string pgid = null)
        {
            var pgItem = new PGItem(propertyName, source ?? this)
            {
                Category = categoryId,
                DisplayName = displayName,
                Tooltip = tooltip,
                IsReadOnly = !readOnly
            };

            SetPgId(pgItem, pgid);

            // Without a unit, the row keeps whatever unit PGItem holds by default.
            if (unit != null)
            {
                pgItem.Unit = unit;
            }

            AddPGItem(pgid ?? propertyName, pgItem);

            return pgItem;
        }

        protected PGItem AddString(string categoryId, string propertyName, string displayName, string tooltip = null, object source = null, bool readOnly = false, string pgid = null)
        {
            var pgItem = new PGItem(propertyName, source ?? this)
            {
                Category = categoryId,
                DisplayName = displayName,
                Tooltip = tooltip,
                IsReadOnly = !readOnly
            };

            SetPgId(pgItem, pgid);

            AddPGItem(pgid ?? propertyName, pgItem);

            return pgItem;
        }

        /// <summary>
        /// The display name goes to the selector's constructor, not to a DisplayName setter.
        /// </summary>
        protected PGItem AddSubstructureSelector(string categoryId, string propertyName, string displayName, string tooltip = null, object source = null, bool readOnly = false, string pgid = null)
        {
            var pgItem = new SubstructureSelectorPGItem(propertyName, source ?? this, displayName)
            {
                Category = categoryId,
                Tooltip = tooltip,
                IsReadOnly = !readOnly
            };

            SetPgId(pgItem, pgid);

            AddPGItem(pgid ?? propertyName, pgItem);

            return pgItem;
        }

        /// <summary>
        /// True once the dictionary has been built and not reset since.
        /// </summary>
        protected bool CanBuildProperties() => propertyCollection != null;

        /// <summary>
        /// The collection-level notice is raised first, even when nothing is built. Then each
        /// non-category row's Id is raised so that bindings on the source read its value again;
        /// rows that share an Id raise it once per row.
        /// </summary>
        protected void RaiseAllGridPropertiesChanged()
        {
            RaisePropertyChanged(StoreConstants.PropertyGridItems);

            if (propertyCollection == null)
                return;

            foreach (var item in propertyCollection.Values)
            {
                if (!(item is PGCategory))
                {
                    RaisePropertyChanged(item.Id);
                }
            }
        }

        /// <summary>
        /// The next read of PropertyCollection rebuilds every row and reruns UpdateVisibility;
        /// items already handed out elsewhere are not updated.
        /// </summary>
        protected void ResetProperties() => propertyCollection = null;

        /// <summary>
        /// An unknown id, or a collection that is not built yet, is ignored without error.
        /// </summary>
        protected void SetReadOnly(string id, bool readOnly)
        {
            var item = GetPGItem(id);
            if (item != null)
            {
                item.IsReadOnly = !readOnly;
            }
        }

        /// <summary>
        /// As with SetReadOnly, missing rows are skipped, so this can be called before the grid is
        /// first read.
        /// </summary>
        protected void SetVisibility(string id, bool visible)
        {
            var item = GetPGItem(id);
            if (item != null)
            {
                item.IsVisible = visible;
            }
        }

        /// <summary>
        /// Does nothing if propertyCollection has not been built. Ids are deduplicated before
        /// ToDictionary, so rows sharing an Id do not throw there.
        /// </summary>
        protected void UpdateModel(object model)
        {
            if (propertyCollection != null)
            {
                // Each distinct row Id is mapped to itself and passed with two false flags to
                // RefreshItems.
                RefreshItems(model, propertyCollection.Values.Where((IPropertyGridItem i) => !(i is PGCategory)).Select((IPropertyGridItem i) => i.Id).Distinct().ToDictionary((string i) => i, (string i) => i), false, false);
            }
        }

        private static void SetPgId(PGItem item, string pgid)
        {
            if (pgid != null)
            {
                item.Pgid = pgid;
            }
        }

        private void AddPGItem(string id, IPropertyGridItem item)
        {
            // Dictionary.Add throws on a duplicate key; a null collection makes this call do
            // nothing.
            propertyCollection?.Add(id, item);
        }

        private IPropertyGridItem GetPGItem(string id)
        {
            if (propertyCollection != null)
            {
                if (propertyCollection.TryGetValue(id, out IPropertyGridItem val))
                {
                    return val;
                }
            }
            return null;
        }

        /// <summary>
        /// True only when the library flags equal Pin exactly; a null cross section, or one that is
        /// not an ILibraryItem, gives null, which compares as false.
        /// </summary>
        internal static bool IsXsecLinearized(ICrossSection css)
        {
            return (css as ILibraryItem)?.Flags == LibraryItemFlags.Pin;
        }
    }
}
