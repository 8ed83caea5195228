/*
 * Base for view models shown in a property grid: the grid items are built lazily on the first read
 * of PropertyCollection, which creates the dictionary and calls the derived BuildProperties. Its
 * Add helpers create items bound to a named property on source (this when none is given), with
 * IsEditable as the inverse of readOnly. They register those items under pgid, or else under the
 * property or category name. Registration only happens while the dictionary exists, and
 * SetReadOnly finds items by those same keys.
 */
using GALVENO.UI.Common.Mvvm;
using SyneLin.Common;
using SyneLin.Controls.Attributes;
using SyneLin.Controls.PropertyGrid;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using GALVENO.StructModel.Reinforcement.RebarDesign;
using GALVENO.UI.Common.Controls;
using SyneLin.Controls.PropertyGrid.Images;
using PrideZa.Plugin;
using PrideZa.SettingsUI.ViewModels.Enums;
using PrideZa.SettingsUI.ViewModels.Interaction;

namespace PrideZa.ViewModels;

public abstract class PropertyGridViewModelBase : ViewModelBase
{
    /// <summary>
    /// Property name raised first by RaiseAllGridPropertiesChanged, ahead of each item's own
    /// property.
    /// </summary>
    protected const string VariableProperty = "VariableProperty";
    protected const string DefaultCategory = "dc"; // default category
    protected const string WeldCategory = "wc";
    /// <summary>
    /// Null until PropertyCollection is first read, and again after ResetProperties or
    /// ReloadPropertyCollection; keys are pgid when given, else the property or category id.
    /// </summary>
    private Dictionary<string, IPropertyGridItem>? propertyCollection;

    /// <summary>
    /// Holds the collection of <see cref="IPropertyGridItem"/> which is base on properties defined in the view model.
    /// </summary>
    public IEnumerable<IPropertyGridItem> PropertyCollection
    {
        get
        {
            if (this.propertyCollection == null)
            {
                this.propertyCollection = new Dictionary<string, IPropertyGridItem>();
                BuildProperties();
            }

            // Returns a new list on each read, so callers never hold the dictionary itself.
            return this.propertyCollection.Values.ToList();
        }
    }

    protected abstract void BuildProperties();
    
    protected PropertyGridViewModelBase() : base(null)
    {
    }

    protected PGItem AddCombo(string categoryId, string propertyName, string displayName,
        IEnumerable<object> collection, string displayMemberPath, string? selectedValuePath = null, object? source=null,
        bool readOnly = false, string? pgid = null)
    {
        PGComboButtons item = new(propertyName, source ?? this, collection, null)
        {
            IsEditable = !readOnly, CategoryId = categoryId, DisplayName = displayName,
            DisplayMemberPath = displayMemberPath, SelectedValuePath = selectedValuePath
        };
        SetPgId(item, pgid);
        // Keyed by pgid when given, else by propertyName; a second item under the same key makes
        // Dictionary.Add throw ArgumentException.
        AddPGItem(pgid ?? propertyName, item);
        return item;
    }

    protected PGItem AddBool(string categoryId, string propertyName, string displayName, string? tooltip = null,
        object? source = null, bool readOnly = false, string? pgid = null)
    {
        PGItem item = new(propertyName, source ?? this)
        {
            IsEditable = !readOnly,
            CategoryId = categoryId,
            DisplayName = displayName,
            Description = tooltip
        };

        SetPgId(item, pgid);
        AddPGItem(pgid ?? propertyName, item);
        return item;
    }

    protected PGCategory AddCategory(string categoryId, string categoryDisplayName, string? pgid = null)
    {
        PGCategory category = new(categoryId) { DisplayName = categoryDisplayName };

        // With a pgid, the category's CategoryId is replaced by it and the category is keyed by it
        // too; e.g. AddCategory("dc", "General", "g1") registers CategoryId "g1" under "g1".
        if (pgid != null)
        {
            category.CategoryId = pgid;
        }

        AddPGItem(pgid ?? categoryId, category);
        return category;
    }

    /// <summary>
    /// Unlike the other helpers, the caller gives the key directly and the item is added as is.
    /// </summary>
    protected void AddCustomItem(IPropertyGridItem item, string pgid)
    {
        AddPGItem(pgid, item);
    }

    protected PGCombo AddEnum(string categoryId, string propertyName, string displayName, string tooltip,
        IEnumerable<ListItemData> items, object? source=null, string? displayMemberPath = null,
        string? selectedValuePath = null, bool readOnly = false, string? pgid = null)
    {
        // Returned as PGCombo; items supply the choices and tooltip becomes Description.
        PGComboButtons item = new(propertyName, source ?? this, items, null)
        {
            IsEditable = !readOnly,
            CategoryId = categoryId,
            DisplayName = displayName,
            DisplayMemberPath = displayMemberPath,
            SelectedValuePath = selectedValuePath,
            Description = tooltip
        };
        SetPgId(item, pgid);
        AddPGItem(pgid ?? propertyName, item);
        return item;
    }

    protected PGItem AddNumber(string categoryId, string propertyName, string displayName, string? tooltip = null,
        IUnitData? unit = null, object? source = null, bool readOnly = false, string? pgid = null)
    {
        PGItem item = new(propertyName, source ?? this)
        {
            IsEditable = !readOnly,
            CategoryId = categoryId,
            DisplayName = displayName,
            Description = tooltip
        };

        SetPgId(item, pgid);
        if (unit != null)
        {
            item.SetUnit(unit);    
        }
        
        AddPGItem(pgid ?? propertyName, item);
        return item;
    }

    /// <summary>
    /// Only a given pgid overrides ItemId; otherwise the item keeps whatever id its constructor
    /// set.
    /// </summary>
    private static void SetPgId(PGItem item, string? pgid)
    {
        if (pgid != null)
        {
            item.ItemId = pgid;
        }
    }

    protected PGItem AddString(string categoryId, string propertyName, string displayName, string? tooltip = null,
        object? source = null, bool readOnly = false, string? pgid = null)
    {
        PGItem item = new(propertyName, source ?? this)
        {
            IsEditable = !readOnly, CategoryId = categoryId, DisplayName = displayName, Description = tooltip
        };

        SetPgId(item, pgid);
        AddPGItem(pgid ?? propertyName, item);
        return item;
    }

    /// <summary>
    /// A category as 026's result class page makes it: its id is its display name (the page gives no
    /// text for it), under its pgid when one is given.
    /// </summary>
    protected PGCategory CreatePGCategory(string categoryId, System.Type valueType, string? pgid)
        => AddCategory(categoryId, categoryId, pgid);

    /// <summary>
    /// A row as 026's result class page makes it: the row's kind follows the type of its property's
    /// value (a check box for a bool, a text for the rest), its display name is the property's name.
    /// </summary>
    protected PGItem CreatePGItem(string categoryId, string propertyName, System.Type valueType, string? tooltip,
        object? source, bool readOnly, string? pgid)
        => valueType == typeof(bool)
            ? AddBool(categoryId, propertyName, propertyName, tooltip, source, readOnly, pgid)
            : AddString(categoryId, propertyName, propertyName, tooltip, source, readOnly, pgid);

    /// <summary>
    /// Silently drops the item when the dictionary is null, so Add helpers called outside a build
    /// register nothing.
    /// </summary>
    private void AddPGItem(string id, IPropertyGridItem item)
    {
        if (this.propertyCollection == null)
        {
            return;
        }

        this.propertyCollection.Add(id, item);
    }

    /// <summary>
    /// Null both before the first build and for an unknown id.
    /// </summary>
    private IPropertyGridItem? GetPGItem(string id)
    {
        if (this.propertyCollection != null)
        {
            if (this.propertyCollection.TryGetValue(id, out var propertyGridItem))
            {
                return propertyGridItem;
            }
        }

        return null;
    }

    /// <summary>
    /// True only after PropertyCollection has been read, until ResetProperties or
    /// ReloadPropertyCollection clears the field.
    /// </summary>
    protected bool CanBuildProperties() => this.propertyCollection != null;

    protected void ReloadPropertyCollection()
    {
        propertyCollection = null;
        BuildProperties();
    }

    protected void RaiseAllGridPropertiesChanged()
    {
        RaisePropertyChanged(VariableProperty);

        // don't use this.PropertyCollection as it can force build properties
        if (propertyCollection == null)
        {
            return;
        }

        // Each change is raised on this view model under the item's PropertyName, even when the
        // item is bound to another source object.
        foreach (var item in this.propertyCollection.Values)
        {
            if (item is PGCategory)
            {
                continue;                
            }
            
            RaisePropertyChanged(item.PropertyName);
        }
    }

    /// <summary>
    /// Only clears the cache and raises nothing; the grid sees new items when it next reads
    /// PropertyCollection.
    /// </summary>
    protected void ResetProperties()
    {
        this.propertyCollection = null;
    }

    protected void SetReadOnly(string id, bool readOnly)
    {
        // id must be the registration key (pgid or property name); an unknown id or an unbuilt
        // collection is ignored.
        var item = GetPGItem(id);

        if (item != null)
        {
            item.IsEditable = !readOnly;
        }
    }
}
