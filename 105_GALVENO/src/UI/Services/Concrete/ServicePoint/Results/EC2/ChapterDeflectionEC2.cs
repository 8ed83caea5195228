/*
 * Builds the deflection chapter of an HTML protocol whenever the DataContext changes. The wiring
 * is the same as in the other result chapters: the constructor hooks DataContextChanged, the
 * handler calls SetItemsSource, and that method merges the EC2 dictionary and casts DataContext to
 * ResultCheckViewModel. It writes content only for a ResSLSDeflectionEC2 result. After the heading
 * it chooses between a no-forces summary and the span-to-depth tables, and it ends with the
 * optional nonconformity table.
 */
namespace GALVENO.UI.Services.Concrete.ServicePoint.Results.Ec2
{
    using GALVENO.ConcServicePresentation.Presenters;
    using GALVENO.ConcServicePresentation.Presenters.Ec2;
    using GALVENO.Services.Concrete.ServicePoint.Results.Ec2;
    using GALVENO.UI.Common;
    using GALVENO.UI.Common.HtmlProtocol.Helpers;
    using System;
    using System.Windows;
    using GALVENO.Services.Concrete.ServicePoint.Results;

    /// <summary>
    /// Represents HTML chapter for EC2 deflection result.
    /// </summary>
    public class ChapterDeflectionEC2 : HtmlProtocolChapter
    {
        private ResultCheckViewModel result;

        /// <summary>
        /// Initializes a new instance of the <see cref="ChapterDeflectionEC2"/> class.
        /// </summary>
        public ChapterDeflectionEC2()
        {
            this.DataContextChanged += new DependencyPropertyChangedEventHandler(OnDataContextChanged);
        }

        private static void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            (sender as ChapterDeflectionEC2).SetItemsSource();
        }

        private void SetItemsSource()
        {
            this.Resources.MergedDictionaries.Add(
                new ResourceDictionary { Source = new Uri("pack://application:,,,/GALVENO.ConcServicePresentation;component/Presenters/ResultsPresentationsEc2/DictionaryConcreteResultsEc2.xaml") });

            this.result = this.DataContext as ResultCheckViewModel;
            // Any other result type returns before the heading is added, so the chapter stays
            // empty.
            if (!(this.result.Result is ResSLSDeflectionEC2 res))
            {
                return;
            }

            this.AddChapterDestription(PrideZa.Translation.Resources.DictionaryConcreteResultsString_ChapterNameDeflection, 1);

            // When AreAllCombinationsNull reports true, HtmlTableSummaryNoForces is the only
            // table. Unlike the brittle failure chapter, there is no early exit on
            // ErrorWrongResult here.
            if (CombinationValidatorHelper.AreAllCombinationsNull(res.NotInputCombinations))
            {
                var tableDeflectionNoForce = new HtmlTableSummaryNoForces(res, this.Resources).Table();
                if (tableDeflectionNoForce != null)
                {
                    this.AddTable(tableDeflectionNoForce);
                }
            }
            else
            {
                // The summary table and the check table below are both built from
                // ResSLSDeflectionCheckByLimitSpanToDepthEC2.
                var tableSummary = new HtmlTableSummaryDeflectionEC2(res.ResSLSDeflectionCheckByLimitSpanToDepthEC2, this.Resources).Table();
                if (tableSummary != null)
                {
                    this.AddTable(tableSummary);
                }

                var tableChapter = new HtmlTableCheckByLimitSpanToDepthEC2(res.ResSLSDeflectionCheckByLimitSpanToDepthEC2, this.Resources).Table();
                if (tableChapter != null)
                {
                    this.AddTable(tableChapter);
                }
            }

            // Whether this table is written depends only on AddNonConformities, not on the branch
            // taken above.
            if (this.result.AddNonConformities)
            {
                var s2 = res.NonConformityInSection.WriteNonconformityTable(this.result.Setup.NonConformity, true).ToString();
                this.AddText(s2, PrideZa.Translation.Resources.DictionaryConcreteResultsString_TableNonconformity);
            }
        }
    }
}
