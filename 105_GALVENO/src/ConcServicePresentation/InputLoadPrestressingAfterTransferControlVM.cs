/*
 * Backs the after-transfer prestress table of a staged section. Each Loads read filters the
 * section's TendonStress to PrestressingUserInput records and orders them by time. Ties are
 * ordered by the first component's id, or by the record's own id when it has none. Each record is
 * wrapped in a new InputLoadPrestressAfterTransferVM. Edit, BeginMultiEdit and EndMultiEdit decide
 * when the stages object is notified.
 */
using GALVENO.Analysis;
using CI.Common;
using GALVENO.Concrete.SingleCheckProject;
using GALVENO.ConcServicePresentation.Presenters;
using System.Linq;
using System.Windows;

namespace GALVENO.ConcServicePresentation
{
    public class InputLoadPrestressingAfterTransferControlVM
    {
        InputLoadsActionStages inputLoadsActionStages;
        UI.Concrete.ServicePoint.SingleCheckViewModel viewModel;

        /// <summary>
        /// Cleared between BeginMultiEdit and EndMultiEdit so that single edits don't notify one by
        /// one; EndMultiEdit then notifies once for the batch.
        /// </summary>
        bool canDeleteResults;

        public InputLoadPrestressingAfterTransferControlVM(Services.Concrete.ServicePoint.ISingleCheckSection selectedSingleCheckSection, UI.Concrete.ServicePoint.SingleCheckViewModel viewModel)
        {
            this.inputLoadsActionStages = ((StagedSection)selectedSingleCheckSection).ActionStages;
            this.viewModel = viewModel;
            this.canDeleteResults = true;
        }

        public bool EnableForceTable
        {
            get
            {
                return viewModel.IsStandAloneRCS;
            }
        }

        public bool CanDeleteResults => canDeleteResults;

        public object[] Loads
        {
            get
            {
                var data = inputLoadsActionStages.TendonStress
                    .Where(c => c.LoadType == LoadType.PrestressingUserInput)
                    .OrderBy(c => c.Time)
                    .ThenBy(c => c.Components.Any() ? c.Components.First().Id : c.Id)
                    .ToList();
                int count = data.Count;
                object[] objectDataCollection = new object[count];
                for (int i = 0; i < count; i++)
                {
                    objectDataCollection[i] = new InputLoadPrestressAfterTransferVM(data[i]);
                }
                return objectDataCollection;
            }
        }

        internal void Edit()
        {
            if (canDeleteResults)
            {
                // Skipped while a multi-edit is open; the pending change is raised once by
                // EndMultiEdit.
                inputLoadsActionStages.NotifyPropertyChanged(null);
            }
        }

        internal void BeginMultiEdit()
        {
            canDeleteResults = false;
        }

        internal void EndMultiEdit()
        {
            canDeleteResults = true;
            inputLoadsActionStages.NotifyPropertyChanged(null);
        }
    }
}
