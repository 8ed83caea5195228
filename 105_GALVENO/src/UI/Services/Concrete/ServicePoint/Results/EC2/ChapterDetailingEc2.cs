/*
 * Builds the EC2 detailing chapter of an HTML concrete check protocol whenever the chapter's data
 * context changes. SetItemsSource reads a result view model and merges a presentation resource
 * dictionary that the table builders receive. It then picks one combination's detailing result and
 * adds content through the base chapter's AddChapterDestription, AddTable and AddText. A section
 * whose worst non-conformity is an error gets only an error table. Otherwise the chapter shows a
 * summary, provision tables when the check did not pass, and the non-conformities of the chosen
 * combination.
 */
using System;
using System.Threading;
using System.Windows;
using GALVENO.ConcServicePresentation.Presenters;
using GALVENO.ConcServicePresentation.Presenters.Ec2;
using GALVENO.ConcServicePresentation.Presenters.ResultsPresentations;
using GALVENO.Results.Checks;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.Services.Concrete.ServicePoint.Results.Ec2;
using GALVENO.Services.NonConformity;
using GALVENO.Services.Setup;
using GALVENO.UI.Common;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.UI.Concrete.ServicePoint.Properties;
using GALVENO.UI.Services;
using GALVENO.UI.Services.Concrete.ReinforcedSection;
using GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters;
using GALVENO.UI.Services.Converters;
using GALVENO.UI.Services.Presenters;
using PrideZa.Translation;
using PrideZa.Diagnostics;
using SimpleTable = GALVENO.UI.Common.HtmlProtocol.SimpleTable;

namespace GALVENO.UI.Services.Concrete.ServicePoint.Results.Ec2
{
    public class ChapterDetailingEc2 : HtmlProtocolChapter
    {
        /// <summary>
        /// Nothing is rendered at construction; every later DataContext assignment runs
        /// SetItemsSource through this subscription.
        /// </summary>
        public ChapterDetailingEc2()
        {
            DataContextChanged += OnDataContextChanged;
        }

        /// <summary>
        /// The null-conditional call does nothing when the sender is not a ChapterDetailingEc2.
        /// </summary>
        private static void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
           (sender as ChapterDetailingEc2)?.SetItemsSource();
        }

        /// <summary>
        /// Adds the whole chapter content from DataContext, reading the view model's combination
        /// choice, annex code and non-conformity settings.
        /// </summary>
        private void SetItemsSource()
        {
            ResultCheckViewModel result = DataContext as ResultCheckViewModel;
            

            IResULSDetailingEC2 resDetailing = result.Result as IResULSDetailingEC2;

            // The dictionary is merged before the detailing type check, so it is added even when
            // the result is not a detailing result and nothing else is rendered.
            this.Resources.MergedDictionaries.Add(new ResourceDictionary()
                {
                    Source = new Uri(@"pack://application:,,,/GALVENO.ConcServicePresentation;component/Presenters/ResultsPresentationsEc2/DictionaryConcreteResultsEc2.xaml")
                });

            if (resDetailing == null) return;

            // An Error severity in the section replaces all result tables. The heading and error
            // table appear only when the view model requests non-conformities; either way the
            // method returns here.
            if (resDetailing.NonConformityInSection.ExtremeSeverity == NonConformitySeverity.Error)
            {
                if (result.AddNonConformities)
                {
                    AddChapterDestription(PrideZa.Translation.Resources.DictionaryConcreteResultsString_ChapterNameDetailing, 1);
                    // The cloned list is reduced to Error entries only, so the table matches the
                    // reason the results were suppressed.
                    var nc = result.Result.NonConformityInSection.Clone();
                    nc.RemoveAllExcept(NonConformitySeverity.Error);
                    AddText(ProtocolHelpersCs.WriteNonconformityTable(nc, result.Setup.NonConformity).ToString(), PrideZa.Translation.Resources.DictionaryConcreteResultsString_TableNonconformity);
                }

                return;
            }

            // Starts from the extreme combination. TwoResults switches to the LoadCase1 entry and
            // ThreeResults to the LoadCase2 entry. The switch happens only when that entry exists
            // and implements the EC2 detailing interface; otherwise the extreme combination stays.
            IResULSDetailingOneCombiEC2 detailing = resDetailing.DetailingExtremeCombi;
            if (result.ActualResultCombi == ActualResultCombi.TwoResults && resDetailing.CombiResults != null)
            {
                IResOneCombiBase combi = resDetailing.CombiResults.Find(r => r.CombiType == Analysis.CombinationType.LoadCase1);
                if (combi != null && combi is IResULSDetailingOneCombiEC2)
                {
                    detailing = combi as IResULSDetailingOneCombiEC2;
                }
            }
            else if (result.ActualResultCombi == ActualResultCombi.ThreeResults && resDetailing.CombiResults != null)
            {
                IResOneCombiBase combi = resDetailing.CombiResults.Find(r => r.CombiType == Analysis.CombinationType.LoadCase2);
                if (combi != null && combi is IResULSDetailingOneCombiEC2)
                {
                    detailing = combi as IResULSDetailingOneCombiEC2;
                }
            }

            var summary = new HtmlTableSummaryDetailingEc2(detailing, this.Resources).Table();
            // The chapter heading is added only with a summary table, so a null summary leaves the
            // later tables without that heading.
            if (summary != null)
            {
                AddChapterDestription(PrideZa.Translation.Resources.DictionaryConcreteResultsString_ChapterNameDetailing, 1);
                // The title joins the combination caption and the check-angle text with
                // ProtocolHelpersCs.NewLine; the separator is added only when both parts are
                // present, and the title stays empty when neither is.
                string title = string.Empty;
                string combiName = result.ActualResutlCombinationName(detailing.CombiType);

                if (!string.IsNullOrEmpty(combiName))
                {
                    title += UI.Concrete.ServicePoint.Properties.Resources.ResultCombination + combiName;
                }
                if (detailing.CheckAngle.HasValue)
                {
                    if (!string.IsNullOrEmpty(title))
                        title += ProtocolHelpersCs.NewLine;
                    title += new CheckAngleConverter().Convert(detailing.CheckAngle.Value, typeof(String), null, Thread.CurrentThread.CurrentCulture).ToString();
                }

                this.AddTable(summary, title,
                    false, true);
            }

            // Detailed provision tables appear only when the overall detailing result is anything
            // other than Passed.
            if (resDetailing.Result != CheckResult.Passed)
            {
                SimpleTable tableLongReinfDetailing = new HtmlTableDetailingLongitudinalReinforcementEc2(detailing,
                    this.Resources, result.AnnexCode).Table();
                if (tableLongReinfDetailing != null)
                {
                    this.AddTable(tableLongReinfDetailing,
                        PrideZa.Translation.Resources.DictionaryConcreteResultsString_TableNameDetailingProvisionsLongitudinal,
                        false, true);
                }

                SimpleTable tableShearReinfReinfDetailing = new HtmlTableDetailingShearReinforcementEc2(detailing,
                    this.Resources, result.AnnexCode).Table();
                if (tableShearReinfReinfDetailing != null)
                {
                    this.AddTable(tableShearReinfReinfDetailing,
                        PrideZa.Translation.Resources.DictionaryConcreteResultsString_TableNameDetailingProvisionsShear,
                        false, true);

                    // The extra BS column table is added only after a non-null shear table, and
                    // only for BS annex columns with fck above 50.0e6 that have stirrup distance
                    // data.
                    if (result.AnnexCode == NationalAnnexCode.BS && detailing.MemberType == GALVENO.StructModel.Structure.MemberType.Column
                        && detailing.fck.IsGreater(50.0e6)
                        && detailing.ColumnStirrupsDistancesBS != null)
                    {
                        // The caption comes from the detailing type converter with the
                        // MaxShearReinfDistanceColumn parameter. A unit suffix is cut just after
                        // the space before " [". For example, "Spacing [mm]" gives idx 7 and keeps
                        // "Spacing ".
                        string name = new CheckDetailingTypeEc2Converter().Convert(detailing.type, null, "MaxShearReinfDistanceColumn", null).ToString();
                        // remove units
                        int idx = name.IndexOf(" [");

                        if (idx > -1)
                            name = name.Substring(0, idx + 1);

                        name += " - BS NA 9.5.3 (3)";
                        SimpleTable tableShearReinfReinfDetailing2 = new HtmlTableDetailingShear_NA_9_5_3_3_Ec2(detailing.ColumnStirrupsDistancesBS, this.Resources).Table();
                        this.AddTable(tableShearReinfReinfDetailing2, name, false, true);
                    }

                }

                // The prestressing table is shown when either prestressing-related detailing flag
                // is set on the combination's check type.
                if (detailing.type.HasFlag(CheckTypeFlag.Detailing3DPrestressing) || detailing.type.HasFlag(CheckTypeFlag.Detailing3DMinBmd))
                {
                    SimpleTable tablePrestressingReinfDetailing = new HtmlTableDetailingPrestressingReinforcementEc2(
                        detailing, this.Resources).Table();
                    if (tablePrestressingReinfDetailing != null)
                    {
                        this.AddTable(tablePrestressingReinfDetailing,
                            PrideZa.Translation.Resources.DictionaryConcreteResultsString_TableNameDetailingProvisionsPrestressing,
                            false, true);
                    }
                }

                SimpleTable tableIntermediateResultsDetailing = new HtmlTableDetailingIntermediateResultsEc2(detailing, this.Resources).Table();
                if (tableIntermediateResultsDetailing != null)
                {
                    this.AddTable(tableIntermediateResultsDetailing,
                        PrideZa.Translation.Resources.DictionaryConcreteResultsString_TableNameDetailingIntermediateResults,
                        false, true);
                }
            }
            // These non-conformities come from the chosen combination's detailing, not from the
            // section-level result tested at the top.
            if (result.AddNonConformities)
            {
                this.AddText(ProtocolHelpersCs.WriteNonconformityTable(detailing.NonConformityInSection, result.Setup.NonConformity).ToString(), PrideZa.Translation.Resources.DictionaryConcreteResultsString_TableNonconformity);
            }
        }
    }
}
