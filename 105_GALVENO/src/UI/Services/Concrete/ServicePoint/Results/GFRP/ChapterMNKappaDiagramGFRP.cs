/*
 * Builds the protocol chapter for M–N–kappa diagrams of a GFRP section once its DataContext is
 * set. The DataContext must be a ResultCheckViewModel whose Result is a ResMNKappaDiagramGFRP. The
 * chapter writes a description, then a table of diagram points for the extreme combination of each
 * of ULS, short-term SLS and long-term SLS that is present and has input combinations. The
 * long-term part also adds a creep block. A nonconformity table is appended when the view model
 * asks for it.
 */
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.Services.Concrete.ServicePoint.Results.GFRP;
using GALVENO.UI.Common;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.UI.Concrete.ServicePoint.Properties;
using System.Windows;

namespace GALVENO.UI.Services.Concrete.ServicePoint.Results.GFRP {
  public class ChapterMNKappaDiagramGFRP : HtmlProtocolChapter
  {
    #region Variables

    /// <summary>
    /// Holds the view model from the latest DataContext; SetItemsSource reads its result,
    /// explanation flag, nonconformity flag and setup.
    /// </summary>
    ResultCheckViewModel result;

    #endregion Variables

    public ChapterMNKappaDiagramGFRP() {
      this.DataContextChanged += OnDataContextChanged;
    }

    private static void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e) {
      (sender as ChapterMNKappaDiagramGFRP).SetItemsSource();
    }

    private void SetItemsSource() {
      // The view model and its Result are dereferenced below without null checks, so the
      // DataContext must be a ResultCheckViewModel holding a ResMNKappaDiagramGFRP.
      result = DataContext as ResultCheckViewModel;
      //not work static Common Resource http://stackoverflow.com/questions/2471601/not-able-to-access-resource-from-merged-dictionary
      Resources.MergedDictionaries.Add(new ResourceDictionary() { Source = new System.Uri(@"pack://application:,,,/GALVENO.ConcServicePresentation;component/Presenters/ResultsPresentations/DictionaryConcreteResults.xaml", System.UriKind.Absolute) });

      ResMNKappaDiagramGFRP resMNKappaDiagram = result.Result as ResMNKappaDiagramGFRP;

      AddChapterDestription(Properties.Resources.ChapterDescriptionMNKappaDiagram, 1);

      // A level5 extreme nonconformity suppresses every diagram table, but the nonconformity table
      // below can still be added.
      if (resMNKappaDiagram.NonConformityInSection.ExtremeSeverity != NonConformity.NonConformitySeverity.level5)
      {
        // The ULS table needs the ULS result and the helper must not report its fundamental
        // combinations as missing from NotInputCombinations.
        if (resMNKappaDiagram.ULS is not null && !CombinationValidatorHelper.IsFundamentalNull(resMNKappaDiagram.ULS.NotInputCombinations))
        {
          var mNKappaPoints = (resMNKappaDiagram.ULS.ExtremeCombi as MNKappaDiagramOneCombiGFRP).MNKappaPoints;
          // Points are tabulated for CalculatedDirection.all; a null table is skipped with no
          // empty marker.
          var table = new ConcServicePresentation.Presenters.HtmlTableMNKappaDiagramResult(Resources, mNKappaPoints, CalculatedDirection.all).Table();

          if (table != null)
            AddTable(table, PrideZa.Translation.Resources.DictionaryConcreteResultsString_TableNameMNKappaDiagramULS);
        }

        // Both SLS parts are gated on quasi-permanent combinations, short-term here and long-term
        // below.
        if (resMNKappaDiagram.SLSShort is not null && !CombinationValidatorHelper.IsQuasiPermanentNull(resMNKappaDiagram.SLSShort.NotInputCombinations))
        {
          var mNKappaPoints = (resMNKappaDiagram.SLSShort.ExtremeCombi as MNKappaDiagramOneCombiGFRP).MNKappaPoints;
          var table = new ConcServicePresentation.Presenters.HtmlTableMNKappaDiagramResult(Resources, mNKappaPoints, CalculatedDirection.all).Table();

          if (table != null)
            AddTable(table, PrideZa.Translation.Resources.DictionaryConcreteResultsString_TableNameMNKappaDiagramShort);
        }

        if (resMNKappaDiagram.SLSLong is not null && !CombinationValidatorHelper.IsQuasiPermanentNull(resMNKappaDiagram.SLSLong.NotInputCombinations))
        {
          var mNKappaPoints = (resMNKappaDiagram.SLSLong.ExtremeCombi as MNKappaDiagramOneCombiGFRP).MNKappaPoints;
          var table = new ConcServicePresentation.Presenters.HtmlTableMNKappaDiagramResult(Resources, mNKappaPoints, CalculatedDirection.all).Table();

          if (table != null)
            AddTable(table, PrideZa.Translation.Resources.DictionaryConcreteResultsString_TableNameMNKappaDiagramLong);

          // The creep block is written only when the long-term extreme combination is a
          // MNKappaDiagramOneCombiGFRP, after the long-term table.
          var extremeCombiLong = resMNKappaDiagram.SLSLong.ExtremeCombi as MNKappaDiagramOneCombiGFRP;
          if (extremeCombiLong != null)
            HtmlDocumentBlocksEc2.Creep(this, extremeCombiLong.CreepCoefficient, result.AddExplanations);
        }
      }

      // The nonconformity table does not depend on severity; it is filtered through the setup's
      // nonconformity settings.
      if (result.AddNonConformities)
        AddText(ProtocolHelpersCs.WriteNonconformityTable(resMNKappaDiagram.NonConformityInSection, result.Setup.NonConformity).ToString(), PrideZa.Translation.Resources.DictionaryConcreteResultsString_TableNonconformity);
    }
  }
}
