/*
 * Builds the response chapter of an HTML protocol from a ResultCheckViewModel supplied as
 * DataContext, rebuilding on each DataContext change. After a cast to ResULSCheckResponseGFRP, an
 * Error-severity section yields only a heading and the filtered Error nonconformities. Otherwise
 * one combination is chosen, using the extreme combination or the first ULS or SLS combination per
 * ActualResultCombi. Its type and check angle form the caption of the summary table. The
 * strain-plane, component-force, detailed-component and nonconformity blocks are then appended in
 * that order.
 */
using GALVENO.Analysis;
using GALVENO.ConcServicePresentation.Presenters;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.Services.Concrete.ServicePoint.Results.GFRP;
using GALVENO.Services.NonConformity;
using GALVENO.Services.Setup;
using GALVENO.UI.Common;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.UI.Services.Concrete.ReinforcedSection;
using System;
using System.Linq;
using System.Windows;
using GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters;

namespace GALVENO.UI.Services.Concrete.ServicePoint.Results.GFRP
{
    public class ChapterResponseGFRP : HtmlProtocolChapter
    {
        public ChapterResponseGFRP()
        {
            // Content is produced only in response to a DataContext change.
            DataContextChanged += new DependencyPropertyChangedEventHandler(OnDataContextChanged);
        }

        private static void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            (sender as ChapterResponseGFRP).SetItemsSource();
        }

        private void SetItemsSource()
        {
            ResultCheckViewModel result = DataContext as ResultCheckViewModel;
            Resources.MergedDictionaries.Add(new ResourceDictionary()
            {
                Source =
                    new Uri(
                        "pack://application:,,,/GALVENO.ConcServicePresentation;component/Presenters/ResultsPresentations/DictionaryConcreteResults.xaml")
            });

            // Any other result type leaves the chapter empty.
            ResULSCheckResponseGFRP res = result.Result as ResULSCheckResponseGFRP;

            if (res == null)
            {
                return;
            }

            //Response does have nonconformities. No other check is done
            if (res.NonConformityInSection.ExtremeSeverity == NonConformitySeverity.Error)
            {
                if (result.AddNonConformities)
                {
                    // On the Error path the heading comes before the filtered table. Both are
                    // skipped when AddNonConformities is false.
                    AddChapterDestription(PrideZa.Translation.Resources.DictionaryConcreteResultsString_ChapterNameResponse,
                        1);
                    var temp = result.Result.NonConformityInSection.Clone();
                    temp.RemoveAllExcept(NonConformitySeverity.Error);
                    AddText(ProtocolHelpersCs
                        .WriteNonconformityTable(temp, result.Setup.NonConformity, true,
                            true).ToString(), PrideZa.Translation.Resources.DictionaryConcreteResultsString_TableNonconformity);
                }

                // Skips every table below, so an Error result never shows response values.
                return;
            }

            // The starting value is the extreme combination. With OnlyULS or OnlySLS, it is
            // replaced by the first CombiResults entry of that CombinationType, if that entry is a
            // ResULSCheckResponseOneCombiGFRP. For example, with OnlySLS and CombiResults holding
            // only a ULS entry, FirstOrDefault returns null and the extreme combination is kept.
            ResULSCheckResponseOneCombiGFRP extremeResponse = res.ResponseExtremeCombi;
            if (result.ActualResultCombi == ActualResultCombi.OnlyULS && res.CombiResults != null)
            {
                var tmpULS = res.CombiResults.FirstOrDefault(r => r.CombiType == CombinationType.ULS);

                if (tmpULS != null && tmpULS is ResULSCheckResponseOneCombiGFRP)
                {
                    extremeResponse = tmpULS as ResULSCheckResponseOneCombiGFRP;
                }
            }
            else if (result.ActualResultCombi == ActualResultCombi.OnlySLS && res.CombiResults != null)
            {
                var tmpSLS = res.CombiResults.FirstOrDefault(r => r.CombiType == CombinationType.SLS);

                if (tmpSLS != null && tmpSLS is ResULSCheckResponseOneCombiGFRP)
                {
                    extremeResponse = tmpSLS as ResULSCheckResponseOneCombiGFRP;
                }
            }

            //Design Response
            SimpleTable table = new HtmlTableSummaryResponse(res.ResponseExtremeCombi, Resources).Table();

            // The heading and caption are written only when the summary table exists.
            if (table != null)
            {
                AddChapterDestription(PrideZa.Translation.Resources.DictionaryConcreteResultsString_ChapterNameResponse, 1);

                // The caption names the selected combination, so its CombiType follows the
                // ActualResultCombi choice made above.
                string nameOfCombiResult = result.ActualResutlCombinationName(extremeResponse.CombiType);

                // The ResultCombination prefix is joined to the name even when the name is empty.
                // Whether the caption is used is decided further down.
                string explenatoryText = GALVENO.UI.Concrete.ServicePoint.Properties.Resources.ResultCombination + nameOfCombiResult;

                // The result's angle is printed only when the combination has none; otherwise the
                // combination's angle is printed once.
                if (res.CheckAngle.HasValue && !extremeResponse.CheckAngle.HasValue)
                {
                    // The line break goes only between pieces of text, so the caption never starts
                    // with one.
                    if (!string.IsNullOrEmpty(explenatoryText))
                    {
                        explenatoryText += ProtocolHelpersCs.NewLine;
                    }

                    // The angle is formatted with the current thread's culture.
                    explenatoryText += new CheckAngleConverter().Convert(res.CheckAngle.Value,
                        typeof(string), null, System.Threading.Thread.CurrentThread.CurrentCulture).ToString();
                }

                // The combination's own angle is appended whenever present, independently of the
                // result-level angle above.
                if (extremeResponse.CheckAngle.HasValue)
                {
                    if (!string.IsNullOrEmpty(explenatoryText))
                    {
                        explenatoryText += ProtocolHelpersCs.NewLine;
                    }
                    explenatoryText += new CheckAngleConverter().Convert(extremeResponse.CheckAngle.Value,
                        typeof(string), null, System.Threading.Thread.CurrentThread.CurrentCulture).ToString();
                }
                // An empty combination name adds the table without any caption, so the angle lines
                // are dropped as well.
                if (!nameOfCombiResult.Equals(string.Empty))
                {
                    AddTable(table, explenatoryText);
                }
                else
                {
                    AddTable(table);
                }
               
                
            }

            //Plain of strains
            table = new
                    HtmlTablePlainOfStrainResponse(NationalAnnexCode.CSN, res.ResponseExtremeCombi, Resources).Table();

            // Each remaining table is added only when its builder returns a non-null table.
            if (table != null)
            {
                AddTable(table, PrideZa.Translation.Resources.DictionaryConcreteResultsString_TableNamePlainOfStrainResponse);
            }
            //Response
            table = new HtmlTableForceInComponent(res.ResponseExtremeCombi, Resources).Table();

            // The component-force table is built from the extreme combination, like the
            // strain-plane table.
            if (table != null)
            {
                AddTable(table, PrideZa.Translation.Resources.DictionaryConcreteResultsString_TableNameForceInComponents);
            }

            //Detailed response
            HtmlDocumentBlocks.DetailedComponentResults(this, res.ResponseExtremeCombi.Extremes, result.TypeDetailedConcrete, result.TypeDetailedReinforcement, result.TypeDetailedTendon);

            //Nonconformities
            if (result.AddNonConformities)
            {

                //Append nonconformites
                AddText(ProtocolHelpersCs.WriteNonconformityTable(res.ResponseExtremeCombi.NonConformityInSection, result.Setup.NonConformity, true, true).ToString(),
                    PrideZa.Translation.Resources.DictionaryConcreteResultsString_TableNonconformity);

            }
        }
    }
}
