/*
 * Manages the LTB restraints of one selected 1D member for a panel. It mirrors the member's point
 * and line restraint attributes into two observable view-model lists, tracks the selected row, and
 * exposes Prism commands to create, edit, delete and copy restraints. Assigning SelectedMember
 * rebuilds both lists. Every change of selection, lock or group mode re-raises CanExecuteChanged,
 * so enabled state follows. Create and edit go through a modal PropEditDialog and change the model
 * only when it returns true; they then mark items modified, refresh the model container and raise
 * "Attribute" on the member. Copy replaces the restraints on other members of the structure or
 * design group with recreations of the current rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GALVENO.UI.Common;
using Unity;
using GALVENO.StructModel;
using CI.DataModel;
using CI.Geometry3D;
using GALVENO.StructModel.Structure;
using GALVENO.UI.Services.ServiceOne.LTBRestraints.NewEditVM;
using Prism.Commands;
using System.ComponentModel;
using System.Windows;
using CI.DataModel.Permission;
using GALVENO.UI.Services.ServiceOne.Properties;
using CI.Common.CheckMember;
using StructuralModelTools;
using System.Collections.ObjectModel;

namespace GALVENO.UI.Services.ServiceOne.LTBRestraints.Controller
{
    public class LTBRestraintsController : INotifyPropertyChanged
    {
        /// <summary>
        /// Factory bound to the model's container storage. It registers new restraints once a
        /// dialog confirms them and is passed into copying. The create handlers use separate,
        /// storage-less factories only to build the unattached model first.
        /// </summary>
        StructureItemFactory factory = null;
        IMember1D selectedMember = null;
        /// <summary>
        /// Holds the selected grid row as a point or line view model, or null. SelectedLTBRestraint
        /// unwraps it to the underlying model.
        /// </summary>
        object selectedRestrainVM = null;
        /// <summary>
        /// While true, create, edit and delete report they cannot execute. Copy is not affected.
        /// </summary>
        bool memberGroupSelectionMode = false;
        IUnityContainer container = null;
        /// <summary>
        /// Blocks create, edit and delete through the Can... predicates, exactly as group selection
        /// mode does.
        /// </summary>
        bool commandsLocked = false;
        IStructuralModel structModel = null;

        public LTBRestraintsController(IStructuralModel structModel, IUnityContainer container)
        {
            this.structModel = structModel;
            this.container = container;
            factory = new StructureItemFactory(structModel.ContainerStorage);
            // Each command pairs an execute handler with a Can... predicate. The predicates are
            // re-queried only when UpdateCommandsState raises CanExecuteChanged.
            NewLTBRestraintPoint = new DelegateCommand<object>(OnNewLTBRestraintPoint, CanNewLTBRestraintPoint);
            NewLTBRestraintLine = new DelegateCommand<object>(OnNewLTBRestraintLine, CanNewLTBRestraintLine);
            EditSelectedLTBRestraint = new DelegateCommand<object>(OnEditSelectedLTBRestraint, CanEditSelectedLTBRestraint);
            DeleteSelectedLTBRestraint = new DelegateCommand<object>(OnDeleteSelectedLTBRestraint, CanDeleteSelectedLTBRestraint);
            CopySelectedLTBRestraint = new DelegateCommand<object>(OnCopySelectedLTBRestraint, CanCopySelectedLTBRestraint);
            // Both lists start empty and are filled by UpdateRestrainLists once a member is
            // assigned.
            LTBLinesList = new ObservableCollection<LTBRestraintLineNewEditVM>();
            LTBPointsList = new ObservableCollection<LTBRestraintPointNewEditVM>();
        }

        public event PropertyChangedEventHandler PropertyChanged;
        public DelegateCommand<object> CopySelectedLTBRestraint { get; set; }
        public DelegateCommand<object> NewLTBRestraintPoint { get; set; }
        public DelegateCommand<object> NewLTBRestraintLine { get; set; }
        public DelegateCommand<object> EditSelectedLTBRestraint { get; set; }
        public DelegateCommand<object> DeleteSelectedLTBRestraint { get; set; }

        public bool MemberGroupSelectionMode
        {
            get { return memberGroupSelectionMode; }
            // The setter re-raises CanExecuteChanged so buttons follow the new mode immediately.
            set
            {
                memberGroupSelectionMode = value;
                UpdateCommandsState();
            }
        }

        /// <summary>
        /// Selected Restraint in Grid, property Model
        /// </summary>
        public object SelectedLTBRestraint
        {
            get
            {
                // Returns the model behind the selected view model. An object of any other kind is
                // returned as it is.
                if (selectedRestrainVM == null)
                    return null;
                if (selectedRestrainVM is LTBRestraintPointNewEditVM)
                    return ((LTBRestraintPointNewEditVM)selectedRestrainVM).Model;
                if (selectedRestrainVM is LTBRestraintLineNewEditVM)
                    return ((LTBRestraintLineNewEditVM)selectedRestrainVM).Model;
                return selectedRestrainVM;
            }
            set
            {
                // Returns early when this model is already selected. This also makes the
                // assignment after the create handlers select the new view model do nothing
                // further.
                if (value == SelectedLTBRestraint)
                    return;
                // Looks for the row whose Model is the same reference as value and clears the
                // selection when none matches. A value of any other type leaves the selection as
                // it is but still raises the notifications below.
                if (value is ILTBRestraintPoint)
                {
                    var res = LTBPointsList.Where(i => i.Model == (ILTBRestraintPoint)value).Select(i => i);
                    if (res.Count() > 0)
                    {
                        SelectedLTBRestraintVM = res.First();
                    }
                    else
                    {
                        SelectedLTBRestraintVM = null;
                    }
                }
                else if (value is ILTBRestraintLine)
                {
                    var res = LTBLinesList.Where(i => i.Model == (ILTBRestraintLine)value).Select(i => i);
                    if (res.Count() > 0)
                    {
                        SelectedLTBRestraintVM = res.First();
                    }
                    else
                    {
                        SelectedLTBRestraintVM = null;
                    }
                }
                NotifyPropertyChanged("SelectedLTBRestraint");
                UpdateCommandsState();
            }
        }
        public object SelectedLTBRestraintVM
        {
            get { return selectedRestrainVM; }
            // Raises both names because SelectedLTBRestraint is derived from this field. Command
            // state is refreshed because edit and delete need a selection.
            set
            {
                selectedRestrainVM = value;
                NotifyPropertyChanged("SelectedLTBRestraintVM");
                NotifyPropertyChanged("SelectedLTBRestraint");
                UpdateCommandsState();
            }
        }

        public IMember1D SelectedMember
        {
            get { return selectedMember; }
            // Assigning a member, or null, rebuilds both lists from that member's attributes.
            set
            {
                selectedMember = value;
                UpdateRestrainLists();
            }
        }

        public ObservableCollection<LTBRestraintPointNewEditVM> LTBPointsList { get; set; }
        public ObservableCollection<LTBRestraintLineNewEditVM> LTBLinesList { get; set; }

        /// <summary>
        /// Both lists are cleared first, so a null member or one without IMemberAttributes ends
        /// with empty lists; in that case the previous selection is not reset here. selId and
        /// isPoint are fixed locals, so a row is reselected during the rebuild only when it is a
        /// point restraint with Id 0.
        /// </summary>
        public void UpdateRestrainLists()
        {
            int selId = 0;
            bool isPoint = true;
            LTBLinesList.Clear();
            LTBPointsList.Clear();
            IMemberAttributes member = selectedMember as IMemberAttributes;
            if (null != member)
            {
                // The old view models are about to be replaced, so the selection is cleared before
                // new rows are built.
                SelectedLTBRestraintVM = null;
                foreach (ILTBRestraintPoint pntRestrain in member.GetAttributesOfType<ILTBRestraintPoint>())
                {
                    LTBRestraintPointNewEditVM pntVM = new LTBRestraintPointNewEditVM(pntRestrain, selectedMember);
                    if (isPoint && pntRestrain.Id == selId)
                        SelectedLTBRestraintVM = pntVM;
                    LTBPointsList.Add(pntVM);
                }
                foreach (ILTBRestraintLine pntLine in member.GetAttributesOfType<ILTBRestraintLine>())
                {
                    LTBRestraintLineNewEditVM pntVM = new LTBRestraintLineNewEditVM(pntLine, selectedMember);
                    LTBLinesList.Add(pntVM);
                    if (!isPoint && pntLine.Id == selId)
                        SelectedLTBRestraint = pntLine;
                }
            }
        }

        /// <summary>
        /// Re-queries all five commands; called after any change that a Can... predicate reads.
        /// </summary>
        public void UpdateCommandsState()
        {
            NewLTBRestraintPoint.RaiseCanExecuteChanged();
            NewLTBRestraintLine.RaiseCanExecuteChanged();
            EditSelectedLTBRestraint.RaiseCanExecuteChanged();
            DeleteSelectedLTBRestraint.RaiseCanExecuteChanged();
            CopySelectedLTBRestraint.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Lock flag for callers; setting it re-evaluates every command.
        /// </summary>
        public bool CommandLock
        {
            get { return commandsLocked; }
            set
            {
                commandsLocked = value;
                UpdateCommandsState();
            }
        }
        #region point
        /// <summary>
        /// Ensure creation of a new LTB Restraint Point and putting into container.
        /// Method is useful in other Presenters also.
        /// </summary>
        /// <param name="arg"></param>
        private void OnNewLTBRestraintPoint(object arg)
        {
            // Without a member there is no geometry to place the point on, so the user is told and
            // nothing is created.
            if (null == SelectedMember)
            {
                System.Windows.MessageBox.Show(Properties.Resources.SelMemberFirst);
                return;
            }
            // This local factory shadows the field. Built with null storage, it only constructs
            // the restraint so the dialog can edit it before anything is registered.
            GALVENO.StructModel.Structure.StructureItemFactory factory = new StructureItemFactory(null);
            GeomItemFactory3D geomFactory = new GeomItemFactory3D(null);
            IPointOnLine pointOnLine = geomFactory.CreatePointOnLine();
            // The point is bound to the member's polyline, so its position is measured along that
            // member.
            pointOnLine.PolyLine = SelectedMember.Geometry;
            LTBRestraintPointNewEditVM ene = new LTBRestraintPointNewEditVM(factory.CreateLTBRestraintPoint(pointOnLine), SelectedMember);
            Window wnd = new PropEditDialog(structModel.ContainerStorage, container, ene, false, null, System.Windows.Application.Current.MainWindow);
            wnd.Title = Resources.LTBPoint;
            wnd.ShowDialog();
            // Only a true result commits. Otherwise the constructed restraint is dropped without
            // being registered or attached.
            if (wnd.DialogResult.Value)
            {
                // Commit order: register through the storage-bound field factory, attach to the
                // member and mark the member modified, then add the row and select it.
                this.factory.AddLTBRestraintPoint(ene.Model);
                var memberWithAttr = (SelectedMember as IMemberAttributes);
                if (memberWithAttr != null)
                {
                    memberWithAttr.AddAttribute(ene.Model);
                    SelectedMember.Modify();
                }
                (SelectedMember as ElementBase).NotifyPropertyChanged("Attribute");
                LTBPointsList.Add(ene);
                // Clearing and then setting raises the selection notifications twice. The
                // SelectedLTBRestraint assignment that follows returns early, because ene.Model is
                // already the current model.
                SelectedLTBRestraintVM = null;
                SelectedLTBRestraintVM = ene;
                SelectedLTBRestraint = ene.Model;

                // have to set it dirty
                ene.Model.Modify();

                // Refreshing the restraint container lets anything built over it pick up the new
                // item. This local shadows the container field.
                var container = structModel.ContainerStorage.GetContainer<ILTBRestraintPoint>();
                container.Refresh(false);
                UpdateCommandsState();
            }
        }

        private bool CanNewLTBRestraintPoint(object arg)
        {
            // Creation needs no selected restraint, only that neither group mode nor the lock is
            // active.
            return !MemberGroupSelectionMode && !commandsLocked;
        }
        #endregion

        #region line

        private void OnNewLTBRestraintLine(object arg)
        {
            if (null == SelectedMember)
            {
                System.Windows.MessageBox.Show(Properties.Resources.SelMemberFirst);
                return;
            }
            GALVENO.StructModel.Structure.StructureItemFactory factory = new StructureItemFactory(null);
            GeomItemFactory3D geomFactory = new GeomItemFactory3D(null);
            // Same flow as point creation, except that the line restraint is created directly over
            // the member's geometry with no IPointOnLine.
            LTBRestraintLineNewEditVM ene = new LTBRestraintLineNewEditVM(factory.CreateLTBRestraintLine(SelectedMember.Geometry), SelectedMember);
            Window wnd = new PropEditDialog(structModel.ContainerStorage, container, ene, false, null, System.Windows.Application.Current.MainWindow);
            wnd.Title = Resources.LTBLine;
            wnd.ShowDialog();
            if (wnd.DialogResult.Value)
            {
                // Registered, attached and selected in the same order as a new point.
                this.factory.AddLTBRestraintLine(ene.Model);
                var memberWithAttr = (SelectedMember as IMemberAttributes);
                if (memberWithAttr != null)
                {
                    memberWithAttr.AddAttribute(ene.Model);
                    SelectedMember.Modify();
                }

                (SelectedMember as ElementBase).NotifyPropertyChanged("Attribute");
                LTBLinesList.Add(ene);
                SelectedLTBRestraintVM = null;
                SelectedLTBRestraintVM = ene;
                SelectedLTBRestraint = ene.Model;

                // have to set it dirty
                ene.Model.Modify();

                var container = structModel.ContainerStorage.GetContainer<ILTBRestraintLine>();
                container.Refresh(false);
                UpdateCommandsState();
            }
        }

        private bool CanNewLTBRestraintLine(object arg)
        {
            return !MemberGroupSelectionMode && !commandsLocked;
        }
        #endregion


        /// <summary>
        /// Editing works on a shallow copy of the selected view model, so cancelling leaves the
        /// original untouched. On OK, only chosen fields are copied back. The title stays empty if
        /// the selection is neither kind.
        /// </summary>
        private void OnEditSelectedLTBRestraint(object arg)
        {
            if (SelectedLTBRestraintVM == null)
                return;
            string title = string.Empty;

            if (SelectedLTBRestraintVM is LTBRestraintPointNewEditVM)
            {
                title = Resources.LTBPoint;
            }
            else if (SelectedLTBRestraintVM is LTBRestraintLineNewEditVM)
            {
                title = Resources.LTBLine;
            }
            var coppySelRestr = (SelectedLTBRestraintVM as ICopyable).GetShallowCopy();
            bool? result = true;
            // The string "UnitTest" skips the dialog and treats the result as OK, so the copy-back
            // runs with no UI.
            if (arg == null || arg.ToString() != "UnitTest")
            {
                Window wnd = new PropEditDialog(structModel.ContainerStorage, container, coppySelRestr, true, null, System.Windows.Application.Current.MainWindow);
                wnd.Title = title;
                wnd.ShowDialog();
                result = wnd.DialogResult;
            }

            if (result.Value)
            {
                if (SelectedLTBRestraintVM is LTBRestraintPointNewEditVM)
                {
                    LTBRestraintPointNewEditVM selLTBR = SelectedLTBRestraintVM as LTBRestraintPointNewEditVM;
                    LTBRestraintPointNewEditVM selLTBRcopy = coppySelRestr as LTBRestraintPointNewEditVM;

                    // Position and orientation are written through the view model's properties;
                    // the remaining fields are set on the model. RepeatN and Distance are copied
                    // whatever IsRepeated holds.
                    selLTBR.FromBegAbs = selLTBRcopy.FromBegAbs;
                    selLTBR.RestraintOrientation = selLTBRcopy.RestraintOrientation;
                    selLTBR.Model.RestraintLength = selLTBRcopy.Model.RestraintLength;
                    selLTBR.Model.IsDistributed = selLTBRcopy.Model.IsDistributed;
                    selLTBR.Model.IsRepeated = selLTBRcopy.Model.IsRepeated;
                    selLTBR.Model.RepeatN = selLTBRcopy.Model.RepeatN;
                    selLTBR.Model.Distance = selLTBRcopy.Model.Distance;
                    selLTBR.Model.Modify();
                }
                else if (SelectedLTBRestraintVM is LTBRestraintLineNewEditVM)
                {
                    LTBRestraintLineNewEditVM selLTBR = SelectedLTBRestraintVM as LTBRestraintLineNewEditVM;
                    LTBRestraintLineNewEditVM selLTBRcopy = coppySelRestr as LTBRestraintLineNewEditVM;


                    // For lines, only the two end positions and the orientation are copied back.
                    selLTBR.X1BegAbs = selLTBRcopy.X1BegAbs;
                    selLTBR.X2EndAbs = selLTBRcopy.X2EndAbs;
                    selLTBR.RestraintOrientation = selLTBRcopy.RestraintOrientation;
                    selLTBR.Model.Modify();
                }
                // The rebuild replaces every row, including the edited one, and clears the
                // selection before "Attribute" is raised on the member.
                UpdateRestrainLists();
                (SelectedMember as ElementBase).NotifyPropertyChanged("Attribute");
            }
        }

        private bool CanEditSelectedLTBRestraint(object arg)
        {
            if (SelectedLTBRestraintVM == null)
                return false;
            return !MemberGroupSelectionMode && !commandsLocked;
        }

        /// <summary>
        /// After a yes/no confirmation with a kind-specific message, the restraint is detached from
        /// the member, removed from its container by Id, and the container is refreshed.
        /// </summary>
        private void OnDeleteSelectedLTBRestraint(object arg)
        {
            if (SelectedLTBRestraintVM == null)
                return;
            string title = string.Empty;

            if (SelectedLTBRestraintVM is LTBRestraintPointNewEditVM)
            {
                title = Resources.DeleteLTBPoint;
            }
            else if (SelectedLTBRestraintVM is LTBRestraintLineNewEditVM)
            {
                title = Resources.DeleteLTBLine;
            }
            // The kind-specific text is the message and Resources.Delete is the caption. Any
            // answer other than Yes leaves everything as it was.
            if (MessageBox.Show(title, Properties.Resources.Delete, MessageBoxButton.YesNo) == MessageBoxResult.Yes)
            {
                if (SelectedLTBRestraintVM is LTBRestraintPointNewEditVM)
                {
                    var container = structModel.ContainerStorage.GetContainer<ILTBRestraintPoint>();
                    var memberWithAttr = (SelectedMember as IMemberAttributes);
                    if (memberWithAttr != null)
                    {
                        memberWithAttr.RemoveAttribute((SelectedLTBRestraintVM as LTBRestraintPointNewEditVM).Model);
                        SelectedMember.Modify();
                    }

                    container.Remove((SelectedLTBRestraintVM as LTBRestraintPointNewEditVM).Model.Id);
                    container.Refresh(false);
                    (SelectedMember as ElementBase).NotifyPropertyChanged("Attribute");
                }
                else if (SelectedLTBRestraintVM is LTBRestraintLineNewEditVM)
                {
                    var container = structModel.ContainerStorage.GetContainer<ILTBRestraintLine>();
                    var memberWithAttr = (SelectedMember as IMemberAttributes);
                    if (memberWithAttr != null)
                    {
                        memberWithAttr.RemoveAttribute((SelectedLTBRestraintVM as LTBRestraintLineNewEditVM).Model);
                        SelectedMember.Modify();
                    }

                    container.Remove((SelectedLTBRestraintVM as LTBRestraintLineNewEditVM).Model.Id);
                    container.Refresh(false); 
                    (SelectedMember as ElementBase).NotifyPropertyChanged("Attribute");
                }
                // The rebuild clears the selection, so the command refresh then disables edit and
                // delete.
                UpdateRestrainLists();
                UpdateCommandsState();
            }
        }

        private bool CanDeleteSelectedLTBRestraint(object arg)
        {
            if (SelectedLTBRestraintVM == null)
                return false;
            return !MemberGroupSelectionMode && !commandsLocked;
        }
        #region property_notifies
        private void NotifyPropertyChanged(string info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }
        #endregion

        /// <summary>
        /// The argument "Structure" targets every element of the model's IMember1D container. Any
        /// other argument targets the design group of the selected member. Each target goes through
        /// CopyLTBRestraintToMember, which replaces its restraints and skips the selected member
        /// itself.
        /// </summary>
        private void OnCopySelectedLTBRestraint(object arg)
        {
            //copy to the group
            bool allMembers = false;
            if (arg != null && arg.ToString() == "Structure")
            {
                allMembers = true;
            }
            if (allMembers)
            {
                if (MessageBox.Show(Properties.Resources.CopyLTBToStructure, Properties.Resources.CopyToStructureTitle, MessageBoxButton.YesNo) == MessageBoxResult.No)
                {
                    return;
                }
                // Values that are not IMember1D become null through the as-cast and are ignored by
                // CopyLTBRestraintToMember.
                foreach (var item in structModel.ContainerStorage.GetContainer<IMember1D>().GetElements().Values)
                {
                    CopyLTBRestraintToMember(factory, item as IMember1D);
                }
                return;
            }
            ICheckMember cheMember = null;
            // Resolves selected member to design member to check member. If either lookup gives
            // null, an error box is shown and nothing is copied.
            IDesignMember demMember = MemberDesignGroupTools.GetDesignMember(structModel, SelectedMember);

            if (demMember != null)
            {
                cheMember = MemberDesignGroupTools.GetCheckMember(structModel, demMember);
            }
            if (cheMember == null)
            {
                MessageBox.Show(Properties.Resources.ErrNotAssignedMember, Properties.Resources.CopyToGroupMsgTitle, MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            // The check member is used as the design group. Its GroupMembers may hold plain 1D
            // members and design members that own several members.
            IDesignGroup group = cheMember as IDesignGroup;


            if (MessageBox.Show(Properties.Resources.CopyLTBToGroup, Properties.Resources.CopyToGroupMsgTitle, MessageBoxButton.YesNo) == MessageBoxResult.No)
            {
                return;
            }


            // The two type checks are independent, so an item that is both a 1D member and a
            // design member is handled by both branches.
            foreach (var item in group.GroupMembers)
            {
                if (item is IMember1D)
                {
                    CopyLTBRestraintToMember(factory, item as IMember1D);
                }
                if (item is IDesignMember)
                {
                    foreach (var member in (item as IDesignMember).Members)
                    {
                        if (member is IMember1D)
                        {
                            CopyLTBRestraintToMember(factory, member as IMember1D);
                        }
                    }
                }
            }
        }

        private bool CanCopySelectedLTBRestraint(object arg)
        {
            // Enabled whenever the selected member has at least one restraint. Unlike the other
            // predicates, this one ignores group mode and the lock.
            if (LTBPointsList.Count > 0 || LTBLinesList.Count > 0)
            {
                return true;
            }
            return false;
        }

        //copy lateral rstraint information to item
        private void CopyLTBRestraintToMember(StructureItemFactory factoryLTB, IMember1D item)
        {
            // Null items and the selected member, matched by Id, are skipped. Every other target
            // loses all its existing restraints and gets fresh copies of the rows in LTBPointsList
            // and LTBLinesList.
            if (item != null)
            {
                if (item.Id == SelectedMember.Id)
                {
                    //skip current member
                    return;
                }
                IMember1D cpyMem;
                cpyMem = item;

                var containerPoints = structModel.ContainerStorage.GetContainer<ILTBRestraintPoint>();
                var containerLines = structModel.ContainerStorage.GetContainer<ILTBRestraintLine>();

                IMemberAttributes memberWithAttr = (cpyMem as IMemberAttributes);
                if (memberWithAttr != null)
                {
                    //remove LTBP
                    List<ILTBRestraintPoint> ltbpList = new List<ILTBRestraintPoint>();
                    var ltbPAttr = memberWithAttr.GetAttributesOfType<ILTBRestraintPoint>();
                    if (ltbPAttr != null)
                    {
                        foreach (var ltbpAttr in ltbPAttr)
                        {
                            ltbpList.Add(ltbpAttr);
                        }
                    }
                    foreach (var item1 in ltbpList)
                    {
                        memberWithAttr.RemoveAttribute(item1);
                        containerPoints.Remove(item1.Id);
                    }
                    // The container is refreshed only when something was actually removed.
                    if (ltbpList.Count > 0)
                    {
                        containerPoints.Refresh(false);
                    }

                    //remove LTBL
                    List<ILTBRestraintLine> ltblList = new List<ILTBRestraintLine>();
                    var ltbLAttr = memberWithAttr.GetAttributesOfType<ILTBRestraintLine>();
                    if (ltbLAttr != null)
                    {
                        foreach (var ltblAttr in ltbLAttr)
                        {
                            ltblList.Add(ltblAttr);
                        }
                    }
                    foreach (var item1 in ltblList)
                    {
                        memberWithAttr.RemoveAttribute(item1);
                        containerLines.Remove(item1.Id);
                    }
                    if (ltblList.Count > 0)
                    {
                        containerLines.Refresh(false);
                    }
                }
                // Each point is recreated on the target's polyline at the source's
                // relative-from-start position. A source point at relative position 0.25 gets
                // Position 0.25 with IsRelative and IsFromStart set, whatever the target's length;
                // the other properties are copied field by field.
                GeomItemFactory3D geomFactory = new GeomItemFactory3D(null);
                foreach (var ltbp in LTBPointsList)
                {
                    IPointOnLine pointOnLine = geomFactory.CreatePointOnLine();
                    pointOnLine.PolyLine = cpyMem.Geometry;
                    ILTBRestraintPoint res = factoryLTB.CreateLTBRestraintPoint(pointOnLine);
                    res.IsRepeated = ltbp.Model.IsRepeated;
                    res.IsDistributed = ltbp.Model.IsDistributed;
                    
                    res.RestraintType = ltbp.Model.RestraintType;

                    res.Point.IsRelative = true;
                    res.Point.IsFromStart = true;
                    res.Point.Position = ltbp.Model.Point.RelativePositionFromStart;
                    // The orientation is read from the view model, not from the model.
                    res.RestraintOrientation = ltbp.RestraintOrientation;
                    res.RestraintLength = ltbp.Model.RestraintLength;
                    res.RepeatN = ltbp.Model.RepeatN;
                    res.Distance = ltbp.Model.Distance;
                    // A restraint is attached only when the target supports attributes, and the
                    // member is marked modified after each one.
                    if (memberWithAttr != null)
                    {
                        memberWithAttr.AddAttribute(res);
                        cpyMem.Modify();
                    }
                }
                // Lines copy only their two end positions, both made relative from start, and
                // their orientation.
                foreach (var ltbl in LTBLinesList)
                {
                    var res = factoryLTB.CreateLTBRestraintLine(cpyMem.Geometry);
                    res.BeginPoint.IsRelative = true;
                    res.BeginPoint.IsFromStart = true;
                    res.BeginPoint.Position = ltbl.Model.BeginPoint.RelativePositionFromStart;
                    res.EndPoint.IsRelative = true;
                    res.EndPoint.IsFromStart = true;
                    res.EndPoint.Position = ltbl.Model.EndPoint.RelativePositionFromStart;
                    res.RestraintOrientation = ltbl.RestraintOrientation;

                    if (memberWithAttr != null)
                    {
                        memberWithAttr.AddAttribute(res);
                        cpyMem.Modify();
                    }
                }
                (cpyMem as ElementBase).NotifyPropertyChanged("Attribute");
            }
        }
    }
}
