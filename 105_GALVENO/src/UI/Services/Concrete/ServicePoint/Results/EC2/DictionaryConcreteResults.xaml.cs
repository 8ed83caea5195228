/*
 * Builds creep and shrinkage explanation rows for protocol tables. The static helpers map a
 * result's runtime type to a CreepAndShrinkageTables value and wrap it in a CSTableEC2Explanation
 * row group. Creep results choose ECCreep or ECRefCreep by their Automatic flag, stage creep maps
 * to ECStage, shrinkage maps to Shrinkage, and any other type gets an empty TableRowGroup.
 * TableExplanation puts that group into an ExplanationTable. The section's SetItemsSource runs on
 * each DataContext change and uses TableExplanation for the first entry of a bound list of
 * time-interval results, adding a header and the table when the table has rows.
 */
using GALVENO.ConcServicePresentation.Presenters;
using GALVENO.Services.Concrete.ServicePoint.Calculations;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.UI.Common;
using GALVENO.UI.Services.Concrete.FlowPresentation;
using System.Windows;
using System.Windows.Documents;
using CommonTable1 = PrideZa.Translation.Resources;

namespace GALVENO.UI.Services.Concrete.ServicePoint.Results.Ec2
{
    public class CreepAndShrinkageTableEC2Explanations : Section
    {
        #region Members

        /// <summary>
        /// ResultCheckViewModel
        /// </summary>
        private GALVENO.Services.Concrete.ServicePoint.Results.ResultCheckViewModel result;

        #endregion





        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public CreepAndShrinkageTableEC2Explanations()
        {
            DataContextChanged += OnDataContextChanged;
        }
        #endregion



        #region Public functions

        /// <summary>
        /// Create row for explanation table
        /// </summary>
        public static ExplanationTable TableExplanation(ResCreepAndShrinkageOneTimeInterval result)
        {
            // Generation runs after AddRange, so the table holds the single row group; for an
            // unmatched result type the group is empty, and callers can check IsTableEmpty.
            ExplanationTable explanationPart = new ExplanationTable();
            explanationPart.AddRange(CTableRowExplanation(result));
            explanationPart.GenerateExplanationTable();
            return explanationPart;
        }

        /// <summary>
        /// Create row for explanation table
        /// </summary>
        public static TableRowGroup TableRowExplanation(CreepAndShrinkageTables creepAndShrinkageTables)
        {
            // This overload skips the type mapping and uses whatever table kind the caller passes.
            return new CSTableEC2Explanation(creepAndShrinkageTables);
        }

        /// <summary>
        /// Create row for explanation table
        /// </summary>
        public static TableRowGroup CTableRowExplanation(ResCreepAndShrinkageOneTimeInterval result)
        {
            // The type tests run in order and the first match wins, so a result that matches more
            // than one test gets the row group of the earliest one.
            if (result is ResCreep)
            {
                // Example: an automatic creep result gets ECCreep; a creep result with Automatic
                // false gets ECRefCreep.
                if (result.Automatic)
                    return new CSTableEC2Explanation(CreepAndShrinkageTables.ECCreep);
                else
                    return new CSTableEC2Explanation(CreepAndShrinkageTables.ECRefCreep);
            }
            else if (result is ResCreepStage)
            {
                return new CSTableEC2Explanation(CreepAndShrinkageTables.ECStage);
            }
            else if (result is ResShrinkage)
            {
                return new CSTableEC2Explanation(CreepAndShrinkageTables.Shrinkage);
            }
            // The empty group produces no rows, so an unmatched type gives an explanation table
            // that reports itself empty.
            return new TableRowGroup();
        }




        /// <summary>
        /// Create row for explanation table
        /// </summary>
        public static TableRowGroup ITableRowExplanation(IResCreepAndShrinkageOneTimeInterval result)
        {
            // Applies the same mapping and test order as CTableRowExplanation to the interface
            // types, so callers holding interfaces get the same table kinds.
            if (result is IResCreep)
            {
                if (result.Automatic)
                    return new CSTableEC2Explanation(CreepAndShrinkageTables.ECCreep);
                else
                    return new CSTableEC2Explanation(CreepAndShrinkageTables.ECRefCreep);
            }
            else if (result is IResCreepStage)
            {
                return new CSTableEC2Explanation(CreepAndShrinkageTables.ECStage);
            }
            else if (result is IResShrinkage)
            {
                return new CSTableEC2Explanation(CreepAndShrinkageTables.Shrinkage);
            }
            return new TableRowGroup();
        }

        #endregion

        #region EventHandlers

        /// <summary>
        /// OnDataContextChanged
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private static void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            ((CreepAndShrinkageTableEC2Explanations)sender).SetItemsSource();
        }

        #endregion

        #region Private functions
        /// <summary>
        /// SetItemsSource: connect objects + data
        /// </summary>
        private void SetItemsSource()
        {
            var res = DataContext as System.Collections.Generic.List<ResCreepAndShrinkageOneTimeInterval>;
            // Clearing before the guards leaves the section without blocks for a null list, an
            // empty list or a list whose first entry is null.
            Blocks.Clear();
            if (res == null)
                return;
            // Only res[0] is used below. Example: a list of three intervals gives explanation rows
            // for the first interval alone.
            if (res.Count == 0 || res[0] == null) return;
            // Clearing first keeps a single copy of the concrete results dictionary across
            // repeated DataContext changes.
            Resources.MergedDictionaries.Clear();
            Resources.MergedDictionaries.Add(new ResourceDictionary()
            {
                Source = new System.Uri(@"pack://application:,,,/GALVENO.ConcServicePresentation;component/Presenters/ResultsPresentations/DictionaryConcreteResults.xaml")
            });
            result = DataContext as GALVENO.Services.Concrete.ServicePoint.Results.ResultCheckViewModel;
            var tableExplanation = TableExplanation(res[0]);
            if (!tableExplanation.IsTableEmpty)
            {
                // The header and the table are added only together, so an empty table leaves no
                // header without content.
                Blocks.Add(FlowDocumentHelpers.CreateSectionHeader(CommonTable1.DictionaryConcreteResultsString_TableNameCreepCoefficient));
                Blocks.Add(tableExplanation.Table);
            }
        }

        #endregion

    }
}
