/*
 * Implements the section, check-member and extreme commands of the single-check view model:
 * creating members with or without an edit dialog, creating sections and slabs together with a new
 * member and reinforced section, replacing tapered-zone sections with exploded ones, and deleting
 * sections, extremes and unused members. Each command gets typed containers from
 * Project.ContainerStorage. It changes them through Project.SingleCheckFactory or the container's
 * Remove, then calls Refresh on the affected containers. Selection is read from and written back
 * to the SectionListView or SectionExtremeListView that Prism regions return by view name. New "M
 * n" and "R n" names come from a shared probing pattern, and the Last* properties carry the
 * member, reinforced section and document settings from one creation to the next.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using CI.Common;
using GALVENO.Concrete.SingleCheckProject;
using GALVENO.Concrete.SingleCheckProject.Protocol;
using GALVENO.ConcServicePresentation;
using GALVENO.ConcServicePresentation.DesignMembers;
using GALVENO.ConcServicePresentation.Presenters;
using GALVENO.UI.Concrete.ServicePoint.Presenters.SingleCheckProject;
using CI.DataModel;
using GALVENO.HdsViz;
using GALVENO.LibrariesPresentation;
using GALVENO.Printing.OpenXmlPowerTools;
using CI.Math.MathExpressionNamespace;
using GALVENO.Reports.OpenXml.ServicePoint;
using GALVENO.Report;
using GALVENO.Services.Concrete.CrossSectionViewModel;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Concrete.ServicePoint;
using GALVENO.Services.MemberData.Concrete;
using GALVENO.Services.ReinforcedSection;
using GALVENO.Services.ServicePoint;
using GALVENO.UI.Common;
using GALVENO.UI.Concrete.ServicePoint.Presenters;
using GALVENO.UI.Concrete.ServicePoint.ViewModel;
using GALVENO.UI.Concrete.ServicePoint.XtraReport.Design;
using GALVENO.UI.Concrete.ServicePoint.XtraReport.Message;
using GALVENO.Services.ServicePoint.LimitStateManager;
using GALVENO.UI.Providers;
using Microsoft.Win32;
using GALVENO.StructModel.Structure;
using Unity;
using PrideZa.License;
using Prism.Regions;

namespace GALVENO.UI.Concrete.ServicePoint
{
    public partial class SingleCheckViewModel : NotifyPropertyChangedImpl, IServiceViewModel, IDisposable
    {
        #region Methods

        /// <summary>
        /// Refresh Design members list (if the user is on Design members screen at that time).
        /// </summary>
        private void RefreshDesignMembersList()
        {
            // Does nothing unless the controller is in the DesignMembers state.
            if (ControlerState == ConcServicePresentStateEnum.DesignMembers)
            {
                // Walks the chain from the main region view to its UserControl content, then to
                // the DesignMembersControl and its DesignMembersControlVM. If any link has another
                // type, nothing is refreshed and no error is raised.
                if (RegionManager.Regions[RegionNames.MainRegion.ToString()].GetView("ProjectItemsPresenter") is UserControl
                    ucPrjItemsPresent)
                    if (ucPrjItemsPresent.Content is DesignMembersControl)
                        if (ucPrjItemsPresent.Content is DesignMembersControl dmPresenter)
                            if (dmPresenter.DataContext is DesignMembersControlVM dmVM)
                                dmVM.RefreshDesignMembersList(this);
            }
        }

        /// <summary>
        /// Refreshes the reinforced-section container with true, whereas the commands below refresh
        /// it with false.
        /// </summary>
        public void RefreshReinfSectionContainer()
        {
            var ctReinfSect = Project.ContainerStorage.GetContainer<IReinforcedSection>();
            ctReinfSect.Refresh(true);
        }

        /// <summary>
        /// Explode selected parametric section in tapered zone
        /// </summary>
        private void ExplodeSectionInTaperedZone()
        {
            var ctSect = Project.ContainerStorage.GetContainer<ISingleCheckSection>();

            // Selected items come from the SectionListView in the main region. listIndexes records
            // each item's position so the same positions can be selected again after the
            // containers are refreshed.
            UserControl ucSectPresenter = RegionManager.Regions[RegionNames.MainRegion.ToString()].GetView("SectionPresenter") as UserControl;
            IList<ISectionViewModel> listSelected = new List<ISectionViewModel>();
            var listIndexes = new List<int>();
            if (ucSectPresenter.Content is SectionListView)
            {
                foreach (ISectionViewModel item in (ucSectPresenter.Content as SectionListView).SelectedItems)
                {
                    listIndexes.Add((ucSectPresenter.Content as SectionListView).Items.IndexOf(item));
                    listSelected.Add(item);
                }
            }

            // Returns without prompting when no selected section is a standard or staged section
            // in a tapered zone; selecting only plain StandardSections, for example, leaves
            // nothing to explode.
            if (listSelected.Count(svm => svm.Section is StandardSectionInTaperedZone || svm.Section is StagedSectionInTaperedZone) < 1)
                return;

            // No is also passed as the message box's default result.
            MessageBoxResult msgBoxRes = MessageBoxResult.No;
            msgBoxRes = MessageBox.Show(GALVENO.UI.Concrete.ServicePoint.Properties.Resources.ExpolodeTaperedSectionQuestion,
                                        GALVENO.UI.Concrete.ServicePoint.Properties.Resources.ExpolodeTaperedSectionTitle,
                                        MessageBoxButton.YesNo,
                                        MessageBoxImage.Question,
                                        msgBoxRes);

            if (msgBoxRes == MessageBoxResult.No)
                return;

            IContainer<ISingleCheckSection> ctSCSect = Project.ContainerStorage.GetContainer<ISingleCheckSection>();
            IContainer<IReinforcedSection> ctReinfSect = Project.ContainerStorage.GetContainer<IReinforcedSection>();

            // Only tapered-zone sections are replaced; other selected sections stay as they are.
            foreach (ISectionViewModel svm in listSelected.Where(svm => svm.Section is StandardSectionInTaperedZone || svm.Section is StagedSectionInTaperedZone))
            {
                ISectionBase newSection = null;
                // A standard tapered section becomes a plain StandardSection with the same member
                // and description; its reinforced section is attached further down.
                if (svm.Section is StandardSectionInTaperedZone)
                {
                    newSection = new StandardSection
                    {
                        CheckMember = svm.CheckMember,
                        ReinfSection = null,
                        Description = svm.Section.Description
                    };
                }
                else if (svm.Section is StagedSection)
                {
                    // This branch also copies the old section's loads into the new section's
                    // ActionStages.
                    newSection = new StagedSection
                    {
                        CheckMember = svm.CheckMember,
                        ReinfSection = null,
                        Description = svm.Section.Description
                    };
                    (svm.Section as StagedSection).CopyLoadsToObject((newSection as StagedSection).ActionStages);
                }

                // newSection stays null for an item matched by neither branch, and that item is
                // left unchanged in the container.
                if (newSection != null)
                {
                    // The section's effective reinforced section under the project's ConcreteSetup
                    // is exploded into a new one. The new one gets a fresh name and is registered
                    // with the factory before it is attached to the new section.
                    IReinforcedSection reinfSecParent = svm.Section.GetRealReinfSection(Project.ConcreteSetup);
                    IReinforcedSection reinfSecNew = reinfSecParent.ExplodeReinfSectionInTaperedZone();
                    reinfSecNew.Name = GetNewReinforcedSectionName();

                    Project.SingleCheckFactory.AddReinforcedSection(reinfSecNew);
                    newSection.ReinfSection = reinfSecNew;

                    // The replacement takes the document settings last used for a new section, not
                    // those of the section it replaces.
                    newSection.ReportSetting.SectionDocumentSettings = LastSectionDocumentSettings;

                    // The old section's extremes are copied into the new one, together with its
                    // description.
                    newSection.CopyExtremesToSection(((svm.Section as ISectionBase).SectionExtremes), true, svm.Section.Description);

                    // The Id is read before removal and handed to AddWithId, so the replacement
                    // keeps the old section's Id.
                    int index = svm.Section.Id;
                    ctSCSect.Remove(svm.Section);
                    ctSCSect.AddWithId(newSection, index);
                }
            }

            // The containers are refreshed once after all replacements, not once per section.
            ctReinfSect.Refresh(false);
            ctSCSect.Refresh(false);
            ctSect.Refresh(false);

            // Reselects items by their recorded index. With no prior selection, the first item is
            // selected if the list is not empty.
            if (listIndexes != null && listIndexes.Count > 0)
            {
                foreach (var iIndex in listIndexes)
                {
                    object o = (ucSectPresenter.Content as SectionListView).Items[iIndex];
                    (ucSectPresenter.Content as SectionListView).SelectedItems.Add(o);
                }
            }
            else
            {
                if ((ucSectPresenter.Content as SectionListView).Items.Count > 0)
                {
                    object o = (ucSectPresenter.Content as SectionListView).Items[0];
                    (ucSectPresenter.Content as SectionListView).SelectedItems.Add(o);
                }
            }

            // Navigates to Sections so the section screen is redrawn.
            this.Navigate(ConcServicePresentStateEnum.Sections);
        }

        /// <summary>
        /// Create check member and add it to section
        /// </summary>
        private void CreateCheckMember(MemberType memberType)
        {
            IContainer<ICheckMember> ctMem = Project.ContainerStorage.GetContainer<ICheckMember>();

            // The default name is "M " plus one more than the member count. If that name is taken,
            // probing continues above it: with M 1, M 2 and M 4 the count is 3, "M 4" is taken, i
            // starts at 4, and the first probe is "M 5", which is free.
            string memName = "M " + (ctMem.Count + 1).ToString();

            if (ctMem.Any(mem => mem.Name == memName))
            {
                int i = ctMem.Count + 1;

                do
                {
                    i++;
                    memName = "M " + i.ToString();
                }
                while (ctMem.Any(mem => mem.Name == memName));
            }

            ICheckMember member =
                new SimpleCheckMember() { Name = memName };

            // GetNewMemberData takes the member by ref, so it may replace it; its return value is
            // not used here.
            viewModelOperations.GetNewMemberData(ref member, memberType);


            // The member is added to the project with no edit dialog, unlike in AddCheckMember.
            Project.SingleCheckFactory.AddCheckMember(member);

            Project.ContainerStorage.GetContainer<ICheckMember>().Refresh(false);
        }

        /// <summary>
        /// Create new check member and display edit form, if user create member add it to project.
        /// </summary>
        /// <param name="memberType">Type of new member</param>
        private void AddCheckMember(MemberType memberType = MemberType.NONE)
        {
            IContainer<ICheckMember> ctMem = Project.ContainerStorage.GetContainer<ICheckMember>();

            // Uses the same "M n" probing as CreateCheckMember.
            string memName = "M " + (ctMem.Count + 1).ToString();

            if (ctMem.Any(mem => mem.Name == memName))
            {
                int i = ctMem.Count + 1;

                do
                {
                    i++;
                    memName = "M " + i.ToString();
                }
                while (ctMem.Any(mem => mem.Name == memName));
            }

            ICheckMember member =
                new SimpleCheckMember() { Name = memName };

            // The returned data is cast to IConcreteMemberData so the slab type can be changed
            // below.
            var data = viewModelOperations.GetNewMemberData(ref member, memberType) as IConcreteMemberData;

            // When an entry exists under key 1007 and its value is above zero, the new member's
            // TwoWaySlabType is forced to NONE. With no entry, the type set by GetNewMemberData
            // stays.
            DE.Instance.Data.TryGetValue(1007, out object slabRestriction);
            if (slabRestriction != null && (uint)slabRestriction > 0u)
                data.TwoWaySlabType = TwoWaySlabType.NONE;

            // The dialog is modal and owned by the application's main window.
            PropEditDialog mcDlg = new PropEditDialog(Project.ContainerStorage, container , member, false, this.limitValueProvider, Application.Current.MainWindow);
            mcDlg.ShowDialog();

            // DialogResult is a nullable bool, so both true and null count as accepted. Only false
            // drops the member, which has not been added to the project at that point.
            if (mcDlg.DialogResult != false)
            {
                Project.SingleCheckFactory.AddCheckMember(member);

                Project.ContainerStorage.GetContainer<ICheckMember>().Refresh(false);

                // After adding, the Design members list is refreshed if that screen is the one
                // showing.
                RefreshDesignMembersList();
            }
        }

        /// <summary>
        /// Create new section (include check memeber ) and add it to project.
        /// </summary>
        /// <param name="memberType">Type of new check member -> dependencies: column -> steel section is requared</param>
        private void AddSingleSectionWithMember(MemberType memberType)
        {
            ICheckMember member;
            IReinforcedSection reinfSect;
            string sectName;

            // PrepareDataToCreateNewSection has already added the new member and reinforced
            // section to the project before the section exists.
            if (!PrepareDataToCreateNewSection(memberType, out member, out reinfSect, out sectName))
                return;

            IContainer<ISingleCheckSection> ctSCSect = Project.ContainerStorage.GetContainer<ISingleCheckSection>();

            var section = new StandardSection()
            {
                CheckMember = member,
                ReinfSection = reinfSect,
                Description = sectName
            };

            // New sections take the document settings of the previously created section or slab.
            section.ReportSetting.SectionDocumentSettings = LastSectionDocumentSettings;
            // Extremes are created before the section is handed to the factory.
            section.CreateSectionExtreme();
            Project.SingleCheckFactory.AddSingleCheckSection(section);

            ctSCSect.Refresh(false);

            // Stores this creation's member, reinforced section and settings in the Last*
            // properties for later commands.
            LastCheckMember = section.CheckMember;
            LastReinforcedSection = section.ReinfSection;
            LastSectionDocumentSettings = section.ReportSetting.SectionDocumentSettings;

            // Navigation to Sections happens before the new section is made the current one.
            this.Navigate(ConcServicePresentStateEnum.Sections);
            SetNewSectionAsActual(section);

            UpdateNavigatorVisibility();

        }

        /// <summary>
        /// Create new Slab (include check memeber ) and add it to project.
        /// </summary>
        /// <param name="memberType">Type of new check member -> dependencies: column -> steel section is requared</param>
        private void AddSingleSlabWithMember(MemberType memberType, TwoWaySlabType slabType)
        {
           
            ICheckMember member;
            IReinforcedSection reinfSect;
            string sectName;

            if (!PrepareDataToCreateNewSection(memberType, out member, out reinfSect, out sectName))
                return;



            // The slab type is written into the concrete data attached to the member, after
            // PrepareDataToCreateNewSection has already added that member to the project.
            member.GetAttribute<IConcreteMemberData>().TwoWaySlabType = slabType;


            IContainer<ISingleCheckSection> ctSCSect = Project.ContainerStorage.GetContainer<ISingleCheckSection>();

            var slab = new StandardSlab()
            {
                CheckMember = member,
                ReinfSection = reinfSect,
                Description = sectName
            };

            slab.ReportSetting.SectionDocumentSettings = LastSectionDocumentSettings;
            slab.CreateSectionExtreme();
            Project.SingleCheckFactory.AddSingleCheckSection(slab);

            ctSCSect.Refresh(false);

            // Slabs keep their own last member and reinforced section, separate from those of
            // sections, but share LastSectionDocumentSettings with them.
            LastCheckMemberSlab = slab.CheckMember;
            LastReinforcedSlab = slab.ReinfSection;
            LastSectionDocumentSettings = slab.ReportSetting.SectionDocumentSettings;

            this.Navigate(ConcServicePresentStateEnum.Sections);
            SetNewSectionAsActual(slab);

            UpdateNavigatorVisibility();

        }

        /// <summary>
        /// Create new reinforced section (include check member) and send out new objects for edit form
        /// </summary>
        /// <param name="memberType">Type of new check member -> dependencies: column -> steel section is requared</param>
        /// <param name="member">Output new check member</param>
        /// <param name="reinfSect">Output new reinforced section</param>
        /// <param name="sectName">Output new section name</param>
        private bool PrepareDataToCreateNewSection(MemberType memberType
            , out ICheckMember member
            , out IReinforcedSection reinfSect
            , out string sectName)
        {
            // Returns true on every path. It adds the member and the reinforced section to the
            // project as side effects, so both already exist in their containers when the caller
            // builds the section.
            sectName = string.Empty;
           
            IContainer<ICheckMember> ctMem = Project.ContainerStorage.GetContainer<ICheckMember>();
              
            // Uses the same "M n" probing as CreateCheckMember.
            var memName = "M " + (ctMem.Count + 1).ToString();

            if (ctMem.Any(mem => mem.Name == memName))
            {
                int i = ctMem.Count + 1;

                do
                {
                    i++;
                    memName = "M " + i.ToString();
                }
                while (ctMem.Any(mem => mem.Name == memName));
            }

            member =
                new SimpleCheckMember() { Name = memName };

            var data = viewModelOperations.GetNewMemberData(ref member, memberType) as IConcreteMemberData;

            // The member is added and its container refreshed before the reinforced-section name
            // is worked out.
            Project.SingleCheckFactory.AddCheckMember(member);

            ctMem.Refresh(false);

            IContainer<IReinforcedSection> ctReinfSect = Project.ContainerStorage.GetContainer<IReinforcedSection>();

            // "R n" names are probed in the same way: with only R 1 and R 2 present, the count of
            // 2 gives "R 3" straight away.
            string reinfName = "R " + (ctReinfSect.Count + 1).ToString();

            if (ctReinfSect.Any(mem => mem.Name == reinfName))
            {
                int i = ctReinfSect.Count + 1;

                do
                {
                    i++;
                    reinfName = "R " + i.ToString();
                }
                while (ctReinfSect.Any(mem => mem.Name == reinfName));
            }


            // Members of type DIAPHRAGM_2D get a ReinfSection2D built with the project's default
            // concrete material; all other member types get a plain ReinfSection.
            if (data.MemberType != MemberType.DIAPHRAGM_2D)
            {
                reinfSect = new ReinfSection();
            }
            else
            {
                reinfSect = new ReinfSection2D(Project.ProjectDataConcrete.DefaultConcreteMaterial);
            }

            reinfSect.Name = reinfName;

            Project.SingleCheckFactory.AddReinforcedSection(reinfSect);

            
            ctReinfSect.Refresh(false);


            IContainer<ISingleCheckSection> ctSCSect = Project.ContainerStorage.GetContainer<ISingleCheckSection>();
            Project.ContainerStorage.GetContainer<ISectionDocumentSetting>();

            // Unlike the member and reinforced-section names, the section name is not checked
            // against existing ones: with three sections it is "S 4" whatever names are already in
            // use.
            sectName = "S " + (ctSCSect.Count + 1).ToString();

            return true;
        }

        /// <summary>
        /// Handle event for Deleting section
        /// </summary>
        private void DeleteSection()
        {
            IContainer<ISingleCheckSection> ctSCSect = Project.ContainerStorage.GetContainer<ISingleCheckSection>();

            // Selection comes from the SectionListView in the main region.
            UserControl ucSectPresenter = RegionManager.Regions[RegionNames.MainRegion.ToString()].GetView("SectionPresenter") as UserControl;
            IList<ISectionViewModel> listSelected = new List<ISectionViewModel>();
            if (ucSectPresenter.Content is SectionListView)
            {
                foreach (ISectionViewModel item in (ucSectPresenter.Content as SectionListView).SelectedItems)
                {
                    listSelected.Add(item);
                }
            }

            // next is the first unselected item, which takes the selection after deletion.
            ISectionViewModel next = null;
            foreach (ISectionViewModel item in (ucSectPresenter.Content as SectionListView).Items)
            {
                if (!listSelected.Contains(item))
                {
                    next = item;
                    break;
                }
            }
            // If every item is selected, the first item is kept out of the deletion. With three
            // sections all selected, only the second and third are deleted; a single selected
            // section leaves nothing to delete and no question is shown.
            if (next == null)
            {
                next = (ucSectPresenter.Content as SectionListView).Items[0] as ISectionViewModel;
                listSelected.Remove(next);
            }

            if (listSelected.Count > 0)
            {

                MessageBoxResult msgBoxRes = MessageBoxResult.No;

                msgBoxRes = MessageBox.Show(Properties.Resources.DeleteSectionQuestion, Properties.Resources.DeleteSelectedSectionTitle, MessageBoxButton.YesNo, MessageBoxImage.Question, msgBoxRes);

                // next is selected before the items being deleted are deselected, so the selection
                // moves onto a remaining section.
                if (msgBoxRes == MessageBoxResult.Yes)
                {
                    (ucSectPresenter.Content as SectionListView).SelectedItems.Add(next);

                    foreach (var svm in listSelected)
                    {
                        (ucSectPresenter.Content as SectionListView).SelectedItems.Remove(svm);
                    }

                    // Sections are removed from the container only after the list selection has
                    // been adjusted.
                    foreach (var svm in listSelected)
                    {
                        ctSCSect.Remove(svm.Section);
                    }

                    ctSCSect.Refresh(false);
                    // After the refresh, the first item is selected if any sections remain.
                    if ((ucSectPresenter.Content as SectionListView).Items.Count > 0)
                    {

                        object o = (ucSectPresenter.Content as SectionListView).Items[0];
                        (ucSectPresenter.Content as SectionListView).SelectedItems.Add(o);
                    }
                }
            }

            // The navigator visibility update and the navigation run even when the user answers No
            // or nothing was deleted.
            UpdateNavigatorVisibility();

            // redraw section presenter
            this.Navigate(ConcServicePresentStateEnum.Sections);
        }

        private void DeleteExtreme()
        {
            IContainer<ISingleCheckSection> ctSCSect = Project.ContainerStorage.GetContainer<ISingleCheckSection>();

            // Follows the same selection logic as DeleteSection, but on the SectionExtremeListView
            // in the data region; if every extreme is selected, the first one is kept.
            UserControl ucSectPresenter = RegionManager.Regions[RegionNames.DataRegion.ToString()].GetView("SectionExtremePresenter") as UserControl;
            IList<ISectionExtremeViewModel> listSelected = new List<ISectionExtremeViewModel>();
            if (ucSectPresenter.Content is SectionExtremeListView)
            {
                foreach (ISectionExtremeViewModel item in (ucSectPresenter.Content as SectionExtremeListView).SelectedItems)
                {
                    listSelected.Add(item);
                }
            }

            ISectionExtremeViewModel next = null;
            foreach (ISectionExtremeViewModel item in (ucSectPresenter.Content as SectionExtremeListView).Items)
            {
                if (!listSelected.Contains(item))
                {
                    next = item;
                    break;
                }
            }
            if (next == null)
            {
                next = (ucSectPresenter.Content as SectionExtremeListView).Items[0] as ISectionExtremeViewModel;
                listSelected.Remove(next);
            }

            if (listSelected.Count > 0)
            {

                MessageBoxResult msgBoxRes = MessageBoxResult.No;

                msgBoxRes = MessageBox.Show(Properties.Resources.DeleteExtremeQuestion, Properties.Resources.DeleteSelectedExtremeTitle, MessageBoxButton.YesNo, MessageBoxImage.Question, msgBoxRes);

                if (msgBoxRes == MessageBoxResult.Yes)
                {
                    (ucSectPresenter.Content as SectionExtremeListView).SelectedItems.Add(next);

                    foreach (var svm in listSelected)
                    {
                        (ucSectPresenter.Content as SectionExtremeListView).SelectedItems.Remove(svm);
                    }

                    // An extreme is removed from every section whose SectionExtremes contains it,
                    // and each such section is marked changed with Modify. The section container
                    // itself is not refreshed here.
                    foreach (var svm in listSelected)
                    {
                        foreach(ISingleCheckSection scs in ctSCSect)
                        {
                            if (scs is ISectionBase sect && sect.SectionExtremes.Contains(svm.Section))
                            {
                                sect.SectionExtremes.Remove(svm.Section as ISectionExtremeBase);
                                sect.Modify();
                            }
                        }
                        
                    }

                    
                }
            }

            // Results for SelectedCheckSection are refreshed whatever the user answered.
            SectionsViewModel.RefreshResults(SelectedCheckSection);
        }

        private void DeleteUnusedMembers()
        {

            IContainer<ISingleCheckSection> ctSCSect = Project.ContainerStorage.GetContainer<ISingleCheckSection>();

            IContainer<ICheckMember> ctCM = Project.ContainerStorage.GetContainer<ICheckMember>();

            MessageBoxResult msgBoxRes = MessageBoxResult.No;

            // top makes the question appear once, at the first unused member found. That single
            // answer then applies to every later unused member.
            bool top = true;

            bool isAnyRemoved = false;

            // Iterates from the end so that removing a member does not shift the indices still to
            // be visited.
            for (int iIndex = ctCM.Count - 1; iIndex >= 0; iIndex--)
            {

                ICheckMember member = ctCM.ElementAt(iIndex);
                // A member counts as unused when no section in the container references it; null
                // entries are skipped.
                if (member != null && ctSCSect.FirstOrDefault(scs => scs.CheckMember == member) == null)
                {
                    if (top)
                    {
                        msgBoxRes = MessageBox.Show(Properties.Resources.DeleteUnusedMemberQuestion, Properties.Resources.DeleteUnusedMemberTitle, MessageBoxButton.YesNo, MessageBoxImage.Question, msgBoxRes);
                        top = false;
                    }

                    if (msgBoxRes == MessageBoxResult.Yes)
                    {
                        ctCM.Remove(member);
                        isAnyRemoved = true;
                    }
                }
            }

            // The containers, the Design members list and the current screen are refreshed only if
            // something was removed. With no unused members, no question is shown at all.
            if (isAnyRemoved)
            {
                ctCM.Refresh(true);
                ctSCSect.Refresh(false);
                RefreshDesignMembersList();
                this.Navigate(ControlerState);
            }
            
        }
        #endregion
    }
}
