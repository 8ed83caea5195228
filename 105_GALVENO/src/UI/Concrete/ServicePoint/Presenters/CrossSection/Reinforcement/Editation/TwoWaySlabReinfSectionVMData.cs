/*
 * Exposes the slab thickness and concrete material of a two-way slab reinforced section for
 * binding. Reads and writes go straight to the section object without caching. Initialize must run
 * before any property is read, because the properties dereference the section; Release drops the
 * references again. A material change is checked against two material lists from the view-model
 * operations, and the user is asked to confirm when the chosen material is missing from one of
 * them.
 */
namespace GALVENO.UI.Concrete.ServicePoint.Presenters.CrossSection.Reinforcement.Editation
{
    using System.Windows;
    using CI.Common;
    using CI.DataModel;
    using GALVENO.Services.Concrete.ReinforcedSection;
    using GALVENO.Services.Concrete;
    using GALVENO.Services.MemberData.Concrete;
    using GALVENO.StructModel.Libraries.Material;
    using GALVENO.StructModel.Libraries;
    using GALVENO.UI.Concrete.ServicePoint.ViewModel;
    using GALVENO.UI.StructModel.Libraries.Properties;

    /// <summary>
    /// Data of twoway slab reinforced section.
    /// </summary>
    public class TwoWaySlabReinfSectionVMData : NotifyPropertyChangedImpl
    {
        #region Fields
        private IReinforcedSection2D reinfSection2D;
        private IConcreteMemberData memberData;
        private IContainerStorage storage;
        private IProjectDataConcrete projectData;
        /// <summary>
        /// Set only in the constructor and, unlike the section references, not cleared by Release.
        /// </summary>
        private SingleCheckViewModelOperations viewModelOperations;
        #endregion

        #region Constructors

        public TwoWaySlabReinfSectionVMData(SingleCheckViewModelOperations viewModelOperations)
        {
            this.viewModelOperations = viewModelOperations;
        }
        #endregion

        #region Properties
        public IMprlItemToProjectControl MprlControler { get; private set; }

        [LimitingValues(ValueLimiting.MinOnly, 0.01)]
        public double SlabThickness
        {
            get
            {
                // Reading before Initialize or after Release throws NullReferenceException,
                // because the section reference is null.
                return this.reinfSection2D.SlabThickness;
            }

            set
            {
                // There is no equality check, so every assignment raises notification. The 0.01
                // minimum comes only from the attribute and is not enforced here.
                this.reinfSection2D.SlabThickness = value;
                this.OnPropertyChanged(nameof(this.SlabThickness));
            }
        }

        public IMaterial Material
        {
            get
            {
                return this.reinfSection2D.Material;
            }

            set
            {
                // A null material is ignored, and the current one stays.
                if (value != null)
                {
                    var matSource = string.Empty;
                    // If the first list is null, the change is dropped with no prompt. The out
                    // text becomes the message of any confirmation box.
                    var source = this.viewModelOperations.GetConcreteMaterialSource(true, false, out matSource);
                    if (source == null)
                    {
                        return;
                    }

                     // A material missing from the first list is assigned only if the user answers
                     // Yes. Either answer returns, so the second list is then not checked.
                     if (!source.Contains(value as IMatConcrete))
                        {
                            var result = MessageBoxResult.No;
                            // No is passed as the default answer.
                            result = MessageBox.Show(matSource, Resources.MaterialChangeTitle, MessageBoxButton.YesNo, MessageBoxImage.Question, result);
                            if (result == MessageBoxResult.Yes)
                            {
                                this.reinfSection2D.Material = value as IMatConcrete;
                                this.OnPropertyChanged(nameof(this.Material));
                            }
                            return;
                        }

                    matSource = string.Empty;
                    // The second list is consulted only for a material already found in the first
                    // list, and it uses the same confirm-or-drop rule.
                    if (!this.viewModelOperations.GetConcreteMaterialSource(false, true, out matSource).Contains(value as IMatConcrete))
                    {
                        var result = MessageBoxResult.No;
                        result = MessageBox.Show(matSource, Resources.MaterialChangeTitle, MessageBoxButton.YesNo, MessageBoxImage.Question, result);
                        if (result == MessageBoxResult.Yes)
                        {
                            this.reinfSection2D.Material = value as IMatConcrete;
                            this.OnPropertyChanged(nameof(this.Material));
                        }
                        return;
                    }

                    // A material present in both lists is assigned without asking.
                    this.reinfSection2D.Material = value;
                    this.OnPropertyChanged(nameof(this.Material));
                }
            }
        }

        public bool IsStandAloneRCS { get; set; }

        #endregion

        #region Methods

        public void Initialize(IReinforcedSection2D reinfSect, IConcreteMemberData data, IProjectDataConcrete project, IContainerStorage contStorage, IMprlItemToProjectControl mprlControler, bool isStandaloneRcs)
        {
            // Clears the old references first; Release leaves MprlControler and IsStandAloneRCS,
            // which are reassigned below.
            this.Release();
            this.MprlControler = mprlControler;

            this.reinfSection2D = reinfSect;
            this.memberData = data;
            this.projectData = project;
            this.storage = contStorage;
            this.IsStandAloneRCS = isStandaloneRcs;
        }

        /// <summary>
        /// Leaves MprlControler, IsStandAloneRCS and the view-model operations as they are, so a
        /// later Initialize is needed before the properties are read again.
        /// </summary>
        public void Release()
        {
            this.reinfSection2D = null;
            this.memberData = null;
            this.projectData = null;
            this.storage = null;
        }
        #endregion
    }
}
