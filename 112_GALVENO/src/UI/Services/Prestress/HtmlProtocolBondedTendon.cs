/*
 * Table builders derived from HtmlTable that turn tendon geometry into SimpleTable objects for the
 * HTML protocol. Each Table() builds its column definitions, wraps or passes the source rows, and
 * returns a table with alternating row background, or null when the source is null or empty. The
 * two grid-line tables wrap every TendonGridLine in a private row class that turns nullable
 * coordinates into doubles, NaN when missing. The 3D coordinate table binds the points themselves
 * without a wrapper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using static PrideZa.Translation.Resources;


namespace GALVENO.UI.Services.Prestress
{
  /// <summary>
  /// Adds nothing beyond passing the resource dictionary to the HtmlTable base constructor.
  /// </summary>
  public class HtmlTableX : HtmlTable
  {
    public HtmlTableX(ResourceDictionary resources) : base(resources)
    {
    }
  }

  /// <summary>
  /// Lists grid points of several tendons, one row per TendonGridLine with beam X, tendon name and
  /// the Y and Z axis values.
  /// </summary>
  public class HtmlTableAllTendonsGridPointsFromX : HtmlTable
  {
    #region Fields

    private IList<TendonGridLine> sourcePoints;

    #endregion

    #region Constructors

    public HtmlTableAllTendonsGridPointsFromX(ResourceDictionary resources, IList<TendonGridLine> sourcePoints) : base(resources)
    {
      this.sourcePoints = sourcePoints;
    }

    #endregion

    #region Methods

    /// <summary>
    /// A null or empty list gives null, so callers can skip the table instead of printing an empty
    /// one.
    /// </summary>
    public override SimpleTable Table()
    {
      if (this.sourcePoints == null || !this.sourcePoints.Any())
      {
        return null;
      }

      // The first argument of each column is the name of a property on
      // AllTendonsGridPointsFromXVM; X uses GLConverter, while Y and Z use PLConverter.
      var columnXbeam = new TableColumnDefinition("Xbeam", "X", new CI.Common.UnitConverters.GLConverter());

      var columnTendonName = new TableColumnDefinition("TendonName", PrideZa.Translation.Resources.DictionaryTendonDesigner_Tendon);

      var columnYaxis = new TableColumnDefinition("Yaxis", "Y", new CI.Common.UnitConverters.PLConverter());

      var columnZaxis = new TableColumnDefinition("Zaxis", "Z", new CI.Common.UnitConverters.PLConverter());

      var columns = new List<TableColumnDefinition>
      {
        columnXbeam,
        columnTendonName,
        columnYaxis,
        columnZaxis
      };

      var rows = new List<object>();
      foreach (var point in this.sourcePoints)
      {
        // Each grid line is wrapped so that missing values reach the table as NaN or an empty
        // string, never as null nullable values.
        rows.Add(new AllTendonsGridPointsFromXVM(point));
      }

      if (rows.Count == 0)
      {
        return null;
      }
      
      var rowTable = new SimpleTable(rows, columns) { UseAlternatingRowBackground = true };
      return rowTable;
    }
    #endregion

    #region Class AllTendonsGridPointsFromXVM

    /// <summary>
    /// Read-only row adapter over one TendonGridLine; its property names must stay equal to the
    /// column keys above.
    /// </summary>
    private class AllTendonsGridPointsFromXVM
    {
      private TendonGridLine point;

      public AllTendonsGridPointsFromXVM(TendonGridLine point)
      {
        this.point = point;
      }

      public double Xbeam
      {
        get
        {
          // A null Xbeam comes back as NaN; Yaxis and Zaxis below follow the same rule.
          if (this.point.Xbeam != null)
          {
            return this.point.Xbeam.Value;
          }

          return double.NaN;
        }
      }

      public double Yaxis
      {
        get
        {
          if (this.point.Yaxis != null)
          {
            return this.point.Yaxis.Value;
          }

          return double.NaN;
        }
      }

      public double Zaxis
      {
        get
        {
          if (this.point.Zaxis != null)
          {
            return this.point.Zaxis.Value;
          }

          return double.NaN;
        }
      }

      public string TendonName
      {
        get
        {
          // A null or empty name becomes string.Empty, so the row always holds a non-null string.
          if (!string.IsNullOrEmpty(this.point.TendonName))
          {
            return this.point.TendonName;
          }

          return string.Empty;
        }
      }
    }
    #endregion
 
  }

  /// <summary>
  /// Lists the 3D points of one tendon as X, Y, Z columns.
  /// </summary>
  public class HtmlTableOneTendonCoordinates3D : HtmlTable
  {
    #region Fields

    private IList<CI.Geometry3D.IPoint3D> data;

    #endregion

    #region Constructors

    public HtmlTableOneTendonCoordinates3D(ResourceDictionary resources, IList<CI.Geometry3D.IPoint3D> data) : base(resources)
    {
      this.data = data;
    }

    #endregion

    #region Methods

    public override SimpleTable Table()
    {
      if (this.data == null || !this.data.Any())
      {
        return null;
      }

      var columnX = new TableColumnDefinition("X", "X", new CI.Common.UnitConverters.GLConverter());
      var columnY = new TableColumnDefinition("Y", "Y", new CI.Common.UnitConverters.PLConverter());
      var columnZ = new TableColumnDefinition("Z", "Z", new CI.Common.UnitConverters.PLConverter());

      var columns = new List<TableColumnDefinition>() { columnX, columnY, columnZ };

      // The points are used directly as rows, unlike the grid-line tables, which wrap each source
      // item.
      var rowTable = new SimpleTable(this.data, columns) { UseAlternatingRowBackground = true };

      return rowTable;
    }
    #endregion
  }

  /// <summary>
  /// Lists one tendon's grid points with beam and tendon X positions and the axis, lower and upper
  /// bound values in Y and Z.
  /// </summary>
  public class HtmlTableOneTendonGridPointsFromX : HtmlTable
  {
    #region Fields

    private IList<TendonGridLine> sourcePoints;

    #endregion

    #region Constructors

    public HtmlTableOneTendonGridPointsFromX(ResourceDictionary resources, IList<TendonGridLine> sourcePoints) : base(resources)
    {
      this.sourcePoints = sourcePoints;
    }

    #endregion

    #region Methods

    public override SimpleTable Table()
    {
      if (this.sourcePoints == null || !this.sourcePoints.Any())
      {
        return null;
      }

      // The two X columns share the letter X and differ only in the subscript, B for the beam
      // position and T for the tendon position.
      var columnXbeam = new TableColumnDefinition("Xbeam", ProtocolHelpersCs.WriteSubscriptValue("X", "B"), new CI.Common.UnitConverters.GLConverter());

      var columnXtendon = new TableColumnDefinition("Xtendon", ProtocolHelpersCs.WriteSubscriptValue("X", "T"), new CI.Common.UnitConverters.GLConverter());

      var columnYaxis = new TableColumnDefinition("Yaxis", "Y", new CI.Common.UnitConverters.PLConverter());

      // The minus and plus headers label the Yleft and Yright values; Zbottom and Ztop are labeled
      // the same way below.
      var columnYleft = new TableColumnDefinition("Yleft", "Y-", new CI.Common.UnitConverters.PLConverter());

      var columnYright = new TableColumnDefinition("Yright", "Y+", new CI.Common.UnitConverters.PLConverter());

      var columnZaxis = new TableColumnDefinition("Zaxis", "Z", new CI.Common.UnitConverters.PLConverter());

      var columnZbottom = new TableColumnDefinition("Zbottom", "Z-", new CI.Common.UnitConverters.PLConverter());

      var columnZtop = new TableColumnDefinition("Ztop", "Z+", new CI.Common.UnitConverters.PLConverter());

      var columns = new List<TableColumnDefinition>
      {
        columnXbeam,
        columnXtendon,
        columnYaxis,
        columnYleft,
        columnYright,
        columnZaxis,
        columnZbottom,
        columnZtop
      };

      var rows = new List<object>();
      foreach (var point in this.sourcePoints)
      {
        // Every source item gets exactly one row, in list order.
        rows.Add(new OneTendonGridPointsFromXVM(point));
      }

      if (rows.Count == 0)
      {
        return null;
      }
      
      var rowTable = new SimpleTable(rows, columns) { UseAlternatingRowBackground = true };
      return rowTable;
    }

    #region Class OneTendonGridPointsFromXVM

    /// <summary>
    /// Row adapter over one TendonGridLine, exposing all eight column values as doubles.
    /// </summary>
    private class OneTendonGridPointsFromXVM
    {
      private TendonGridLine point;

      public OneTendonGridPointsFromXVM(TendonGridLine point)
      {
        this.point = point;
      }

      public double Xbeam
      {
        get
        {
          if (this.point.Xbeam != null)
          {
            return this.point.Xbeam.Value;
          }

          return double.NaN;
        }
      }

      public double Xtendon
      {
        get
        {
          // Xtendon is read from the grid line separately from Xbeam, and either one can be NaN on
          // its own.
          if (this.point.Xtendon != null)
          {
            return this.point.Xtendon.Value;
          }

          return double.NaN;
        }
      }

      public double Yaxis
      {
        get
        {
          if (this.point.Yaxis != null)
          {
            return this.point.Yaxis.Value;
          }

          return double.NaN;
        }
      }

      public double Yleft
      {
        get
        {
          if (this.point.Yleft != null)
          {
            return this.point.Yleft.Value;
          }

          return double.NaN;
        }
      }

      public double Yright
      {
        get
        {
          if (this.point.Yright != null)
          {
            return this.point.Yright.Value;
          }

          return double.NaN;
        }
      }

      public double Zaxis
      {
        get
        {
          if (this.point.Zaxis != null)
          {
            return this.point.Zaxis.Value;
          }

          return double.NaN;
        }
      }

      /// <summary>
      /// As with every other coordinate in this row class, a missing bound becomes NaN rather than
      /// zero, so it cannot be mistaken for a real value of 0.
      /// </summary>
      public double Zbottom
      {
        get
        {
          if (this.point.Zbottom != null)
          {
            return this.point.Zbottom.Value;
          }

          return double.NaN;
        }
      }

      public double Ztop
      {
        get
        {
          if (this.point.Ztop != null)
          {
            return this.point.Ztop.Value;
          }

          return double.NaN;
        }
      }
    }
    #endregion


    #endregion
  }
}
