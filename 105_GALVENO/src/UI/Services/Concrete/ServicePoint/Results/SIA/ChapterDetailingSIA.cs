/*
 * Builds the detailing chapter of an HTML protocol from a ResultCheckViewModel supplied as
 * DataContext, rebuilding on each DataContext change. After a cast to IResULSDetailingSIA, an
 * Error-severity section yields only a heading and the filtered Error nonconformities. Otherwise
 * one combination is chosen, using the extreme combination or the first ULS or SLS combination per
 * ActualResultCombi. That combination drives every later table: the captioned summary, the
 * longitudinal, shear and, when flagged, prestressing provision tables, and the nonconformity
 * table.
 */
using System;
using System.Linq;
using System.Windows;
using PrideZa.Translation;
using GALVENO.UI.Common;
using GALVENO.Results.Checks;
using GALVENO.ConcServicePresentation.Presenters.SIA;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.Services.NonConformity;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.Services.Concrete.ServicePoint.Results.SIA;
using GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters;
using GALVENO.UI.Services.Concrete.ReinforcedSection;
using GALVENO.UI.Common.HtmlProtocol;

namespace GALVENO.UI.Services.Concrete.ServicePoint.Results.SIA
{
    public class ChapterDetailingSIA : HtmlProtocolChapter
    {
        public ChapterDetailingSIA()
        {
            DataContextChanged += new DependencyPropertyChangedEventHandler(OnDataContextChanged);
        }

        private static void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            (sender as ChapterDetailingSIA).SetItemsSource();
        }

        private void SetItemsSource()
        {
            // The view model is read into a local variable. Nothing is kept between DataContext
            // changes.
            ResultCheckViewModel result = DataContext as ResultCheckViewModel;
            // The SIA dictionary is merged before the table builders receive Resources.
            Resources.MergedDictionaries.Add(new ResourceDictionary()
            {
                Source = new Uri("pack://application:,,,/GALVENO.ConcServicePresentation;component/Presenters/ResultsPresentationSIA/DictionaryConcreteResultsSIA.xaml")
            });

            // The cast is to an interface, so any implementation of IResULSDetailingSIA is
            // accepted. Anything else leaves the chapter empty.
            IResULSDetailingSIA res = result.Result as IResULSDetailingSIA;

            if (res == null)
            {
                return;
            }
            
            //Detailing does have nonconformities. No other check is done
            if (res.NonConformityInSection.ExtremeSeverity == NonConformitySeverity.Error)
            {
                if (result.AddNonConformities)
                {
                    // The heading is written only when the filtered Error table will follow.
                    AddChapterDestription(PrideZa.Translation.Resources.DictionaryConcreteResultsString_ChapterNameDetailing,
                        1);
                    var temp = result.Result.NonConformityInSection.Clone();
                    temp.RemoveAllExcept(NonConformitySeverity.Error);
                    AddText(ProtocolHelpersCs
                        .WriteNonconformityTable(temp, result.Setup.NonConformity, true,
                            true).ToString(), PrideZa.Translation.Resources.DictionaryConcreteResultsString_TableNonconformity);
                }

                // Skips every detailing table for an Error result.
                return;
            }

            // The extreme combination is replaced by the first ULS or SLS combination only when
            // ActualResultCombi asks for it and that entry implements IResULSDetailingOneCombiSIA.
            // Otherwise the extreme combination stays.
            IResULSDetailingOneCombiSIA detailing = res.DetailingExtremeCombi;
            if (result.ActualResultCombi == ActualResultCombi.OnlyULS && res.CombiResults != null)
            {
                var tmpULS = res.CombiResults.FirstOrDefault(r => r.CombiType == GALVENO.Analysis.CombinationType.ULS);

                if (tmpULS != null && tmpULS is IResULSDetailingOneCombiSIA)
                {
                    detailing = tmpULS as IResULSDetailingOneCombiSIA;
                }
            }
            else if (result.ActualResultCombi == ActualResultCombi.OnlySLS && res.CombiResults != null)
            {
                var tmpSLS = res.CombiResults.FirstOrDefault(r => r.CombiType == GALVENO.Analysis.CombinationType.SLS);

                if (tmpSLS != null && tmpSLS is IResULSDetailingOneCombiSIA)
                {
                    detailing = tmpSLS as IResULSDetailingOneCombiSIA;
                }
            }

            //Detailing summary
            SimpleTable table = new HtmlTableSummaryDetailingSIA(detailing, Resources).Table();

            // The heading and summary table appear together, or not at all.
            if (table != null)
            {
                AddChapterDestription(PrideZa.Translation.Resources.DictionaryConcreteResultsString_ChapterNameDetailing,
                    1);

                // The caption is built from empty text. The combination prefix is added only when
                // a name exists.
                string explenatoryText = string.Empty;

                string nameOfCombiResult = result.ActualResutlCombinationName(detailing.CombiType);
                if (!nameOfCombiResult.Equals(string.Empty))
                {
                    explenatoryText += GALVENO.UI.Concrete.ServicePoint.Properties.Resources.ResultCombination +
                                       nameOfCombiResult;
                }

                // The angle goes on its own line after the name, or stands alone when there is no
                // name.
                if (detailing.CheckAngle.HasValue)
                {
                    if (!string.IsNullOrEmpty(explenatoryText))
                    {
                        explenatoryText += ProtocolHelpersCs.NewLine;
                    }

                    explenatoryText += new CheckAngleConverter().Convert(detailing.CheckAngle.Value,
                        typeof(string), null, System.Threading.Thread.CurrentThread.CurrentCulture).ToString();
                }

                // The table always receives the caption, which is empty when there is neither a
                // name nor an angle.
                AddTable(table, explenatoryText);
            }

            // NotApplicable skips all provision tables, but the nonconformity table below is still
            // written.
            if (res.Result != CheckResult.NotApplicable)
            {
                //Longitudinal detailing provisions
                SimpleTable longitudinalProvision = new HtmlTableDetailingLongitudinalReinforcementSIA(detailing,
                    Resources).Table();

                // Each provision table is added only when its builder returns non-null.
                if (longitudinalProvision != null)
                {
                    AddTable(longitudinalProvision, PrideZa.Translation.Resources.DictionaryConcreteResultsString_TableNameDetailingProvisionsLongitudinal);
                }

                //ShearPart
                SimpleTable shearProvision = new HtmlTableDetailingShearReinforcementSIA(detailing,
                    Resources).Table();

                if (shearProvision != null)
                {
                    AddTable(shearProvision, PrideZa.Translation.Resources.DictionaryConcreteResultsString_TableNameDetailingProvisionsShear);
                }

                //Prestressing Part
                if ((detailing.type & GALVENO.Design.Calculations.Reinforcement.ReinforcementType.Prestress) != 0 ||
                    (detailing.type & GALVENO.Design.Calculations.Reinforcement.ReinforcementType.PutOnCT) != 0)
                {
                    // Reached when detailing.type carries the Prestress flag, the PutOnCT flag, or
                    // both. Each flag is tested separately with a bitwise AND.
                    SimpleTable prestressProvision = new HtmlTableDetailingPrestressingReinforcementSIA(detailing,
                        Resources)
                        .Table();

                    if (prestressProvision != null)
                    {
                        AddTable(prestressProvision, PrideZa.Translation.Resources.DictionaryConcreteResultsString_TableNameDetailingProvisionsPrestressing);
                    }
                }
            }
            
            //Nonconformities
            if (result.AddNonConformities)
            {

                //Append nonconformites
                AddText(ProtocolHelpersCs.WriteNonconformityTable(detailing.NonConformityInSection, result.Setup.NonConformity, true, true).ToString(),
                    PrideZa.Translation.Resources.DictionaryConcreteResultsString_TableNonconformity);

            }
        }
    }
}
