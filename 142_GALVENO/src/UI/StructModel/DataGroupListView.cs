/*
 * A ListView that holds an inherited library controller and an edit command, and passes its button
 * clicks to that command. Whenever its DataContext changes, it rebinds EditCommand to a property
 * of the new context, so the command it runs always comes from the current context.
 */
using GALVENO.StructModel.Libraries;
using GALVENO.UI.Common;
using GALVENO.UI.StructModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace GALVENO.UI.StructModel
{
  /// <summary>
  /// Interaction logic for DataGroupListView.xaml
  /// </summary>
  public partial class DataGroupListView : ListView
  {
    #region Static
    public static readonly DependencyProperty LibraryControllerProperty;
    public static readonly DependencyProperty EditCommandProperty;

    static DataGroupListView()
		{
      // Reuses the helper's property and marks it Inherits, so a controller set on an ancestor
      // flows down to this list without a local assignment.
      LibraryControllerProperty = WpfModelItemHelper.LibraryControllerProperty.AddOwner(typeof(DataGroupListView), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits));
      EditCommandProperty = DependencyProperty.Register(nameof(EditCommand), typeof(ICommand), typeof(DataGroupListView));
    }
    #endregion

    #region Constructors
    public DataGroupListView()
    {
      InitializeComponent();

      DataContextChanged += DataGroupListView_DataContextChanged;
    }

    public DataGroupListView(ILibraryController library)
    {
      // Set before InitializeComponent, so the controller is in place before the XAML-declared
      // children are created.
      LibraryController = library;
      InitializeComponent();

      DataContextChanged += DataGroupListView_DataContextChanged;
    }
    #endregion

    #region Methods
    void DataGroupListView_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
      // The path is resolved against the new DataContext, which is given as Source; if that object
      // lacks the property, the binding fails and EditCommand falls back to null, so clicks do
      // nothing.
      Binding binding = new Binding("DataGroupListVieweCommand");
      binding.Source = e.NewValue;

      BindingExpressionBase bindingExpressionBase = this.SetBinding(EditCommandProperty, binding);
    }

    public ILibraryController LibraryController
    {
      get { return (ILibraryController)GetValue(LibraryControllerProperty); }
      set { SetValue(LibraryControllerProperty, value); }
    }

    public ICommand EditCommand
    {
      get { return (ICommand)GetValue(EditCommandProperty); }
      set { SetValue(EditCommandProperty, value); }
    }

    private void button1_Click(object sender, RoutedEventArgs e)
    {
      // Without a command, the click is left unhandled and keeps routing up the tree.
      if (EditCommand != null)
      {
        EditCommand.Execute(sender as Button);
        e.Handled = true;
      }
    }
    #endregion
  }
}
