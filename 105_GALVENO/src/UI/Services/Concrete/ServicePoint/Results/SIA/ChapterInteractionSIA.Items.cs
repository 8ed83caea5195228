using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using GALVENO.Analysis;
using GALVENO.ConcServicePresentation.Presenters;
using GALVENO.ConcServicePresentation.Presenters.SIA;
using GALVENO.Results.Checks;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.Services.Concrete.ServicePoint.Results.SIA;
using GALVENO.Services.NonConformity;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.UI.Services.Concrete.ReinforcedSection;
using GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters;
using TranslationResources = PrideZa.Translation.Resources;

namespace GALVENO.UI.Services.Concrete.ServicePoint.Results.SIA
{
    public partial class ChapterInteractionSIA
    {
        /// <summary>
        /// Builds the chapter of the interaction of shear, torsion and bending (SIA 262) from the
        /// result in the data context, as the shear and torsion chapters do: the combination's
        /// forces, the summary, the concrete, longitudinal and shear reinforcement parts of the
        /// check, and the nonconformities.
        /// </summary>
        private void SetItemsSource()
        {
            var content = DataContext as ResultCheckViewModel;
            if (content == null)
            {
                return;
            }

            Resources.MergedDictionaries.Add(new ResourceDictionary() { Source = new Uri("pack://application:,,,/GALVENO.ConcServicePresentation;component/Presenters/ResultsPresentationSIA/DictionaryConcreteResultsSia.xaml") });

            // Any result whose combinations are not interaction checks leaves the chapter empty.
            var check = content.Result as IResListChecks;
            if (check == null)
            {
                return;
            }

            if (check.NonConformityInSection.ExtremeSeverity == NonConformitySeverity.WrongType)
            {
                if (content.AddNonConformities)
                {
                    this.AddChapterDestription(GALVENO.UI.Concrete.ServicePoint.Properties.Resources.InteractionCheck);
                    var nonConf = check.NonConformityInSection.Clone();
                    nonConf.RemoveAllExcept(NonConformitySeverity.WrongType);
                    base.AddText(nonConf.WriteNonconformityTable(content.Setup.NonConformity, true, true).ToString(), TranslationResources.DictionaryConcreteResultsString_TableNonconformity);
                }

                return;
            }

            // The decisive combination, or the one of the chosen combination type where the
            // result holds it.
            var extremCombi = check.ExtremeCombi as IResULSInteractionOneCombiSIA;
            if (content.ActualResultCombi == ActualResultCombi.Fundamental && check.CombiResults != null)
            {
                var combi = check.CombiResults.FirstOrDefault(r => r.CombiType == CombinationType.Fundamental) as IResULSInteractionOneCombiSIA;
                if (combi != null)
                    extremCombi = combi;
            }
            else if (content.ActualResultCombi == ActualResultCombi.SLS && check.CombiResults != null)
            {
                var combi = check.CombiResults.FirstOrDefault(r => r.CombiType == CombinationType.SLS) as IResULSInteractionOneCombiSIA;
                if (combi != null)
                    extremCombi = combi;
            }

            if (extremCombi == null)
                return;

            var tableForces = new HtmlTableForceRelatedToCss(extremCombi.Fd, ForceHelper.Move(extremCombi.Fd, content.ReferencePoint), Resources).Table();
            if (tableForces != null)
                AddTable(tableForces, TranslationResources.DictionaryConcreteResultsString_RecalculatedInternalForcesTo);

            // A slab reinforced in two directions has its own summary.
            bool slab = content.ReinfSection != null && content.ReinfSection.TwoWaySlabSection();
            var table = slab ? new HtmlTableSummaryInteractionSlabSIA(extremCombi, Resources).Table() : new HtmlTableSummaryInteractionSIA(extremCombi, Resources).Table();
            if (table != null)
            {
                this.AddChapterDestription(GALVENO.UI.Concrete.ServicePoint.Properties.Resources.InteractionCheck);

                string description = string.Empty;
                string combiName = content.ActualResutlCombinationName(extremCombi.CombiType);
                if (!combiName.Equals(string.Empty))
                    description += GALVENO.UI.Concrete.ServicePoint.Properties.Resources.ResultCombination + combiName;

                if (extremCombi.CheckAngle != null)
                {
                    if (!string.IsNullOrEmpty(description))
                    {
                        description += ProtocolHelpersCs.NewLine;
                    }

                    description += new CheckAngleConverter().Convert(extremCombi.CheckAngle.Value, typeof(string), null, CultureInfo.CurrentCulture).ToString();
                }

                AddTable(table, description);
            }

            // A check that was not made has no parts to show; its nonconformities still follow.
            if (extremCombi.Result != CheckResult.A)
            {
                var tableConcrete = new HtmlTableInteractionResultsConcreteSIA(extremCombi, Resources).Table();
                if (tableConcrete != null)
                    AddTable(tableConcrete, GALVENO.UI.Concrete.ServicePoint.Properties.Resources.TableDetailedCheckOfConcrete);

                var tableLongitudinal = new HtmlTableInteractionResultsLongitudinalReinforcementSIA(extremCombi, Resources).Table();
                if (tableLongitudinal != null)
                    AddTable(tableLongitudinal, GALVENO.UI.Concrete.ServicePoint.Properties.Resources.TableNameShearInteractionLongitudinalReinforcement);

                var tableShear = new HtmlTableInteractionResultsShearReinforcementSIA(extremCombi, Resources).Table();
                if (tableShear != null)
                    AddTable(tableShear, GALVENO.UI.Concrete.ServicePoint.Properties.Resources.TableNameShearInteractionShearReinforcement);
            }

            if (content.AddNonConformities)
                base.AddText(extremCombi.NonConformityInSection.WriteNonconformityTable(content.Setup.NonConformity, true, true).ToString(), TranslationResources.DictionaryConcreteResultsString_TableNonconformity);
        }
    }
}
