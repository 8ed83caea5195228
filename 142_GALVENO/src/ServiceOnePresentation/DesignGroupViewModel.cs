/*
 * Wraps one steel design option and its design group for display. Its check and buckling switches
 * are bindable properties that read and write the option object directly and raise change
 * notifications. On construction it scans the supplied member view models and keeps the group
 * member with the highest utilization. GroupCheckValue and GroupIsCalculated are derived from that
 * chosen member, and section and material names come from the group's first member.
 */
using System.Collections.Generic;
using System.Linq;
using CI.Common;
using CI.Common.CheckMember;
using CI.DataModel;
using GALVENO.Services;
using GALVENO.Services.Steel.EN;
using GALVENO.StructModel.Structure;
using GALVENO.StructModel;
using GALVENO.UI.StructModel;
using GeometryGym.StructuralModel;

namespace GALVENO.ServiceOnePresentation
{
    public class DesignGroupViewModel : NotifyPropertyChangedImpl
    {
        private IContainerStorage containerStorage;
        private IStructuralModel structModel;
        /// <summary>
        /// Held as the EN-specific interface; every settings property below goes through it, so
        /// edits land on the option object itself rather than on a copy.
        /// </summary>
        private IDesignOptionsSteelDataEN designGroup;
        /// <summary>
        /// Group whose persistent id is matched against each member's check member in CalcValues;
        /// when null, the name properties return empty and CalcValues does nothing.
        /// </summary>
        private IDesignGroup ig;

        private string name;
        private double maxCheck;
        /// <summary>
        /// Member with the highest utilization, or null when none qualified or some group member
        /// has no results yet.
        /// </summary>
        private IMember1DViewModel member1DViewModel;



        public DesignGroupViewModel(IStructuralModel structModel, SWCCCheckData.IDesignOptionSteelData designGroup,
            IDesignGroup ig, IList<IMember1DViewModel> lst)
        {
            this.containerStorage = structModel.ContainerStorage();
            this.structModel = structModel;
            this.designGroup = designGroup as IDesignOptionsSteelDataEN;
            this.ig = ig;
            this.name = "TODO[NMO]LTBParameters_Name_" + designGroup.GetZinfPersistentId().ToString();
            this.maxCheck = 0;
            this.member1DViewModel = null;
            // Runs the initial selection so GroupCheckValue and GroupIsCalculated are meaningful
            // right after construction.
            this.CalcValues(containerStorage, lst);
        }


        public IDesignOptionsSteelDataEN Model
        {
            get {
                return designGroup;
            }
            set
            {
                designGroup = value;
            }
        }

        public string Name
        {
            get {
                return designGroup.GetName();
            }
        }
        public bool SupressDeflectionCheck
        {
            get
            {
                return designGroup.IsSupressDeflectionCheck();
            }
            set
            {
                // Writes straight into the option object, and the notification lets bound controls
                // refresh; the other switches below follow the same pattern.
                designGroup.SetSupressDeflectionCheck(value);
                OnPropertyChanged("SupressDeflectionCheck");
            }
        }

        public string CssName
        {
            get
            {
                if(ig != null)
                {
                    if (ig.GetMemberCount() == 0)
                        return string.Empty;
                    // Only the first design member of the group and its first member's first
                    // segment are inspected, so a group with mixed sections shows just the first
                    // one's name.
                    IDesignMember dm = ig.GetMembers().First() as IDesignMember;
                    if (dm.GetMembers().Count > 0)
                        return (dm.GetMembers()[0] as IMember1D).GetSegment(0).GetSection().GetCrossSection().GetName();
                }
                return "";
            }
        }

        public string MatName
        {
            get
            {
                if (ig != null)
                {
                    if (ig.GetMemberCount() == 0)
                        return string.Empty;
                    IDesignMember dm = ig.GetMembers().First() as IDesignMember;
                    if (dm.GetMembers().Count > 0)
                        return (dm.GetMembers()[0] as IMember1D).GetSegment(0).GetSection().GetCrossSection().GetParts()[0].GetMaterial().GetMaterialData().GetName();
                }
                return "";
            }
        }
        
        public bool SuppressBStabilityCheck
        {
            get
            {
                return designGroup.IsSuppressBStabilityCheck();
            }
            set
            {
                designGroup.SetSuppressBStabilityCheck(value);
                OnPropertyChanged("SuppressBStabilityCheck");
            }
        }

        public bool SuppressPlasticCheck
        {
            get
            {
                return designGroup.IsSuppressPlasticCheck();
            }
            set
            {
                designGroup.SetSuppressPlasticCheck(value);
                OnPropertyChanged("SuppressPlasticCheck");
            }
        }
        public bool UseCheckSettingsFromProjectSetup
        {
            get
            {
                return designGroup.IsUseCheckSettingsFromProjectSetup();
            }
            set
            {
                designGroup.SetUseCheckSettingsFromProjectSetup(value);
                OnPropertyChanged("UseCheckSettingsFromProjectSetup");
            }
        }
        public bool UseBucklingSettingsFromProjectSetup
        {
            get
            {
                return designGroup.IsUseBucklingSettingsFromProjectSetup();
            }
            set
            {
                designGroup.SetUseBucklingSettingsFromProjectSetup(value);
                OnPropertyChanged("UseBucklingSettingsFromProjectSetup");
            }
        }

        public bool SwayYY
        {
            get
            {
                return designGroup.IsSwayYY();
            }
            set
            {
                designGroup.SetSwayYY(value);
                OnPropertyChanged("SwayYY");
            }
        }

        public bool SwayZZ
        {
            get
            {
                return designGroup.IsSwayZZ();
            }
            set
            {
                designGroup.SetSwayZZ(value);
                OnPropertyChanged("SwayZZ");
            }
        }

        
         public SWCCCheckData.MemberTypeForDeflectionCheck MemberTypeForDeflectionCheck
        {
            get
            {
                return designGroup.GetMemberTypeForDeflectionCheck();
            }
            set
            {
                designGroup.SetMemberTypeForDeflectionCheck(value);
                OnPropertyChanged("MemberTypeForDeflectionCheck");
            }
        }
         public LoadingIfluence LoadInfluence
        {
            get
            {
                // Maps the option's stored calculation type to the LoadingIfluence enum for
                // binding.
                return designGroup.GetCalculationType().ToCalculationTypes();
            }
            set
            {
                // Converts the enum back onto the calculation-type object held by the option,
                // changing that object in place rather than replacing it.
                designGroup.GetCalculationType().SetCalculationTypes(value);
                OnPropertyChanged("LoadInfluence");
            }
        }
        public double GroupCheckValue
        {
            get {
                // Reads total utilization from the member chosen by CalcValues, giving 0 when
                // nothing was chosen or it has no result components.
                if (member1DViewModel != null)
                    if (member1DViewModel.Model != null)
                        if (member1DViewModel.Model.GetCheckResultComponents() != null)
                            return member1DViewModel.Model.GetCheckResultComponents().GetTotalUtilization();
                return 0;
            }
        }
        public bool GroupIsCalculated
        {
            get
            {
                // Same null chain as GroupCheckValue, so this is false whenever that property
                // falls back to 0.
                if (member1DViewModel == null || member1DViewModel.Model == null ||
                    member1DViewModel.Model.GetCheckResultComponents() == null)
                    return false;
                return true;
            }
        }

        public void CalcValues(IContainerStorage containerStorage, IList<IMember1DViewModel> lst)
        {
            // Returning early leaves maxCheck and member1DViewModel as they were, which after
            // construction is 0 and null.
            if (ig == null)
                return;
            if (ig.GetMemberCount() == 0)
                return;

            maxCheck = 0;
            member1DViewModel = null;
            bool foundValue = true;
            foreach (IMember1DViewModel m1DVM in lst)
            {
                IMember1D member1D = m1DVM.Model.GetMember1D() as IMember1D;
                if(member1D != null)
                {
                    IDesignMember designMember = structModel.GetDesignMember(member1D);
                    ICheckMember cCheckMember = structModel.GetCheckMember(designMember);
                    if(cCheckMember != null)
                    {
                        // Only members whose check member shares the group's persistent id belong
                        // to this group; the others in the list are skipped.
                        if(cCheckMember.GetZinfPersistentId() == ig.GetZinfPersistentId())
                        {
                            if(m1DVM.Model.GetCheckResultComponents() != null)
                            {
                                // The 1e-06 margin requires a strict gain. For utilizations 0.8,
                                // 0.8000005 and 0.9 in that order, 0.8 is taken first (0 <
                                // 0.799999), 0.8000005 does not replace it, and 0.9 does. A member
                                // at or below 1e-06 is never selected, so a group with only zero
                                // utilizations stays unselected.
                                if (maxCheck < m1DVM.Model.GetUtilization() - 1e-06)
                                {
                                    member1DViewModel = m1DVM;
                                    maxCheck = m1DVM.Model.GetUtilization();
                                }
                            }
                            else
                            {
                                // One uncalculated member makes the whole group count as not
                                // calculated, so the selection is cleared and the scan stops.
                                foundValue = false;
                                member1DViewModel = null;
                                break;

                            }
                        }
                    }
                }
                if (!foundValue)
                    break;
            }
        }




    }
}
