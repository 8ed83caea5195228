/*
 * Shows a module chosen from resources and opens module data on a single left click. On load it
 * reads the ProductViewModel data context and looks up a resource keyed by the section view
 * model's BimPartType. It stores that resource as Functionality, which raises PropertyChanged, and
 * also as the default content, then calls CloseModule. The preview click handler takes the
 * ModuleViewModel from the sender's DataContext, logs a start event and calls the static
 * OnModelOpen. Any failure is logged and shown in a message box.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using PrideZa.Common;
using PrideZa.Diagnostics;
using PrideZa.ViewModels;
using Application = System.Windows.Application;

namespace PrideZa.Sections
{
  /// <summary>
  /// Interaction logic for Section.xaml
  /// </summary>
  public partial class Section : TransitionedUserControl, INotifyPropertyChanged
  {
    private object functionality;
    private IIdeaLogger ideaLogger;

    public Section()
    {
      // Application.Current is null outside a running WPF application, so this constructor needs
      // one.
      ideaLogger = Application.Current.Dispatcher.DispatchService().LoggerFactory.Create("Section.Section", LoggerCreationOptions.NoOutput);
      InitializeComponent();
      this.Loaded += Section_Loaded;
    }

    public event PropertyChangedEventHandler PropertyChanged;

    public object DefaultFunctionalityContent { get; set; }

    public object Functionality
    {
      get
      {
        return functionality;
      }

      set
      {
        // Objects are compared by reference, so assigning the same instance raises no
        // notification.
        if (functionality != value)
        {
          functionality = value;
          OnPropertyChanged("Functionality");
        }
      }
    }

    private static bool TryGetViewModel(object sender, out ModuleViewModel vm)
    {
      if (sender is FrameworkElement frameworkElement)
      {
        vm = frameworkElement.DataContext as ModuleViewModel;
        return vm != null;
      }
      else
      {
        vm = null;
        return false;
      }
    }

    private void Button_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
      try
      {
        // A double click's second press has ClickCount 2 and opens nothing, but it is still marked
        // handled.
        if (e.ClickCount == 1)
        {
          if (TryGetViewModel(sender, out ModuleViewModel vm))
          {
            // A view model without a DataContext is skipped silently.
            if (vm.DataContext != null)
            {
              DesignTools.WriteStartEvent(ideaLogger, vm.ModuleType.ToString() + AnalyticsConstans.ModelOpen, null);
              ModuleViewModel.OnModelOpen(vm.DataContext, vm.ModuleType);
            }
          }
        }

        // This is reached only without an exception; in the catch path the press stays unhandled.
        e.Handled = true;
      }
      catch (Exception ex)
      {
        ideaLogger.Error("Project data could not be open by product", ex);
        MessageBoxResult result = MessageBox.Show(Application.Current.Dispatcher.DispatchService().Translate("SEC/OPERATION_FAILED"), AnalyticsConstans.ModelOpen, MessageBoxButton.OK, MessageBoxImage.Hand);
      }
    }

    private void OnPropertyChanged(string propertyName)
    {
      PropertyChangedEventHandler handler = PropertyChanged;
      if (handler != null)
      {
        handler(this, new PropertyChangedEventArgs(propertyName));
      }
    }

    private void Section_Loaded(object sender, RoutedEventArgs e)
    {
      var ideaSession = this.DataContext as ProductViewModel;
      if (ideaSession != null)
      {
        SectionViewModel svm = ideaSession.SectionViewModel;

        if (svm != null)
        {
          // TryFindResource returns null when no resource has this key, which leaves Functionality
          // null.
          Functionality = this.TryFindResource(svm.BimPartType);

          // Captured after Functionality is set, so the default matches the resource found at
          // load.
          DefaultFunctionalityContent = this.Functionality;

          svm.CloseModule();
        }
      }
    }
  }
}
