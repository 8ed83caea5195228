/*
 * Collects property grid items under string keys so a grid can be filled from one dictionary. Each
 * Add method builds one item type, copies the shared settings onto it, and files it under pgid
 * when given, else under the property name (the category id for categories). A given pgid is also
 * stored on the item as PgId. Items bind to source, or to the builder itself when source is null.
 * GetResult hands over the collection and starts an empty one, so one builder can fill several
 * grids in turn.
 */
namespace ConDesignBrowserUI.PropertyGrid
{
	using System.Collections.Generic;
	using System.Windows;
	using System.Windows.Data;
	using GALVENO.UI.Common.Controls;
	using SyneLin.Controls.PropertyGrid;

	/* Model builder is used for composition of a model to be presented by PropertyGrid. */
	public class PGBuilder
	{
		#region Constructor

		public PGBuilder()
		{
			this.myPropertyCollection = new Dictionary<string, IPropertyGridItem>();
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// The caller owns the returned dictionary; later Add calls go into the new one and never
		/// change it.
		/// </summary>
		public IDictionary<string, IPropertyGridItem> GetResult()
		{
			var ret = this.myPropertyCollection;
			this.myPropertyCollection = new Dictionary<string, IPropertyGridItem>();

			return ret;
		}

		public PGCategory AddCategory(string categoryId, string categoryDisplayName, string pgid = null)
		{
			PGCategory item = new PGCategory(categoryId)
			{
				DisplayName = categoryDisplayName
			};

			if (pgid != null)
			{
				// Let scrolling know.
				item.PgId = pgid;
			}

			this.AddPGItem(pgid ?? categoryId, item);
			return item;
		}

		public PGCombo AddEnum(
			string categoryId,
			string propertyName,
			string displayName,
			string tooltip,
			IEnumerable<ListItemData> items,
			object source = null,
			string displayMemberPath = null,
			string selectedValuePath = null,
			bool readOnly = false,
			string pgid = null)
		{
			PGComboButtons item = new PGComboButtons(propertyName, source ?? this, items)
			{
				CanWrite = !readOnly,
				Category = categoryId,
				DisplayName = displayName,
				DisplayMemberPath = displayMemberPath,
				SelectedValuePath = selectedValuePath,
				ToolTip = tooltip,
			};

			this.SetPgId(item, pgid);
			this.AddPGItem(pgid ?? propertyName, item);
			return item;
		}

		public PGItem AddString(string categoryId, string propertyName, string displayName, string tooltip = null, object source = null, bool readOnly = false, string pgid = null)
		{
			PGItem item = new PGItem(propertyName, source ?? this)
			{
				CanWrite = !readOnly,
				Category = categoryId,
				DisplayName = displayName,
				ToolTip = tooltip
			};
			this.SetPgId(item, pgid);
			this.AddPGItem(pgid ?? propertyName, item);
			return item;
		}

		/// <summary>
		/// ratingPoints defaults to 5 and is handed to RatingPGItem, which supplies its own rating
		/// editor.
		/// </summary>
		public PGItem AddRating(string categoryId, string propertyName, string displayName, string tooltip = null, object source = null, bool readOnly = false, int ratingPoints = 5, string pgid = null)
		{
			var item = new RatingPGItem(propertyName, source ?? this, ratingPoints)
			{
				CanWrite = !readOnly,
				Category = categoryId,
				DisplayName = displayName,
				ToolTip = tooltip
			};
			this.SetPgId(item, pgid);
			this.AddPGItem(pgid ?? propertyName, item);
			return item;
		}

		public PGItem AddBool(string categoryId, string propertyName, string displayName, string tooltip = null, object source = null, bool readOnly = false, string pgid = null)
		{
			PGItem item = new PGItem(propertyName, source ?? this)
			{
				CanWrite = !readOnly,
				Category = categoryId,
				DisplayName = displayName,
				ToolTip = tooltip,
			};

			this.SetPgId(item, pgid);
			this.AddPGItem(pgid ?? propertyName, item);
			return item;
		}

		public PGItem AddCombo(string categoryId, string propertyName, string displayName, string displayMemberPath, IEnumerable<object> collection, object source = null, bool readOnly = false, string pgid = null)
		{
			// Unlike AddEnum, this passes an explicit empty ComboButton array and sets no tooltip
			// or selected value path.
			PGComboButtons item = new PGComboButtons(propertyName, source ?? this, collection, new PGComboButtons.ComboButton[0])
			{
				CanWrite = !readOnly,
				Category = categoryId,
				DisplayName = displayName,
				DisplayMemberPath = displayMemberPath
			};
			this.SetPgId(item, pgid);
			this.AddPGItem(pgid ?? propertyName, item);
			return item;
		}

		/// <summary>
		/// The caller chooses the key directly, and no PgId is set on the item.
		/// </summary>
		public void AddCustomItem(IPropertyGridItem item, string pgid)
		{
			this.AddPGItem(pgid, item);
		}

		/// <summary>
		/// The converter is applied to the bound value by the read-only text block that
		/// TextBlockPGItem creates.
		/// </summary>
		public PGItem AddTextBlock(
			string categoryId,
			string propertyName,
			string displayName,
			string tooltip,
			IValueConverter converter = null,
			object source = null,
			bool readOnly = false,
			string pgid = null)
		{
			TextBlockPGItem item = new TextBlockPGItem(propertyName, source ?? this)
			{
				CanWrite = !readOnly,
				Category = categoryId,
				DisplayName = displayName,
				ToolTip = tooltip,
				Converter = converter
			};
			this.SetPgId(item, pgid);
			this.AddPGItem(pgid ?? propertyName, item);
			return item;
		}

		#endregion

		#region Private Methods and Fields

		private void SetPgId(PGItem item, string pgid)
		{
			if (pgid != null)
			{
				// Let scrolling know.
				item.PgId = pgid;
			}
		}

		/// <summary>
		/// Dictionary.Add throws on a key already present or a null key, so each pgid or property
		/// name may be added once per result. When the field has been set to null, items are
		/// dropped silently.
		/// </summary>
		private void AddPGItem(string id, IPropertyGridItem item)
		{
			myPropertyCollection?.Add(id, item);
		}

		/// <summary>
		/// Returns null both when the key is absent and when the collection field is null.
		/// </summary>
		private IPropertyGridItem GetPGItem(string id)
		{
			IPropertyGridItem item;
			if (this.myPropertyCollection != null)
			{
				if (this.myPropertyCollection.TryGetValue(id, out item))
				{
					return item;
				}
			}

			return null;
		}

		#endregion

		/// <summary>
		/// Public and replaceable; GetResult swaps it for a new dictionary on every call.
		/// </summary>
		public IDictionary<string, IPropertyGridItem> myPropertyCollection;
	}
}
