/*
 * View models over strength and stress check result wrappers, built on the generic check-result
 * base. UlsStrengthCheckResDataVM and StressCheckResDataVM each turn the wrapper's sub-results
 * into detail lists, built once on first read and then cached, plus a current item per list that
 * defaults to the list's first element. A Type label names which sub-result the wrapper carries,
 * testing them in a fixed order. The other two classes add nothing to the base members.
 */
namespace DRDModeler.DRDPlugIn
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using DRDModeler;

    public class UlsStrengthCheckResDataVM : BaseCheckResDataVM<UlsStrengthCheckResDataWr>
    {
        /// <summary>
        /// Each list field caches a copy of one wrapper detail collection, and each actual field
        /// the item chosen from it; null means not yet built or not yet chosen.
        /// </summary>
        private IList<UlsStrengthCheckConcreteResData> concreteData;
        private UlsStrengthCheckConcreteResData actualConcreteData;
        private IList<UlsStrengthCheckReinforcementResData> reinforcementData;
        private UlsStrengthCheckReinforcementResData actualReinforcementData;
        private IList<UlsStrengthCheckReinforcementResData> tendonData;
        private UlsStrengthCheckReinforcementResData actualTendonData;

        public UlsStrengthCheckResDataVM(Unity.IUnityContainer container)
            : base(container)
        {
            // All caches start null, so every list and selection is filled on its first read.
            this.concreteData = null;
            this.actualConcreteData = null;
            this.reinforcementData = null;
            this.actualReinforcementData = null;
            this.tendonData = null;
            this.actualTendonData = null;
        }
            

        /// <summary>
        /// Tests RoleSlab, then ModelMemberULS, then Code, so a wrapper with several set reports
        /// the first; with none set the label is an empty string.
        /// </summary>
        public string Type
        {
            get
            {
                if (this.Wrapper.RoleSlab != null)
                {
                    return Properties.Resources.Slab;
                }
                else if (this.Wrapper.ModelMemberULS != null)
                {
                    return Properties.Resources.ModelMemberULS;
                }
                else if (this.Wrapper.Code != null)
                {
                    return Properties.Resources.Code;
                }

                return string.Empty;
            }
        }

        public double CheckValueStress => this.Wrapper.CheckValueStress;

        public ConcreteULSCheckResData Concrete => this.Wrapper.Concrete;

        /// <summary>
        /// Fixed text from the resources; it does not depend on the wrapper.
        /// </summary>
        public string ClickShowDetail => Properties.Resources.IndicatesReachedLimit;

        public IList<UlsStrengthCheckConcreteResData> ConcreteData
        {
            get
            {
                if (this.concreteData == null)
                {
                    // ToList copies the slab detail results once, so later changes to the
                    // wrapper's collection stay unseen until the cache is reset by assigning null;
                    // with no slab or no details the list is empty rather than null.
                    this.concreteData = this.Wrapper.RoleSlab?.DetailResults == null ? new List<UlsStrengthCheckConcreteResData>() : this.Wrapper.RoleSlab.DetailResults.ToList();
                }

                return this.concreteData;
            }

            set
            {
                this.concreteData = value;
            }
        }

        public UlsStrengthCheckConcreteResData ActualConcreteData
        {
            get
            {
                // Picks the first item of ConcreteData; on an empty list it stays null and the
                // pick is retried on each read, and assigning null restores the first item next
                // time.
                if (this.actualConcreteData == null)
                {
                    if (this.ConcreteData != null)
                    {
                        this.actualConcreteData = this.ConcreteData.FirstOrDefault();
                    }
                }

                return this.actualConcreteData;
            }

            set
            {
                // Like the other setters here, this raises no change notification; a bound view
                // sees the new value only when it reads the property again.
                this.actualConcreteData = value;
            }
        }

        public ReinforcementULSCheckResData Reinforcement => this.Wrapper.Reinforcement;

        public IList<UlsStrengthCheckReinforcementResData> ReinforcementData
        {
            get
            {
                if (this.reinforcementData == null)
                {
                    // Same caching as ConcreteData, from the ModelMemberULS detail results, kept
                    // in their source order.
                    this.reinforcementData = this.Wrapper.ModelMemberULS?.DetailResults == null ? new List<UlsStrengthCheckReinforcementResData>() : this.Wrapper.ModelMemberULS.DetailResults.ToList();
                }

                return this.reinforcementData;
            }

            set
            {
                this.reinforcementData = value;
            }
        }

        public UlsStrengthCheckReinforcementResData ActualReinforcementData
        {
            get
            {
                if (this.actualReinforcementData == null)
                {
                    if (this.ReinforcementData != null)
                    {
                        // Same default-to-first rule as ActualConcreteData.
                        this.actualReinforcementData = this.ReinforcementData.FirstOrDefault();
                    }
                }

                return this.actualReinforcementData;
            }

            set
            {
                this.actualReinforcementData = value;
            }
        }

        public ReinforcementULSCheckResData Tendon => this.Wrapper.Tendon;

        public IList<UlsStrengthCheckReinforcementResData> TendonData
        {
            get
            {
                if (this.tendonData == null)
                {
                    // Tendon details come from the Code sub-result, the same one that gives the
                    // Code label in Type.
                    this.tendonData = this.Wrapper.Code?.DetailResults == null ? new List<UlsStrengthCheckReinforcementResData>() : this.Wrapper.Code.DetailResults.ToList();
                }

                return this.tendonData;
            }

            set
            {
                this.tendonData = value;
            }
        }

        public UlsStrengthCheckReinforcementResData ActualTendonData
        {
            get
            {
                if (this.actualTendonData == null)
                {
                    if (this.TendonData != null)
                    {
                        // Defaults to the first tendon detail, with the same retry on an empty
                        // list or after null is assigned as the other selections.
                        this.actualTendonData = this.TendonData.FirstOrDefault();
                    }
                }

                return this.actualTendonData;
            }

            set
            {
                this.actualTendonData = value;
            }
        }
    }

    /// <summary>
    /// Adds no members; it exposes only the base check fields for its wrapper type.
    /// </summary>
    public class ConcreteULSCheckResDataVM : BaseCheckResDataVM<ConcreteULSCheckResDataWr>
    {
        public ConcreteULSCheckResDataVM(Unity.IUnityContainer container)
            : base(container)
        {
        }
    }

    public class ReinforcementULSCheckResDataVM : BaseCheckResDataVM<ReinforcementULSCheckResDataWr>
    {
        public ReinforcementULSCheckResDataVM(Unity.IUnityContainer container)
            : base(container)
        {
        }
    }

    public class StressCheckResDataVM : BaseCheckResDataVM<StressCheckResDataWr>
    {
        /// <summary>
        /// Cached lists and selections with the same null-means-unbuilt rule; the constructor
        /// leaves them at their default null.
        /// </summary>
        private IList<ConcreteStressCheckResDataOneCheck> concreteData;
        private ConcreteStressCheckResDataOneCheck actualConcreteData;
        private IList<ReinforcementStressCheckResDataOneCheck> reinforcementData;
        private ReinforcementStressCheckResDataOneCheck actualReinforcementData;

        public StressCheckResDataVM(Unity.IUnityContainer container)
            : base(container)
        {
        }

        /// <summary>
        /// RoleElement is tested first and yields the Slab resource; ModelMemberSLS yields the
        /// ModelMemberULS resource; with neither, an empty string.
        /// </summary>
        public string Type
        {
            get
            {
                if (this.Wrapper.RoleElement != null)
                {
                    return Properties.Resources.Slab;
                }
                else if (this.Wrapper.ModelMemberSLS != null)
                {
                    return Properties.Resources.ModelMemberULS;
                }

                return string.Empty;
            }
        }

        public BaseCheckResData Extreme => this.Wrapper.Extreme;

        public ConcreteStressCheckResData Concrete => this.Wrapper.Concrete;

        public IList<ConcreteStressCheckResDataOneCheck> ConcreteData
        {
            get
            {
                if (this.concreteData == null)
                {
                    // Sorts the element's concrete checks by Increment, highest first, before
                    // caching; e.g. increments 0.5, 1.0, 0.75 become 1.0, 0.75, 0.5, and ties keep
                    // their source order because the sort is stable.
                    this.concreteData = this.Wrapper.RoleElement?.Concrete == null ? new List<ConcreteStressCheckResDataOneCheck>() : this.Wrapper.RoleElement.Concrete.OrderByDescending(c => c.Increment).ToList();
                }

                return this.concreteData;
            }

            set
            {
                this.concreteData = value;
            }
        }

        public ConcreteStressCheckResDataOneCheck ActualConcreteData
        {
            get
            {
                if (this.actualConcreteData == null)
                {
                    if (this.ConcreteData != null)
                    {
                        // Because of the descending sort, the default selection is the check with
                        // the highest increment, 1.0 in the example above.
                        this.actualConcreteData = this.ConcreteData.FirstOrDefault();
                    }
                }

                return this.actualConcreteData;
            }

            set
            {
                this.actualConcreteData = value;
            }
        }

        public ReinforcementStressCheckResData Reinforcement => this.Wrapper.Reinforcement;

        public IList<ReinforcementStressCheckResDataOneCheck> ReinforcementData
        {
            get
            {
                if (this.reinforcementData == null)
                {
                    // Reinforcement checks of the SLS member are sorted and cached the same way,
                    // highest Increment first; no member or no checks gives an empty list.
                    this.reinforcementData = this.Wrapper.ModelMemberSLS?.Reinforcement == null ? new List<ReinforcementStressCheckResDataOneCheck>() : this.Wrapper.ModelMemberSLS.Reinforcement.OrderByDescending(c => c.Increment).ToList();
                }

                return this.reinforcementData;
            }

            set
            {
                this.reinforcementData = value;
            }
        }

        public ReinforcementStressCheckResDataOneCheck ActualReinforcementData
        {
            get
            {
                if (this.actualReinforcementData == null)
                {
                    if (this.ReinforcementData != null)
                    {
                        // Defaults to the highest-increment reinforcement check, retried on each
                        // read while the list is empty.
                        this.actualReinforcementData = this.ReinforcementData.FirstOrDefault();
                    }
                }

                return this.actualReinforcementData;
            }

            set
            {
                this.actualReinforcementData = value;
            }
        }

        public bool AnyCheckCombination => this.Wrapper.AnyCheckCombination;
    }
}
