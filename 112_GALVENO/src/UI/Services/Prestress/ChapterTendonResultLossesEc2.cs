/*
 * Builds the short-term and long-term prestress loss report chapter for one tendon from a
 * TendonResultViewModelEc2 set as its DataContext. Each DataContext change merges the tendon
 * designer resource dictionary and then appends tables and text in a fixed order: an error table
 * when the short-term result is not Utilization1, the first stress check, and, only for
 * Utilization1, either a post-tensioned or a pretensioned set of tables. Both sets walk the
 * short-term loss points, combine them with stage-result stresses into per-point rows, and add a
 * long-term table only for points that have a long-term stress.
 */
using CI.PrestressCalculations;
using GALVENO.Services.Prestress;
using GALVENO.StructModel.Structure;
using GALVENO.UI.Common;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;


using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace GALVENO.UI.Services.Prestress
{
  public class ChapterTendonResultLossesEc2 : HtmlProtocolChapter
  {
    public ChapterTendonResultLossesEc2()
    {
      // Content is built only in response to a DataContext change, so a chapter created without
      // one stays empty until a data context is assigned.
      this.DataContextChanged += ChapterTendonResultLossesEc2OnDataContextChanged;
    }

    /// <summary>
    /// The handler is private and attached only in this class's constructor, so the sender is
    /// always a ChapterTendonResultLossesEc2.
    /// </summary>
    private static void ChapterTendonResultLossesEc2OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
      (sender as ChapterTendonResultLossesEc2).SetItemsSource();
    }

    private void SetItemsSource()
    {
      // Every table and text below is read from this view model and its TendonResult.
      var resultLossesVM = this.DataContext as TendonResultViewModelEc2;
      // The dictionary is merged before any builder runs, so the builders and the
      // this.Resources[...] lookups below can resolve against it.
      this.Resources.MergedDictionaries.Add(new ResourceDictionary() { Source = new Uri("pack://application:,,,/CI.PrestressUI;component/Presenters/Doc/DictionaryTendonDesigner.xaml") });
      // Any short-term-loss result other than Utilization1 puts an error-information table first;
      // the detailed tables further down are written only for Utilization1.
      if (resultLossesVM.TendonResult.ResultSTL != GALVENO.Results.Checks.CheckResult.Utilization1)
      {
        var table = new HtmlTableShortTermLossesErrorInfoEc2(this.Resources, resultLossesVM.TendonResult).Table();
        if (table != null)
          this.AddTable(table);
      }

      //ResultLosses Short term losses - Stress 1
      SimpleTable tableStress1 = new HtmlTableShortTermLossesStressCheck1Ec2(this.Resources, resultLossesVM.TendonResult).Table();
      // The first stress check is added whatever the result; here and below, a builder that
      // returns null just leaves its table out.
      if (tableStress1 != null)
        this.AddTable(tableStress1, this.Resources["Check1"] as string);

      if (resultLossesVM.TendonResult.ResultSTL == GALVENO.Results.Checks.CheckResult.Utilization1)
      {
        //ResultLosses Information
        if (!(resultLossesVM.Tendon is IPretensionedTendon))
        {
          // The tendon is not IPretensionedTendon, so this branch builds the post-tensioned
          // tables; the else branch handles pretensioned tendons.
          SimpleTable tableStress = new HtmlTableShortTermLossesStressCheckEc2(this.Resources, resultLossesVM.TendonResult).Table();
          if (tableStress != null)
            this.AddTable(tableStress, this.Resources["Check2"] as string, false, true, false);

          var tableInformation = new HtmlTableShortTermLossesInfoEc2(this.Resources, resultLossesVM.TendonResult, resultLossesVM.Tendon);
          if (tableInformation != null)
          {
            // The Information heading is written as text, followed by the information table as raw
            // HTML text rather than through AddTable.
            this.AddText(this.Resources["Information"] as string, null, false, 5);
            this.AddText(tableInformation.GetTable().ToString());
            //Nonconformities
            if (resultLossesVM.TendonResult.StageResult != null
              && resultLossesVM.TendonResult.StageResult.NonConformity != null
              && resultLossesVM.TendonResult.StageResult.NonConformity.Any())
            {
              // Written only when the stage result has at least one nonconformity; the concrete
              // setup's own nonconformity list is passed alongside it.
              this.AddText(ProtocolHelpersCs.WriteNonconformityTable(resultLossesVM.TendonResult.StageResult.NonConformity, resultLossesVM.TendonResult.ConcSetup.NonConformity, true).ToString());
            }

          }

          // Two parallel lists: each loss point yields one short-term row, but only points with a
          // long-term stress yield a long-term row.
          List<IShortTermLosses> listShorTerm = new List<IShortTermLosses>();
          List<LongTermLossesVM> listLongTerm = new List<LongTermLossesVM>();
          foreach (var shortLossesEc2 in resultLossesVM.ListShortTermLosses)
          {
            // Without a stage result, sigmaPt2 stays negative infinity, sigmaInTransfer keeps the
            // point's own SigmaTransfer and sigmaLTL stays NaN; with one, all three are recomputed
            // below.
            var sigmaPt2 = resultLossesVM.TendonResult.StageResult != null ? double.NaN : double.NegativeInfinity;
            var sigmaInTransfer = shortLossesEc2.SigmaTransfer;
            var sigmaLTL = double.NaN;
            if (resultLossesVM.TendonResult.StageResult != null)
            {
              var stress = resultLossesVM.TendonResult.StageResult.GetStress(shortLossesEc2.Point.Position);
              // By default the stage stress Item1 is the total and sigmaPt2 is its difference from
              // transfer, e.g. SigmaTransfer 1200 and Item1 1150 give sigmaPt2 -50 and
              // sigmaInTransfer 1150.
              sigmaPt2 = stress.Item1 - shortLossesEc2.SigmaTransfer;
              sigmaInTransfer = stress.Item1;
              if (!double.IsNaN(stress.Item2))
              {
                // A non-NaN Item2 is taken as sigmaPt2 directly and the total rebuilt from it,
                // e.g. SigmaTransfer 1200 and Item2 -30 give sigmaInTransfer 1170, ignoring Item1.
                sigmaPt2 = stress.Item2;
                sigmaInTransfer = shortLossesEc2.SigmaTransfer + sigmaPt2;
              }

              // With no long-term stage result, sigmaLTL becomes NaN and the point gets no
              // long-term row.
              stress = resultLossesVM.TendonResult.StageResultLTL != null ? resultLossesVM.TendonResult.StageResultLTL.GetStress(shortLossesEc2.Point.Position) : null;
              sigmaLTL = stress != null ? stress.Item1 : double.NaN;
              // A point with zero transfer stress is forced to zero totals and NaN long-term
              // stress, which also keeps it out of the long-term table.
              if (shortLossesEc2.SigmaTransfer.IsZero())
              {
                sigmaInTransfer = 0;
                sigmaPt2 = 0;
                sigmaLTL = double.NaN;
              }
            }

            var stl = new ShortTermLossesPostten(shortLossesEc2, sigmaPt2, sigmaInTransfer, sigmaLTL);
            listShorTerm.Add(stl);
            // NaN is the marker for a missing long-term stress, so only points with a real value
            // enter listLongTerm.
            if (!double.IsNaN(sigmaLTL))
            {
              listLongTerm.Add(new LongTermLossesVM() { Position = shortLossesEc2.Point.Position, SigmaTransfer = sigmaInTransfer, SigmaLTL = sigmaLTL });
            }
          }

          SimpleTable tableShortTermLosses = new HtmlTableShortTermLosses(this.Resources, listShorTerm).Table();
          if (tableShortTermLosses != null)
          {
            this.AddTable(tableShortTermLosses, this.Resources["STLHeader"] as string);
          }

          // The long-term table is built only when at least one point produced a long-term stress.
          if (listLongTerm.Any())
          {
            SimpleTable tableLongTermLosses = new HtmlTableLongTermLosses(this.Resources, listLongTerm).Table();
            if (tableLongTermLosses != null)
            {
              this.AddTable(tableLongTermLosses, this.Resources["LTLHeader"] as string);
            }
          }
        }
        else
        {
          // Pretensioned path: same layout as above, but with pretensioned check and info tables,
          // transmission-length tables, ShortTermLossesPreten rows and the pretensioned short-term
          // table.
          SimpleTable tableStress = new HtmlTableShortTermLossesStressCheckPretenEc2(this.Resources, resultLossesVM.TendonResult).Table();
          if (tableStress != null)
            this.AddTable(tableStress, this.Resources["CheckPreten"] as string);

          var tableInformation = new HtmlTableShortTermLossesInfoPretenEc2(this.Resources, resultLossesVM.TendonResult, resultLossesVM.Tendon);
          if (tableInformation != null)
          {
            this.AddText(this.Resources["Information"] as string, null, false, 5);
            this.AddText(tableInformation.GetTable().ToString());
            //Nonconformities
            if (resultLossesVM.TendonResult.StageResult != null
              && resultLossesVM.TendonResult.StageResult.NonConformity != null
              && resultLossesVM.TendonResult.StageResult.NonConformity.Any())
            {
              this.AddText(ProtocolHelpersCs.WriteNonconformityTable(resultLossesVM.TendonResult.StageResult.NonConformity, resultLossesVM.TendonResult.ConcSetup.NonConformity, true).ToString());
            }
          }

          //ResultLosses transmision length
          SimpleTable tableTransLengthBegin = new HtmlTableTransmissionLengthEc2(this.Resources, resultLossesVM.TendonResult.TransmissionLengthBegin).Table();
          if (tableTransLengthBegin != null)
            this.AddTable(tableTransLengthBegin, this.Resources["TransmissionLengthBegin"] as string);

          SimpleTable tableTransLengthEnd = new HtmlTableTransmissionLengthEc2(this.Resources, resultLossesVM.TendonResult.TransmissionLengthEnd).Table();
          if (tableTransLengthEnd != null)
            this.AddTable(tableTransLengthEnd, this.Resources["TransmissionLengthEnd"] as string);


          List<IShortTermLosses> listShorTerm = new List<IShortTermLosses>();
          List<LongTermLossesVM> listLongTerm = new List<LongTermLossesVM>();
          // Stress derivation per point matches the post-tensioned loop exactly; only the row type
          // and short-term table class differ.
          foreach (var shortLossesEc2 in resultLossesVM.ListShortTermLosses)
          {
            var sigmaPt2 = resultLossesVM.TendonResult.StageResult != null ? double.NaN : double.NegativeInfinity;
            var sigmaInTransfer = shortLossesEc2.SigmaTransfer;
            var sigmaLTL = double.NaN;
            if (resultLossesVM.TendonResult.StageResult != null)
            {
              var stress = resultLossesVM.TendonResult.StageResult.GetStress(shortLossesEc2.Point.Position);
              sigmaPt2 = stress.Item1 - shortLossesEc2.SigmaTransfer;
              sigmaInTransfer = stress.Item1;
              if (!double.IsNaN(stress.Item2))
              {
                sigmaPt2 = stress.Item2;
                sigmaInTransfer = shortLossesEc2.SigmaTransfer + sigmaPt2;
              }

              stress = resultLossesVM.TendonResult.StageResultLTL != null ? resultLossesVM.TendonResult.StageResultLTL.GetStress(shortLossesEc2.Point.Position) : null;
              sigmaLTL = stress != null ? stress.Item1 : double.NaN;
              if (shortLossesEc2.SigmaTransfer.IsZero())
              {
                sigmaInTransfer = 0;
                sigmaPt2 = 0;
                sigmaLTL = double.NaN;
              }
            }

            var stl = new ShortTermLossesPreten(shortLossesEc2, sigmaPt2, sigmaInTransfer, sigmaLTL);
            listShorTerm.Add(stl);
            if (!double.IsNaN(sigmaLTL))
            {
              listLongTerm.Add(new LongTermLossesVM() { Position = shortLossesEc2.Point.Position, SigmaTransfer = sigmaInTransfer, SigmaLTL = sigmaLTL });
            }
          }

          // The long-term table that follows uses the same HtmlTableLongTermLosses class as the
          // post-tensioned branch.
          SimpleTable tableShortTermLosses = new HtmlTableShortTermLossesPreten(this.Resources, listShorTerm).Table();
          if (tableShortTermLosses != null)
          {
            this.AddTable(tableShortTermLosses, this.Resources["STLHeader"] as string);
          }

          if (listLongTerm.Any())
          {
            SimpleTable tableLongTermLosses = new HtmlTableLongTermLosses(this.Resources, listLongTerm).Table();
            if (tableLongTermLosses != null)
            {
              this.AddTable(tableLongTermLosses, this.Resources["LTLHeader"] as string);
            }
          }
        }
      }
    }
  }
}
