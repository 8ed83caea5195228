/*
 * Holds the tendon editing logic of the tendon designer view model: a guard keyed by command
 * strings decides which tendon commands are enabled, and the handlers create, copy, move and step
 * through the tendons of the current design member. The create and copy handlers follow one order:
 * check the design member and tendon, optionally ask for offsets and a copy count in a dialog, set
 * a wait cursor and clear availableMainRefresh, change the model through TendonOperation, and wrap
 * each new tendon in a view model added to Tendons. They then refresh the tendon container, mark
 * the design member changed, commit the structural model and re-query command state. Finally they
 * draw into the 3D view if one is open and restore the flag and the cursor. ActualTendon, Tendons,
 * the project's containers and availableMainRefresh are state shared by all these methods.
 */
using System;
using System.Windows;
using System.Collections.Generic;
using System.Linq;

using Unity;
using Prism.Regions;
using CI.Common;
using CI.DataModel;
using GALVENO.Prestress.ScriptTools;
using GALVENO.Prestress.TendonDesignerProject;
using GALVENO.PresenterSetup.Settings;
using GALVENO.SceneDrw3D;
using static GALVENO.Prestress.TendonDesignerProject.PrestressedDesignMemberTools;
using static GALVENO.Prestress.TendonDesignerProject.TendonDesignerProject;
using SettingItem = GALVENO.Services.Setup.PaletteSettingItem;
using GALVENO.StructModel.Structure;
using GALVENO.UI.Common;
using Prism.Commands;
using CI.CommonUI;

namespace GALVENO.UI.Services.Prestress
{
    /// <summary>
    /// ViewModel for TendonDesigner.
    /// </summary>
    public partial class TendonDesignerViewModel : NotifyPropertyChangedImpl, IServiceViewModel
    {
        #region Methods
        /// <summary>
        /// A method returning whether the action with tendon can be performed or not.
        /// </summary>
        /// <param name="arg">Parameter of called method.</param>
        private bool CanTendonAction(object arg)
        {
            // A null parameter enables nothing; otherwise the argument's ToString() is matched
            // against fixed command keys, and any key not listed below falls through to the final
            // false.
            if (arg == null)
            {
                return false;
            }

            string param = arg.ToString();

            // The six plain creation keys share one rule: in the demo mode reported by IsDemoRFEM
            // the list is capped, so with two tendons already present creation is disabled;
            // otherwise IsPresionedAction() decides.
            if (param.Equals("Create") || param.Equals("Create2") || param.Equals("Create3")
                || param.Equals("Create1P") || param.Equals("Create2P") || param.Equals("Create3P"))
            {
                if (IsDemoRFEM() && Tendons.Count >= 2)
                {
                    return false;
                }

                return IsPresionedAction();
            }

            // Both pretensioned group creation keys apply the same two-tendon demo cap, but they
            // ask IsPresionedAction(true) instead of the parameterless variant.
            if (param.Equals("CreatePretensionedGroupOnEdge"))
            {
                if (IsDemoRFEM() && Tendons.Count >= 2)
                {
                    return false;
                }

                return IsPresionedAction(true);
            }

            if (param.Equals("CreatePretensionedGroupInLine"))
            {
                if (IsDemoRFEM() && Tendons.Count >= 2)
                {
                    return false;
                }

                return IsPresionedAction(true);
            }

            // Copy requires a non-demo session, a tendon list, and a design member with at least
            // one member that IsValidDesignMember accepts for the structural model. It is then
            // enabled when the selection holds a bonded tendon or a pretensioned group whose
            // source geometry is the in-line kind; locked tendons are not excluded here, unlike
            // Move.
            if (param.Equals("Copy"))
            {
                if (IsDemoRFEM() || Tendons == null || ActualDesignMember == null || !ActualDesignMember.Members.Any() || !IsValidDesignMember(Project.StructuralModel, ActualDesignMember))
                {
                    return false;
                }

                if (Tendons.SelectedTendons != null && Tendons.SelectedTendons.Any())
                {
                    return Tendons.SelectedTendons.OfType<TendonViewModel>()
                                                  .Any(it => it is BondedTendonViewModel ||
                                                            (it is PretensionedTendonGroupViewModel && it.SourceGeometry is TendonSourceGeometryPretensionedGroupInLineViewModel));
                }

                return false;
            }

            // ExtendTendon applies only to unlocked bonded tendons in the selection; with a null
            // or empty selection, control leaves the if chain and reaches the final false.
            if (param.Equals("ExtendTendon"))
            {
                if (IsDemoRFEM() || Tendons == null || ActualDesignMember == null || !ActualDesignMember.Members.Any() || !IsValidDesignMember(Project.StructuralModel, ActualDesignMember))
                {
                    return false;
                }

                if (Tendons.SelectedTendons != null && Tendons.SelectedTendons.Any())
                {
                    return Tendons.SelectedTendons.OfType<TendonViewModel>().Any(it => !it.Locked && it is BondedTendonViewModel);
                }
            }
            else if (param.Equals("ExportSelected") || param.Equals("ExportAll"))
            {
                // Both export keys need the same member checks as Copy and then any selected
                // tendon of any kind; an empty selection reaches the final false.
                if (IsDemoRFEM() || Tendons == null || ActualDesignMember == null || !ActualDesignMember.Members.Any() || !IsValidDesignMember(Project.StructuralModel, ActualDesignMember))
                {
                    return false;
                }

                if (Tendons.SelectedTendons != null && Tendons.SelectedTendons.Any())
                {
                    return Tendons.SelectedTendons.OfType<TendonViewModel>().Any();
                }
            }
            else if (param.Equals("Import"))
            {
                // Import is enabled when either variant of IsPresionedAction allows it, so a
                // context that accepts only pretensioned groups still permits importing.
                if (IsDemoRFEM())
                {
                    return false;
                }

                return IsPresionedAction() || IsPresionedAction(true);
            }
            else if (param.Equals("ImportDxf"))
            {
                if (IsDemoRFEM())
                {
                    return false;
                }

                return IsPresionedAction();
            }
            else if (param.Equals("ImportDxfXY"))
            {
                // The DXF plane imports act on the current tendon, not on the selection: it must
                // be a bonded tendon whose source geometry is defined by 2D polygons. Each "is ...
                // == false" test reads as "is not of that type", because == binds after is.
                if (IsDemoRFEM() || ActualDesignMember == null || !ActualDesignMember.Members.Any() || !IsValidDesignMember(Project.StructuralModel, ActualDesignMember) ||
                    Tendons == null || Tendons.ActualTendon is BondedTendonViewModel == false ||
                    Tendons.ActualTendon.SourceGeometry is TendonSourceGeometry2DPolygonsViewModel == false)
                {
                    return false;
                }

                return true;
            }
            else if (param.Equals("ImportDxfXZ"))
            {
                if (IsDemoRFEM() || ActualDesignMember == null || !ActualDesignMember.Members.Any() || !IsValidDesignMember(Project.StructuralModel, ActualDesignMember) ||
                    Tendons == null || Tendons.ActualTendon is BondedTendonViewModel == false ||
                    Tendons.ActualTendon.SourceGeometry is TendonSourceGeometry2DPolygonsViewModel == false)
                {
                    return false;
                }

                return true;
            }
            else if (param.Equals("Move"))
            {
                // Move repeats the Copy checks, but a bonded tendon qualifies only while unlocked,
                // whereas an in-line pretensioned group qualifies regardless of its Locked flag.
                // If the outer member check fails, the final false is returned.
                if (ActualDesignMember != null && ActualDesignMember.Members.Any() && IsValidDesignMember(Project.StructuralModel, ActualDesignMember))
                {
                    if (IsDemoRFEM() || Tendons == null || ActualDesignMember == null || !ActualDesignMember.Members.Any() || !IsValidDesignMember(Project.StructuralModel, ActualDesignMember))
                    {
                        return false;
                    }

                    if (Tendons.SelectedTendons != null && Tendons.SelectedTendons.Any())
                    {
                        return Tendons.SelectedTendons.OfType<TendonViewModel>()
                                                      .Any(it => (!it.Locked && it is BondedTendonViewModel) ||
                                                                (it is PretensionedTendonGroupViewModel && it.SourceGeometry is TendonSourceGeometryPretensionedGroupInLineViewModel));
                    }

                    return false;
                }
            }
            else if (param.Equals("Delete"))
            {
                // Delete is enabled when at least one selected tendon is unlocked, so a mixed
                // selection of locked and unlocked tendons still enables it.
                if (Tendons == null || ActualDesignMember == null)
                {
                    return false;
                }

                if (Tendons.SelectedTendons != null && Tendons.SelectedTendons.Any())
                {
                    return Tendons.SelectedTendons.OfType<TendonViewModel>().Any(it => !it.Locked);
                }
            }
            else if (param.Equals("DeleteAll"))
            {
                // DeleteAll depends only on a current tendon being set; no demo, member or lock
                // checks apply.
                if (ActualTendon != null)
                {
                    return true;
                }
            }
            else if (param.Equals("ImportTable"))
            {
                if (IsDemoRFEM())
                {
                    return false;
                }

                return IsPresionedAction();
            }
            else if (param.Equals("UpdateTable"))
            {
                // UpdateTable needs everything ImportDxfXY needs, and in addition both the XY and
                // the XZ polygon of that geometry must already hold a non-null point list.
                if (IsDemoRFEM() || ActualDesignMember == null || !ActualDesignMember.Members.Any() || !IsValidDesignMember(Project.StructuralModel, ActualDesignMember) ||
                    Tendons == null || Tendons.ActualTendon is BondedTendonViewModel == false ||
                    Tendons.ActualTendon.SourceGeometry is TendonSourceGeometry2DPolygonsViewModel == false ||
                    (this.Tendons.ActualTendon.SourceGeometry as TendonSourceGeometry2DPolygonsViewModel).PolygonXY.ListPoint == null ||
                    (this.Tendons.ActualTendon.SourceGeometry as TendonSourceGeometry2DPolygonsViewModel).PolygonXZ.ListPoint == null)
                {
                    return false;
                }

                return true;
            }
            else if (param.Equals("LoadTemplate"))
            {
                if (IsDemoRFEM())
                {
                    return false;
                }

                return IsPresionedAction();
            }
            else if (param.Equals("SaveTemplate"))
            {
                // SaveTemplate needs a non-demo session, a bonded current tendon and a valid
                // design member with members; this branch never looks at the selection.
                if (Tendons == null)
                {
                    return false;
                }

                if (!IsDemoRFEM() && ActualTendon != null && ActualTendon is IBondedTendon && ActualDesignMember != null && ActualDesignMember.Members.Any() && IsValidDesignMember(Project.StructuralModel, ActualDesignMember))
                {
                    return true;
                }
            }
            else if (param.Equals("DetailSelectedBondedTendons"))
            {
                // The two detail keys test the bonded or the pretensioned part of the selection
                // separately, and each is enabled by one unlocked tendon in its part.
                if (Tendons == null || ActualDesignMember == null)
                {
                    return false;
                }

                if (Tendons.SelectedBondedTendons != null && Tendons.SelectedBondedTendons.Any())
                {
                    return Tendons.SelectedBondedTendons.OfType<TendonViewModel>().Any(it => !it.Locked);
                }
            }
            else if (param.Equals("DetailSelectedPretensionedTendons"))
            {
                if (Tendons == null || ActualDesignMember == null)
                {
                    return false;
                }

                if (Tendons.SelectedPretensionedTendons != null && Tendons.SelectedPretensionedTendons.Any())
                {
                    return Tendons.SelectedPretensionedTendons.OfType<TendonViewModel>().Any(it => !it.Locked);
                }
            }
            // Reached by unknown keys and by branches whose selection was null or empty.
            return false;
        }

        /// <summary>
        /// Steps the current tendon forward or backward through Tendons by index, without wrapping:
        /// at the last tendon NextTendon changes nothing, and at the first tendon PreviousTendon
        /// changes nothing.
        /// </summary>
        private void ChangeSelectedTendon(object obj)
        {
            string param = obj.ToString();
            // IndexOf yields -1 when no current tendon is set or it is not in the list, and both
            // branches treat that case as a starting point.
            int currentIndex = this.Tendons.IndexOf(this.Tendons.ActualTendon);
            int count = this.Tendons.Count;
            if (param == "NextTendon")
            {
                if (count < 1)
                {
                    return;
                }

                // With no current tendon the first one becomes current; the check below then also
                // passes because -1 + 1 is 0, so Tendons[0] is assigned again and stays current.
                // Example with count 3: index -1 gives tendon 0, index 1 gives tendon 2, and index
                // 2 leaves tendon 2.
                if (currentIndex == -1)
                {
                    this.Tendons.ActualTendon = this.Tendons[0];
                }

                if (currentIndex < (count - 1))
                {
                    this.Tendons.ActualTendon = this.Tendons[currentIndex + 1];
                    return;
                }
            }
            else if (param == "PreviousTendon")
            {
                if (count < 1)
                {
                    return;
                }

                // With no current tendon the last one is chosen, and since -1 is not greater than
                // 0 the step below is skipped. Example with count 3: index -1 gives tendon 2,
                // index 2 gives tendon 1, and index 0 stays.
                if (currentIndex == -1)
                {
                    this.Tendons.ActualTendon = this.Tendons[count - 1];
                }

                if (currentIndex > 0)
                {
                    this.Tendons.ActualTendon = this.Tendons[currentIndex - 1];
                }
            }
        }

        /// <summary>
        /// Both stepping commands are always enabled; ChangeSelectedTendon itself returns early on
        /// an empty list.
        /// </summary>
        private bool CanChangeSelectedTendon(object obj)
        {
            return true;
        }

        /// <summary>
        /// A method creating a tendon.
        /// </summary>
        /// <param name="typ">Type of a tendon creation (GALVENO.UI.Services.Prestress.TendonCreationType).</param>
        /// <param name="sourceGeometry">Optional parameter, source geometry of tendon (GALVENO.StructModel.Structure.ITendonSourceGeometry).</param>
        private void CreateTendon(TendonCreationType typ, ITendonSourceGeometry sourceGeometry = null)
        {
            // Creation needs a design member. TendonOperation.CreateTendon then receives the
            // member's cross-section position and relative position, plus the stage context of its
            // load case part context, or null when no such context is set.
            if (ActualDesignMember == null)
            {
                return;
            }

            // availableMainRefresh stays false while the creation operation runs and returns to
            // true right after; a null result ends the method with nothing added to the list or
            // the scene.
            availableMainRefresh = false;
            ITendon newTendon = TendonOperation.CreateTendon(MainWindow, Project, ActualDesignMember,
                                                                             DesignMembers.ActualDesignMember.PositionOfCss,
                                                                             DesignMembers.ActualDesignMember.RelativePositionOfCss,
                                                                             DesignMembers.ActualDesignMember.ActualLoadCasePartContext != null ? DesignMembers.ActualDesignMember.ActualLoadCasePartContext.StageContext : null,
                                                                             typ,
                                                                             sourceGeometry);
            availableMainRefresh = true;

            if (newTendon == null)
            {
                return;
            }

            // For pretensioned groups, the group's source geometry is given the same cross-section
            // positions that were passed to the operation, taken from the current design member.
            if (newTendon is IPretensionedTendonGroup)
            {
                if (newTendon.Geometry.SourceGeometry is ITendonSourceGeometryPretensionedGroupBase sg)
                {
                    sg.RelativePositionOfCss = DesignMembers.ActualDesignMember.RelativePositionOfCss;
                    sg.PositionOfCss = DesignMembers.ActualDesignMember.PositionOfCss;
                }
            }

            // The previous override cursor is saved so that it can be restored at the end, rather
            // than resetting to the default cursor.
            System.Windows.Input.Cursor lastCursor = System.Windows.Input.Mouse.OverrideCursor;
            System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
            availableMainRefresh = false;
            // The new model tendon is wrapped in a view model built from the structural model, the
            // modeler and the material list returned by GetMatMprlToProjectControl.
            var tendonViewModel = TendonViewModel.CreateTendonViewModel(Project.StructuralModel, newTendon, Project.Modeler, GetMatMprlToProjectControl());
            IContainer container = null;

            // The container is picked by tendon kind: bonded tendons use the IBondedTendon
            // container and pretensioned groups the IPretensionedTendon container, while any other
            // kind throws NotImplementedException.
            if (newTendon is IBondedTendon)
            {
                container = Project.ContainerStorage.GetContainer<IBondedTendon>() as IContainer;
            }
            else if (newTendon is IPretensionedTendonGroup)
            {
                container = Project.ContainerStorage.GetContainer<IPretensionedTendon>() as IContainer;
            }
            else
            {
                throw new NotImplementedException("Unexpected tendon type");
            }

            // When the container's count is exactly one at this point, SetTendonStressing is
            // called on the new view model; with more items it is skipped.
            if (container.Count == 1)
            {
                tendonViewModel.SetTendonStressing();
            }

            tendonViewModel.SourceGeometry.ConnectToMainVM(this);

            // Only after the view model is in Tendons does the method refresh the container, mark
            // the design member changed, make the new tendon current, refresh the source geometry
            // container and commit the structural model. TendonCommand is then re-evaluated, so
            // the guards in CanTendonAction see the new tendon count.
            Tendons.AddNewTendon(tendonViewModel);

            container.Refresh(false);

            designMembersViewModel.ActualDesignMember.DataChanged(null);
            ActualTendon = newTendon;
            Project.ContainerStorage.GetContainer<ITendonSourceGeometry>().Refresh(false);
            Project.StructuralModel.Commit();
            TendonCommand.RaiseCanExecuteChanged();

            // The 3D scene is updated only when the main region holds a View3D view: the new
            // tendon is added to its viewport, and the current tendon is colored using the
            // selected-member color setting, with opaque blue passed to GetMemberColor.
            object view = regionManager.Regions["MainRegion"].GetView("View3D");
            if (view != null)
            {
                SceneControl3D sceneControl = (SceneControl3D)view;
                AddTendonIntoScene(sceneControl.ViewPort, newTendon);
                SetTendonColor(ViewMode.DesignLoadDependent, ActualTendon, GetMemberColor(SettingItem.SelectedMemberColor, System.Windows.Media.Color.FromArgb(255, 0, 0, 255)));
            }

            // The flag is restored before RefreshInfo and UpdateView run.
            availableMainRefresh = true;

            this.RefreshInfo();
            this.UpdateView();

            System.Windows.Input.Mouse.OverrideCursor = lastCursor;
        }

        /// <summary>
        /// A method copying a tendon.
        /// </summary>
        [Obsolete]
        private void CopyTendon()
        {
            // Copies only the current tendon, and only if it is bonded or a pretensioned group
            // with in-line source geometry; any other kind returns before the dialog is shown.
            if (ActualDesignMember == null)
            {
                return;
            }

            if (ActualTendon == null)
            {
                return;
            }

            if (!(ActualTendon is IBondedTendon) && !(ActualTendon is IPretensionedTendonGroup && ActualTendon.Geometry.SourceGeometry is ITendonSourceGeometryPretensionedGroupInLine))
            {
                return;
            }

            // The dialog starts in copy mode with zero offsets and one copy, and the user's values
            // are read back from this view model after it closes.
            MoveCopyViewModel viewModel = new MoveCopyViewModel();
            viewModel.IsMoveOnly = false;
            viewModel.OffsetY = 0;
            viewModel.OffsetZ = 0;
            viewModel.Copies = 1;

            // The dialog receives the class field container, not the local container that is
            // chosen further down.
            Window dlg = new PropEditDialog(Project.ContainerStorage, this.container, viewModel);
            dlg.ShowDialog();

            // Closing the dialog with a false result leaves the model untouched.
            if (dlg.DialogResult == false)
            {
                return;
            }

            System.Windows.Input.Cursor lastCursor = System.Windows.Input.Mouse.OverrideCursor;
            System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
            availableMainRefresh = false;
            IContainer container = null;
            if (ActualTendon is IBondedTendon)
            {
                container = Project.ContainerStorage.GetContainer<IBondedTendon>() as IContainer;
            }
            else if (ActualTendon is IPretensionedTendonGroup)
            {
                container = Project.ContainerStorage.GetContainer<IPretensionedTendon>() as IContainer;
            }
            else
            {
                throw new NotImplementedException("Unexpected tendon type");
            }

            // Each copy is taken from the previous copy, not from the original, so if CopyTendon
            // shifts its source by the offsets they accumulate: three copies with OffsetY 0.1 end
            // up 0.1, 0.2 and 0.3 from the original.
            ITendon lastTendon = ActualTendon;

            object view = regionManager.Regions["MainRegion"].GetView("View3D");
            List<ITendon> copiedTendons = new List<ITendon>();
            for (var i = 0; i < viewModel.Copies; i++)
            {
                ITendon copiedTendon = TendonOperation.CopyTendon(Project, ActualDesignMember, lastTendon, viewModel.OffsetY, viewModel.OffsetZ);

                // When a copy fails, the copies made so far are finalized with the same refresh
                // and commit sequence used after the last copy, the last successful copy becomes
                // current, and the loop stops. If no copy has succeeded, nothing is committed.
                if (copiedTendon == null)
                {
                    availableMainRefresh = true;
                    if (copiedTendons.Any())
                    {
                        container.Refresh(false);
                        designMembersViewModel.ActualDesignMember.DataChanged(null);
                        ActualTendon = copiedTendons.Last();
                        Project.ContainerStorage.GetContainer<ITendonSourceGeometry>().Refresh(false);
                        Project.StructuralModel.Commit();
                        TendonCommand.RaiseCanExecuteChanged();
                    }

                    break;
                }

                copiedTendons.Add(copiedTendon);
                TendonViewModel tendonViewModel = TendonViewModel.CreateTendonViewModel(Project.StructuralModel, copiedTendon, Project.Modeler, GetMatMprlToProjectControl());
                tendonViewModel.SourceGeometry.ConnectToMainVM(this);

                Tendons.AddNewTendon(tendonViewModel);

                // The container refresh, member change notice and commit run once, after the final
                // copy, rather than once per copy; that final copy becomes the current tendon.
                if (i + 1 == viewModel.Copies)
                {
                    container.Refresh(false);
                    designMembersViewModel.ActualDesignMember.DataChanged(null);
                    ActualTendon = copiedTendon;
                    Project.ContainerStorage.GetContainer<ITendonSourceGeometry>().Refresh(false);
                    Project.StructuralModel.Commit();
                    TendonCommand.RaiseCanExecuteChanged();
                }

                lastTendon = copiedTendon;
            }

            // All copies are drawn into the scene, and only the current tendon is recolored, when
            // the loop reaches the last copy; the viewport is invalidated once after all
            // additions.
            if (view != null)
            {
                SceneControl3D sceneControl = (SceneControl3D)view;
                foreach (ITendon t in copiedTendons)
                {
                    AddTendonIntoScene(sceneControl.ViewPort, t, false);
                    if (t == copiedTendons.Last())
                    {
                        SetTendonColor(ViewMode.DesignLoadDependent, ActualTendon, GetMemberColor(SettingItem.SelectedMemberColor, System.Windows.Media.Color.FromArgb(255, 0, 0, 255)));
                    }
                }

                (sceneControl.ViewPort).Invalidate();
            }

            availableMainRefresh = true;

            this.RefreshInfo();
            this.UpdateView();

            System.Windows.Input.Mouse.OverrideCursor = lastCursor;
        }

        /// <summary>
        /// A method copying a selected tendon.
        /// </summary>
        private void CopyTendons()
        {
            // Copies every eligible selected tendon the requested number of times; unlike
            // CopyTendon, it works on the selection rather than on the current tendon.
            if (ActualDesignMember == null)
            {
                return;
            }

            if (Tendons == null || Tendons.SelectedTendons == null || !Tendons.SelectedTendons.Any())
            {
                return;
            }

            // Pretensioned groups qualify only when their source geometry is the in-line kind.
            List<TendonViewModel> listBonded = Tendons.SelectedBondedTendons.OfType<TendonViewModel>().ToList();
            List<TendonViewModel> listPret = Tendons.SelectedPretensionedTendons.OfType<TendonViewModel>()
                                                                                .Where(it => it.Tendon.Geometry.SourceGeometry is ITendonSourceGeometryPretensionedGroupInLine)
                                                                                .ToList();

            IContainer container = null;
            IEnumerable<TendonViewModel> listTendon = null;
            // Bonded tendons take precedence: if the selection holds any bonded tendon, only the
            // bonded ones are copied and pretensioned groups are ignored. The chosen list also
            // decides which container is refreshed, and with neither list filled nothing happens.
            if (listBonded != null && listBonded.Any())
            {
                container = Project.ContainerStorage.GetContainer<IBondedTendon>() as IContainer;
                listTendon = listBonded;
            }
            else if (listPret != null && listPret.Any())
            {
                container = Project.ContainerStorage.GetContainer<IPretensionedTendon>() as IContainer;
                listTendon = listPret;
            }

            if (listTendon == null || !listTendon.Any())
            {
                return;
            }

            MoveCopyViewModel viewModel = new MoveCopyViewModel();
            viewModel.IsMoveOnly = false;
            viewModel.OffsetY = 0;
            viewModel.OffsetZ = 0;
            viewModel.Copies = 1;

            // As in CopyTendon, the dialog receives the class field container, and its offsets and
            // copy count apply equally to every source tendon.
            Window dlg = new PropEditDialog(Project.ContainerStorage, this.container, viewModel);
            dlg.ShowDialog();

            if (dlg.DialogResult == false)
            {
                return;
            }

            System.Windows.Input.Cursor lastCursor = System.Windows.Input.Mouse.OverrideCursor;
            System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
            availableMainRefresh = false;

            object view = regionManager.Regions["MainRegion"].GetView("View3D");
            List<ITendon> copiedTendons = new List<ITendon>();
            bool copyFailed = false;
            foreach (var itTen in listTendon)
            {
                // get source tendon for copying
                ITendon lastTendon = itTen.Tendon;
                // Copies of one source are chained, each made from the previous copy, and
                // lastTendon restarts at each new source tendon. Example: two sources with Copies
                // = 2 give four copies, two derived from each source.
                for (var i = 0; i < viewModel.Copies; i++)
                {
                    ITendon copiedTendon = TendonOperation.CopyTendon(Project, ActualDesignMember, lastTendon, viewModel.OffsetY, viewModel.OffsetZ);

                    // A failed copy finalizes whatever has been copied so far, sets copyFailed and
                    // leaves the inner loop; the flag then ends the outer loop too, so later
                    // sources are not copied.
                    if (copiedTendon == null)
                    {
                        availableMainRefresh = true;
                        if (copiedTendons.Any())
                        {
                            container.Refresh(false);
                            designMembersViewModel.ActualDesignMember.DataChanged(null);
                            ActualTendon = copiedTendons.Last();
                            Project.ContainerStorage.GetContainer<ITendonSourceGeometry>().Refresh(false);
                            Project.StructuralModel.Commit();
                            TendonCommand.RaiseCanExecuteChanged();
                        }

                        copyFailed = true;
                        break;
                    }

                    copiedTendons.Add(copiedTendon);
                    TendonViewModel tendonViewModel = TendonViewModel.CreateTendonViewModel(Project.StructuralModel, copiedTendon, Project.Modeler, GetMatMprlToProjectControl());
                    tendonViewModel.SourceGeometry.ConnectToMainVM(this);

                    Tendons.AddNewTendon(tendonViewModel);

                    // The finalizing sequence runs only once, after the last copy of the last
                    // source, which is found by reference comparison with listTendon.Last(); the
                    // current tendon becomes that final copy.
                    if ((i + 1 == viewModel.Copies) && (listTendon.Last() == itTen))
                    {
                        container.Refresh(false);
                        designMembersViewModel.ActualDesignMember.DataChanged(null);
                        ActualTendon = copiedTendon;
                        Project.ContainerStorage.GetContainer<ITendonSourceGeometry>().Refresh(false);
                        Project.StructuralModel.Commit();
                        TendonCommand.RaiseCanExecuteChanged();
                    }

                    lastTendon = copiedTendon;
                }

                if (copyFailed)
                {
                    break;
                }
            }

            // The scene update matches CopyTendon: every copy is added, the current tendon is
            // recolored once at the last copy, and the viewport is invalidated once.
            if (view != null)
            {
                SceneControl3D sceneControl = (SceneControl3D)view;
                foreach (ITendon t in copiedTendons)
                {
                    AddTendonIntoScene(sceneControl.ViewPort, t, false);
                    if (t == copiedTendons.Last())
                    {
                        SetTendonColor(ViewMode.DesignLoadDependent, ActualTendon, GetMemberColor(SettingItem.SelectedMemberColor, System.Windows.Media.Color.FromArgb(255, 0, 0, 255)));
                    }
                }

                (sceneControl.ViewPort).Invalidate();
            }

            availableMainRefresh = true;

            this.RefreshInfo();
            this.UpdateView();

            System.Windows.Input.Mouse.OverrideCursor = lastCursor;
        }

        /// <summary>
        /// A method moving a tendon.
        /// </summary>
        [Obsolete]
        private void MoveTendon()
        {
            // Moves the current tendon in place by the dialog's Y and Z offsets, with the same
            // restrictions on tendon kind as CopyTendon.
            if (ActualDesignMember == null)
            {
                return;
            }

            if (ActualTendon == null)
            {
                return;
            }

            if (!(ActualTendon is IBondedTendon) && !(ActualTendon is IPretensionedTendonGroup && ActualTendon.Geometry.SourceGeometry is ITendonSourceGeometryPretensionedGroupInLine))
            {
                return;
            }

            MoveCopyViewModel viewModel = new MoveCopyViewModel();
            // IsMoveOnly switches the shared move/copy dialog to move mode.
            viewModel.IsMoveOnly = true;
            viewModel.OffsetY = 0;
            viewModel.OffsetZ = 0;
            viewModel.Copies = 1;

            Window dlg = new PropEditDialog(Project.ContainerStorage, container, viewModel);
            dlg.ShowDialog();

            if (dlg.DialogResult == false)
            {
                return;
            }

            System.Windows.Input.Cursor lastCursor = System.Windows.Input.Mouse.OverrideCursor;
            System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
            availableMainRefresh = false;
            // The model is moved and committed directly, with no container refresh and no new view
            // models, so the view models are told about the change by the property notifications
            // below.
            TendonOperation.MoveTendon(ActualTendon, viewModel.OffsetY, viewModel.OffsetZ);

            Project.StructuralModel.Commit();
            TendonCommand.RaiseCanExecuteChanged();

            // Notifications go to the source geometry of the tendon view model, and only for an
            // axis whose offset is non-zero beyond a tolerance of 1e-9.
            if (Tendons.ActualTendon != null)
            {
                // For span-based geometry, a non-zero Y offset resets the XY span points and a
                // non-zero Z offset resets the XZ span points, each followed by a change notice
                // for that span list.
                if (Tendons.ActualTendon.SourceGeometry is TendonSourceGeometry2DSpansViewModel)
                {
                    if (!viewModel.OffsetY.IsZero(1e-9))
                    {
                        (Tendons.ActualTendon.SourceGeometry as TendonSourceGeometry2DSpansViewModel).ResetPointsSpanXY();
                        Tendons.ActualTendon.SourceGeometry.NotifyPropertyChanged("SpansXY");
                    }

                    if (!viewModel.OffsetZ.IsZero(1e-9))
                    {
                        (Tendons.ActualTendon.SourceGeometry as TendonSourceGeometry2DSpansViewModel).ResetPointsSpanXZ();
                        Tendons.ActualTendon.SourceGeometry.NotifyPropertyChanged("SpansXZ");
                    }
                }
                else if (Tendons.ActualTendon.SourceGeometry is TendonSourceGeometry2DPolygonsViewModel)
                {
                }
                else if (Tendons.ActualTendon.SourceGeometry is TendonSourceGeometryPretensionedGroupInLineViewModel)
                {
                    // For in-line pretensioned groups, the Y offset is reported as a change of
                    // BeginOffsetX and EndOffsetX and the Z offset as a change of BeginOffsetY and
                    // EndOffsetY; Scene is notified once if either changed. Polygon-based geometry
                    // gets no notification.
                    bool wasChanged = false;
                    if (!viewModel.OffsetY.IsZero(1e-9))
                    {
                        (Tendons.ActualTendon.SourceGeometry as TendonSourceGeometryPretensionedGroupInLineViewModel).NotifyPropertyChanged(nameof(TendonSourceGeometryPretensionedGroupInLineViewModel.BeginOffsetX));
                        (Tendons.ActualTendon.SourceGeometry as TendonSourceGeometryPretensionedGroupInLineViewModel).NotifyPropertyChanged(nameof(TendonSourceGeometryPretensionedGroupInLineViewModel.EndOffsetX));
                        wasChanged = true;
                    }

                    if (!viewModel.OffsetZ.IsZero(1e-9))
                    {
                        (Tendons.ActualTendon.SourceGeometry as TendonSourceGeometryPretensionedGroupInLineViewModel).NotifyPropertyChanged(nameof(TendonSourceGeometryPretensionedGroupInLineViewModel.BeginOffsetY));
                        (Tendons.ActualTendon.SourceGeometry as TendonSourceGeometryPretensionedGroupInLineViewModel).NotifyPropertyChanged(nameof(TendonSourceGeometryPretensionedGroupInLineViewModel.EndOffsetY));
                        wasChanged = true;
                    }

                    if (wasChanged)
                    {
                        (Tendons.ActualTendon.SourceGeometry as TendonSourceGeometryPretensionedGroupInLineViewModel).NotifyPropertyChanged(nameof(TendonSourceGeometryPretensionedGroupInLineViewModel.Scene));
                    }
                }
            }

            // Unlike the copy methods, no objects are added to the 3D scene here; only RefreshInfo
            // and UpdateView run after the flag is restored.
            availableMainRefresh = true;

            this.RefreshInfo();
            this.UpdateView();

            System.Windows.Input.Mouse.OverrideCursor = lastCursor;
        }
        #endregion
    }
}
