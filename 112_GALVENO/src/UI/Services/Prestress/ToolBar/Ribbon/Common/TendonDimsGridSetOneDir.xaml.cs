/*
 * Editing model for the Y and Z tendon dimension-line grids. At construction, TendonDimGridSetVM
 * turns each TendonDimLineGridYZSetting into a TendonDimGridSetOneVM and wraps every position in a
 * DimGrid row. FillData turns one of them back into a new setting. The UserControl itself only
 * loads its XAML.
 */
using System;
using GALVENO.UI.Common;
using GALVENO.UI.Common.Controls;
using GALVENO.StructModel.Structure;
using System.Collections.Generic;
using CI.Common.UnitConverters;
using System.Windows.Controls;

namespace GALVENO.UI.Services.Prestress.ToolBar.Ribbon.Common
{
  /// <summary>
  /// Interaction logic for TendonDimGridSetOneDir.xaml
  /// </summary>
  public partial class TendonDimGridSetOneDir : UserControl
  {
    /// <summary>
    /// Konstruktor.
    /// </summary>
    public TendonDimGridSetOneDir()
    {
      InitializeComponent();
    }

  }

    public class DimGrid
    {
      public DimGrid()
      {
      }

      public Double Position { get; set; }
    }

    public class TendonDimGridSetOneVM
    {
      public TendonDimGridSetOneVM()
      {
      }

      public VerticalDistanceFrom DistanceType { get; set; }

      public Boolean UniformDistanceType { get; set; }

      public Double UniformDistance { get; set; }

      public IList<DimGrid> Positions { get; set; }

      public string PositionsHeader { get; set; }
    }

    public class TendonDimGridSetVM
    {
      /// <summary>
      /// gridXY holds the Y grid and gridXZ the Z grid; both are set only in the constructor and
      /// exposed through getters only.
      /// </summary>
      TendonDimGridSetOneVM gridXY;

      public TendonDimGridSetVM(GALVENO.Prestress.TendonDesignerProject.TendonDimLineGridYZSetting gridY, GALVENO.Prestress.TendonDesignerProject.TendonDimLineGridYZSetting gridZ)
      {
        gridXY = FillGrid(gridY, "Y");
        gridXZ = FillGrid(gridZ, "Z");
      }

      public TendonDimGridSetOneVM GridXY
      {
        get { return gridXY; }
      }

      TendonDimGridSetOneVM gridXZ;
      public TendonDimGridSetOneVM GridXZ
      {
        get { return gridXZ; }
      }

      /// <summary>
      /// xy set to true selects GridXY (Y) and false selects GridXZ (Z). Rows are copied in order
      /// into a new list, so rows 1.0 and 2.5 give Positions [1.0, 2.5].
      /// </summary>
      public GALVENO.Prestress.TendonDesignerProject.TendonDimLineGridYZSetting FillData(Boolean xy)
      {
        TendonDimGridSetOneVM gridVM = xy ? GridXY : GridXZ;
        var retSetting = new GALVENO.Prestress.TendonDesignerProject.TendonDimLineGridYZSetting()
        {
          DistanceType = gridVM.DistanceType,
          UniformDistanceType = gridVM.UniformDistanceType,
          UniformDistance = gridVM.UniformDistance
        };

        retSetting.Positions = new List<double>();

        foreach (var position in gridVM.Positions)
        {
          retSetting.Positions.Add(position.Position);
        }

        return retSetting;
      }

      private TendonDimGridSetOneVM FillGrid(GALVENO.Prestress.TendonDesignerProject.TendonDimLineGridYZSetting grid, string header)
      {

        // The converter's output for 1.0 with the "signOnly" parameter goes between brackets after
        // the axis letter, giving "Y [" + output + "]".
        var fromSigned = (string)new PLConverter().Convert(1.0, typeof(string), "signOnly", null);

        TendonDimGridSetOneVM retVal = new TendonDimGridSetOneVM()
        {
          DistanceType = grid.DistanceType,
          UniformDistanceType = grid.UniformDistanceType,
          UniformDistance = grid.UniformDistance,
          PositionsHeader = header + " [" + fromSigned + "]"
        };

        retVal.Positions = new List<DimGrid>();
        // A null Positions in the setting yields an empty row list instead of null, which FillData
        // then iterates.
        if (grid.Positions != null)
        {
          foreach (var position in grid.Positions)
          {
            retVal.Positions.Add(new DimGrid() { Position = position });
          }
        }

        return retVal;
      }

  }
}
