/*
 * Disables a whole view while a command reported through the event aggregator is starting or
 * running, and supplies a converter that colours a severity number. ModelItemView subscribes to
 * CommandActionEvent in its constructor and unsubscribes only in Dispose, so the view keeps
 * reacting to command events until Dispose is called. SeverityColorConverter maps an int binding
 * value to a red or black brush and works in one direction only.
 */
using GALVENO.UI.Common.Commands;
using SyneLin.Common.PlugIn;
using Prism.Commands;
using Prism.Events;
using System;
using System.Windows.Controls;
using Unity;
using Unity.Resolution;
using System.Reflection;
using System.Windows.Data;
using CI.Helpers;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;

namespace ConModeler.ConnectionPlugIn
{
  /// <summary>
  /// Interaction logic for ModelItemView.xaml
  /// </summary>
  public partial class ModelItemView : UserControl, IDisposable
  {
    IEventAggregator ea;
    private bool disposedValue;
    /// <summary>
    /// With a null aggregator nothing is subscribed, and the view is never disabled by command
    /// events.
    /// </summary>
    public ModelItemView(IEventAggregator ea)
    {
      InitializeComponent();
      this.ea = ea;
      ea?.GetEvent<CommandActionEvent>()?.Subscribe(OnAsyncCommandAction);
    }

    /// <summary>
    /// Only Start and Running disable the view; any other status enables it again. For example,
    /// Start followed by Running keeps it disabled, and the next other status re-enables it.
    /// </summary>
    private void OnAsyncCommandAction(CommandActionEventArg arg)
    {
      if (arg.Status == CommandStatus.Start || arg.Status == CommandStatus.Running)
      {
        this.IsEnabled = false;
        return;
      }
      this.IsEnabled = true;
    }

    /// <summary>
    /// Runs only once because disposedValue is set, so a second Dispose does not unsubscribe again.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
      if (!disposedValue)
      {
        if (disposing)
        {
          ea?.GetEvent<CommandActionEvent>()?.Unsubscribe(OnAsyncCommandAction);
        }
        disposedValue = true;
      }
    }
    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }
  }

  [ValueConversion(typeof(int), typeof(System.Windows.Media.Brush))]
  public class SeverityColorConverter : IValueConverter
  {
    private static IValueConverter instance;

    /// <summary>
    /// Creates the single converter on first read and returns the same object afterwards, so
    /// bindings can share it.
    /// </summary>
    public static IValueConverter Instance => instance != null ? instance : (instance = new SeverityColorConverter());

    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      // The value must be a boxed int or the cast throws. A value of 2 or more gives red, and 1, 0
      // or negatives give black.
      if ((int)value > 1)
        return System.Windows.Media.Brushes.Red;

      return System.Windows.Media.Brushes.Black;
    }

    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      throw new NotSupportedException();
    }
  }
}
