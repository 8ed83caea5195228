using System;
using System.Linq;
using System.Threading;
using System.Windows;
using GALVENO.ConcServicePresentation.Presenters;
using GALVENO.ConcServicePresentation.Presenters.Ec2;
using GALVENO.Results.Checks;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.Services.Concrete.ServicePoint.Results.Ec2;
using GALVENO.Services.NonConformity;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.UI.Services.Concrete.ReinforcedSection;
using GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters;

namespace GALVENO.UI.Services.Concrete.ServicePoint.Results.Ec2
{
    public partial class ChapterInteractionEc2
    {
        /// <summary>
        /// Builds the chapter of the interaction of shear, torsion and bending (EN 1992-1-1 6.3.2)
        /// from the result in the data context, as the shear and torsion chapters do: the
        /// combination's forces, the summary, the concrete, longitudinal and shear reinforcement
        /// parts of the check, and the nonconformities.
        /// </summary>
        private void SetItemsSource()
        {
            var content = DataContext as ResultCheckViewModel;
            if (content == null)
            {
                return;
            }

            Resources.MergedDictionaries.Add(new ResourceDictionary() { Source = new Uri("pack://application:,,,/CI.ConcServicePresentation;component/Presenters/ResultsPresentationsEC2/DictionaryConcreteResultsEc2.xaml") });

            // Any result whose combinations are not interaction checks leaves the chapter empty.
            var check = content.Result as IResListChecks;
            if (check == null)
            {
                return;
            }

            if (check.NonConformityInSection.ExtremeSeverity == NonConformitySeverity.Error)
            {
                if (content.AddNonConformities)
                {
                    AddChapterDestription(GALVENO.UI.Concrete.ServicePoint.Properties.Resources.InteractionCheck, 1);
                    var nonconformities = check.NonConformityInSection.Clone();
                    nonconformities.RemoveAllExcept(NonConformitySeverity.Error);
                    AddText(ProtocolHelpersCs.WriteNonconformityTable(nonconformities, content.Setup.NonConformity, true, true).ToString(), PrideZa.Translation.Resources.DictionaryConcreteResultsString_TableNonconformity, false);
                }

                return;
            }

            // The decisive combination, or the one of the chosen combination type where the
            // result holds it.
            var combi = check.ExtremeCombi as IResULSInteractionOneCombiEC2;
            if (content.ActualResultCombi == ActualResultCombi.FundamentalCombination && check.CombiResults != null)
            {
                var found = check.CombiResults.FirstOrDefault(c => c.CombiType == GALVENO.Analysis.CombinationType.Fundamental) as IResULSInteractionOneCombiEC2;
                if (found != null)
                {
                    combi = found;
                }
            }
            else if (content.ActualResultCombi == ActualResultCombi.AccidentalCombination && check.CombiResults != null)
            {
                var found = check.CombiResults.FirstOrDefault(c => c.CombiType == GALVENO.Analysis.CombinationType.AccidentalCombination) as IResULSInteractionOneCombiEC2;
                if (found != null)
                {
                    combi = found;
                }
            }

            if (combi == null)
            {
                return;
            }

            var forcesTable = new HtmlTableForceRelatedToCss(combi.Fd, ForceHelper.Move(combi.Fd, content.ReferencePoint), Resources).Table();
            if (forcesTable != null)
            {
                AddTable(forcesTable, PrideZa.Translation.Resources.DictionaryConcreteResultsString_RecalculatedInternalForcesTo, false);
            }

            // A slab reinforced in two directions has its own summary.
            bool slab = content.ReinfSection != null && content.ReinfSection.TwoWaySlabSection();
            var summaryTable = slab ? new HtmlTableSummaryInteractionSlabEc2(combi, Resources).Table() : new HtmlTableSummaryInteractionEc2(combi, Resources).Table();
            if (summaryTable != null)
            {
                AddChapterDestription(GALVENO.UI.Concrete.ServicePoint.Properties.Resources.InteractionCheck, 1);
                string caption = string.Empty;
                string combiName = content.ActualResutlCombinationName(combi.CombiType);
                if (!combiName.Equals(string.Empty))
                {
                    caption += GALVENO.UI.Concrete.ServicePoint.Properties.Resources.ResultCombination + combiName;
                }

                if (combi.CheckAngle != null)
                {
                    if (!string.IsNullOrEmpty(caption))
                    {
                        caption += ProtocolHelpersCs.NewLine;
                    }

                    caption += new CheckAngleConverter().Convert(combi.CheckAngle.Value, typeof(string), null, Thread.CurrentThread.CurrentCulture).ToString();
                }

                AddTable(summaryTable, caption, false);
            }

            // A check that was not made has no parts to show; its nonconformities still follow.
            if (combi.Result != CheckResult.IsDisabled)
            {
                var concreteTable = new HtmlTableInteractionResultsConcreteEc2(combi, Resources).Table();
                if (concreteTable != null)
                {
                    AddTable(concreteTable, GALVENO.UI.Concrete.ServicePoint.Properties.Resources.TableDetailedCheckOfConcrete, false);
                }

                var longitudinalTable = new HtmlTableInteractionResultsLongitudinalReinforcementEc2(combi, Resources).Table();
                if (longitudinalTable != null)
                {
                    AddTable(longitudinalTable, GALVENO.UI.Concrete.ServicePoint.Properties.Resources.TableNameShearInteractionLongitudinalReinforcement, false);
                }

                var shearTable = new HtmlTableInteractionResultsShearReinforcementEc2(combi, Resources).Table();
                if (shearTable != null)
                {
                    AddTable(shearTable, GALVENO.UI.Concrete.ServicePoint.Properties.Resources.TableNameShearInteractionShearReinforcement, false);
                }
            }

            if (content.AddNonConformities)
            {
                AddText(ProtocolHelpersCs.WriteNonconformityTable(combi.NonConformityInSection, content.Setup.NonConformity, true, true).ToString(), PrideZa.Translation.Resources.DictionaryConcreteResultsString_TableNonconformity, false);
            }
        }
    }
}
