/*
 * View model for one 2D member in the steel check presentation. It wraps the selected beam check,
 * labels the member by its id and keeps the check results, one per calculator. SomePropertyChanged
 * raises a notification for all properties, so bound views re-read every value after the model
 * changes.
 */
using System.Collections.Generic;
using System.Linq;

using CI.Common;
using GALVENO.MessageClientServiceFace;
using GALVENO.Results.Front;

using GALVENO.UI.Common.Base;
using GALVENO.UI.StructModel;

using CI.Common.Protocol;
using GALVENO.Results.Checks;

using GALVENO.StructModel.Structure;

namespace GALVENO.ServiceOnePresentation
{
    /// <summary>
    /// Summary description for Member2DViewModel.
    /// </summary>
    public class Member2DViewModel : NotifyPropertyChangedImpl, IMember2DViewModel
    {
        private ISelectedBeamCheck checkbeam;
		GALVENO.StructModel.IStructuralModel structModel;
		GALVENO.Services.Common.IServiceInputParam sip;

        // Result check
        IList<IResultCheckBase> checkResults = new List<IResultCheckBase>();
        /// <summary>
        /// Tracks the calculator ids already added, so each calculator contributes at most one
        /// result to checkResults.
        /// </summary>
        IDictionary<System.Guid, bool> checkResultsGuid = new Dictionary<System.Guid, bool>();

        public Member2DViewModel(GALVENO.Services.Common.IServiceInputParam sip,
			ISelectedBeamCheck checkbeam)
        {
			this.sip = sip;
			this.structModel = sip.StructuralModel;
			this.checkbeam = checkbeam;
            int id = checkbeam.Beam.Id;
            // The label is always "S" plus the beam id, for example "S7" for id 7, whatever the
            // member's name.
            Description = "S" + id;
        }

        #region IMember2DViewModel interface

        public ISelectedBeamCheck BeamCheck
        {
            get { return checkbeam; }
            set { checkbeam = value; }
        }

        public void ClearCheckResults()
        {
            checkResultsGuid.Clear();
            checkResults.Clear();
        }

        /// <summary>
        /// Add check result
        /// </summary>
        /// <param name="check"></param>
        public void AddCheckResults(IResultCheckBase check)
        {
            // The first result for a CalculatorId wins; duplicates are dropped until
            // ClearCheckResults empties both collections.
            if (!checkResultsGuid.ContainsKey(check.CalculatorId))
            {
                checkResultsGuid.Add(check.CalculatorId, true);
                checkResults.Add(check);
            }
        }

        /// <summary>
        /// Check results and asociated values
        /// </summary>
        public System.Collections.IEnumerable CheckResultsInfo
        {
            get { return checkResults; }
        }

        public bool IsCalculated
        {
            get
            {
                // Any non-null results object on the beam check marks the member as calculated.
                if (BeamCheck.Results != null)
                    return true;
                else
                    return false;
            }
        }

        // Is run when some property of Member is changed (SetModel from WPF)
        public void SomePropertyChanged()
        {
            // An empty property name notifies that all properties have changed.
            RaisePropertyChanged(string.Empty);
        }

        public string Description { get; set; }
        #endregion
        private GALVENO.StructModel.Libraries.CrossSection.ICrossSection getCSS()
        {
            // Reads the begin cross-section of the first element after casting the beam to
            // IMember1D; First throws when there are no elements.
            var el1d = (BeamCheck.Beam as IMember1D).Elements1D.First<IElement1D>();
            if (el1d.CrossSectionBegin == null)
                return null;
            return el1d.CrossSectionBegin;
        }

        private int getActCSS()
        {
            // Gives -1 when the first element has no begin cross-section, otherwise that
            // cross-section's id.
            var el1d = (BeamCheck.Beam as IMember1D).Elements1D.First<IElement1D>();
            if (el1d.CrossSectionBegin == null)
                return -1;
            return el1d.CrossSectionBegin.Id;
        }
    }
}
