/*
 * Backs the prestress increments table. The constructor resolves the member's time axis chosen by
 * the section's DesignMemberTimeAxisIndex. Each Loads read keeps only PrestressLoad entries whose
 * time equals a time-axis point flagged Prestressing, orders them by time and then load type, and
 * wraps each in a new InputLoadPrestressVM. Edit and the multi-edit pair control when the stages
 * object is notified.
 */
using CI.Common;
using GALVENO.Concrete.SingleCheckProject;
using GALVENO.ConcServicePresentation.Presenters;
using GALVENO.ConcServicePresentation.Validation;
using GALVENO.Material;
using GALVENO.Services.Concrete;
using System;
using System.Linq;
using System.Windows;
using CIUI = GALVENO.UI.Concrete.ServicePoint;

namespace GALVENO.ConcServicePresentation
{
    public class InputLoadPrestressingIncrementsControlVM 
    {
        InputLoadsActionStages inputLoadsActionStages;
        ITimeAxis timeAxis;
        UI.Concrete.ServicePoint.SingleCheckViewModel viewModel;

        bool canDeleteResults;

        public InputLoadPrestressingIncrementsControlVM(Services.Concrete.ServicePoint.ISingleCheckSection selectedSingleCheckSection, UI.Concrete.ServicePoint.SingleCheckViewModel viewModel)
        {
            this.inputLoadsActionStages = ((StagedSection)selectedSingleCheckSection).ActionStages;
            // The section must be a StagedSection; the time axis is fetched once, here, and reused
            // by every Loads read.
            this.timeAxis = ((StagedSection)selectedSingleCheckSection).CheckMember.GetAttribute<Services.MemberData.Concrete.IConcreteMemberData>().GetTimeAxis(selectedSingleCheckSection.DesignMemberTimeAxisIndex);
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
                // This query is lazy, so Contains enumerates the time axis again for each load,
                // and a load's time must match a flagged time exactly, since the doubles are
                // compared by equality.
                var increParciales = timeAxis.Times.Where(c => c.Prestressing).Select(c => c.Time);
                var data = inputLoadsActionStages.PrestressLoad.ToList().Where(c => increParciales.Contains(c.Time))
                    .OrderBy(c => c.Time)
                    .ThenBy(c => c.LoadType)
                    .ToList();
                int count = data.Count;
                object[] objectDataCollection = new object[count];
                for (int i = 0; i < count; i++)
                {
                    // Rows use the view model's current project and SelectedCheckSection, not the
                    // section given to the constructor.
                    objectDataCollection[i] = new InputLoadPrestressVM(data[i],viewModel.Project, viewModel.SelectedCheckSection as Services.Concrete.ServicePoint.ISectionBase);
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
