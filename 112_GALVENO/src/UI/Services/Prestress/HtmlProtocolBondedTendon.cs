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
  public class HtmlTableX : HtmlTable
  {
    public HtmlTableX(ResourceDictionary resources) : base(resources)
    {
    }
  }

  /// <summary>
  /// Lists grid points along the beam for several tendons, one row per grid line, with the tendon
  /// name beside its X, Y and Z coordinates.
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

    public override SimpleTable Table()
    {
      // Null or empty input returns null rather than an empty table, and callers skip null tables.
      if (this.sourcePoints == null || !this.sourcePoints.Any())
      {
        return null;
      }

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
        rows.Add(new AllTendonsGridPointsFromXVM(point));
      }

      // This check cannot pass after the guard above, because each source point adds exactly one
      // row.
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
    /// Exposes each nullable coordinate as a double, with NaN standing for a missing value, so the
    /// column converters always get a number. A null or empty tendon name becomes an empty string.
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
  /// One row per 3D point. Column keys X, Y and Z bind straight to the point members, so no wrapper
  /// view model is needed.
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

      // X uses the global length converter and Y and Z use the PL converter, the same split the
      // grid-point tables use between beam position and cross-section coordinates.
      var columnX = new TableColumnDefinition("X", "X", new CI.Common.UnitConverters.GLConverter());
      var columnY = new TableColumnDefinition("Y", "Y", new CI.Common.UnitConverters.PLConverter());
      var columnZ = new TableColumnDefinition("Z", "Z", new CI.Common.UnitConverters.PLConverter());

      var columns = new List<TableColumnDefinition>() { columnX, columnY, columnZ };

      var rowTable = new SimpleTable(this.data, columns) { UseAlternatingRowBackground = true };

      return rowTable;
    }
    #endregion
  }

  /// <summary>
  /// Grid points for a single tendon. The position is given both along the beam (X with subscript
  /// B) and along the tendon (X with subscript T), together with the axis value and the minus and
  /// plus limits in Y and Z.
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

      var columnXbeam = new TableColumnDefinition("Xbeam", ProtocolHelpersCs.WriteSubscriptValue("X", "B"), new CI.Common.UnitConverters.GLConverter());

      var columnXtendon = new TableColumnDefinition("Xtendon", ProtocolHelpersCs.WriteSubscriptValue("X", "T"), new CI.Common.UnitConverters.GLConverter());

      var columnYaxis = new TableColumnDefinition("Yaxis", "Y", new CI.Common.UnitConverters.PLConverter());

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
        rows.Add(new OneTendonGridPointsFromXVM(point));
      }

      // This check cannot pass after the guard above, because each source point adds exactly one
      // row.
      if (rows.Count == 0)
      {
        return null;
      }
      
      var rowTable = new SimpleTable(rows, columns) { UseAlternatingRowBackground = true };
      return rowTable;
    }

    #region Class OneTendonGridPointsFromXVM

    /// <summary>
    /// Same NaN-for-missing rule as the all-tendons view model, applied to all eight coordinates.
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

  /// <summary>
  /// Builds raw HTML for the bonded-tendon friction, anchorage and stressing summary. It returns a
  /// string instead of a SimpleTable, so it does not derive from HtmlTable.
  /// </summary>
  public class HtmlTableProtocolBondedTendon
  {
    #region Fields

    private object tendonModel;
    private ResourceDictionary resources;

    #endregion
    
    #region Constructors

    public HtmlTableProtocolBondedTendon(object tendonModel, ResourceDictionary resources)
    {
      this.tendonModel = tendonModel;
      this.resources = resources;
    }
    #endregion

    #region Methods

    public string Table()
    {
      // Only a null model yields an empty string. A model of any other type than
      // BondedTendonDetailDocViewModel becomes null after the cast and fails when the first
      // property is read.
      if (this.tendonModel == null)
      {
        return string.Empty;
      }

      BondedTendonDetailDocViewModel tendonModel = this.tendonModel as BondedTendonDetailDocViewModel;
      StringBuilder builder = new StringBuilder(1000);

      var pLConverter = new CI.Common.UnitConverters.PLConverter();
      var timeConverter = new CI.Common.UnitConverters.ShortTimeConverter();
      var stressConverter = new CI.Common.UnitConverters.StressConverter();
      var angularConverter = new CI.Common.UnitConverters.G1LConverter();
      var coeffConverter = new CI.Common.UnitConverters.CoeffConverter();


      builder.AppendLine("<div> <table>");
      builder.AppendLine("\t<tbody>");
      
      builder.Append("\t\t<tr>");
      builder.AppendFormat("\t\t\t<td style=\"width: 398px\"> {0} </td>", DictionaryTendonDesigner_FrictionCoefficient);
      // Each value cell calls the converter twice: once as a double for the number and once as a
      // string with the "signOnly" parameter, which produces the text shown after the value.
      builder.AppendFormat("\t\t\t<td style=\"width: 250px\"> {0} {1} </td>", coeffConverter.Convert(tendonModel.FrictionCoefficient, typeof(double), null, null), coeffConverter.Convert(tendonModel.FrictionCoefficient, typeof(string), "signOnly", null));
      builder.Append("\t\t</tr>");

      builder.Append("\t\t<tr>");
      builder.AppendFormat("\t\t\t<td> {0} </td>", DictionaryTendonDesigner_UnintendedAngularChange);
      builder.AppendFormat("\t\t\t<td style=\"width: 250px\"> {0} {1} </td>", angularConverter.Convert(tendonModel.UnintendedAngularChangePerUnit, typeof(double), null, null), angularConverter.Convert(tendonModel.UnintendedAngularChangePerUnit, typeof(string), "signOnly", null));
      builder.Append("\t\t</tr>");
    
      builder.Append("\t\t<tr>");
      builder.AppendFormat("\t\t\t<td> {0} </td>", DictionaryTendonDesigner_Indication);
      builder.AppendFormat("\t\t\t<td> {0} </td>", tendonModel.IndicationText);
      builder.Append("\t\t</tr>");

      builder.Append("\t\t<tr>");
      builder.AppendFormat("\t\t\t<td> {0} </td>", DictionaryTendonDesigner_StressingType);
      builder.AppendFormat("\t\t\t<td> {0} </td>", tendonModel.StressingProcedureTypeText);
      builder.Append("\t\t</tr>");

      // The keeping-stress duration row appears only when the model enables it.
      if (tendonModel.IsEnableDurationOfKeepingStress)
      {       
        builder.Append("\t\t<tr>");
        builder.AppendFormat("\t\t\t<td> {0} </td>", DictionaryTendonDesigner_DurationKeepingStress);
        builder.AppendFormat("\t\t\t<td> {0} {1} </td>", timeConverter.Convert(tendonModel.DurationOfKeepingStress, typeof(double), null, null), timeConverter.Convert(tendonModel.DurationOfKeepingStress, typeof(string), "signOnly", null));
        builder.Append("\t\t</tr>");
      }

      // The anchorage-set and initial-stress rows follow the begin and end enable flags, so a
      // tendon stressed from one end prints only that end's rows. Both begin rows come before the
      // end rows for each kind of value.
      if (tendonModel.IsEnableFromBegin)
      {        
        builder.Append("\t\t<tr>");
        builder.AppendFormat("\t\t\t<td> {0} </td>", DictionaryTendonDesigner_AnchorageSetBegin);
        builder.AppendFormat("\t\t\t<td> {0} {1} </td>", pLConverter.Convert(tendonModel.AnchorageSetBegin, typeof(double), null, null), pLConverter.Convert(tendonModel.AnchorageSetBegin, typeof(string), "signOnly", null));
        builder.Append("\t\t</tr>");
      }

      if (tendonModel.IsEnableFromEnd)
      {
        builder.Append("\t\t<tr>");
        builder.AppendFormat("\t\t\t<td> {0} </td>", DictionaryTendonDesigner_AnchorageSetEnd);
        builder.AppendFormat("\t\t\t<td> {0} {1} </td>", pLConverter.Convert(tendonModel.AnchorageSetEnd, typeof(double), null, null), pLConverter.Convert(tendonModel.AnchorageSetEnd, typeof(string), "signOnly", null));
        builder.Append("\t\t</tr>");
      }
      if (tendonModel.IsEnableFromBegin)
      {
        builder.Append("\t\t<tr>");
        builder.AppendFormat("\t\t\t<td> {0} </td>", DictionaryTendonDesigner_InitialStressBegin);
        builder.AppendFormat("\t\t\t<td> {0} {1} </td>", stressConverter.Convert(tendonModel.InitialStressBegin, typeof(double), null, null), stressConverter.Convert(tendonModel.InitialStressBegin, typeof(string), "signOnly", null));
        builder.Append("\t\t</tr>");
      }

      if (tendonModel.IsEnableFromEnd)
      {        
        builder.Append("\t\t<tr>");
        builder.AppendFormat("\t\t\t<td> {0} </td>", DictionaryTendonDesigner_InitialStressEnd);
        builder.AppendFormat("\t\t\t<td> {0} {1} </td>", stressConverter.Convert(tendonModel.InitialStressEnd, typeof(double), null, null), stressConverter.Convert(tendonModel.InitialStressEnd, typeof(string), "signOnly", null));
        builder.Append("\t\t</tr>");
      }

      builder.AppendLine("\t</tbody>");
      builder.AppendLine("</table></div>");
      return builder.ToString();
    }
    #endregion
  }
}
