/*
 * Holds the view-model types behind the EC2 fire-resistance tables. TableCheckConditionsVM and
 * TableMethodResultsVM each turn a list of IFireResistanceTableValue into
 * FireResistanceTableValueVM rows. A converter chosen by the value type formats the value, the
 * limit and a bracketed sign next to the value type's HTML text, using the current UI culture. The
 * check value and the result pass through unchanged, and only TableMethodResultsVM also fills
 * Explanation. TableIntermediateResultsVM simply holds three numbers.
 */
using CI.Common.UnitConverters;
using GALVENO.Results.Checks;
using GALVENO.Services.Concrete.ServicePoint.Results.Ec2;
using GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters;
using PrideZa.Translation;
using System.Collections.Generic;
using System.Threading;
using System.Windows;
using System.Windows.Data;

namespace GALVENO.ConcServicePresentation.Presenters.Ec2
{
  /// <summary>
  /// One display row: the string properties hold text that is already formatted, while CheckValue,
  /// LimitCheckValue and Result stay raw for the table columns' own converters.
  /// </summary>
  public class FireResistanceTableValueVM : IFireResistanceTableValueVM
  {
    public FireResistanceTableValueVM()
    {
    }

    public string ValueType { get; set; }
		public string Value { get; set; }
		public string LimitValue { get; set; }
		public double LimitCheckValue { get; set; }
		public double CheckValue { get; set; }
		public CheckResult Result { get; set; }
    public string Explanation { get; set; }

  }

  public class TableCheckConditionsVM
  {
    public TableCheckConditionsVM(IList<IFireResistanceTableValue> results, ResourceDictionary resources)
    {
      Content = new List<IFireResistanceTableValueVM>();
      // Each input row goes through GetProperties, so Content has one entry per input value.
      results.ForEach(row=> Content.Add( GetProperties(row, resources) ));

    }

    public IList<IFireResistanceTableValueVM> Content { get; internal set; }

    private IFireResistanceTableValueVM GetProperties(IFireResistanceTableValue row, ResourceDictionary resources)
    {
      // One converter serves all three formatted fields of the row, so the bracketed sign and both
      // value texts come from the same converter.
      IValueConverter converter = FireResistanceHelpers.GetConverter(row.ValueType);

      string GetValueType()
      {
        // Converts the constant 1 with the "htmlSign" parameter, so the bracketed text depends
        // only on the value type and not on the row's numbers.
        var value = converter.Convert(1d, typeof(string), "htmlSign", Thread.CurrentThread.CurrentUICulture);
        return string.Format("{0} [{1}]", FireResistanceHelpers.GetHtmlText(row.ValueType), value);
      }

      string GetValue()
      {
        // ToString is called on the converter's result, so a null returned by Convert throws here.
        return converter.Convert(row.Value, typeof(string), "default", Thread.CurrentThread.CurrentUICulture).ToString();
      }

      string GetLimitValue()
      {
        return converter.Convert(row.LimitValue, typeof(string), "default", Thread.CurrentThread.CurrentUICulture).ToString();
      }

      // LimitCheckValue and Explanation are not assigned, so they keep their defaults of 0 and
      // null.
      return new FireResistanceTableValueVM()
      {
        ValueType = GetValueType(),
        Value = GetValue(),
        CheckValue = row.CheckValue,
        LimitValue = GetLimitValue(),
        Result = row.Result
      };
    }
  }

  public class TableIntermediateResultsVM
  {
    /// <summary>
    /// The arguments are stored in the same order as the three intermediate-results columns:
    /// ned_fi, nrd, mi_fi.
    /// </summary>
    public TableIntermediateResultsVM(double ned_fi, double nrd, double mi_fi)
    {
      Ned_fi = ned_fi;
      Nrd = nrd;
      Mi_fi = mi_fi;
    }

    public double Ned_fi { get; set; }
    public double Nrd { get; set; }
    /// <summary>
    /// Mi_fi has no setter, so it is fixed at construction, while Ned_fi and Nrd can still be
    /// reassigned.
    /// </summary>
    public double Mi_fi { get; }
  }

  public class TableMethodResultsVM
  {
    public TableMethodResultsVM(IList<IFireResistanceTableValue> results, ResourceDictionary resources)
    {
      Content = new List<IFireResistanceTableValueVM>();
      results.ForEach(row => Content.Add(GetProperties(row, resources)));
    }

    public IList<IFireResistanceTableValueVM> Content { get; internal set; }

    private IFireResistanceTableValueVM GetProperties(IFireResistanceTableValue row, ResourceDictionary resources)
    {
      IValueConverter converter = FireResistanceHelpers.GetConverter(row.ValueType);

      string GetValueType()
      {
        var value = converter.Convert(1d, typeof(string), "htmlSign", Thread.CurrentThread.CurrentUICulture);
        // HtmlTableMethodResultsEc2 cuts this "text [sign]" layout at "[" to build its explanation
        // keys, so changing the format changes those keys.
        return string.Format("{0} [{1}]", FireResistanceHelpers.GetHtmlText(row.ValueType), value);
      }

      string GetExplanation()
      {
        // A missing explanation becomes an empty string, so Explanation is never null in these
        // rows.
        return FireResistanceHelpers.GetHtmlExplanation(row.ValueType,resources)??"";
      }

      string GetValue()
      {
        return converter.Convert(row.Value, typeof(string), "default", Thread.CurrentThread.CurrentUICulture).ToString();
      }

      string GetLimitValue()
      {
        return converter.Convert(row.LimitValue, typeof(string), "default", Thread.CurrentThread.CurrentUICulture).ToString();
      }

      return new FireResistanceTableValueVM()
      {
        ValueType = GetValueType(),
        Value = GetValue(),
        CheckValue = row.CheckValue,
        LimitValue = GetLimitValue(),
        Result = row.Result,
        Explanation= GetExplanation(),
      };
    }
  }
}
