/*
 * View model for one 1D member in the steel check presentation. It wraps the selected beam check
 * and exposes the member's name, length, cross-section and calculation state. It also holds the
 * check results, deduplicated per calculator, and lets the UI read or change the member's steel
 * design group. Changing the design group goes through MemberDesignGroupTools and raises change
 * notifications for the group and for the assignability flag, so bound views refresh both.
 */
using System;
using System.Collections.Generic;

using System.Linq;

using CI.Common;

using CI.Common.CheckMember;
using CI.DataModel;
using GALVENO.MessageClientServiceFace;
using GALVENO.Results.Front;
using GALVENO.SWCO;

using GALVENO.UI.Common.Base;
using GALVENO.UI.StructModel;

using CI.Common.Protocol;
using GALVENO.Results.Checks;

using GALVENO.StructModel.Structure;
using GALVENO.StructModel.Libraries.Material;
using StructuralModelTools;

namespace GALVENO.ServiceOnePresentation
{
    /// <summary>
    /// Summary description for Member1DViewModel.
    /// </summary>
    public class Member1DViewModel : NotifyPropertyChangedImpl, IMember1DViewModel
    {
        private ISelectedBeamCheck checkbeam;
		GALVENO.StructModel.IStructuralModel structModel;
		GALVENO.Services.Common.IServiceInputParam sip;
        /// <summary>
        /// The list passed into the constructor is only stored in this field.
        /// </summary>
        List<IMember1DViewModel> lst;

        // Result check
        IList<IResultCheckBase> checkResults = new List<IResultCheckBase>();
        /// <summary>
        /// Records which calculator ids already have a result, so AddCheckResults can skip repeats
        /// in constant time.
        /// </summary>
        IDictionary<Guid, bool> checkResultsGuid = new Dictionary<Guid, bool>();

        public Member1DViewModel(GALVENO.Services.Common.IServiceInputParam sip, 
			IDesignMember desMember, 
			ISelectedBeamCheck checkbeam, 
			List<IMember1DViewModel> lst)
        {
			this.sip = sip;
			this.structModel = sip.StructuralModel;
			this.checkbeam = checkbeam;
            int id = checkbeam.Beam.Id;
            this.lst = lst;
            DesignMember = desMember;

            // Falls back to "M" plus the beam id when the name is null or empty; for example, an
            // unnamed beam with id 12 is shown as "M12".
            Description = String.IsNullOrEmpty(checkbeam.Beam.Name) ? "M" + id : checkbeam.Beam.Name;
        }

        #region IMember1DViewModel interface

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
            // Only the first result per CalculatorId is kept; later results from the same
            // calculator are ignored until ClearCheckResults runs.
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

        public double CSSCheckValue
        {
            get { return 0; }
        }

        public bool CSSIsCalculated
        {
            get
            {
                return false;
            }
        }

        public double LengthOfBeam
        {
            get
            {
                IMember1D member1D = BeamCheck.Beam as IMember1D;
                double length = 0;
                // Sums the lengths of the line segments of all elements; for example, segments of
                // 2.5 and 3.0 give 5.5, and a member with no elements gives 0.
                foreach (var elm in member1D.Elements1D)
                {
                    length += CI.Geometry3D.GeomOperation.GetLength(elm.LineSegment);
                }
                return length;
            }

        }

		/// <summary>
		/// cross section name
		/// </summary>
		public string CSSName
		{
			// Returns an empty string when the first element has no begin cross-section.
			get { var css = getCSS(); return css != null ? css.Name : String.Empty; }
			set { }
		}

		public bool IsCalculated
        {
            get
            {
                // The member counts as calculated once its beam check holds any results object.
                if (BeamCheck.Results != null)
                    return true;
                else
                    return false;
            }
        }

        public string Description { get; set; }

        public GALVENO.SWCCCheckData.IDesignOptionSteelData DesignGroup
        {
            get
            {
                // Reads the design option currently linked to this member from the model's
                // container storage.
                return MemberDesignGroupTools.GetDesignOptionSteelData(structModel.ContainerStorage, BeamCheck.Beam as IMember1D);
            }

            set
            {
                // The design member is looked up again on every assignment, so the cached value
                // follows the current model.
                this.DesignMember = MemberDesignGroupTools.GetDesignMember(this.structModel, BeamCheck.Beam);

                // With no design member, the group is left unchanged and only the assignability
                // flag is re-raised.
                if (this.DesignMember == null)
                {
                    // kvuli aktualizaci pripadneho nealokovaneho clenu
                    this.RaisePropertyChanged("MemberCanBeAssignedToDesignGroup");
                    return;
                }

				MemberDesignGroupTools.ChangeDesignGroup(this. sip, value, this.DesignMember);
                
                this.RaisePropertyChanged("DesignGroup");
                this.RaisePropertyChanged("MemberCanBeAssignedToDesignGroup");
            }
        }

        public IEnumerable<GALVENO.SWCCCheckData.IDesignOptionSteelData> DesignGroupList
        {
            get
            {
                // Offers every design option of this type stored in the model as a choice.
                return structModel.ContainerStorage.GetContainer<GALVENO.SWCCCheckData.IDesignOptionSteelData>();
            }
        }

        public bool MemberCanBeAssignedToDesignGroup
        {
            get
            {
                if (this.DesignMember == null)
                {
                    return false;
                }
                // nicmene, design group muze byt prirazena pouze jednomu typu konstrukce
                if (this.DesignMember.Members.Count > 0)
                {
                    // Only the first member of the design member, and only its first element,
                    // decide the answer; a member that is not 1D is rejected.
                    var mem = this.DesignMember.Members[0] as IMember1D;

                    if (mem == null)
                    {
                        return false;
                    }

                    // The material of the first component of the begin cross-section must be
                    // steel; any other material makes the member not assignable.
                    if (!(mem.Elements1D[0].CrossSectionBegin.Components.Items[0].Material is IMatSteel))
                    {
                        return false;
                    }
                }

                // A design member with no members is treated as assignable.
                return true;
            }
        }

        public bool IsUniform
        {
            get { return BeamCheck.IsUniform; }
        }

        #endregion
        public void Refresh()
        {
            // An empty property name tells WPF bindings that every property has changed.
            this.RaisePropertyChanged("");
        }

        private GALVENO.StructModel.Libraries.CrossSection.ICrossSection getCSS()
        {
            // First throws when the member has no elements, so callers rely on each 1D member
            // having at least one.
            var el1d = (BeamCheck.Beam as IMember1D).Elements1D.First<IElement1D>();
            if (el1d.CrossSectionBegin == null)
                return null;
            return el1d.CrossSectionBegin;
        }

        private int getActCSS()
        {
            var el1d = (BeamCheck.Beam as IMember1D).Elements1D.First<IElement1D>();
            if (el1d.CrossSectionBegin == null)
                return -1;
            // Returns -1 when the first element has no begin cross-section; otherwise returns that
            // cross-section's id.
            return el1d.CrossSectionBegin.Id;
        }

        private IDesignMember DesignMember
        {
            get;
            set;
        }
    }
}
