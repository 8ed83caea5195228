/*
 * Shows the cuts of a cross-section in a grid and writes edits back to them. Each ICssCut is
 * wrapped in a CutVMData, and CutsVMCollection gathers the wrappers into one static list whose
 * default view feeds the grid. The code-behind handlers turn combo box indexes into direction and
 * side values on the grid's current row, and tell a newly selected row's cut to raise its
 * selection event. Every CutVMData setter writes to the wrapped cut first, then reads the cut's
 * value back into its own field.
 */
using CI.Common;
using GALVENO.Concrete.DataModel.CrossSection;
using GALVENO.Concrete.StructModel.Libraries.CrossSection;
using CI.Geometry2D;
using CI.ProjectData;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.UI.Common;
using GALVENO.UI.Common.Util;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace GALVENO.UI.Concrete.ServicePoint.Presenters.CrossSection.Cuts
{
  /// <summary>
  /// Interaction logic for CutsPresentation.xaml
  /// </summary>
  public partial class CutsPresentation : UserControl
  {
    public CutsPresentation()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Maps the combo box index onto the row holding the current cell: 0 is Vertical, 1 Horizontal,
    /// 2 UserDefined; any other index, including -1 when nothing is chosen, leaves the row
    /// unchanged.
    /// </summary>
    private void DirectionTypeCB_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      if (sender is DataModelComboBox)
      {
        var selectedIndex = (sender as DataModelComboBox).SelectedIndex;
        if (grid.CurrentCell.Item is CutVMData)
        {
          var item = grid.CurrentCell.Item as CutVMData;
          if (selectedIndex == 0)
          {
            item.DirectionType = DirectionType.Vertical;
          }
          else if (selectedIndex == 1)
          {
            item.DirectionType = DirectionType.Horizontal;
          }
          else if (selectedIndex == 2)
          {
            item.DirectionType = DirectionType.UserDefined;
          }
        }
      }
    }

    /// <summary>
    /// Index 0 sets the current row's side to Right and 1 to Left; other indexes change nothing.
    /// </summary>
    private void SideCB_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      if (sender is DataModelComboBox)
      {
        var selectedIndex = (sender as DataModelComboBox).SelectedIndex;
        if (grid.CurrentCell.Item is CutVMData)
        {
          var item = grid.CurrentCell.Item as CutVMData;
          if (selectedIndex == 0)
          {
            item.Side = IntegrationSide.Right;
          }
          else if (selectedIndex == 1)
          {
            item.Side = IntegrationSide.Left;
          }
        }
      }
    }

    /// <summary>
    /// Only a selection that adds exactly one CutVMData makes that cut raise its event; adding
    /// several rows or none is ignored.
    /// </summary>
    private void GridSelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
    {
      if(e.AddedItems.Count == 1 && e.AddedItems[0] is CutVMData)
      {
        (e.AddedItems[0] as CutVMData).ChangeActualCut();
      }
    }
  }

  public class CutsVMCollection
  {
    public ICollectionView PresentedData { get; private set; }

    /// <summary>
    /// Static, so every CutsVMCollection shares one list of rows: building a new collection clears
    /// and refills the rows an earlier instance shows.
    /// </summary>
    private static System.Collections.ObjectModel.ObservableCollection<CutVMData> presentedData = new System.Collections.ObjectModel.ObservableCollection<CutVMData>();
    /// <summary>
    /// The last source list and the instance whose handler is attached to it, kept so the next
    /// Initialize can detach that handler.
    /// </summary>
    private static System.Collections.Specialized.INotifyCollectionChanged subscribedSource;
    private static CutsVMCollection subscribedOwner;
    public CutVMData SelectedItem { get; set; }

    public CutsVMCollection(System.Collections.Generic.IList<ICssCut> data, ICssCut selected)
    {
      Initialize(data, selected);
    }

    private void Initialize(System.Collections.Generic.IList<ICssCut> data, ICssCut selected)
    {
      presentedData.Clear();
      foreach (ICssCut cssCut in data)
      {
        CutVMData vmData = new CutVMData(cssCut);
        presentedData.Add(vmData);
        // Compares interface references; if no cut matches, SelectedItem stays null.
        if (cssCut == selected)
        {
          SelectedItem = vmData;
        }
      }
      PresentedData = System.Windows.Data.CollectionViewSource.GetDefaultView(presentedData);
      //Notify collection changed
      if (subscribedSource != null && subscribedOwner != null)
      {
        subscribedSource.CollectionChanged -= subscribedOwner.Data_CollectionChanged;
      }
      (data as System.Collections.Specialized.INotifyCollectionChanged).CollectionChanged -= Data_CollectionChanged;
      (data as System.Collections.Specialized.INotifyCollectionChanged).CollectionChanged += Data_CollectionChanged;
      subscribedSource = data as System.Collections.Specialized.INotifyCollectionChanged;
      subscribedOwner = this;
    }

    /// <summary>
    /// Rebuilds every row from the sender's current contents on any change instead of applying just
    /// that change; SelectedItem is left as it was.
    /// </summary>
    private void Data_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
    {
      presentedData.Clear();
      foreach (ICssCut cssCut in sender as IList<ICssCut>)
      {
        presentedData.Add(new CutVMData(cssCut));
      }
      PresentedData.Refresh();
    }
  }

  public class CutVMData : NotifyPropertyChangedImpl
  {
    #region Properites

    /// <summary>
    /// The cut every setter writes through to; the fields below mirror its values as the cut last
    /// reported them.
    /// </summary>
    private ICssCut cut;

    public string Name { get; private set; }
    private double pointX;
    public double PointX
    {
      get => pointX;
      set
      {
        // The cut's Point is replaced by a new point that keeps Y, and the field then takes X back
        // from the cut, so it holds whatever value the cut stores.
        if (pointX != value)
        {
          cut.Point = new System.Windows.Point(value, cut.Point.Y);
          pointX = cut.Point.X;
          OnPropertyChanged("Point");
        }
      }
    }

    private double pointY;
    public double PointY
    {
      get => pointY;
      set
      {
        if (pointY != value)
        {
          cut.Point = new System.Windows.Point(cut.Point.X, value);
          pointY = cut.Point.Y;
          OnPropertyChanged("Point");
        }
      }
    }

    private DirectionType directionType;
    public DirectionType DirectionType
    {
      get => directionType;
      set
      {
        if (directionType != value)
        {
          cut.DirectionType = value;
          directionType = cut.DirectionType;
          // Raises "Point" together with the direction-related properties whose values depend on
          // the type.
          OnPropertyChanged("Point");
          OnPropertyChanged("DirectionType");
          OnPropertyChanged("DirectionX");
          OnPropertyChanged("DirectionY");
          OnPropertyChanged("IsDirection");
        }
      }
    }

    private double directionX;
    public double DirectionX
    {
      // For fixed directions the stored value is ignored: Vertical reads as (0, 1) and Horizontal
      // as (1, 0); only UserDefined returns what was set.
      get => GetDirectionXValue(DirectionType, directionX);
      set
      {
        if (directionX != value)
        {
          cut.Direction = new System.Windows.Vector(value, cut.Direction.Y);
          directionX = cut.Direction.X;
          OnPropertyChanged("Direction");
        }
      }
    }

    private double directionY;
    public double DirectionY
    {
      get => GetDirectionYValue(DirectionType, directionY);
      set
      {
        if (directionY != value)
        {
          cut.Direction = new System.Windows.Vector(cut.Direction.X, value);
          directionY = cut.Direction.Y;
          OnPropertyChanged("Direction");
        }
      }
    }

    private IntegrationSide side;
    public IntegrationSide Side
    {
      get => side;
      set
      {
        if (side != value)
        {
          cut.Side = value;
          side = cut.Side;
          OnPropertyChanged("Point");
        }
      }
    }

    /// <summary>
    /// True for Vertical and Horizontal, that is, for any type other than UserDefined.
    /// </summary>
    public bool IsDirection => DirectionType != DirectionType.UserDefined;

    private double GetDirectionXValue(DirectionType typeDirection, double value)
    {
      switch (typeDirection)
      {
        case DirectionType.UserDefined:
          return value;
        case DirectionType.Vertical:
          return 0;
        case DirectionType.Horizontal:
          return 1;
        default:
          return value;
      }
    }

    private double GetDirectionYValue(DirectionType typeDirection, double value)
    {
      switch (typeDirection)
      {
        case DirectionType.UserDefined:
          return value;
        case DirectionType.Vertical:
          return 1;
        case DirectionType.Horizontal:
          return 0;
        default:
          return value;
      }
    }
    #endregion

    public void ChangeActualCut()
    {
      cut.AddChangeActualSelectedCutEvent();
    }

    #region Constructor_and_methods
    public CutVMData(ICssCut cut)
    {
      Initialize(cut);
    }

    /// <summary>
    /// Assigns through the setters, which write each value back into the cut; a value equal to the
    /// field's default is skipped, and the field already matches it. Name is copied only here.
    /// </summary>
    private void Initialize(ICssCut cut)
    {
      this.cut = cut;
      Name = cut.Name;
      PointX = cut.Point.X;
      PointY = cut.Point.Y;
      DirectionType = cut.DirectionType;
      DirectionX = cut.Direction.X;
      DirectionY = cut.Direction.Y;
      Side = cut.Side;
    }

    #endregion
  }
}
