/*
 * Wraps one design item for editing. The constructor copies the item's Name, DesignCode and
 * Version into editable properties, and BuildProperties turns these into property-grid rows bound
 * to this instance. RestoreValues copies the originals back and rebuilds the rows, and IsDirty
 * compares the edited copies against the item field by field. IsEditMode only stores and announces
 * a flag.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using CI.Common;
using SyneLin.Controls.PropertyGrid;
using PrideZa.ConDesignProposer.Common;
using PrideZa.Diagnostics;

namespace ConDesignBrowserUI.ViewModel
{
  public class DesignItemVM : NotifyPropertyChangedImpl
  {
	#region Static fields

	private static readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("con.browser.vm.designitem", LoggerCreationOptions.None);

	#endregion

	#region Public Properties

	private bool isEditMode;

	public ObservableCollection<IPropertyGridItem> PropertyCollection { get; set; } = new ObservableCollection<IPropertyGridItem>();

	public byte[] Picture { get; set; }

	public IConDesignItem DesignItem { get; set; }

	public IConDesignSet DesignSet { get; set; }

	public string Name { get; set; }

	public string DesignCode { get; set; }

	public string Version { get; set; }

	public bool IsEditMode
	{
		get
		{
			return isEditMode;
		}
		set
		{
			// DesignItem must be set before this setter runs, because the log message reads its
			// ID.
			ideaLogger.LogTrace($"Setting edit mode for design item {this.DesignItem.ConDesignItemId} to {value}.");
			isEditMode = value;
			this.OnPropertyChanged(nameof(IsEditMode));
		}
	}

	/// <summary>
	/// Stops at the first differing field, checked in the order name, design code, version. The
	/// comparison is ordinal string equality, so a null copy against an empty original counts as a
	/// change.
	/// </summary>
	public bool IsDirty
	{
		get
		{
			if (Name != DesignItem.Name)
			{
				ideaLogger.LogTrace($"Edit mode status of design item {DesignItem.ConDesignItemId} is dirty because the name '{Name}' differs from original name '{DesignItem.Name}'.");
				return true;
			}
			if (DesignCode != DesignItem.DesignCode)
			{
				ideaLogger.LogTrace($"Edit mode status of design item {DesignItem.ConDesignItemId} is dirty because the design code '{DesignCode}' differs from original design code '{DesignItem.DesignCode}'.");
				return true;
			}
			if (Version != DesignItem.Version)
			{
				ideaLogger.LogTrace($"Edit mode status of design item {DesignItem.ConDesignItemId} is dirty because the version '{Version}' differs from original version '{DesignItem.Version}'.");
				return true;
			}

			ideaLogger.LogTrace($"Edit mode status of design item {DesignItem.ConDesignItemId} is not dirty, there are not modifications.");
			return false;
		}
	}

	#endregion Public Properties

	#region Public methods

	/// <summary>
	/// The rows are built twice here, because RestoreValues already calls BuildProperties; the
	/// second call clears and refills the same collection.
	/// </summary>
	public DesignItemVM(IConDesignItem designItem, byte[] picture, IConDesignSet conDesignSet)
	{
		DesignItem = designItem;
		Picture = picture;
		DesignSet = conDesignSet;

		RestoreValues();

		BuildProperties();
	}

	public void RestoreValues()
	{
		ideaLogger.LogDebug("Restoring the design set items to original values: name = '" + DesignItem.Name + "', design code = '" + DesignItem.DesignCode + "', version = '" + DesignItem.Version + "'.");

		Name = DesignItem.Name;
		DesignCode = DesignItem.DesignCode;
		Version = DesignItem.Version;

		BuildProperties();
	}

	#endregion

	#region Private methods

	/// <summary>
	/// New rows are built each time. Clearing and refilling the existing ObservableCollection keeps
	/// bindings to that same collection instance.
	/// </summary>
	private void BuildProperties()
	{
		ideaLogger.LogTrace($"Building design item {DesignItem.ConDesignItemId} VM properties.");

		var pgBuilder = new PropertyGrid.PGBuilder();


		pgBuilder.AddCategory("PROPS", Properties.Resources.Properties);
		pgBuilder.AddString("PROPS", nameof(Name), Properties.Resources.Name, null, this);
		pgBuilder.AddTextBlock("PROPS", nameof(DesignCode), Properties.Resources.DesignCode, Properties.Resources.DesignCode, null, this);
		pgBuilder.AddString("PROPS", nameof(Version), Properties.Resources.Version, null, this);
		// Sets CanWrite to false on the builder's last entry, which is the Version row when
		// entries keep insertion order.
		pgBuilder.myPropertyCollection.Last().Value.CanWrite = false;

		var propertyCollectionNew = pgBuilder.GetResult().Values.ToList();

		this.PropertyCollection.Clear();
		foreach (IPropertyGridItem item in propertyCollectionNew)
		{
			this.PropertyCollection.Add(item);
		}

		this.OnPropertyChanged(nameof(this.PropertyCollection));
	}

	#endregion
  }
}
