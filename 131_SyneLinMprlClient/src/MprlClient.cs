/*
 * Opens a modal dialog for picking an element header from a storage chosen at construction, and
 * keeps the pick between calls, since each dialog starts from the previous selection.
 */
namespace SyneLin.MprlClient
{
  using SyneLin.MprlClient.ViewModel;
  using SyneLin.MprlModel;
  using SyneLin.MprlModel.StorageManager;
  using System.Windows;

  public class MprlClient
  {
    private IStorage storage;

    public MprlClient(StorageManager.StorageType type, string databaseFileName = null, StorageManager.StorageType userTableType = StorageManager.StorageType.RuntimePaket, string userTablesFileName = null)
    {
      this.storage = StorageManager.Instance.GetStorageByType(type, databaseFileName);

      // Only for Perst is a second storage, built from userTableType and userTablesFileName,
      // attached for user tables.
      if (type == StorageManager.StorageType.Perst)
      {
        (this.storage as IPerstStorage).AssignUserTables(StorageManager.Instance.GetStorageByType(userTableType, userTablesFileName));
      }
    }

    public void ShowDialog(IMprlFilter filter = null, Window owner = null)
    {
      var window = new MainWindow();
      var vm = new MainVM(this.storage, filter, this.SelectedItem);
      window.DataContext = vm;
      window.Owner = owner;

      var isOk = window.ShowDialog();
      // ShowDialog returns a nullable bool, so any result other than true clears the selection.
      if (isOk == true)
      {
        this.SelectedItem = vm.SelectedElementHeader;
      }
      else
      {
        this.SelectedItem = null;
      }
    }

    public IMprlElementHeader SelectedItem { get; set;  }
  }
}
