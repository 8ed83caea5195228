/*
 * Writes an HTML protocol chapter that lists span and support data for every beam of an EC2
 * concrete member. When the data context changes, each beam in the member's list is wrapped in a
 * small row view model. A column layout is then built whose column keys match that model's
 * property names, and the table is written under a level-5 heading. Support widths and
 * support-type texts are worked out per side before rendering.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using System.Windows;
using CI.Common.UnitConverters;
using GALVENO.Services.Concrete.Ec2;
using GALVENO.Services.MemberData.Concrete.Ec2;
using GALVENO.UI.Common;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.UI.Concrete.ServicePoint.AddData.Converters;
using GALVENO.UI.Concrete.ServicePoint.Properties;
using PrideZa.Translation;
using TranslationResources = PrideZa.Translation.Resources;

namespace GALVENO.UI.Concrete.ServicePoint.AddData
{
  /// <summary>
  /// Row model holding one beam's table values, all computed once in the constructor from the beam
  /// data.
  /// </summary>
  internal class HtmlTableBeamDataEc2VM
  {
    /// <summary>
    /// spanInx is stored unchanged as the span number shown in the first column; the caller passes
    /// a 1-based value.
    /// </summary>
    internal HtmlTableBeamDataEc2VM(IBeamDataEc2 beamData, int spanInx)
    {
      this.Span = spanInx;
      this.Ln = beamData.Ln;
      BeamDataEC2Converter converter = new BeamDataEC2Converter();
      // The left support type decides the right-hand cells. With a left cantilever, the right
      // width becomes NaN and the right type an empty string. Otherwise both come from the beam
      // data, with the type text produced by the converter using "SupportConditionRight" as its
      // parameter. The next block mirrors this for the left cells based on the right support type.
      if (beamData.TypeOfSupportLeft == GALVENO.Services.MemberData.Concrete.TypeOfSupportConditions.Cantilever)
      {
        this.SuppWidthRight = Double.NaN;
        this.SuppTypeRight = String.Empty;
      }
      else
      {
        this.SuppWidthRight = beamData.WidthOfSupportRight;
        this.SuppTypeRight = converter.Convert(beamData, typeof(String), "SupportConditionRight", null) as String;
      }
      if (beamData.TypeOfSupportRight == GALVENO.Services.MemberData.Concrete.TypeOfSupportConditions.Cantilever)
      {
        this.SuppWidthLeft = Double.NaN;
        this.SuppTypeLeft = String.Empty;
      }
      else
      {
        this.SuppWidthLeft = beamData.WidthOfSupportLeft;
        this.SuppTypeLeft = converter.Convert(beamData, typeof(String), "SupportConditionLeft", null) as String;
      }
    }

    internal Int32 Span { get; set; }

    internal Double Ln { get; set; }

    internal Double SuppWidthLeft { get; set; }

    internal Double SuppWidthRight { get; set; }

    internal String SuppTypeLeft { get; set; }

    internal String SuppTypeRight { get; set; }
  }

  public class HtmlTableBeamDataEc2 : HtmlProtocolChapter
  {
    #region Constructor

    public HtmlTableBeamDataEc2()
    {
      // The table is written only from this handler, so assigning a data context is what fills the
      // chapter.
      this.DataContextChanged += OnDataContextChanged;
      
      // Both add-data dictionaries are merged into this chapter's own resources when it is
      // constructed.
      Resources.MergedDictionaries.Add(new ResourceDictionary() { Source = new Uri("pack://application:,,,/GALVENO.ConcServicePresentation;component/Presenters/AddData/AddDataDictionary.xaml") });
      Resources.MergedDictionaries.Add(new ResourceDictionary() { Source = new Uri("pack://application:,,,/GALVENO.ConcServicePresentation;component/Presenters/AddData/EC2/AddDataENDictionary.xaml") });
    }

    /// <summary>
    /// OnDataContextChanged - datacontext changed, writes the table of the beam data
    /// </summary>
    private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
      // A null data context, or one that is not an EC2 member, counts as zero beams, and nothing
      // is written.
      IConcreteMemberDataEc2 cmd = (DataContext as IConcreteMemberDataEc2);
      int beamsCount = cmd == null ? 0 : cmd.BeamDataList.Count;
      if (beamsCount > 0)
      {
        SimpleTable table = new SimpleTable();
        // The span column appears only when there are at least two beams. A single beam gives a
        // table that starts at the clear distance.
        table.ColumnsDefinition = GetBeamSpanLimitDeflTableColDef(beamsCount > 1);
        List<HtmlTableBeamDataEc2VM> vm = new List<HtmlTableBeamDataEc2VM>();
        for (int i = 0; i < beamsCount; i++)
        {
          IBeamDataEc2 beamData = cmd.GetBeamData(i, false) as GALVENO.Services.Concrete.Ec2.IBeamDataEc2;
          // Rows are numbered from 1, so the beam at index 0 is shown as span 1 and the third beam
          // as span 3.
          vm.Add(new HtmlTableBeamDataEc2VM(beamData, i + 1));
        }
        table.DataSource = vm;

        AddText(TranslationResources.AddDataSIADictionary_DeflectionData, heading: 5);
        // The table text is produced for the current thread's UI culture and added after the
        // heading.
        AddText(table.WriteSimpleTableMultiHeader(Thread.CurrentThread.CurrentUICulture).ToString());
      }
    }

    /// <summary>
    /// Builds columns in display order: the optional span column, the clear distance Ln through the
    /// geometry converter, then two grouped headers, each with a left and a right subcolumn. Every
    /// leaf key equals a property name of HtmlTableBeamDataEc2VM.
    /// </summary>
    private IEnumerable<TableColumnDefinition> GetBeamSpanLimitDeflTableColDef(bool addSpanColumn)
    {
      GLConverter geomConverter = new GLConverter();
      PLConverter stressConverter = new PLConverter();
      List<TableColumnDefinition> columnsDef = new List<TableColumnDefinition>();

      if (addSpanColumn)
      {
        columnsDef.Add(new TableColumnDefinition("Span", "", null) { HorizontalAlignment = HorizontalAlignment.Left });
      }
      columnsDef.Add(new TableColumnDefinition("Ln", TranslationResources.AddDataSIADictionary_ClearDistance, geomConverter) { HorizontalAlignment = HorizontalAlignment.Right });

      // The group column has an empty key and only supplies the shared header. Its two subcolumns
      // carry the support widths, passed through the PLConverter instance.
      columnsDef.Add(new TableColumnDefinition(string.Empty, TranslationResources.AddDataSIADictionary_SupportWidth, null)
      {
        HorizontalAlignment = HorizontalAlignment.Center,
        ColumnsDefinition = new TableColumnDefinition[]
        {
          new TableColumnDefinition("SuppWidthLeft", Properties.Resources.Left, stressConverter, null, string.Empty) { HorizontalAlignment = HorizontalAlignment.Right },
          new TableColumnDefinition("SuppWidthRight", Properties.Resources.Right, stressConverter, null, string.Empty) { HorizontalAlignment = HorizontalAlignment.Right }
        }
      });

      // The second group holds the support-type texts, which are already strings, so they get no
      // converter and are left-aligned.
      columnsDef.Add(new TableColumnDefinition(string.Empty, TranslationResources.AddDataSIADictionary_SupportConditionName, null)
      {
        HorizontalAlignment = HorizontalAlignment.Center,
        ColumnsDefinition = new TableColumnDefinition[]
        {
          new TableColumnDefinition("SuppTypeLeft", Properties.Resources.Left, null) { HorizontalAlignment = HorizontalAlignment.Left },
          new TableColumnDefinition("SuppTypeRight", Properties.Resources.Right, null) { HorizontalAlignment = HorizontalAlignment.Left }
        }
      });

      return columnsDef;
    }
    #endregion
  }
}
