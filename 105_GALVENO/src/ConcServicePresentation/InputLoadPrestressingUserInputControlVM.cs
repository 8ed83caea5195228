/*
 * Backs the table of user-entered prestress values per tendon. Loads filters TendonStress to
 * PrestressingUserInput records and orders them by time, then by the first component's id, or the
 * record's own id when it has no components. Each record is wrapped in a new
 * InputLoadPrestressUserVM. Calls are expected as BeginMultiEdit, any number of Edit calls, then
 * EndMultiEdit, which raises one change for the batch.
 */
using GALVENO.Analysis;
using CI.Common;
using GALVENO.Concrete.SingleCheckProject;
using GALVENO.ConcServicePresentation.Presenters;
using GALVENO.Material;
using System.Linq;
using System.Windows;

namespace GALVENO.ConcServicePresentation
{
    public class InputLoadPrestressingUserInputControlVM 
    {
        InputLoadsActionStages inputLoadsActionStages;
        UI.Concrete.ServicePoint.SingleCheckViewModel viewModel;

        bool canDeleteResults;

        public InputLoadPrestressingUserInputControlVM(Services.Concrete.ServicePoint.ISingleCheckSection selectedSingleCheckSection, UI.Concrete.ServicePoint.SingleCheckViewModel viewModel)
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

        /// <summary>
        /// Exposes the flag so the view can tell whether a multi-edit is open.
        /// </summary>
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
                    objectDataCollection[i] = new InputLoadPrestressUserVM(data[i]);
                }
                return objectDataCollection;
            }
        }

        internal void Edit()
        {
            if (canDeleteResults)
            {
                // A single edit notifies at once unless a multi-edit is open.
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
