/*
 * Builds an HTML protocol chapter that lists each beam span's clear distance, support widths and
 * support conditions. When DataContext becomes an IConcreteMemberDataSIA, OnDataContextChanged
 * wraps each span's beam data in an HtmlTableBeamDataSIAVM and binds the list to a SimpleTable.
 * The table takes its columns from GetBeamSpanLimitDeflTableColDef, and a heading and the rendered
 * table are then appended with AddText. The columns find their values by binding path, so those
 * paths and the view model's property names must stay in step.
 */
using System;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using CI.Common.UnitConverters;
using GALVENO.Services.Concrete.SIA;
using GALVENO.Services.MemberData.Concrete.SIA;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.UI.Concrete.ServicePoint.AddData.Converters;
using GALVENO.UI.Concrete.ServicePoint.Properties;
using PrideZa.Translation;

namespace GALVENO.UI.Concrete.ServicePoint.AddData
{
  /// <summary>
  /// HTML protocol chapter with the beam data table
  /// </summary>
  public class HtmlTableBeamDataSIA : Common.HtmlProtocolChapter
  {
    #region Constructors

    public HtmlTableBeamDataSIA()
    {
      this.DataContextChanged += OnDataContextChanged;
      // Both dictionaries are merged into this chapter's own resources. The SIA dictionary is
      // added second, so it wins when both define the same key.
      this.Resources.MergedDictionaries.Add(new ResourceDictionary
      { Source = new Uri("pack://application:,,,/GALVENO.ConcServicePresentation;component/Presenters/AddData/AddDataDictionary.xaml") });
      this.Resources.MergedDictionaries.Add(new ResourceDictionary
      { Source = new Uri("pack://application:,,,/GALVENO.ConcServicePresentation;component/Presenters/AddData/SIA/AddDataSIADictionary.xaml") });
    }

    #endregion Constructors

    #region Methods

    #region Events

    /// <summary>
    /// Event handler for DataContext changed
    /// </summary>
    /// <param name="sender">Event sender</param>
    /// <param name="e">Event args</param>
    private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
      // A null DataContext or one of any other type adds nothing.
      var concMemberData = DataContext as IConcreteMemberDataSIA;
      if (concMemberData == null)
        return;

      var spanCount = concMemberData.BeamDataList.Count;

      // With zero spans the chapter gets neither the heading nor the table.
      if (spanCount > 0)
      {
        // The span number column is added only for two or more spans. For example, one span gives
        // three top-level columns: clear distance, support width and support condition.
        SimpleTable st = new SimpleTable()
        {
          ColumnsDefinition = this.GetBeamSpanLimitDeflTableColDef(spanCount > 1)
        };
        var listBeamSIA = new System.Collections.Generic.List<HtmlTableBeamDataSIAVM>();
        for (int i = 0; i < spanCount; i++)
        {
          // The beam data must implement IBeamDataSIA, because a null result here makes the view
          // model constructor throw when it reads Ln.
          var beamDataSIA = concMemberData.GetBeamData(i, false) as IBeamDataSIA;
          // Spans are numbered from 1, so index 0 shows as span 1.
          listBeamSIA.Add(new HtmlTableBeamDataSIAVM(beamDataSIA, i + 1));
        }
        st.DataSource = listBeamSIA;
        // The heading text goes in before the table so that it appears above it.
        this.AddText(PrideZa.Translation.Resources.AddDataSIADictionary_DeflectionData, null, false, 5, -1);
        // The table is written with the current UI culture, so its number formatting follows the
        // user interface language.
        this.AddText(st.WriteSimpleTableMultiHeader(Thread.CurrentThread.CurrentUICulture).ToString());
      }
    }

    #endregion Events

    /// <summary>
    /// Gets the column definition of the beam limit deflection table
    /// </summary>
    /// <param name="addSpanColumn">Add Span numbers column</param>
    /// <returns>IEnumerable of HtmlProtocol.TableColumnDefinition</returns>
    private System.Collections.Generic.IEnumerable<TableColumnDefinition> GetBeamSpanLimitDeflTableColDef(bool addSpanColumn)
    {
      // The clear distance uses glConv, and both support width sub-columns share plConv.
      GLConverter glConv = new GLConverter();
      PLConverter plConv = new PLConverter();

      System.Collections.Generic.List<TableColumnDefinition> tableColumnDefinition = new System.Collections.Generic.List<TableColumnDefinition>();

      if (addSpanColumn)
        tableColumnDefinition.Add(new TableColumnDefinition(bindingPath: "Span", columnHeader1Name: "") { HorizontalAlignment = HorizontalAlignment.Left });
      tableColumnDefinition.Add(new TableColumnDefinition(bindingPath: "Ln", columnHeader1Name: PrideZa.Translation.Resources.AddDataSIADictionary_ClearDistance, converter: glConv) { HorizontalAlignment = HorizontalAlignment.Right });
      // This parent column has an empty binding and serves only as a header spanning its Left and
      // Right sub-columns. The multi-header writer lays these sub-columns out under it.
      tableColumnDefinition.Add(new TableColumnDefinition(bindingPathHeader1: string.Empty, columnHeader1Name: PrideZa.Translation.Resources.AddDataSIADictionary_SupportWidth)
      {
        HorizontalAlignment = HorizontalAlignment.Center,
        ColumnsDefinition = new TableColumnDefinition[]
          {
            new TableColumnDefinition("SuppWidthLeft", GALVENO.UI.Concrete.ServicePoint.Properties.Resources.Left, plConv, null, string.Empty)
            {
              HorizontalAlignment = HorizontalAlignment.Right,
            },
            new TableColumnDefinition("SuppWidthRight", GALVENO.UI.Concrete.ServicePoint.Properties.Resources.Right, plConv, null, string.Empty)
            {
              HorizontalAlignment = HorizontalAlignment.Right,
            }
          }
      });
      // Support conditions are already text, so these sub-columns have no converter and are left
      // aligned.
      tableColumnDefinition.Add(new TableColumnDefinition(bindingPathHeader1: string.Empty, columnHeader1Name: PrideZa.Translation.Resources.AddDataSIADictionary_SupportConditionName)
      {
        HorizontalAlignment = HorizontalAlignment.Center,
        ColumnsDefinition = new TableColumnDefinition[]
          {
            new TableColumnDefinition(bindingPath: "SuppTypeLeft", columnHeader1Name: GALVENO.UI.Concrete.ServicePoint.Properties.Resources.Left)
            {
              HorizontalAlignment = HorizontalAlignment.Left,
            },
            new TableColumnDefinition(bindingPath: "SuppTypeRight", columnHeader1Name: GALVENO.UI.Concrete.ServicePoint.Properties.Resources.Right)
            {
              HorizontalAlignment = HorizontalAlignment.Left,
            }
          }
      });

      return tableColumnDefinition;
    }

    #endregion methods
  }

  /// <summary>
  /// HTML table beam data ViewModel wrapper
  /// </summary>
  internal class HtmlTableBeamDataSIAVM
  {
    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="HtmlTableBeamDataSIAVM"/> class.
    /// </summary>
    /// <param name="beamData">The beam data</param>
    /// <param name="spanInx">The span number</param>
    internal HtmlTableBeamDataSIAVM(IBeamDataSIA beamData, int spanInx)
    {
      Span = spanInx;
      Ln = beamData.Ln;

      // One converter serves both sides. The parameter string selects which support condition text
      // it returns, and a result that is not a string becomes null through the as cast.
      var converter = new BeamDataSIAConverter();

      // If left support condition is "External support" there is no slab width needful
      if (beamData.TypeOfSupportLeft == GALVENO.Services.MemberData.Concrete.TypeOfSupportConditions.ExternalSupport)
      {
        // NaN and an empty type mark this side as having no value to show.
        SuppWidthRight = double.NaN;
        SuppTypeRight = string.Empty;
      }
      else
      {
        SuppWidthRight = beamData.WidthOfSupportRight;
        SuppTypeRight = converter.Convert(beamData, typeof(string), "SupportConditionRight", null) as string;
      }

      // If right support condition is "External support" there is no slab width needful
      if (beamData.TypeOfSupportRight == GALVENO.Services.MemberData.Concrete.TypeOfSupportConditions.ExternalSupport)
      {
        SuppWidthLeft = double.NaN;
        SuppTypeLeft = string.Empty;
      }
      else
      {
        SuppWidthLeft = beamData.WidthOfSupportLeft;
        SuppTypeLeft = converter.Convert(beamData, typeof(string), "SupportConditionLeft", null) as string;
      }
    }

    #endregion Constructors

    #region Properties

    /// <summary>
    /// The table columns read these properties by the binding paths "Span", "Ln", "SuppWidthLeft",
    /// "SuppWidthRight", "SuppTypeLeft" and "SuppTypeRight".
    /// </summary>
    internal int Span { get; set; }

    internal double Ln { get; set; }

    internal double SuppWidthLeft { get; set; }

    internal double SuppWidthRight { get; set; }

    internal string SuppTypeLeft { get; set; }

    internal string SuppTypeRight { get; set; }

    #endregion Properties
  }
}
