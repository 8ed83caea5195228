/*
 * Navigator panel of the tendon designer, whose expanders and buttons are driven by an
 * AutoExpandController built over the explorerBar children. The controller holds the active
 * expander and button indices, and the XAML event handlers forward clicks to it. ResetControlEvent
 * from the event aggregator either restores saved indices or falls back to the first item. Dispose
 * removes that event subscription.
 */
using GALVENO.UI.Common;
using GALVENO.UI.Services.Prestress.Properties;
using Prism.Events;
using System.Windows;
using System.Windows.Controls;
using Unity;

namespace GALVENO.UI.Services.Prestress
{
  public partial class TendonDesignerNavigator : UserControl
  {
    private readonly AutoExpandController navigatorControler;

    /// <summary>
    /// EventAggregator 
    /// </summary>
    private IEventAggregator eventaggreg;

    public TendonDesignerNavigator(IUnityContainer container)
    {
      eventaggreg = container.Resolve<IEventAggregator>();
      eventaggreg.GetEvent<ResetControlEvent>().Subscribe(ResetControl);

      InitializeComponent();
      // The controller works on the explorerBar children, so it can only be built after
      // InitializeComponent has created them.
      navigatorControler = new AutoExpandController(this.explorerBar.Children);
      navigatorControler.ActiveExpanderIndex = 0;
      navigatorControler.ActiveButtonIndex = 0;
      // Reads the auto-collapse choice that menuCollapse_Click stores.
      navigatorControler.AutoColapsExpanders = Properties.Settings.Default.AutoColapsExpanders;
      navigatorControler.SetActiveButtonWithOnClickEvent(0);
    }

    public void Dispose()
    {
      eventaggreg.GetEvent<ResetControlEvent> ().Unsubscribe (ResetControl);
    }

    public AutoExpandController NavigatorControler
    {
      get
      {
        return navigatorControler;
      }
    }

    /// <summary>
    /// A NavigatorSetting payload restores its three indices; null or any other payload resets to
    /// expander 0 and button 0 and fires button 0's click.
    /// </summary>
    public void ResetControl(object obj)
    {
      if (obj != null && obj is NavigatorSetting)
      {
        navigatorControler.ActiveExpanderIndex = (obj as NavigatorSetting).ActiveExpanderIndex;
        navigatorControler.ActiveButtonIndex = (obj as NavigatorSetting).ActiveButtonIndex;
        navigatorControler.SetActiveButtonWithOnClickEvent((obj as NavigatorSetting).ActiveButtonWithOnClickIndex);
      }
      else
      {
        navigatorControler.ActiveExpanderIndex = 0;
        navigatorControler.ActiveButtonIndex = 0;
        navigatorControler.SetActiveButtonWithOnClickEvent(0);
      }

    }

    private void Expander_Expanded(object sender, RoutedEventArgs e)
    {
      e.Handled = true;
      // navigatorControler stays null until the constructor assigns it after InitializeComponent,
      // so expander events raised before then are ignored.
      if (navigatorControler != null)
        navigatorControler.SetActiveExpander((sender as FrameworkElement).Name);
    }

    private void Button_Click(object sender, RoutedEventArgs e)
    {
      navigatorControler.SetPrevButton();
      e.Handled = true;
    }

    private void Button_Click_1(object sender, RoutedEventArgs e)
    {
      navigatorControler.SetNextButton();
      e.Handled = true;
    }

    private void ToggleButton_Click_1(object sender, RoutedEventArgs e)
    {
      navigatorControler.SetActiveButton((sender as ExpanderButton).Name);
      e.Handled = true;

    }

    private void menuExpandAll_Click(object sender, RoutedEventArgs e)
    {
      // The current indices are captured before ExpandAll and then reapplied through ResetControl;
      // the active button index is also passed as the on-click index.
      var tempNavSetting = new NavigatorSetting(this.navigatorControler.ActiveExpanderIndex, this.navigatorControler.ActiveButtonIndex,
      this.navigatorControler.ActiveButtonIndex);
      this.navigatorControler.ExpandAll();
      this.ResetControl(tempNavSetting);

      e.Handled = true;
    }

    private void menuCollapseAll_Click(object sender, RoutedEventArgs e)
    {
      var tempNavSetting = new NavigatorSetting(this.navigatorControler.ActiveExpanderIndex, this.navigatorControler.ActiveButtonIndex,
      this.navigatorControler.ActiveButtonIndex);
      this.navigatorControler.ColapsAll();
      this.ResetControl(tempNavSetting);

      e.Handled = true;
    }

    private void menuCollapse_Click(object sender, RoutedEventArgs e)
    {
      e.Handled = true;
      // The stored flag is what the constructor reads when the next navigator is built.
      Properties.Settings.Default.AutoColapsExpanders = this.navigatorControler.AutoColapsExpanders;
    }

    /// <summary>
    /// Execute when the navigator is Loaded
    /// </summary>
    private void UserControl_Loaded(object sender, RoutedEventArgs e)
    {
      // Runs the active button's click action again on each Loaded, not only at construction.
      navigatorControler.SetActiveButtonWithOnClickEvent(navigatorControler.ActiveButtonIndex);
      e.Handled = true;
    }
  }
}
