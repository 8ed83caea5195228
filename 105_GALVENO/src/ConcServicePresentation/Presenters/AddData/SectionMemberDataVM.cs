/*
 * View model that edits one check section: it picks the section's check member and reinforced
 * section from the project's container storage, and can create new ones through a property dialog.
 * The constructor ends by calling GenerateContainerReinfSection, which fills the
 * reinforced-section list for the current member and makes sure a valid one is selected, creating
 * one if none fits. Changing SelectedMember rebuilds that list. MemberSource is not stored: each
 * read filters the storage again, so the view only sees new members after a "MemberSource" change
 * notification. Both commands open a PropEditDialog and, on confirm, add the new object to the
 * project and select it.
 */
using GALVENO.Concrete.SingleCheckProject;
using CI.Common;
using CI.DataModel;
using CI.Geometry2D;
using GALVENO.Services.Concrete;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Concrete.ServicePoint;
using GALVENO.Services.MemberData.Concrete;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Structure;
using Prism.Commands;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Unity;
using GALVENO.Concrete.Codes;
using GALVENO.UI.Common;

namespace GALVENO.ConcServicePresentation.Presenters.AddData
{
    /// <summary>
    /// Data model for SectionVM
    /// </summary>
    public class SectionMemberDataVM : NotifyPropertyChangedImpl
    {
        private IContainerStorage storage;
        private IUnityContainer container;
        private SingleCheckProject singleCheckProject;
        private ISingleCheckSection model;

        /// <summary>
        /// The section model, storage and ProjectDataConcrete must all be set before
        /// GenerateContainerReinfSection runs. That method reads SelectedMember through the model,
        /// and it may create a ReinfSection2D from the default concrete material.
        /// </summary>
        public SectionMemberDataVM(SingleCheckProject singleCheckProject, IUnityContainer container, ISingleCheckSection model)
        {
            this.storage = singleCheckProject.ContainerStorage;
            this.singleCheckProject = singleCheckProject;
            this.container = container;
            NewMemberCommand = new DelegateCommand<object>(NewMember, CanNewMember);
            NewReinfSectionCommand = new DelegateCommand<object>(NewReinfSection, CanNewReinfSection);
            this.model = model;
            ProjectDataConcrete = singleCheckProject.ProjectOperations.GetProjectDataConcrete();
            GenerateContainerReinfSection();
        }

        /// <summary>
        /// Description
        /// </summary>
        public string Description
        {
            get { return model.Description; }
            set { model.Description = value; }
        }

        /// <summary>
        /// Members to be shown in combobox
        /// </summary>
        public ObservableCollection<ICheckMember> MemberSource
        {
            get
            {
                // Only members that carry concrete member data are offered. The lambdas below read
                // that attribute without checking for it.
                var sectionCopy = storage.GetContainer<ICheckMember>()
                    .Where(it => it.HasAttribute<IConcreteMemberData>());

                var res = new ObservableCollection<ICheckMember>(sectionCopy);
                // While a cross-section member is selected, the list is narrowed to cross-section
                // members only, and the usage filters below are skipped.
                if (SelectedMember != null && SelectedMember.GetAttribute<IConcreteMemberData>().MemberType == MemberType.MT_CROSS_SECTION)
                {
                    return new ObservableCollection<ICheckMember>(res.Where(m => m.GetAttribute<IConcreteMemberData>().MemberType == MemberType.MT_CROSS_SECTION));
                }

                // The model type picks the filter. Staged sections use canDeletedm and all other
                // sections use canDeletedm2.
                var memberisSection2D = model != null && model is Concrete.SingleCheckProject.StagedSection;
                var containerSections = storage.GetContainer<ISingleCheckSection>();
                // Keeps Column and Beam members that are used by at least one staged section or by
                // no section at all. For example, a Beam used only by a non-staged section is left
                // out. Each call scans every section, so one read costs members times sections.
                Func<ICheckMember, bool> canDeletedm = m =>
                {
                    return ((m.GetAttribute<IConcreteMemberData>().MemberType == MemberType.Column) ||
                    (m.GetAttribute<IConcreteMemberData>().MemberType == MemberType.Beam)) &&
                        (containerSections.Where(sec => sec.CheckMember == m
                        && sec is Concrete.SingleCheckProject.StagedSection).FirstOrDefault() != null ||
                    containerSections.Where(sec2 => sec2.CheckMember == m).FirstOrDefault() == null);
                };

                // Keeps every member that is not a cross-section when it is used by at least one
                // non-staged section or by none. A member used only by staged sections is left
                // out.
                Func<ICheckMember, bool> canDeletedm2 = m =>
                {
                    return (m.GetAttribute<IConcreteMemberData>().MemberType != MemberType.MT_CROSS_SECTION) &&
                        (containerSections.Where(sec => sec.CheckMember == m
                        && !(sec is Concrete.SingleCheckProject.StagedSection)).FirstOrDefault() != null ||
                    containerSections.Where(sec2 => sec2.CheckMember == m).FirstOrDefault() == null);
                };

                if (memberisSection2D)
                {
                    return new ObservableCollection<ICheckMember>(res.Where(m => canDeletedm(m)));
                }
                else
                {
                    return new ObservableCollection<ICheckMember>(res.Where(m => canDeletedm2(m)));
                }
            }
        }

        /// <summary>
        /// Selected member
        /// </summary>
        public ICheckMember SelectedMember
        {
            get { return model.CheckMember; }
            set
            {
                // The list is rebuilt only when a different member instance is assigned. Assigning
                // the same member again keeps the current list and selection.
                if (model.CheckMember != value)
                {
                    model.CheckMember = value;
                    GenerateContainerReinfSection();
                }
            }
        }

        /// <summary>
        /// GenerateContainerReinfSection replaces this with a new collection instead of clearing
        /// it. Bound views therefore follow the "ReinfSectionSource" notification, not
        /// collection-changed events.
        /// </summary>
        private ObservableCollection<IReinforcedSection> containerReinfSection = new ObservableCollection<IReinforcedSection>();
        /// <summary>
        /// Reinforced sections from selection to be shown in combobox
        /// </summary>
        public ObservableCollection<IReinforcedSection> ReinfSectionSource
        {
            get
            {
                return containerReinfSection;
            }
        }

        /// <summary>
        /// Selected reinforced section
        /// </summary>
        public IReinforcedSection SelectedReinforcedSect
        {
            get { return model.ReinfSection; }
            set { model.ReinfSection = value; }
        }

        /// <summary>
        /// Creates new ICheckMember
        /// </summary>
        public DelegateCommand<object> NewMemberCommand { get; set; }

        /// <summary>
        /// Creates new ReinfSection
        /// </summary>
        public DelegateCommand<object> NewReinfSectionCommand { get; set; }

        /// <summary>
        /// Concrete project data
        /// </summary>
        public IProjectDataConcrete ProjectDataConcrete { get; set; }

        /// <summary>
        /// New member copies the member type of the current selection; without a selection the
        /// factory's default member type is kept.
        /// </summary>
        private void NewMember(object obj)
        {
            var members = storage.GetContainer<ICheckMember>();

            // The default name counts the existing members. With three members the new one is
            // named "M 4".
            var name = "M " + (members.Count + 1).ToString();

            ICheckMember mem = singleCheckProject.ProjectOperations.GetProjectFactories().SingleCheckFactory.CreateCheckMember();
            mem.Name = name;

            var cData = mem.GetAttribute<IConcreteMemberData>();
            // The new member copies the selected member's type before InitMemberData runs, so the
            // initial data is set up for that type.
            if (SelectedMember != null)
                cData.MemberType = SelectedMember.GetAttribute<IConcreteMemberData>().MemberType;
            singleCheckProject.ProjectOperations.InitMemberData(ref cData);

            var win = new GALVENO.UI.Common.PropEditDialog(storage, container, mem);
            win.ShowDialog();
            // A cancelled dialog returns before the member is added, so storage stays unchanged.
            if (win.DialogResult == false) return;

            singleCheckProject.SingleCheckFactory.AddCheckMember(mem);
            members.Refresh();

            // Raising this notification makes the view read MemberSource again, which re-filters
            // the storage and now includes the added member.
            OnPropertyChanged("MemberSource");

            // The setter also rebuilds the reinforced-section list for the new member.
            SelectedMember = mem;
            OnPropertyChanged("SelectedMember");
        }

        private bool CanNewMember(object arg)
        {
            return true;
        }

        private void NewReinfSection(object obj)
        {
            var reinfSections = storage.GetContainer<IReinforcedSection>();

            var name = "R " + (reinfSections.Count + 1).ToString();

            IReinforcedSection newreinfSect;
            // Cross-section members get a 2D reinforced section built on the project's default
            // concrete material. Every other member type gets a plain ReinfSection.
            if (SelectedMember != null && SelectedMember.GetAttribute<IConcreteMemberData>().MemberType == MemberType.MT_CROSS_SECTION)
            {
                newreinfSect = new ReinfSection2D(ProjectDataConcrete.DefaultConcreteMaterial);
            }
            else
            {
                newreinfSect = new ReinfSection();
            }

            newreinfSect.Name = name;
            System.Windows.Window reinfSectWin = new GALVENO.UI.Common.PropEditDialog(storage, container, newreinfSect);
            reinfSectWin.ShowDialog();
            if (reinfSectWin.DialogResult == false) return;
            singleCheckProject.SingleCheckFactory.AddReinforcedSection(newreinfSect);
            reinfSections.Refresh();
            // The list is rebuilt so the newly added section is considered before it is assigned
            // as the selection.
            GenerateContainerReinfSection();

            SelectedReinforcedSect = newreinfSect;
            OnPropertyChanged("SelectedReinforcedSect");
        }

        private bool CanNewReinfSection(object arg)
        {
            return true;
        }

        private void GenerateContainerReinfSection()
        {
            containerReinfSection = new ObservableCollection<IReinforcedSection>();

            // With no member, or a member without concrete data, both filling passes are skipped.
            // The list stays empty, so the fallback below creates a section.
            if (SelectedMember != null &&
                SelectedMember.GetAttribute<IConcreteMemberData>(out IConcreteMemberData memberData))
            {
                var containerSections = storage.GetContainer<ISingleCheckSection>();
                
                // First pass: reinforced sections already used by sections whose member has the
                // same type, each added once. For example, with a Beam selected and sections
                // (Beam, R1), (Column, R2), (Beam, R1), only R1 is added here.
                foreach (var sec in containerSections.GetElements().Values)
                {
                    if ((sec.CheckMember.GetAttribute<IConcreteMemberData>().MemberType == memberData.MemberType) &&
                        !containerReinfSection.Contains(sec.ReinfSection))
                    {
                        containerReinfSection.Add(sec.ReinfSection);
                    }
                }

                // Second pass: reinforced sections that no section uses yet and that accept this
                // member type. In the example above, an unused R3 that allows beams gives the
                // final list [R1, R3]. R2 stays out because a column section uses it.
                foreach (var reinfSect in storage.GetContainer<IReinforcedSection>().GetElements().Values)
                {
                    if (containerSections.GetElements().Values.Where(rs => rs.ReinfSection.Equals(reinfSect)).FirstOrDefault() == null &&
                        !containerReinfSection.Contains(reinfSect) && reinfSect.IsReinfSectionAvailableForMemberType(memberData.MemberType))
                    {
                        containerReinfSection.Add(reinfSect);
                    }

                }
            }

            // When nothing fits, a new section is created, named like the dialog would name it,
            // and added to the project. No dialog is shown. This way the member always has a
            // selectable reinforced section.
            if (containerReinfSection.Count() < 1)
            {
                var reinfSections = storage.GetContainer<IReinforcedSection>();

                var name = "R " + (reinfSections.Count + 1).ToString();

                IReinforcedSection newreinfSect;
                if (SelectedMember != null && SelectedMember.GetAttribute<IConcreteMemberData>().MemberType == MemberType.MT_CROSS_SECTION)
                {
                    newreinfSect = new ReinfSection2D(ProjectDataConcrete.DefaultConcreteMaterial);
                }
                else
                {
                    newreinfSect = new ReinfSection();
                }

                newreinfSect.Name = name;

                singleCheckProject.SingleCheckFactory.AddReinforcedSection(newreinfSect);
                reinfSections.Refresh();
                containerReinfSection.Add(newreinfSect);

                SelectedReinforcedSect = newreinfSect;
                OnPropertyChanged("SelectedReinforcedSect");
            }
            else if (containerReinfSection.Contains(SelectedReinforcedSect) == false)
            {
                SelectedReinforcedSect = containerReinfSection[0];
                OnPropertyChanged("SelectedReinforcedSect");
            }
            OnPropertyChanged("ReinfSectionSource");
        }
    }
}
