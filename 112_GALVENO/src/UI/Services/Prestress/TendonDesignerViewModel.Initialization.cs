/*
 * Brings the tendon designer view model up over an open project and tears it down again, and holds
 * the checks and refresh routines used in between. Initialize wires result classes, palettes and
 * scene handlers, and picks a design member, tendon and main view from the project's start
 * parameters or a fallback. It then decides which stored FEM results stay usable and copies saved
 * dimensioning settings into the presentation settings. Release unhooks those handlers, disposes
 * the child view models and writes the settings back; both methods keep messagingIsAllowed false
 * while they run. Demo checks limit project contents before the designer starts, and
 * RefreshResultLosses recomputes a tendon row's short-term losses on demand.
 */
using CI.CommonUI;
using GALVENO.PresenterSetup;
using CI.PrestressCalculations;
using GALVENO.Results.Checks;
using GALVENO.Services.Concrete;
using GALVENO.Services.Prestress;
using GALVENO.UI.Common;
using GALVENO.UI.Services.Prestress.Properties;
using SyneLin.StructModel.Libraries.CrossSection;
using Prism.Commands;
using Prism.Events;
using Prism.Ioc;
using Prism.Mvvm;
using Prism.Regions;
using RcsModule.Common;
using RcsModule.ConcCalculations;
using RcsModule.ConcCalculations.Calculation.FireDesign;
using RcsModule.ConcCalculations.DataAccess;
using RcsModule.ConcCalculations.DataContract;
using RcsModule.Controller;
using RcsModule.Factories;
using RcsModule.Messages;
using RcsModule.Messages.Calculation;
using RcsModule.Primitives;
using RcsModule.Visualiser.View;
using RcsModule.Visualiser.ViewModel;
using ServiceDocMan;
using StructuralModelTools;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Fluent;
using Prism.Unity;
using Unity;
using CI.ReinfSectPresenter;
using CI.ControlLibraryWpf;
using CI.ControlLibraryWpf.WpfPresenterScene2D;
using GALVENO.Prestress.TendonDesignerProject;
using GALVENO.Concrete.Common;
using CI.ServiceOne.Controller;
using CI.ConcCalculations.Concrete;
using RcsModule.Visualizer.View;
using System.Windows.Shapes;
using Point = System.Windows.Point;
using Rectangle = System.Windows.Shapes.Rectangle;
using RcsModule.Visualizer.ViewModel;
using SyneLin.StructModel.Libraries.ConstructionStage;
using Model = StructuralModelTools.Model;
using System.Windows.Controls.Primitives;
using System.Windows.Interactivity;

namespace GALVENO.UI.Services.Prestress
{
    /// <summary>
    /// Provides a visualization layer for the <see cref="CI.Prestress.TendonDesignerProject.TendonDesignerProject"/> model.
    /// </summary>
    public partial class TendonDesignerViewModel : CI.Common.NotifyPropertyChangedImpl, IServiceViewModel
    {
        
        /// <summary>
        /// Runs in a fixed order: result classes and notifications first, then design member and
        /// tendon selection and the main view, then FEM result validity, ribbon commands,
        /// presentation settings and plugins.
        /// </summary>
        public void Initialize()
        {
            // Stays false until the last line, so messages raised by the selection and view
            // switches below are suppressed while the view model is only partly set up.
            this.messagingIsAllowed = false;
            this.TendonResults.Project = this.Project;
            // Computed once here; later it picks the third NavigatorSetting argument when the view
            // falls back to Beam Definition or Project.
            this.rcsProtectionCheck = this.RCSProtection();
            base.OnPropertyChanged("DesignMemberCheckVisibility");         
            this.SettingStartVisibilityGrid();
            ((GALVENO.PresenterSetup.Presenter3DSetup)this.resultsPresenterSetup.Element2DSetup).PaletteSettings = this.PaletteSetting;
            ((GALVENO.PresenterSetup.Presenter3DSetup)this.structuralModelPresenterSetup).PaletteSettings = this.PaletteSetting;
            // The provider is built for ULS over the project's structural model; the notifications
            // that follow let bound controls reread the result and check class lists from it.
            GALVENO.StructModel.Loading.IResultClassProvider resultClassProvider = new GALVENO.StructModel.Loading.ResultClassProvider(new CI.Common.ResultClassProviderData(this.Project.StructuralModel), this.container, CI.Common.TypeConditionRC.ULS);
            this.resultClassProvider = resultClassProvider;
            base.OnPropertyChanged("ListResultsClass");
            base.OnPropertyChanged("ActualResultClassULS");
            base.OnPropertyChanged("ActualCheckClassULS");
            base.OnPropertyChanged("ActualCheckClassULSAcc");
            base.OnPropertyChanged("ActualCheckClassULSFat");
            base.OnPropertyChanged("ActualCheckClassSLSFrequent");
            base.OnPropertyChanged("ActualCheckClassSLSQuasiPermanent");
            base.OnPropertyChanged("ActualCheckClassSLSCharacteristics");
            base.OnPropertyChanged("IsEnabledPrestressTypeOfInternalForces");
            base.OnPropertyChanged("TextToolTipPrestressIsChecked");
            (this.Project.StructuralModel.ContainerStorage.GetContainer<GALVENO.StructModel.Loading.IResultClass>() as INotifyCollectionChanged).CollectionChanged += new NotifyCollectionChangedEventHandler(this.ResultClassCollectionChanged);
            this.SetDesignMembersBinding();
            System.Windows.Controls.Control frameworkElement = this.regionManager.Regions["NavigatorRegion"].GetView("MainNavigator") as System.Windows.Controls.Control;
            // Assigning the same object again would not raise DataContextChanged in WPF, so the
            // null step forces every binding on the navigator to be evaluated again against this
            // instance.
            frameworkElement.DataContext = null;
            frameworkElement.DataContext = this;
            this.AttachOnHitMouseInScene();
            // Records whether any branch below chose a main view; if none does, the Project view
            // is opened near the end.
            bool flag = false;
            if (this.Project.Params != null)
            {
                // Start parameters can point at a tendon or at a design member; any other item
                // type leaves the choice to the fallback below.
                ProjectParams.ItemType type = this.Project.Params.Type;
                if (type == ProjectParams.ItemType.Tendon)
                {
                    if (this.Project.Params.Items != null && this.Project.Params.Items.Any<int>())
                    {
                        // Only the first id in Items is used.
                        int tendonId = this.Project.Params.Items[0];
                        // tendonFound ends the outer search too, so only the first design member holding
                        // a tendon with the requested id is selected.
                        bool tendonFound = false;
                        // If no tendon with this id exists in any member, flag stays false and the
                        // fallback paths decide the view.
                        foreach (CI.Common.CheckMember.IDesignMember designMember in this.Project.ListDesignMember)
                        {
                            // Design members without a prestressed attribute hold no tendons and
                            // are skipped.
                            GALVENO.Services.Prestress.IPrestressedAttribute prestressedAttribute = PrestressedDesignMemberTools.GetPrestressedAttribute(null, designMember, false);
                            if (prestressedAttribute != null)
                            {
                                foreach (GALVENO.StructModel.Structure.ITendon tendon in prestressedAttribute.Tendons)
                                {
                                    if (tendon.Id == tendonId)
                                    {
                                        // A match selects the member and the tendon, opens the
                                        // Tendons view in the Uncoiled layout and publishes a
                                        // navigator reset with settings (1, 0, 0).
                                        this.DesignMembers.SelectDesignMember(designMember.Id);
                                        this.Tendons.SelectTendon(tendon, false);
                                        this.SwitchMainView(new NavigatorCommands?(NavigatorCommands.Tendons));
                                        this.ViewStructure("Uncoiled");
                                        NavigatorSetting setting = new NavigatorSetting(1, 0, 0);
                                        this.eventAggregator.GetEvent<ResetControlEvent>().Publish(setting);
                                        flag = true;
                                        tendonFound = true;
                                        break;
                                    }
                                }
                                if (tendonFound)
                                {
                                    break;
                                }
                            }
                        }
                    }
                }
                else if (type == ProjectParams.ItemType.DesignMember)
                {
                    // With an empty or null Items list the id stays -1, which clears the design
                    // member selection; the Beam Definition view is still shown.
                    int id = -1;
                    if (this.Project.Params.Items != null && this.Project.Params.Items.Any<int>())
                    {
                        id = this.Project.Params.Items[0];
                    }
                    this.DesignMembers.SelectDesignMember(id);
                    this.SwitchMainView(new NavigatorCommands?(NavigatorCommands.BeamDefinition));
                    // Both Solid and 3D are passed to ViewStructure, in that order.
                    this.ViewStructure("Solid");
                    this.ViewStructure("3D");
                    flag = true;
                    NavigatorSetting setting2 = new NavigatorSetting(0, 0, 1);
                    this.eventAggregator.GetEvent<ResetControlEvent>().Publish(setting2);
                }
            }
            // Fallback when the start parameters left no design member selected. For example,
            // after a Tendon request whose id matched nothing, ActualDesignMember can still be
            // null, and this branch opens Beam Definition for the first member.
            if (this.ActualDesignMember == null && this.Project.ListDesignMember != null)
            {
                if (this.Project.ListDesignMember.Count > 0)
                {
                    // Only the first element is read; Count > 0 was checked just before.
                    IEnumerator<CI.Common.CheckMember.IDesignMember> enumerator = this.Project.ListDesignMember.GetEnumerator();
                    if (enumerator.MoveNext())
                    {
                        CI.Common.CheckMember.IDesignMember actual = enumerator.Current;
                        this.DesignMembers.SelectDesignMember(actual.Id);
                        this.SwitchMainView(new NavigatorCommands?(NavigatorCommands.BeamDefinition));
                        flag = true;
                        NavigatorSetting setting3 = new NavigatorSetting(0, 1, this.rcsProtectionCheck ? 0 : 1);
                        this.eventAggregator.GetEvent<ResetControlEvent>().Publish(setting3);
                    }
                }
                else
                {
                    // With no design members, the selection is cleared with -1 and the selection
                    // handler is called directly with null arguments so dependent views refresh
                    // for the empty state. flag stays false, so the Project view is opened below.
                    this.DesignMembers.SelectDesignMember(-1);
                    this.DesignMembersOnSelectedSectionChanged(this, null, null);
                }
            }
            // Reached when neither a start parameter nor the fallback opened a view, for example
            // with an empty design member list.
            if (!flag)
            {
                this.SwitchMainView(new NavigatorCommands?(NavigatorCommands.Project));
                NavigatorSetting setting4 = new NavigatorSetting(0, 1, this.rcsProtectionCheck ? 0 : 1);
                this.eventAggregator.GetEvent<ResetControlEvent>().Publish(setting4);
            }
            SceneControl2D sceneControl2D = this.regionManager.Regions["MainRegion"].GetView("View2D") as SceneControl2D;
            // The 2D scene's coordinate shape flags are reset to none on every initialization.
            sceneControl2D.CoordinateShapeFlags = CI.ControlLibraryWpf.WpfPresenterScene2D.StatusCoordShape.none;
            object obj;
            // A nonzero value stored under key 1030 sets the student version watermark and
            // protocol viewer mode; with no entry, obj stays null and both are skipped.
            CI.Common.DE.Instance.Data.TryGetValue(1030, out obj);
            if (obj != null && (uint)obj > 0U)
            {
                // The watermark is set only when the scene already has a presenter, and the
                // protocol view is changed only when it is a CheckDocumentViewer.
                if (sceneControl2D.PresenterScene != null)
                {
                    sceneControl2D.PresenterScene.WaterMark = Resources.StudentVersion;
                }
                object obj2 = this.regionManager.Regions["MainRegion"].GetView("ProtocolView");
                if (obj2 is GALVENO.UI.Services.Protocol.CheckDocumentViewer)
                {
                    (obj2 as GALVENO.UI.Services.Protocol.CheckDocumentViewer).SetStudentVersion();
                }
            }
            // The FEM manager is told whether the modeler's FEM calculation is trusted; when it is
            // not, the else branch deletes all section results.
            this.Project.FemCalcManager.Initalize(this.Project.Modeler.TrustFemCalculation());
            if (this.Project.Modeler.TrustFemCalculation())
            {
                List<GALVENO.StructModel.Structure.ITendon> list = new List<GALVENO.StructModel.Structure.ITendon>();
                List<GALVENO.StructModel.Loading.ILoadCase> impulseLoadCases = new List<GALVENO.StructModel.Loading.ILoadCase>();
                List<GALVENO.StructModel.Loading.ILoadCase> list3 = new List<GALVENO.StructModel.Loading.ILoadCase>();
                Dictionary<GALVENO.StructModel.Loading.ILoadCase, IList<Tuple<IList<GALVENO.StructModel.Loading.ILoadInPoint>, IList<GALVENO.StructModel.Loading.ILoadOnLine>>>> dictionary = new Dictionary<GALVENO.StructModel.Loading.ILoadCase, IList<Tuple<IList<GALVENO.StructModel.Loading.ILoadInPoint>, IList<GALVENO.StructModel.Loading.ILoadOnLine>>>>();
                // Only load cases marked as permanent prestressing are examined, and of those only
                // the ones that currently have a stored result.
                foreach (GALVENO.StructModel.Loading.ILoadCase lc in from l in this.Project.StructuralModel.ContainerStorage.GetContainer<GALVENO.StructModel.Loading.ILoadCase>().GetElements().Values
                                                         where l.IsPermanentPrestressing
                                                         select l)
                {
                    if (this.Project.FemCalcManager.GetHasResult(lc))
                    {
                        bool hasTendonLoad = false;
                        // IsContainer guards each GetContainer call, so a project without a bonded
                        // or pretensioned tendon container skips that query.
                        if (this.Project.StructuralModel.ContainerStorage.IsContainer<GALVENO.StructModel.Structure.IBondedTendon>())
                        {
                            IEnumerable<GALVENO.StructModel.Structure.IBondedTendon> enumerable = from t in this.Project.StructuralModel.ContainerStorage.GetContainer<GALVENO.StructModel.Structure.IBondedTendon>().GetElements().Values
                                                                      where t.TendonLoad != null && t.TendonLoad.LoadCase == lc
                                                                      select t;
                            // hasTendonLoad is true when at least one bonded or pretensioned tendon loads
                            // this case; |= keeps a true result from the bonded tendons.
                            hasTendonLoad = enumerable.Any<GALVENO.StructModel.Structure.IBondedTendon>();
                            list.AddRange(enumerable);
                        }
                        if (this.Project.StructuralModel.ContainerStorage.IsContainer<GALVENO.StructModel.Structure.IPretensionedTendon>())
                        {
                            IEnumerable<GALVENO.StructModel.Structure.IPretensionedTendon> enumerable2 = from t in this.Project.StructuralModel.ContainerStorage.GetContainer<GALVENO.StructModel.Structure.IPretensionedTendon>().GetElements().Values
                                                                          where t.TendonLoad != null && t.TendonLoad.LoadCase == lc
                                                                          select t;
                            hasTendonLoad |= enumerable2.Any<GALVENO.StructModel.Structure.IPretensionedTendon>();
                            list.AddRange(enumerable2);
                        }
                        // Impulse load cases keep their result and are gathered in
                        // impulseLoadCases. A non-impulse case loaded by any tendon loses its
                        // result flag, and tendon stage results are cleared. Example: a permanent
                        // prestressing case with one bonded tendon load and no impulse ends with
                        // GetHasResult false.
                        if (IdeaController.IsAnyImpulse(lc))
                        {
                            impulseLoadCases.Add(lc);
                        }
                        else if (hasTendonLoad)
                        {
                            this.Project.FemCalcManager.SetHasResult(lc, false);
                            this.TendonsStageResultProvider.Clear();
                        }
                    }
                }
                // Once any load case lacks a result, IsAllCalculated is false and every section
                // result is deleted, so section results are not kept beside absent FEM results.
                if (!this.Project.FemCalcManager.IsAllCalculated)
                {
                    this.DeleteResultAllSections();
                }
            }
            else
            {
                this.DeleteResultAllSections();
            }
            // Calc button appearance and command CanExecute states are re-queried because the
            // result flags above may have changed.
            base.OnPropertyChanged("CalcRibbonButtonBackground");
            base.OnPropertyChanged("CalcRibbonButtonBorder");
            base.OnPropertyChanged("CalcRibbonButtonEnabled");
            base.OnPropertyChanged("AvailableTendonPointsDimTypeGridYZ");
            this.RcsCommand.RaiseCanExecuteChanged();
            this.DeflectionCommand.RaiseCanExecuteChanged();
            this.StressCommand.RaiseCanExecuteChanged();

            this.SwitchInfoRegion();
            this.TendonCommand.RaiseCanExecuteChanged();
            
            // The concrete setup, when present, is refreshed from project data and concrete
            // calculation data before the presentation settings are filled.
            GALVENO.Services.Setup.ICalculationSetup concreteSetup = this.Project.ConcreteSetup;
            if (concreteSetup != null)
            {
                concreteSetup.UpdateConcreteSetup(this.Project.ProjectData, this.Project.ProjectConcreteCalcData);
            }
            // AbsoluteGridYZ becomes LocalGridYZ when that grid type is not available; any other
            // saved type is kept as is.
            this.PresentationSettings.UncoiledView.TendonPointsDimType = (!this.AvailableTendonPointsDimTypeGridYZ && this.Project.ProjectAttribute.TendonPointsDimType == TendonPointsDimType.AbsoluteGridYZ) ? TendonPointsDimType.LocalGridYZ : this.Project.ProjectAttribute.TendonPointsDimType;
            // A saved distance within 0.001 of zero is shown as 1.0, for example 0.0 or 0.0005.
            // Release writes the shown value back, so such a value is stored as 1.0 afterwards.
            this.PresentationSettings.UncoiledView.TendonDimGridDistX = (this.Project.ProjectAttribute.TendonDimGridDistX.IsZero(0.001) ? 1.0 : this.Project.ProjectAttribute.TendonDimGridDistX);
            this.PresentationSettings.UncoiledView.TendonDimGridXVertDist = this.Project.ProjectAttribute.TendonDimGridXVertDist;
            this.PresentationSettings.UncoiledView.TendonDimPositionXFrom = this.Project.ProjectAttribute.TendonDimPositionXFrom;
            // Dimension line grid settings are copied into new TendonDimLineGridYZSetting objects
            // only when saved; null leaves the current presentation setting in place.
            if (this.Project.ProjectAttribute.TendonDimLineGridY != null)
            {
                this.PresentationSettings.UncoiledView.TendonDimLineGridY = new TendonDimLineGridYZSetting(this.Project.ProjectAttribute.TendonDimLineGridY);
            }
            if (this.Project.ProjectAttribute.TendonDimLineGridZ != null)
            {
                this.PresentationSettings.UncoiledView.TendonDimLineGridZ = new TendonDimLineGridYZSetting(this.Project.ProjectAttribute.TendonDimLineGridZ);
            }
            // When CheckCombinationsInStages returns false for the construction stages and
            // combination inputs, the stages view model is told that load cases changed.
            if (!GALVENO.Prestress.TendonDesignerProject.TendonDesignerProject.CheckCombinationsInStages(this.Project.StructuralModel.ContainerStorage.GetContainer<SyneLin.StructModel.Libraries.ConstructionStage.IConstructionStage>(), this.Project.StructuralModel.ContainerStorage.GetContainer<GALVENO.StructModel.Loading.ICombiInput>()))
            {
                this.ConstrStagesViewModel.LoadCasesChanged();
            }
            // Plugins start after everything else is in place, and messaging is allowed only after
            // that.
            this.InitializePluginService();
            this.messagingIsAllowed = true;
        }

        /// <summary>
        /// Tears down what Initialize and the view model set up. It stops main view actions and
        /// messaging first, then unhooks events and disposes child view models, scenes and the RCS
        /// project. Finally it writes the uncoiled view settings back to the project attribute and
        /// deletes temporary output.
        /// </summary>
        public void Release()
        {
            // With actionMainView null, DoActionMainView does nothing for the rest of the
            // teardown.
            this.actionMainView = null;
            this.messagingIsAllowed = false;
            this.ReleasePluginService();
            // The shared storage is released only when this instance flagged it, and the flag is
            // cleared first, so a second Release does not release it again.
            if (this.destroyMprlStorage)
            {
                this.destroyMprlStorage = false;
                SyneLin.WsLibCssService.MprlSimpleService.ReleaseDataStorage();
            }
            DalIPProvider.CloseServiceStatic();

            SelectDesignMemberInModeler(null);
            observer.Release();
            // The default data view loses its DataContext, so its bindings stop reading this view
            // model.
            object view = GetDataView("Default");
            UserControl ctrl = view as UserControl;
            if (ctrl != null)
            {
                ctrl.DataContext = null;
            }
            // Unsubscribed before disposal, so notifications raised while disposing do not reach
            // OnConstrStagesViewModelPropertyChanged.
            if (constrStagesViewModel != null)
            {
                constrStagesViewModel.PropertyChanged -= OnConstrStagesViewModelPropertyChanged;
                constrStagesViewModel.Dispose();
                constrStagesViewModel = null;
            }
            
            object view1 = GetDataView("Default");
            UserControl ctrl1 = view1 as UserControl;
            if (ctrl1 != null)
            {
                ctrl1.DataContext = null;
            }

            if (tendonResults != null)
            {
                tendonResults.PropertyChanged -= TendonResultsPropertyChanged;
            }
            // The actual tendon's geometry is disconnected and released on its own, then every
            // tendon in the collection is handled the same way. After that, the selection handlers
            // are removed before the collection is disposed and set to null.
            if (Tendons != null)
            {
                if (Tendons.ActualTendon != null)
                {
                    Tendons.ActualTendon.SourceGeometry.DisconnectFromMainVM(this);
                    Tendons.ActualTendon.SourceGeometry.Release();
                }
                foreach (TendonViewModel tnd in Tendons)
                {
                    tnd.SourceGeometry.DisconnectFromMainVM(this);
                    tnd.SourceGeometry.Release();
                }
                Tendons.SelectionChanged -= TendonsOnSelectedChanged;
                Tendons.MultiSelectionChanged -= TendonsOnMultiSelectedChanged;
                Tendons.Dispose();
                Tendons = null;
            }
            // Each design member's check position handler is removed before the collection is
            // disposed.
            if (DesignMembers != null)
            {
                DesignMembers.SelectionChanged -= DesignMembersOnSelectedSectionChanged;
                foreach (DesignMemberViewModel dm in DesignMembers)
                {
                    dm.CheckPositions.SelectionChanged -= CheckPositionOnSelectedChanged;
                }
                DesignMembers.Dispose();
                DesignMembers = null;
            }

            // Region lookups are guarded by ContainsRegionWithName; the 2D scene's hit, drag end
            // and mouse sleep handlers are removed and its DataContext cleared.
            if (this.regionManager.Regions.ContainsRegionWithName("MainRegion"))
            {
                SceneControl2D ctrl2D = this.regionManager.Regions["MainRegion"].GetView("View2D") as SceneControl2D;
                if (ctrl2D != null)
                {
                    ctrl2D.PresenterScene.OnHitMouse -= OnHitMouseInScene;
                    ctrl2D.PresenterScene.OnDragEnd -= OnDragEndInScene;
                    ctrl2D.PresenterScene.OnMouseSleep -= OnMouseSleepInScene;
                    ctrl2D.DataContext = null;
                }
            }
            // Undoes the CollectionChanged subscription that Initialize added to the result class
            // container.
            var coll = this.Project.StructuralModel.ContainerStorage.GetContainer<GALVENO.StructModel.Loading.IResultClass>() as INotifyCollectionChanged;
            coll.CollectionChanged -= ResultClassCollectionChanged;

            if (this.regionManager.Regions.ContainsRegionWithName("MainRegion"))
            {
                // The 3D view is disposed only when it implements IDisposable, and only after its
                // viewport click handler is removed.
                object view3D = this.regionManager.Regions["MainRegion"].GetView("View3D");
                if (view3D != null && view3D is IDisposable)
                {
                    (view3D as SceneControl3D).ViewPort.OnViewportMouseClick -= OnViewPortMouseClick;
                    (view3D as IDisposable).Dispose();
                }
            }

            if (this.structuralPresenterObserver != null)
            {
                this.structuralPresenterObserver.Dispose();
            }

            if (StructureDataModel != null)
            {
                (StructureDataModel as IDisposable).Dispose();
            }
            
            // RCS project events are disconnected before its output HTML directory is deleted and
            // the project disposed.
            if (RcsProject != null)
            {
                this.DisconnectEventsRcsProject();
                this.RcsProject.DeleteOutputHtmlDirectory();
                this.RcsProject.Dispose();
            }

            // The calculation status is disposed only if it was ever created, and a fresh Lazy
            // replaces it so a later access builds a new one.
            if (lazycalcStatus.IsValueCreated)
            {
                lazycalcStatus.Value.Dispose();
                lazycalcStatus = new Lazy<CI.Common.CalculationControl.CalulationStatusImpl>();
            }

            // Mirrors the copy in Initialize: the current uncoiled view dimension settings go back
            // onto the project attribute, so the next Initialize restores them.
            this.Project.ProjectAttribute.TendonPointsDimType = this.PresentationSettings.UncoiledView.TendonPointsDimType;
            this.Project.ProjectAttribute.TendonDimGridDistX = this.PresentationSettings.UncoiledView.TendonDimGridDistX;
            this.Project.ProjectAttribute.TendonDimGridXVertDist = this.PresentationSettings.UncoiledView.TendonDimGridXVertDist;
            this.Project.ProjectAttribute.TendonDimPositionXFrom = this.PresentationSettings.UncoiledView.TendonDimPositionXFrom;
            this.Project.ProjectAttribute.TendonDimLineGridY = this.PresentationSettings.UncoiledView.TendonDimLineGridY;
            this.Project.ProjectAttribute.TendonDimLineGridZ = this.PresentationSettings.UncoiledView.TendonDimLineGridZ;

            this.Project.DeleteOutputHtmlDirectory();
            if (tendonsViewModel != null)
            {
                tendonsViewModel.Dispose();
            }


            // Drops the references to the main window, ribbon bar and cached tabs.
            if (MainWindow != null)
            {
                MainWindow = null;
            }
            if (this.bar != null)
            {
                this.bar = null;
            }
            if (tabs != null)
            {
                tabs = null;
            }

            // The temporary directory is deleted recursively, and the path is emptied so a
            // repeated Release skips it.
            if (!string.IsNullOrEmpty(tmpPath))
            {
                Directory.Delete(tmpPath, true);
                tmpPath = string.Empty;
            }
        }
        /// <summary>
        /// Proverava da li se pozenuo startuje TD, nema smisla startovati ako nema uslova
        /// </summary>
        internal bool CheckStartTD()
        {
            // When the demo limits are exceeded, a warning is shown and the caller receives false.
            // The FEM manager is then initialized as untrusted, with every load case marked as
            // having a result; otherwise the method returns true.
            bool rfemdemo = this.IsDemoRFEM();
            if (!CheckDemoProject(rfemdemo))
            {
                MessageBox.Show(Resources.CheckDesignBeamsDemoFailure, "DEMO", MessageBoxButton.OK, MessageBoxImage.Warning);

                this.Project.FemCalcManager.Initalize(false);
                this.Project.FemCalcManager.SetAllHasResult(true);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns true outside a demo. In a demo it fails for more than one design member. For the
        /// member with a prestressed attribute it fails on more than two tendons, or on a compound
        /// 1D check member with more than five check positions; otherwise it defers to
        /// CheckMembersRFEMDemo. Example: one member with three tendons returns false at the tendon
        /// count. A member without a prestressed attribute passes.
        /// </summary>
        private bool CheckDemoProject(bool rfemdemo)
        {
            if (rfemdemo)
            {
                if (this.Project.ListDesignMember != null)
                {
                    if (this.Project.ListDesignMember.Count > 1)
                    {
                        return false;
                    }
                    foreach (CI.Common.CheckMember.IDesignMember dm in this.Project.ListDesignMember)
                    {
                        GALVENO.Services.Prestress.IPrestressedAttribute prestressedAtt = PrestressedDesignMemberTools.GetPrestressedAttribute(null, dm, false);
                        if (prestressedAtt != null)
                        {
                            if (prestressedAtt.Tendons != null && prestressedAtt.Tendons.Count > 2)
                            {
                                return false;
                            }
                            GALVENO.StructModel.Structure.ICheckMember checkMember = MemberDesignGroupTools.GetCheckMember(this.Project.StructuralModel, dm);
                            if (checkMember != null)
                            {
                                var chm1D = checkMember as GALVENO.StructModel.Structure.ICompoundCheckMember1D;
                                if (chm1D != null && chm1D.CheckPositions != null && chm1D.CheckPositions.Count() > 5)
                                {
                                    return false;
                                }
                            }
                            if (dm.Members != null)
                            {
                                // Returns from inside the loop; the count check above leaves at
                                // most one design member to visit.
                                return CheckMembersRFEMDemo(dm.Members.OfType<GALVENO.StructModel.Structure.IMember1D>());
                            }
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Every element of every member must carry demo cross sections at both begin and end. An
        /// empty member sequence passes, and outside a demo every member passes.
        /// </summary>
        internal bool CheckMembersRFEMDemo(IEnumerable<GALVENO.StructModel.Structure.IMember1D> members)
        {
            if (!this.IsDemoRFEM())
            {
                return true;
            }
            foreach (GALVENO.StructModel.Structure.IMember1D member in members)
            {
                foreach (GALVENO.StructModel.Structure.IElement1D elm in member.Elements1D)
                {
                    if (!(CheckDemoCrossSection(elm.CrossSectionBegin) && CheckDemoCrossSection(elm.CrossSectionEnd)))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Accepts only a cross section with exactly one component whose geometry matches fixed
        /// sizes within 1e-05. That is a Rectangle2D with height 1.7 and width 0.45, or a
        /// ShapeTrev1 with the same height and width plus wall width 0.2 and top flange width 0.15.
        /// Example: width 0.450005 passes, width 0.46 fails. Null sections, null components or any
        /// other geometry type fail.
        /// </summary>
        private bool CheckDemoCrossSection(GALVENO.StructModel.Libraries.CrossSection.ICrossSection css)
        {
            if (css == null || css.Components == null)
            {
                return false;
            }
            if (css.Components.Items.Count != 1)
            {
                return false;
            }
            GALVENO.StructModel.Libraries.CrossSection.ICssComponent cssComponent = css.Components.Items.FirstOrDefault();
            if (cssComponent == null)
            {
                return false;
            }

            if (cssComponent.Geometry is CI.Geometry2D.Rectangle2D)
            {
                if ((cssComponent.Geometry as CI.Geometry2D.Rectangle2D).Height.IsEqual(1.7, 1e-05) && (cssComponent.Geometry as CI.Geometry2D.Rectangle2D).Width.IsEqual(0.45, 1e-05))
                {
                    return true;
                }
            }
            else if (cssComponent.Geometry is CI.Geometry2D.ShapeTrev1)
            {
                var shape = cssComponent.Geometry as CI.Geometry2D.ShapeTrev1;
                if (shape.Height.IsEqual(1.7, 1e-05) && shape.Width.IsEqual(0.45, 1e-05) && shape.WallWidth.IsEqual(0.2, 1e-05) && shape.TopFlangeWidth.IsEqual(0.15, 1e-05))
                {
                    return true;
                }
            }
            return false;
        }

        internal void CheckImportStatus()
        {
            // The import status is shown only for a newly created project that recorded at least
            // one import issue.
            if (this.Project.CreatedNew && this.Project.ImportIssues != null && this.Project.ImportIssues.Any()) // show import status for non-conformities found during 3D model import
            {
                this.ShowImportStatus();
            }
        }

        public void RefreshInfo()
        {
            // Skipped entirely while availableMainRefresh is false; otherwise it refreshes losses
            // for the actual tendon and the ribbon state.
            if (this.availableMainRefresh)
            {
                this.OnPropertyChanged("ActualCss");
                this.RefreshResultLosses();
                this.RefreshRibbonAccTendons();
            }
        }

        /// <summary>
        /// Runs the stored main view action under a wait cursor. The field is cleared while the
        /// action runs, so a nested call reached from inside the action finds null and returns.
        /// Afterwards the field and the previous cursor are restored.
        /// </summary>
        private void DoActionMainView(object[] param)
        {
            if (this.actionMainView != null)
            {
                Cursor cursor = Mouse.OverrideCursor;
                Mouse.OverrideCursor = Cursors.Wait;
                Action<object[]> action = this.actionMainView;
                this.actionMainView = null;
                action(param);
                this.actionMainView = action;
                Mouse.OverrideCursor = cursor;
            }
        }

        /// <summary>
        /// Works on whichever tendon is currently actual in Tendons.
        /// </summary>
        internal void RefreshResultLosses(bool recalcLosses = false)
        {
            this.RefreshResultLosses(this.Tendons.ActualTendon, recalcLosses);
        }

        /// <summary>
        /// Fills a tendon row's before and after prestressing results from its losses. Cached
        /// losses from TendonResults are reused unless recalcLosses is set, none exist, or their
        /// short-term losses are not yet calculated. In those cases the short-term losses are
        /// computed into the result through the ref argument. Nothing happens when refresh is
        /// disabled or the tendon is null.
        /// </summary>
        internal void RefreshResultLosses(TendonViewModel tndVM, bool recalcLosses = false)
        {
            if (this.availableMainRefresh)
            {
               if (tndVM == null)
                {
                    return;
                }

                if (this.TendonResults != null)
                {
                    GALVENO.Services.Setup.ICalculationSetup calculationSetup = this.Project.ConcreteSetup;
                    ITendonResult tendonResult = this.TendonResults.GetLosses(tndVM.Tendon, calculationSetup, false);
                    if (recalcLosses || (tendonResult == null) || !tendonResult.IsShortTermLossesCalculated)
                    {
                        LossesCalculatorProvider data = new LossesCalculatorProvider();
                        ILossesCalculationSetup setup = new LossesCalculationSetup();
                        // Without project data no code is set; the annex also needs IProjectDataEc
                        // code dependent data, and the code type also needs
                        // IProjectDataConcreteEc2 concrete calculation data.
                        if (this.Project.ProjectData != null)
                        {
                            setup.Code = this.Project.ProjectData.Code;
                            if (this.Project.ProjectData.CodeDependentData is CI.ProjectData.IProjectDataEc)
                            {
                                setup.Annex = (this.Project.ProjectData.CodeDependentData as CI.ProjectData.IProjectDataEc).AnnexCode;
                                if (this.Project.ProjectConcreteCalcData is GALVENO.Services.Concrete.Ec2.IProjectDataConcreteEc2)
                                {                                    
                                    setup.CodeType = (this.Project.ProjectConcreteCalcData as GALVENO.Services.Concrete.Ec2.IProjectDataConcreteEc2).CodeType;
                                }
                            }
                        }
                        GALVENO.Services.Setup.Prestress.IPrestressSetup setup2 = this.Project.PrestressSetup;
                        // The prestress setup's maximum angle change is passed as DeltaAngle.
                        setup.DeltaAngle = setup2.MaxAngleChange;
                        // Pretensioned calculation data is passed only when the actual design
                        // member has a prestressed attribute; otherwise null is passed.
                        GALVENO.Services.Prestress.IPrestressedAttribute prestressedAttribute = PrestressedDesignMemberTools.GetPrestressedAttribute(null, this.ActualDesignMember, false);
                        ((ILossesCalculationProvider) data).CalculateShorttermLosses(tndVM.Tendon as GALVENO.Services.Prestress.ITendonCalculationData,
                            (prestressedAttribute != null) ? prestressedAttribute.GetPretensionedCalculationData(tndVM.Tendon, this.Project.ConcreteSetup, this.Project.ProjectConcreteCalcData) : null,
                            setup, ref tendonResult);                        
                    }

                    if (tendonResult.IsShortTermLossesCalculated)
                    {
                        ITendonStageResult initStageResult = null;
                        ITendonStageResult resultStageResult = null;
                        // The first prestressed stage gives the initial result and the last gives
                        // the resulting one. With a single stage both refer to it, and with no
                        // short-term losses or no stages both stay null.
                        if (tendonResult.ListShortTermLosses.Any<GALVENO.Services.Prestress.IShortTermLosses>())
                        {
                            IList<ITendonStageResult> prestressedStages = this.TendonsStageResultProvider.GetTendonPrestressedStageResult(tndVM.Tendon, tendonResult);
                            initStageResult = (prestressedStages != null && prestressedStages.Any<ITendonStageResult>()) ? prestressedStages.FirstOrDefault<ITendonStageResult>() : null;
                            resultStageResult = (prestressedStages != null && prestressedStages.Any<ITendonStageResult>()) ? prestressedStages.LastOrDefault<ITendonStageResult>() : null;
                        }
                        if (tendonResult != null)
                        {
                            // The losses view model turns the results into the before and after
                            // prestressing check results shown on the tendon row.
                            TendonLossesViewModel losses = new TendonLossesViewModel(tendonResult, initStageResult, resultStageResult, this.Project.ConcreteSetup as GALVENO.Services.Setup.Concrete.IConcSetup);
                            tndVM.ResultBeforePrestressing = losses.InitResult;
                            tndVM.ResultAfterPrestressing = losses.Result;
                        }
                    }
                    else
                    {
                        // Without calculated short-term losses, both results read as not
                        // calculated.
                        tndVM.ResultBeforePrestressing = CheckResult.NotCalculated;
                        tndVM.ResultAfterPrestressing = CheckResult.NotCalculated;
                    }
                }
            }
        }

        private void SwitchInfoRegion()
        {
            // Fetches InfoWindow and activates it, making it the shown view of InfoRegion.
            var infoView = this.regionManager.Regions["InfoRegion"].GetView("InfoWindow");
            this.regionManager.Regions["InfoRegion"].Activate(infoView);
        }

        /// <summary>
        /// Passes a property change to the handlers in order: beam definition, tendon, class,
        /// extreme type. The first handler that returns true ends the chain, so the extreme type
        /// handler runs only when all three before it decline.
        /// </summary>
        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            string propertyName = e.PropertyName;
            if (!this.NotifyPropertyChangedBeamDefinition(propertyName))
            {
                if (this.NotifyPropertyChangedTendon(propertyName))
                {
                    return;
                }
                if (!this.NotifyPropertyChangedClass(propertyName))
                {
                    this.NotifyPropertyChangedExtremeType(propertyName);
                }
            }
        }

        /// <summary>
        /// Shows the ribbon tab for the given navigator command and hides the previous one. The new
        /// tab takes over selection only if the old tab was the selected one. Commands whose index
        /// lies outside tabs are ignored.
        /// </summary>
        private void RibbonVisibility(NavigatorCommands obj)
        {
            bool isSelected = true;
            if ((int)obj < tabs.Length)
            {
                if (tabs[(int)this.actualTab] != null)
                {
                    if (this.Bar.SelectedTabItem != tabs[(int)this.actualTab])
                    {
                        isSelected = false;
                    }
                    tabs[(int)this.actualTab].Visibility = Visibility.Collapsed;
                    tabs[(int)this.actualTab].IsEnabled = false;
                }
                if (tabs[(int)obj] != null)
                {
                    tabs[(int)obj].Visibility = Visibility.Visible;
                    tabs[(int)obj].IsEnabled = true;
                    tabs[(int)obj].IsSelected = isSelected;
                }
                else
                {
                    // On first use the tab is searched among the bar's children by comparing tag
                    // and command as strings, with the comparer returning 0 on a match. When
                    // nothing is found the tab stays uncached and hidden, yet actualTab still
                    // moves to obj.
                    var tmp2 = GALVENO.UI.Common.CommonUIHelper.FindChildByTag<RibbonTabItem>(this.Bar, obj, (x, y) => x.ToString() == y.ToString() ? 0 : 1);
                    if (tmp2 != null)
                    {
                        tabs[(int)obj] = tmp2;
                        tmp2.Visibility = Visibility.Visible;
                        tabs[(int)obj].IsEnabled = true;
                        tmp2.IsSelected = isSelected;
                    }
                }
                this.actualTab = obj;
                this.UpdateRibbonAccProtection(obj);
            }
        }

      }
}
