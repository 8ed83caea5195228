/*
 * Backs the table of total prestress loads. Unlike the increments control, Loads takes every
 * PrestressLoad entry with no time filter, orders the entries by time and then load type, and
 * wraps each in a new InputLoadPrestressVM. The rows are rebuilt on every read, and edits reach
 * the stored loads through the wrappers. Edit, BeginMultiEdit and EndMultiEdit gate the change
 * notification.
 */
using CI.Common;
using GALVENO.Concrete.SingleCheckProject;
using GALVENO.ConcServicePresentation.Presenters;
using GALVENO.ConcServicePresentation.Validation;
using GALVENO.Material;
using System.Linq;
using System.Windows;
using CIUI = GALVENO.UI.Concrete.ServicePoint;

namespace GALVENO.ConcServicePresentation
{
    public class InputLoadPrestressingTotalControlVM
    {
        InputLoadsActionStages inputLoadsActionStages;
        UI.Concrete.ServicePoint.SingleCheckViewModel viewModel;

        /// <summary>
        /// While false, Edit raises nothing; EndMultiEdit sets it back and raises a single change
        /// for the whole batch.
        /// </summary>
        bool canDeleteResults;

        public InputLoadPrestressingTotalControlVM(Services.Concrete.ServicePoint.ISingleCheckSection selectedSingleCheckSection, UI.Concrete.ServicePoint.SingleCheckViewModel viewModel)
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
                var data = inputLoadsActionStages.PrestressLoad.ToList()
                    .OrderBy(c => c.Time)
                    .ThenBy(c => c.LoadType)
                    .ToList();
                int count = data.Count;
                object[] objectDataCollection = new object[count];
                for (int i = 0; i < count; i++)
                {
                    // Each row gets the view model's current project and SelectedCheckSection,
                    // which InputLoadPrestressVM casts to StagedSection to get the reference
                    // point.
                    objectDataCollection[i] = new InputLoadPrestressVM(data[i], viewModel.Project, viewModel.SelectedCheckSection as Services.Concrete.ServicePoint.ISectionBase);
                }
                return objectDataCollection;
            }
        }

        internal void Edit()
        {
            if (canDeleteResults)
            {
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
