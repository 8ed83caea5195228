/*
 * Data grid of DesignMemberViewModel items with two dependency properties that switch columns on
 * and off. VisibilityCheckColumn, Visible by default, drives both the checkValue and resultStatus
 * columns. VisibilityPretenColumn, Collapsed by default, drives the stressingBed column. Each
 * property's change callback copies the new value onto the named columns. WPF does not run these
 * callbacks for the default value, so the columns' initial visibility in XAML must match the
 * defaults.
 */
using System.Windows;
using System.Windows.Controls;

namespace GALVENO.UI.Services.Prestress
{
	/// <summary>
	/// Interaction logic for DesignBeamDataGrid.xaml
	/// </summary>
	public partial class DesignBeamDataGrid : ViewModelDataGrid<DesignMemberViewModel>
  {
    public DesignBeamDataGrid()
		{
			this.InitializeComponent();
		}

    public Visibility VisibilityCheckColumn
    {
      get { return (Visibility)GetValue(VisibilityCheckColumnProperty); }
      set { SetValue(VisibilityCheckColumnProperty, value); }
    }
    // Using a DependencyProperty as the backing store for VisibilityCheckColumn.  This enables animation, styling, binding, etc...
    public static readonly DependencyProperty VisibilityCheckColumnProperty =
        DependencyProperty.Register("VisibilityCheckColumn", typeof(Visibility), typeof(DesignBeamDataGrid), new PropertyMetadata(Visibility.Visible, new PropertyChangedCallback(OnVisibilityCheckColumnChange)));

    public Visibility VisibilityPretenColumn
    {
      get { return (Visibility)GetValue(VisibilityPretenColumnProperty); }
      set { SetValue(VisibilityPretenColumnProperty, value); }
    }
    // Using a DependencyProperty as the backing store for VisibilityPretenColumn.  This enables animation, styling, binding, etc...
    public static readonly DependencyProperty VisibilityPretenColumnProperty =
        DependencyProperty.Register("VisibilityPretenColumn", typeof(Visibility), typeof(DesignBeamDataGrid), new PropertyMetadata(Visibility.Collapsed, new PropertyChangedCallback(OnVisibilityPretenColumnChange)));

    private static void OnVisibilityCheckColumnChange(object sender, DependencyPropertyChangedEventArgs e)
    {
      // The callback is shared through static metadata, so the sender is checked before its named
      // columns are used.
      if (sender is DesignBeamDataGrid)
      {
        DesignBeamDataGrid thisObj = (sender as DesignBeamDataGrid);
        thisObj.checkValue.Visibility = (Visibility)e.NewValue;
        thisObj.resultStatus.Visibility = (Visibility)e.NewValue;
      }
    }

    private static void OnVisibilityPretenColumnChange(object sender, DependencyPropertyChangedEventArgs e)
    {
      if (sender is DesignBeamDataGrid)
      {
        (sender as DesignBeamDataGrid).stressingBed.Visibility = (Visibility)e.NewValue;
      }
    }
  }
}
