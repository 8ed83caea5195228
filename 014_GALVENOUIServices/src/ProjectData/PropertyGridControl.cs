/*
 * Base for controls that describe a property grid in code. Derived classes call AddCategory and
 * AddString to register categories and rows in one dictionary keyed by id, then hand Items to the
 * grid.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using SyneLin.Controls.PropertyGrid;

namespace GALVENO.UI.Services.ProjectData
{
  public abstract class PropertyGridControl :UserControl
  {
    protected const string DefaultCategory = "dc";
    

    /// <summary>
    /// Keys are the pgid when given, else the category id or property name, and Dictionary.Add
    /// throws on a repeated key.
    /// </summary>
    private Dictionary<string, IPropertyGridItem> propertyCollection = new Dictionary<string, IPropertyGridItem>();
    

    /// <summary>
    /// Default binding source for rows added without an explicit source, so it must be assigned
    /// before AddString is called.
    /// </summary>
    protected object viewModel = null;

    protected PropertyGridControl()
    {

    }

    public IEnumerable<IPropertyGridItem> Items => propertyCollection.Values;

    protected PGCategory AddCategory(string categoryId, string categoryDisplayName, string pgid = null)
    {
      var category = new PGCategory(categoryId)
      {
        DisplayName = categoryDisplayName
      };

      if (pgid != null)
      {
        category.PgId = pgid;
      }

      AddPGItem(pgid ?? categoryId, category);
      return category;
    }

    protected PGItem AddString(string categoryId,
      string propertyName,
      string displayName,
      string tooltip = null,
      object source = null,
      bool readOnly = false,
      string pgid = null)
    {
      var item = new PGItem(propertyName, source ?? viewModel)
      {
        CanWrite = !readOnly,
        Category = categoryId,
        DisplayName = displayName,
        ToolTip = tooltip,
      };

      SetPgId(item, pgid);
      AddPGItem(pgid ?? propertyName, item);
      return item;
    }


    protected void ResetProperties()
    {
      // A new dictionary is created, so a Values collection read from Items earlier still holds
      // the old items and must be read again.
      propertyCollection = new Dictionary<string, IPropertyGridItem>();
    }

    private static void SetPgId(PGItem item, string pgid)
    {
      if (pgid != null)
      {
        item.PgId = pgid;
      }
    }

    private void AddPGItem(string id, IPropertyGridItem item)
    {
      propertyCollection?.Add(id, item);
    }
  }
}
