/*
 * Builds the capacity chapter of the SIA results protocol from the ResultCheckViewModel set as
 * DataContext, rebuilding whenever the DataContext changes. If the section's worst nonconformity
 * is an Error, only the chapter heading and an Error-only nonconformity table are written.
 * Otherwise one combination result is chosen and these tables are added in order: recalculated
 * forces, summary, design resistances, the optional second-order column table and the section
 * checks. Slab reinforcement layers and that combination's nonconformities follow.
 */
namespace GALVENO.UI.Services.Concrete.ServicePoint.Results.SIA
{
    using GALVENO.Concrete.SingleCheckProject.Protocol;
    using GALVENO.Services.Concrete.ServicePoint.Results;
    using GALVENO.Services.Concrete.ServicePoint.Results.SIA;
    using GALVENO.UI.Common.HtmlProtocol;
    using GALVENO.UI.Common.HtmlProtocol.Helpers;
    using GALVENO.UI.Services.Concrete.ReinforcedSection;
    using ConcServicePresentation.Presenters;
    using PrideZa.Translation;
    using System;
    using System.Linq;
    using System.Threading;
    using System.Windows;

    public class ChapterCapacitySIA : HtmlProtocolChapter
    {
        /// <summary>
        /// Holds the view model from the last DataContext change, or null if the new DataContext is
        /// not a ResultCheckViewModel.
        /// </summary>
        private ResultCheckViewModel result;

        public ChapterCapacitySIA()
            : base()
        {
            // Every later DataContext change rebuilds the chapter through SetItemsSource.
            this.DataContextChanged += new DependencyPropertyChangedEventHandler(OnDataContextChanged);
        }

        private static void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            (sender as ChapterCapacitySIA).SetItemsSource();
        }

        private void SetItemsSource()
        {
            // The concrete results dictionary is merged before any table is built, because each
            // table builder below receives this.Resources.
            Resources.MergedDictionaries.Add(new ResourceDictionary() { Source = new Uri("pack://application:,,,/GALVENO.ConcServicePresentation;component/Presenters/ResultsPresentations/DictionaryConcreteResults.xaml") });

            result = DataContext as ResultCheckViewModel;
            // The chapter is written only when the result is a ResULSDiagramCapacitySIA, and
            // returns silently when the view model or its result is missing or of another type.
            ResULSDiagramCapacitySIA check = result?.Result as ResULSDiagramCapacitySIA;

            if (check == null)
            {
                return;
            }
            else if (check.NonConformityInSection.ExtremeSeverity == GALVENO.Services.NonConformity.NonConformitySeverity.Error)
            {
                // With an Error in the section, no force or capacity tables are written, whatever
                // combination is selected.
                if (result.AddNonConformities)
                {
                    AddChapterDestription(PrideZa.Translation.Resources.DictionaryConcreteResultsString_ChapterNameCapacity, 1);
                    var nonconf = result.Result.NonConformityInSection.Clone();
                    // RemoveAllExcept is applied to the clone, so the table lists only the Error
                    // entries.
                    nonconf.RemoveAllExcept(GALVENO.Services.NonConformity.NonConformitySeverity.Error);
                    AddText(ProtocolHelpersCs.WriteNonconformityTable(nonconf, result.Setup.NonConformity, true, true).ToString(), PrideZa.Translation.Resources.DictionaryConcreteResultsString_TableNonconformity);
                }

                return;
            }

            /* Warning - all is in extreme combination */
            IResOneCombiBase cmb = check.ExtremeCombi;

            // The extreme combination is the default. For SLS the first LoadCombination entry
            // replaces it, and for ULS the first CapacityCombination entry does. The replacement
            // happens only when that entry is a ResULSDiagramCapacityOneCombiSIA.
            if (result.ActualResultCombi == ActualResultCombi.SLS && (check.CombiResults != null))
            {
                /* combination */
                IResOneCombiBase cmbSLS = check.CombiResults.FirstOrDefault<IResOneCombiBase>(r => r.CombiType == GALVENO.Analysis.CombinationType.LoadCombination);
                if (cmbSLS != null && cmbSLS is ResULSDiagramCapacityOneCombiSIA combiObject)
                {
                    cmb = combiObject;
                }
            }
            else if (result.ActualResultCombi == ActualResultCombi.ULS && (check.CombiResults != null))
            {
                /* combination */
                IResOneCombiBase cmbULS = check.CombiResults.FirstOrDefault<IResOneCombiBase>(r => r.CombiType == GALVENO.Analysis.CombinationType.CapacityCombination);
                if (cmbULS != null && cmbULS is ResULSDiagramCapacityOneCombiSIA combiObject)
                {
                    cmb = combiObject;
                }
            }

            /* recalculated req forces */
            SimpleTable tableRecalcInternaforces = new ConcServicePresentation.Presenters.HtmlTableForceRelatedToCss(cmb.Fd, Converters.ForceHelper.Move(cmb.Fd, result.ReferencePoint), this.Resources).Table();
            if (tableRecalcInternaforces != null)
            {
                AddTable(tableRecalcInternaforces, PrideZa.Translation.Resources.DictionaryConcreteResultsString_RecalculatedInternalForcesTo, false);
            }

            /* summary */
            SimpleTable tbSum = new HtmlTableSummaryCapacity(cmb as ResULSDiagramCapacityOneCombiSIA, this.Resources, result.Setup as GALVENO.Services.Setup.Concrete.IConcSetup).Table();
            // The chapter heading is written after the recalculated forces table, so that table
            // comes before the heading in the protocol.
            AddChapterDestription(PrideZa.Translation.Resources.DictionaryConcreteResultsString_ChapterNameCapacity, 1);
            string name = result.ActualResutlCombinationName(cmb.CombiType);

            /* extra info from design combinations */
            string headId = GALVENO.UI.Concrete.ServicePoint.Properties.Resources.ResultCombination + name;
            // For example, with a non-empty combination name and a check angle, the heading is
            // ResultCombination plus the name, then a new line, then the angle text in the current
            // thread culture.
            if (cmb.CheckAngle.HasValue)
            {
                if (!string.IsNullOrEmpty(headId))
                {
                    headId += ProtocolHelpersCs.NewLine;
                }

                headId += new UI.Services.Concrete.ServicePoint.Results.Converters.CheckAngleConverter().Convert(cmb.CheckAngle.Value, typeof(string), null, Thread.CurrentThread.CurrentCulture).ToString();
            }

            // When the combination name is empty, the summary table gets no heading at all, even
            // if a check angle was appended.
            if (!name.Equals(string.Empty))
            {
                AddTable(tbSum, headId);
            }
            else
            {
                AddTable(tbSum, null);
            }

            /* results */
            SimpleTable tbResult = new HtmlTableResistanceForces(cmb as ResULSDiagramCapacityOneCombiSIA, this.Resources).Table();
            if (tbResult != null)
            {
                AddTable(tbResult, PrideZa.Translation.Resources.DictionaryConcreteResultsString_TableNameCapacityDesignResistnace, false);
            }

            /* results 2 order effect column*/
            if ((cmb as ResULSDiagramCapacityOneCombiSIA).ResColumnForcesSia != null)
            {
                SimpleTable tbRecalcInternalforces = new Results.SIA.HtmlTableResRecalcForcesColumnSia((cmb as ResULSDiagramCapacityOneCombiSIA).ResColumnForcesSia, Resources).Table();
                if (tbRecalcInternalforces != null)
                {
                    AddTable(tbRecalcInternalforces, PrideZa.Translation.Resources.DictionaryConcreteResultsString_TableNameRecalculationInternalForces, false);
                }
            }

            /* extreme maches */
            if (result.TypePresentCurrentResult == TypePresentResult.Extreme)
            {
                // The section-checks layout is chosen by whether the extreme combination has
                // column forces, not the chosen combination.
                if ((check.ExtremeCombi as ResULSDiagramCapacityOneCombiSIA).ResColumnForcesSia != null)
                {
                    SimpleTable tableSec = new HtmlTableColumnSectionCapacitySIA(this.Resources, check).Table();
                    if (tableSec != null)
                    {
                        AddTable(tableSec, PrideZa.Translation.Resources.DictionaryConcreteResultsString_HeaderSectionChecks, false);
                    }
                }
                else
                {
                    SimpleTable tableSec = new HtmlTableSectionCapacitySIA(this.Resources, check).Table();
                    if (tableSec != null)
                    {
                        AddTable(tableSec, PrideZa.Translation.Resources.DictionaryConcreteResultsString_HeaderSectionChecks, false);
                    }
                }
            }

            HtmlDocumentBlocks.SlabReinforcemenLayers(this, check as IExtremeResultsOnCSS, result.ReinfSection);

            /* nonconformities*/
            if (result.AddNonConformities)
            {
                // Unlike the Error branch, this lists every nonconformity of the chosen
                // combination, without filtering.
                AddText(ProtocolHelpersCs.WriteNonconformityTable(cmb.NonConformityInSection, result.Setup.NonConformity, true, true).ToString(), PrideZa.Translation.Resources.DictionaryConcreteResultsString_TableNonconformity);
            }
        }
    }
}
