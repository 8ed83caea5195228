/*
 * Builds the brittle failure chapter of an HTML protocol each time the chapter's DataContext
 * changes. The constructor subscribes to DataContextChanged, and the static handler forwards to
 * SetItemsSource. SetItemsSource merges the EC2 result dictionary into Resources and reads the
 * ResultCheckViewModel from DataContext. It then appends a heading, tables and text through
 * AddChapterDestription, AddTable and AddText, so the order of the calls in that method is the
 * order of the content in the protocol.
 */
namespace GALVENO.UI.Services.Concrete.ServicePoint.Results.Ec2
{
    using GALVENO.ConcServicePresentation.Presenters;
    using GALVENO.Services.Concrete.ServicePoint.Results;
    using GALVENO.Services.Concrete.ServicePoint.Results.Ec2;
    using GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters;
    using GALVENO.Services.NonConformity;
    using GALVENO.UI.Common;
    using GALVENO.UI.Common.HtmlProtocol.Helpers;
    using System;
    using System.Windows;

    /// <summary>
    /// Represents HTML chapter for EC2 brittle failure result.
    /// </summary>
    public class ChapterBrittleFailureEC2 : HtmlProtocolChapter
    {
        /// <summary>
        /// Assigned from DataContext in SetItemsSource and read there for the reference point, the
        /// nonconformity setup and the AddNonConformities flag.
        /// </summary>
        private ResultCheckViewModel result;

        /// <summary>
        /// Initializes a new instance of the <see cref="ChapterBrittleFailureEC2"/> class.
        /// </summary>
        public ChapterBrittleFailureEC2()
        {
            this.DataContextChanged += new DependencyPropertyChangedEventHandler(OnDataContextChanged);
        }

        private static void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            (sender as ChapterBrittleFailureEC2).SetItemsSource();
        }

        private void SetItemsSource()
        {
            // This runs before any table is built, because every table constructor below receives
            // this.Resources.
            this.Resources.MergedDictionaries.Add(
                new ResourceDictionary { Source = new Uri("pack://application:,,,/GALVENO.ConcServicePresentation;component/Presenters/ResultsPresentationsEc2/DictionaryConcreteResultsEc2.xaml") });

            this.result = this.DataContext as ResultCheckViewModel;
            // Only a ResSLSBrittleFailureEC2 result produces content. Any other result type
            // returns before the heading, which leaves the chapter empty.
            if (!(this.result.Result is ResSLSBrittleFailureEC2 res))
            {
                return;
            }

            this.AddChapterDestription(PrideZa.Translation.Resources.DictionaryConcreteResultsString_ChapterNameBrittleFailure, 1);

            // When the section's most severe nonconformity is ErrorWrongResult, the chapter holds
            // only the heading and, if enabled, the error table. No force or check tables are
            // written.
            if (res.NonConformityInSection.ExtremeSeverity == NonConformitySeverity.ErrorWrongResult)
            {
                if (this.result.AddNonConformities)
                {
                    var nc = this.result.Result.NonConformityInSection.Clone();
                    // Leaves only the ErrorWrongResult entries in the value returned by Clone.
                    nc.RemoveAllExcept(NonConformitySeverity.ErrorWrongResult);
                    var s2 = nc.WriteNonconformityTable(this.result.Setup.NonConformity, true).ToString();
                    this.AddText(s2, PrideZa.Translation.Resources.DictionaryConcreteResultsString_TableNonconformity);
                }

                return;
            }

            // Pairs the design forces Fd with the same forces moved by ForceHelper.Move to the
            // view model's ReferencePoint.
            var tableRecalculatedInternalForces = new HtmlTableForceRelatedToCss(res.Fd, ForceHelper.Move(res.Fd, this.result.ReferencePoint), this.Resources).Table();
            if (tableRecalculatedInternalForces != null)
            {
                this.AddTable(tableRecalculatedInternalForces, PrideZa.Translation.Resources.DictionaryConcreteResultsString_RecalculatedInternalForcesTo);
            }

            // The summary, resistance, input and area tables are written only when
            // AreAllCombinationsNull reports false for NotInputCombinations.
            if (!CombinationValidatorHelper.AreAllCombinationsNull(res.NotInputCombinations))
            {
                var tableBrittleFailureSummary = new HtmlTableBrittleFailureSummary(res, this.Resources).Table();
                if (tableBrittleFailureSummary != null)
                {
                    this.AddTable(tableBrittleFailureSummary);
                }

                var tableCheckSix1_109 = new HtmlTableBrittleFailureResistance(res, this.Resources).Table();
                if (tableCheckSix1_109 != null)
                {
                    this.AddTable(tableCheckSix1_109, PrideZa.Translation.Resources.DictionaryConcreteResultsString_TableNameBrittleFailureCheck6_1_109);
                }

                var tableInputParameters = new HtmlTableBrittleFailureInputParameters(res, this.Resources).Table();
                if (tableInputParameters != null)
                {
                    this.AddTable(tableInputParameters, PrideZa.Translation.Resources.DictionaryConcreteResultsString_TableNameBrittleFailureInputParameters6_1_109);
                }

                // The area table is added only when CalculationResult is
                // ResultReducedPrestress.Yes.
                if (res.CalculationResult == ResultReducedPrestress.Yes)
                {
                    var tableCheckSix1_109Area = new HtmlTableBrittleFailureArea(res, this.Resources).Table();
                    if (tableCheckSix1_109Area != null)
                    {
                        this.AddTable(tableCheckSix1_109Area, PrideZa.Translation.Resources.DictionaryConcreteResultsString_TableNameBrittleFailureCheck6_1_109_110);
                    }
                }
            }

            // This unfiltered nonconformity table is added even when the check tables above were
            // skipped.
            if (this.result.AddNonConformities)
            {
                var s2 = res.NonConformityInSection.WriteNonconformityTable(this.result.Setup.NonConformity, true).ToString();
                this.AddText(s2, PrideZa.Translation.Resources.DictionaryConcreteResultsString_TableNonconformity);
            }
        }
    }
}
