/*
 * Routes the service-point view model's toolbar commands and scene clicks to the matching
 * operations. Create, Delete and Copy each compare the text of their command parameter with fixed
 * keys and call the operation that matches, while the Can- companions decide whether a button is
 * enabled, and only CanMemberData inspects the selection. Scene hits go from OnHitMouseInScene
 * either to result updates or to PresentProperties, which swaps the clicked model object for an
 * editor collection and binds it to the ResultPreview view of the DataRegion. Most editor
 * collections are kept in fields and reloaded from SelectedSingleCheckSection on each call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using CI.Common;
using CI.SceneDrw2D;
using CI.ControlLibraryWpf;
using CI.DataModel;
using GALVENO.Services.MemberData.Concrete;
using GALVENO.Services.Concrete.ServicePoint;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.UI.Services.Concrete.ReinforcedSection;
using GALVENO.StructModel.Structure;
using GALVENO.StructModel.Libraries;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.UI.StructModel.Libraries.CrossSection;
using GALVENO.Results.Checks;
using GALVENO.UI.Common;
using GALVENO.UI.Concrete.ServicePoint.Presenters.CrossSection.Reinforcement.Editation;
using GALVENO.UI.Concrete.ServicePoint.ViewModel;
using GALVENO.Concrete.SingleCheckProject;
using GALVENO.Concrete.Tool;
using PrideZa.WebBrowser.Html;
using Unity;
using IReinforcedSection2D = GALVENO.Services.Concrete.ReinforcedSection.IReinforcedSection2D;

namespace GALVENO.UI.Concrete.ServicePoint
{
    public partial class SingleCheckViewModel : NotifyPropertyChangedImpl, IServiceViewModel, IDisposable
    {
        #region interface ICommandOperations commands

        #region definition

        /// <summary>
        /// Dispatches a creation command by the text of obj, so obj must not be null. Without a
        /// project the call only creates a new one and returns, so the requested item is not added.
        /// The keys form four separate if-chains, starting at NewSection, NewStagedSection,
        /// NewExtreme and NewExtremeAccSelected, and because the keys differ at most one branch
        /// runs. Unless TestProject returns early, UpdateISInfo runs afterwards for any key, even
        /// one that matched nothing.
        /// </summary>
        private void Create(object obj)
        {
            if (Project == null)
            {
                NewProject(null);
                return;
            }
            if (obj.ToString() == "NewSection")
            {                
               AddStandardSection();
            }
            if (obj.ToString() == "NewStagedSection")
            {
                AddStagedSection();
            }
            else if (obj.ToString() == "NewSection2D")
            {                
                AddSingleSlab();
            }
            else if (obj.ToString() == "NewSectionAccSelected")
            {
                // Adds a section of the same kind as the selected one. The navigator is reset with
                // NavigatorSetting(0, 0, 0) only when the Add call reports success, and it stays
                // where it is when the selection is none of the three kinds.
                bool isSectionCreated = false;
                if ((SelectedSingleCheckSection is IStandardSection))
                {
                    isSectionCreated = AddStandardSection();
                }
                else if ((SelectedSingleCheckSection is IStagedSection))
                {
                    isSectionCreated = AddStagedSection();
                }
                else if (SelectedSingleCheckSection is IStandardSlab)
                {
                    isSectionCreated = AddSingleSlab();
                }   
                if (isSectionCreated)
                {
                    NavigatorSetting settings = new NavigatorSetting(0, 0, 0);
                    eventAggregator.GetEvent<ResetControlEvent>().Publish(settings);
                }
            }
            else if (obj.ToString() == "NewSection2DFromLoads")
            {
                AddSlabsFromLoads();
            }
            if (obj.ToString() == "NewExtreme")
            {
                AddSectionExtreme();
            }
            if (obj.ToString() == "NewExtremeAccSelected")
            {
                AddSectionExtreme();
                // Unlike NewSectionAccSelected, the reset is published without checking whether an
                // extreme was added.
                NavigatorSetting settings = new NavigatorSetting(0, 4, 4); //results
                eventAggregator.GetEvent<ResetControlEvent>().Publish(settings);
            }
            else if (obj.ToString() == "NewExtremeFromTable")
            {
                CreateExtremesFromTable();
            }
            else if (obj.ToString() == "NewMember")
            {
                AddCheckMember(MemberType.Beam);
            }
            else if (obj.ToString() == "NewMember2D")
            {
                AddCheckMember(MemberType.TwoWaySlab);
            }
            else if (obj.ToString() == "NewReinforcedSection")
            {
                AddReinforcedSection(false);
            }
            else if (obj.ToString() == "NewReinforcedSection2D")
            {
                AddReinforcedSection(true);
            }
            else if (obj.ToString() == "NewBeamSection")
            {
                // Beam indicates memberType
                AddSingleSectionWithMember(MemberType.Beam);
            }
            else if (obj.ToString() == "NewColumnSection")
            {
                AddSingleSectionWithMember(MemberType.Column);
            }
            else if (obj.ToString() == "NewSlabSection")
            {
                // Slab indicates memberType
                AddSingleSectionWithMember(MemberType.Slab);
            }
            else if (obj.ToString() == "NewTwoWayShellSection")
            {
                // slab2D indicates memberType and slabType
                AddSingleSlabWithMember(MemberType.TwoWaySlab, TwoWaySlabType.eSlabShell);
            }
            else if (obj.ToString() == "NewTwoWayShellWallSection")
            {
                // slab2D indicates memberType and slabType
                AddSingleSlabWithMember(MemberType.TwoWaySlab, TwoWaySlabType.eSlabShellDeep);
            }
            else if (obj.ToString() == "NewTwoWayWallSection")
            {
                // slab2D indicates memberType and slabType
                AddSingleSlabWithMember(MemberType.TwoWaySlab, TwoWaySlabType.eSlabWallDeep);
            }
            else if (obj.ToString() == "NewTwoWayDeepBeamSection")
            {
                // slab2D indicates memberType and slabType
                AddSingleSlabWithMember(MemberType.TwoWaySlab, TwoWaySlabType.eSlabDeep);
            }
            else if (obj.ToString() == "NewTwoWayPlateSection")
            {
                // slab2D indicates memberType and slabType
                AddSingleSlabWithMember(MemberType.TwoWaySlab, TwoWaySlabType.eSlab);
            }
            else if (obj.ToString() == "TestProject")
            {
                // Returns before UpdateISInfo, so that call is skipped for the test project.
                NewTestProject();
                return;
            }
            else if(obj.ToString() == "explodeTaperedSection")
            {
                ExplodeSectionInTaperedZone();
            }
            ISTools.UpdateISInfo(Project);
        }
        #endregion

        /// <summary>
        /// Creation is never disabled; Create itself handles a missing project.
        /// </summary>
        private bool CanCreate(object arg)
        {
            return true;
        }

        /// <summary>
        /// Dispatches delete commands by key. Unknown keys do nothing, and as in Create, obj must
        /// not be null.
        /// </summary>
        private void Delete(object obj)
        {
            if (obj.ToString() == "DeleteSection")
            {
                DeleteSection();
            }
            else if (obj.ToString() == "DeleteExtreme")
            {
                DeleteExtreme();
            }
            else if (obj.ToString() == "DeleteUnusedMember") 
            {
                DeleteUnusedMembers();
            }
            else if (obj.ToString() == "DeleteReinfSection")
            {
                DeleteUnusedReinfSection();
            }
        }

        private bool CanDelete(object arg)
        {
            return true;
        }

        /// <summary>
        /// Dispatches copy commands by key; keys that match no branch are ignored.
        /// </summary>
        private void Copy(object obj)
        {
            if (obj.ToString() == "CopySection")
            {
                CopySection();
            }
            else if (obj.ToString() == "CopyExtreme")
            {
                CopyExtreme();
            }
            else if (obj.ToString() == "CopyReinfSection")
            {
                CopyReinfSection();
            }
            else if (obj.ToString() == "CopyReinforcement")
            {
                CopyReinforcement();
            }
        }

        private bool CanCopy(object arg)
        {
            return true;
        }

        /// <summary>
        /// Opens the modal property dialog for the concrete member data of the selected section. A
        /// missing project is created first and the method then continues, but it returns when no
        /// section is selected or the check member carries no IConcreteMemberData.
        /// </summary>
        private void MemberData(object obj)
        {
            if (Project == null)
            {
                NewProject(null);
            }
            if (SelectedSingleCheckSection == null)
                return;

            IConcreteMemberData memberData;
            // The cast requires CheckMember to implement IMemberAttributes; the member data found
            // here is the object the dialog edits.
            bool hasMemberData = ((IMemberAttributes)SelectedSingleCheckSection.CheckMember).GetAttribute<IConcreteMemberData>(out memberData);
            if (!hasMemberData)
            {
                return;
            }
                object activeSection = RegionManager.Regions["PropertyRegion"].Views.First();
                // The dialog is owned by the window registered in the container as MainView.
                var owner = container.Resolve<Window>("MainView");
                PropEditDialog dialog = new PropEditDialog(Project.ContainerStorage, container, memberData, true, limitValueProvider, owner);
                dialog.ShowDialog();
                // The view is refreshed only when the user confirms the dialog.
                if (dialog.DialogResult.Value)
                {
                    this.UpdateView(obj);
                }
        }
        
        
        private bool CanMemberData(object arg)
        {
            // Any key outside these eight is enabled at all times. A listed key needs a selected
            // section whose check member carries concrete member data, then passes a key-specific
            // test, and falls through to false when that test fails. For example, ColumnLoads on a
            // column member is enabled only while canRebuildProject is false.
            if (arg.ToString().Equals("CalculationSetup") || arg.ToString().Equals("MemberData") || arg.ToString().Equals("ColumnData")
                || arg.ToString().Equals("BeamData") || arg.ToString().Equals("ColumnLoads") || arg.ToString().Equals("BeamLoads")
                || arg.ToString().Equals("TimeAxis") || arg.ToString().Equals("ActionStages"))

            {
                if (SelectedSingleCheckSection == null)
                    return false;
                if (SelectedSingleCheckSection.CheckMember == null)
                    return false;
                IConcreteMemberData memberData;
                bool hasMemberData = ((IMemberAttributes)SelectedSingleCheckSection.CheckMember).GetAttribute<IConcreteMemberData>(out memberData);
                if (!hasMemberData)
                {
                    return false;
                }
                
                if (arg.ToString().Equals("CalculationSetup"))
                {
                    return true;
                }
                else if(arg.ToString().Equals("MemberData"))
                {   
                    return true;
                }                
                else if (arg.ToString().Equals("ColumnData"))
                {
                    if (memberData.MemberType == MemberType.Column)
                        return true;
                }
                else if (arg.ToString().Equals("BeamData"))
                {
                    // BeamData depends only on deflection-check availability for the selection,
                    // not on the member type.
                    if(viewModelOperations.IsCheckDeflectionAvailable(SelectedSingleCheckSection))
                        return true;
                }             
                else if (arg.ToString().Equals("ColumnLoads"))
                {
                    if (memberData.MemberType == MemberType.Column && !canRebuildProject)
                        return true;
                }
                else if (arg.ToString().Equals("BeamLoads"))
                {
                    if (viewModelOperations.IsRedistAndReductAvailable(SelectedSingleCheckSection))
                        return true;
                }
                else if (arg.ToString().Equals("TimeAxis"))
                {
                    // TimeAxis and ActionStages test SelectedCheckSection here. A staged section
                    // is enabled only when ProtectionStage returns true, and for TimeAxis a
                    // section that is not staged falls back to fatigue availability.
                    if (SelectedCheckSection is IStagedSection)
                    {
                        if (!ProtectionStage())
                        {
                            return false;
                        }
                        return true;
                    }
                    else if (viewModelOperations.IsCheckFatigueAvailable())
                    {
                        return true;
                    }

                }
                else if (arg.ToString().Equals("ActionStages"))
                {
                    if (SelectedCheckSection is IStagedSection)
                    {
                        if (!ProtectionStage())
                        {
                            return false;
                        }
                        return true;
                    }
                }
                return false;
            }
            return true;
        }
        #endregion interface ICommandOperations commands

        #region object selection  
        /// <summary>
        /// RegionName = DataRegion => show the selected object in the DataPresener
        /// </summary>
        /// <param name="presentedObject"></param>
        private void PresentProperties(object presentedObject)
        {
            // The view is fetched by name and used without a null check, so DataRegion must hold a
            // ResultPreview view that is a Control.
            Control propPresenter = RegionManager.Regions["DataRegion"].GetView("ResultPreview") as Control;
            presentedObject = PresentPropertiesCrossSection(presentedObject, propPresenter);

            // The helper sets DataContext to null whenever the current editor must be replaced.
            // When it keeps a non-null context, that binding stays as it is and only the view is
            // activated.
            if (propPresenter.DataContext == null)
            {
                propPresenter.DataContext = presentedObject;
            }
            RegionManager.Regions["DataRegion"].Activate(propPresenter);
        }

        /// <summary>
        /// RegionName = CrossSection => show the selected object in the PropertyPresener
        /// </summary>
        /// <param name="presentedObject"></param>
        private object PresentPropertiesCrossSection(object presentedObject, Control propPresenter)
        {
            // Maps a clicked model object to the editor shown for it and returns that editor, or
            // returns the object itself when no editor applies. Most editors are cached in fields,
            // created on first use and re-initialized from the selected section on every call. The
            // DataContext is cleared whenever the bound editor is of another type or, for layer
            // editors, has another SelectedItem, and that makes PresentProperties bind the
            // returned object.
            if (presentedObject is IReinfBarsGroupBase)
            {
                if ((presentedObject as IReinfBarsGroupBase).IsReinfBarLayer())
                {
                    if (longLayersVM == null)
                    {
                        longLayersVM = new CssLongReinfLayersVMCollection(this.Project.RcsModeler, GetMatMprlToProjectControl());                        
                    }
                    longLayersVM.Initialize(SelectedSingleCheckSection.ReinfSection, Project.ConcreteSetup, presentedObject as IReinfBarsGroupBase, null, SelectedSingleCheckSection.CheckMember, SelectedSingleCheckSectionLcsRotation());
                    longLayersVM.DefaultBentUpDistance = GetDefaultBentUpDistance();
                    if (propPresenter.DataContext != null)
                    {
                        // A context that is the same kind of collection with the same SelectedItem
                        // is kept, so clicking the same layer again does not rebind.
                        if (!(propPresenter.DataContext is CssLongReinfLayersVMCollection) || (propPresenter.DataContext as CssLongReinfLayersVMCollection).SelectedItem != longLayersVM.SelectedItem)
                            propPresenter.DataContext = null;
                    }
                    presentedObject = longLayersVM;
                }
                else if ((presentedObject as IReinfBarsGroupBase).IsTendonLayer())
                {
                    if (tendonsVM == null)
                    {
                        tendonsVM = new CssTendonLayersVMCollection(this.Project.RcsModeler,  GetMatMprlToProjectControl());                        
                    }
                    // Capacity functionality is checked here and passed negated to Initialize.
                    bool isCapacity = Project.RcsModeler.GetFunctionality().Any(c => c == RcsFuncion.Capacity);
                    tendonsVM.Initialize(SelectedSingleCheckSection.ReinfSection, SelectedSingleCheckSection.ReinfSection.TendonLayers, SelectedSingleCheckSection.ReinfSection.TendonDuctLayers, presentedObject as IReinfBarsGroupBase, !isCapacity);
                    if (propPresenter.DataContext != null)
                    {
                        // Tendons and ducts use two separate CssTendonLayersVMCollection
                        // instances, so this type test passes for either one, and only the
                        // SelectedItem comparison decides whether to rebind.
                        if (!(propPresenter.DataContext is CssTendonLayersVMCollection) || (propPresenter.DataContext as CssTendonLayersVMCollection).SelectedItem != tendonsVM.SelectedItem)
                            propPresenter.DataContext = null;
                    }
                    presentedObject = tendonsVM;
                }
                else if ((presentedObject as IReinfBarsGroupBase).IsTendonDuctLayer())
                {
                    if (ductsVM == null)
                    {
                        ductsVM = new CssTendonLayersVMCollection(this.Project.RcsModeler, GetMatMprlToProjectControl());
                    }
                    bool isCapacity = Project.RcsModeler.GetFunctionality().Any(c => c == RcsFuncion.Capacity);
                    ductsVM.Initialize(SelectedSingleCheckSection.ReinfSection, SelectedSingleCheckSection.ReinfSection.TendonLayers, SelectedSingleCheckSection.ReinfSection.TendonDuctLayers, presentedObject as IReinfBarsGroupBase, !isCapacity);
                    if (propPresenter.DataContext != null)
                    {
                        if (!(propPresenter.DataContext is CssTendonLayersVMCollection) || (propPresenter.DataContext as CssTendonLayersVMCollection).SelectedItem != ductsVM.SelectedItem)
                            propPresenter.DataContext = null;
                    }
                    presentedObject = ductsVM;
                }

            }
            else if (presentedObject is IOneLoopedBar)
            {
                if (loopedBarLayerVM == null)
                {
                    loopedBarLayerVM = new LoopedBarLayersVMCollection(GetMatMprlToProjectControl());
                }
                // The editor is loaded with all looped-bar layers, with the layer that holds the
                // clicked bar as the selected one.
                IShearLoopedBars loopedByLayer = GetLoopedByLayer(SelectedSingleCheckSection.ReinfSection, presentedObject as IOneLoopedBar);
                loopedBarLayerVM.Initialize(SelectedSingleCheckSection.ReinfSection.ShearReinf.LoopedBars,loopedByLayer, null);
                if (propPresenter.DataContext != null)
                {
                    // Only the editor type is compared here, not the selected layer, so a context
                    // of this type is kept when another bar is clicked.
                    if (!(propPresenter.DataContext is LoopedBarLayersVMCollection))
                        propPresenter.DataContext = null;
                }
                presentedObject = loopedBarLayerVM;

            }
            else if (presentedObject is IShearLoopedBars2D)
            {
                // With no longitudinal groups but existing looped bars, a plain looped-bar editor
                // is used. Otherwise the 2D looped bars are edited inside a new longitudinal-layer
                // collection that replaces the cached longLayersVM.
                if (SelectedSingleCheckSection.ReinfSection.LongReinf.Groups.Count < 1 &&  SelectedSingleCheckSection.ReinfSection.ShearReinf.LoopedBars.Count > 0)
                {
                    // A new collection replaces the cached one, so the comparison below clears any
                    // non-null context.
                    loopedBarLayerVM = new LoopedBarLayersVMCollection(GetMatMprlToProjectControl());
                    loopedBarLayerVM.Initialize(SelectedSingleCheckSection.ReinfSection.ShearReinf.LoopedBars, presentedObject as IShearLoopedBars, null);
                    if (propPresenter.DataContext != null)
                    {
                        if (propPresenter.DataContext != loopedBarLayerVM)
                            propPresenter.DataContext = null;
                    }
                    presentedObject = loopedBarLayerVM;
                } else
                {
                    longLayersVM = new CssLongReinfLayersVMCollection(this.Project.RcsModeler, GetMatMprlToProjectControl());
                    longLayersVM.Initialize(SelectedSingleCheckSection.ReinfSection, Project.ConcreteSetup, null, presentedObject as IShearLoopedBars2D, SelectedSingleCheckSection.CheckMember, SelectedSingleCheckSectionLcsRotation());
                    longLayersVM.DefaultBentUpDistance = GetDefaultBentUpDistance();
                    presentedObject = longLayersVM;
                    propPresenter.DataContext = null;
                }
            }
            else if (presentedObject is IShearLoopedBars)
            {
                // This branch clears the context when another editor type is shown. It comes after the 2D
                // branch, so objects that match IShearLoopedBars2D never reach it.
                if (loopedBarLayerVM == null)
                {
                    loopedBarLayerVM = new LoopedBarLayersVMCollection(GetMatMprlToProjectControl());
                }
                loopedBarLayerVM.Initialize(SelectedSingleCheckSection.ReinfSection.ShearReinf.LoopedBars, presentedObject as IShearLoopedBars, null);
                if (propPresenter.DataContext != null)
                {
                    if (!(propPresenter.DataContext is LoopedBarLayersVMCollection))
                        propPresenter.DataContext = null;
                }
                presentedObject = loopedBarLayerVM;

            }
            else if (presentedObject is IOneStirrup)
            {
                if (stirrupsVM == null)
                {
                    stirrupsVM = new StirrupsVMCollection(GetMatMprlToProjectControl());
                }
                stirrupsVM.Initialize(SelectedSingleCheckSection.ReinfSection.ShearReinf.Stirrups, presentedObject as IOneStirrup);
                if (propPresenter.DataContext != null)
                {
                    if (!(propPresenter.DataContext is StirrupsVMCollection))
                        propPresenter.DataContext = null;
                }
                presentedObject = stirrupsVM;
            }
            else if (presentedObject is ICssEdgeCover)
            {
                if (edgeCoverVM == null)
                {
                    edgeCoverVM = new EdgesCoverVMColection();
                }
                edgeCoverVM.Initialize(SelectedSingleCheckSection.ReinfSection.ShearReinf.Covers.Covers, presentedObject as ICssEdgeCover);
                if (propPresenter.DataContext != null)
                {
                    if (!(propPresenter.DataContext is EdgesCoverVMColection))
                        propPresenter.DataContext = null;
                }
                presentedObject = edgeCoverVM;
            }
            else if (presentedObject is CssComponentViewModel)
            {
                // Component view models and joints share the single cssComponentsVM editor.
                InitializeCssComponentVM();
                if (propPresenter.DataContext != null)
                {
                    if (!(propPresenter.DataContext is CssComponentsViewModel))
                        propPresenter.DataContext = null;
                }
                presentedObject = cssComponentsVM;
            }
            else if (presentedObject is ICssJoint)
            {
                InitializeCssComponentVM();
                if (propPresenter.DataContext != null)
                {
                    if (!(propPresenter.DataContext is CssComponentsViewModel))
                        propPresenter.DataContext = null;
                }
                presentedObject = cssComponentsVM;
            }
            else if (presentedObject is IReinforcedSection2D)
            {
                // The 2D reinforced section gets a new editor on every call and its context is
                // cleared, so it is rebound each time.
                TwoWaySlabReinfSectionVMData reinfSection = new TwoWaySlabReinfSectionVMData(viewModelOperations);
                reinfSection.Initialize(SelectedSingleCheckSection.ReinfSection as IReinforcedSection2D,
                    ((IMemberAttributes)SelectedSingleCheckSection.CheckMember).GetAttribute<IConcreteMemberData>(),
                    Project.ProjectDataConcrete, this.Project.ContainerStorage,
                     GetMatMprlToProjectControl(), IsStandAloneRCS );

                presentedObject = reinfSection;

                propPresenter.DataContext = null;
            }
            else
            {
                // For any other object the context is cleared and the object itself is returned,
                // so PresentProperties binds it directly.
                propPresenter.DataContext = null;
            }
            
            return presentedObject;
        }

        /// <summary>
        /// Returns a new item-to-project control for the project's code on each call. The project's
        /// MPRL manager is put into the container only when no IMprlManager is registered yet, so
        /// an existing registration is left unchanged.
        /// </summary>
        internal IMprlItemToProjectControl GetMatMprlToProjectControl()
        {
            if (!container.IsRegistered<SyneLin.MPRL.IMprlManager>())
            {
                container.RegisterInstance<SyneLin.MPRL.IMprlManager>(this.Project.MprlManager );
            }
            return new UI.StructModel.Libraries.LibraryUI.MprlItemToProjectControl(container, this.Project.ProjectData.Code);
        }

        private void InitializeCssComponentVM()
        {
            // isDesignResin follows capacity functionality, except that with bolted-connection
            // functionality and a compound 1D member it is true only for columns.
            bool isCapacity = Project.RcsModeler.GetFunctionality().Any(c => c == RcsFuncion.Capacity);
            bool isDesignResin = isCapacity;
            if (Project.RcsModeler.GetFunctionality().Any(c => c == RcsFuncion.BoltedConnection) && SelectedSingleCheckSection.CheckMember != null &&
                SelectedSingleCheckSection.CheckMember is ICompoundCheckMember1D)
            {
                isDesignResin = (SelectedSingleCheckSection.CheckMember as ICompoundCheckMember1D).MemberType == Member1DType.Column;
            }
            if (cssComponentsVM == null)
            {
                cssComponentsVM = new CssComponentsViewModel(GetMatMprlToProjectControl());
            }
            // Removing the handler before adding it keeps exactly one subscription, however often
            // this method runs.
            cssComponentsVM.PropertyChanged -= cssComponentsVM_PropertyChanged;
            cssComponentsVM.PropertyChanged += cssComponentsVM_PropertyChanged;

            bool isInputVariant = Project.RcsModeler.GetFunctionality().Any(c => c == RcsFuncion.NormashKingPostTruss);

            // The editor receives the section from GetRealReinfSection rather than ReinfSection
            // itself.
            cssComponentsVM.Initialize(
                SelectedSingleCheckSection.GetRealReinfSection(Project.ConcreteSetup),
                ((IMemberAttributes)SelectedSingleCheckSection.CheckMember).GetAttribute<IConcreteMemberData>(),
                Project.ProjectDataConcrete,
                Project.ContainerStorage,
                 openingsCover,
                 Project.StructuralModelFake,
                isCapacity, isDesignResin, isInputVariant, this.EditCSS);
        }

        private void cssComponentsVM_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Any property change on the component editor discards the results of the selected
            // section.
            DeleteResultsActSection(SelectedSingleCheckSection);
        }        


        /// <summary>
        /// zachytava vsetky udalosti plochy v scene
        /// </summary>
        /// <param name="scenedata"></param>
        private void OnHitMouseInScene(IFrameworkDepend caller, IList<object> scenedata, Point pt)
        {
            // Only the first scene item among the hits is handled, in two stages. The first stage
            // presents the tag as a check point, a concrete result or properties. The second
            // stage, for reinforcement and shape tags, clears the previous selection tag, stores
            // the new selection and redraws the reinforced section under the matching tab key. A
            // null Tag fails every type test, so nothing is redrawn.
            ISceneItem foundItem = scenedata.OfType<ISceneItem>().FirstOrDefault();
            if (foundItem != null)
            {
                if (foundItem.Tag != null)
                {
                    if (foundItem.Tag is IResultCheckPoint)
                    {
                        this.actSelectedReinfSectPoint = foundItem.Tag as IResultCheckPoint;
                        UpdateViewStressStrainDiagram(SelectedSingleCheckSection.ReinfSection);
                    }
                    else
                    {
                        object foundObjecct;
                        if (viewModelOperations.IsActiveViewConcreteResult(foundItem.Tag, out foundObjecct))
                        {
                            // In the all-results state every result is refreshed. Otherwise the
                            // concrete result view is redrawn and the found result object is
                            // previewed.
                            if (ControlerState == GALVENO.ConcServicePresentation.ConcServicePresentStateEnum.AllResults)
                            {
                                UpdateAllResults();
                            }
                            else
                            {
                                UpdateViewConcreteResult(SelectedSingleCheckSection.ReinfSection);
                                this.PresentSingleResultPreview(foundObjecct);
                            }
                        }
                        else
                        {
                            this.PresentProperties(foundItem.Tag);
                        }
                    }
                }
                // These tests run in order and return at the first match, so a tag that implements
                // several of these types uses the first branch it matches.
                if (foundItem.Tag is IOneLoopedBar)
                {
                    DeleteSelectionTag();
                    // For a single looped bar the layer holding it becomes the selection, which is
                    // null when no layer contains the bar.
                    actSelectedLoopedBarLayer = GetLoopedByLayer(SelectedSingleCheckSection.ReinfSection, foundItem.Tag as IOneLoopedBar);
                    UpdateViewReinfSection(SelectedSingleCheckSection.ReinfSection, "CssReinforcement", actSelectedLoopedBarLayer);
                    return;
                }
                if (foundItem.Tag is IShearLoopedBars2D)
                {
                    DeleteSelectionTag();
                    actSelectedLoopedBarLayer = foundItem.Tag as IShearLoopedBars2D;
                    UpdateViewReinfSection(SelectedSingleCheckSection.ReinfSection, "CssReinforcement", actSelectedLoopedBarLayer);
                    return;
                }
                if (foundItem.Tag is IOneStirrup)
                {
                    DeleteSelectionTag();
                    actSelectedStirrup = foundItem.Tag as IOneStirrup;
                    UpdateViewReinfSection(SelectedSingleCheckSection.ReinfSection, "CssReinforcement", actSelectedStirrup);
                    return;
                }
                if (foundItem.Tag is IReinfBarsGroupBase)
                {
                    DeleteSelectionTag();
                    actSelectedReinfGroup = foundItem.Tag as IReinfBarsGroupBase;
                    // Bar layers open the reinforcement tab and other groups open the tendon tab.
                    string which1 = actSelectedReinfGroup.IsReinfBarLayer() ? "CssReinforcement" : "CssTendon";
                    UpdateViewReinfSection(SelectedSingleCheckSection.ReinfSection, which1, actSelectedReinfGroup);
                    return;
                }
                if (foundItem.Tag is IReinfBarBase)
                {
                    DeleteSelectionTag();
                    actSelectedReinfBar = foundItem.Tag as IReinfBarBase;
                    string which2 = actSelectedReinfBar is ITendonBar ? "CssTendon" : "CssReinforcement"; ;
                    UpdateViewReinfSection(SelectedSingleCheckSection.ReinfSection, which2, actSelectedReinfBar);
                    return;
                }
                // Shape-related tags are redrawn with the CssShape key without storing any
                // selection field.
                if (foundItem.Tag is CssComponentViewModel || foundItem.Tag is CssEdgeCover || foundItem.Tag is IReinforcedSection2D || foundItem.Tag is ICssJoint)
                {
                    DeleteSelectionTag();
                    UpdateViewReinfSection(SelectedSingleCheckSection.ReinfSection, "CssShape", foundItem.Tag);
                    return;
                }
                if (foundItem.Tag is ICssCut)
                {
                    DeleteSelectionTag();
                    actSelectedCut = foundItem.Tag as ICssCut;
                    UpdateViewReinfSection(SelectedSingleCheckSection.ReinfSection, "Cut", actSelectedCut);
                    return;
                }

            }
        }

        private void PresentNotRecalculatedExplanation(string explanation)
        {
            // Shows the explanation text as a one-chapter HTML document in the ResultDocPreview
            // view. StartGenerateHtmlDocument must open the builder before the chapter is added,
            // and EndGenerateHtmlDocument closes it and renders it into the view, using the
            // project's output HTML directory.
            object activeResult = RegionManager.Regions["DataRegion"].GetView("ResultDocPreview");
            RegionManager.Regions["DataRegion"].Activate(activeResult);

            StringBuilder builder = new StringBuilder();
            StartGenerateHtmlDocument(builder, null);
            HtmlProtocolChapter chapter = new HtmlProtocolChapter();
            chapter.AddText(explanation);
            chapter.AddChapterToStringBuilder(builder);
            string protocoldir = Project.GetOutputHtmlDirectory();
            EndGenerateHtmlDocument(builder, activeResult as HtmlControl, protocoldir);
        }

        private void PresentResult(IResultCheckBase result, ActualResultCombi actualResultCombi)
        {
            // Activates the document preview first, then delegates to the overload that renders
            // into that control.
            object activeResult = RegionManager.Regions["DataRegion"].GetView("ResultDocPreview");
            RegionManager.Regions["DataRegion"].Activate(activeResult);

            PresentResult(result, actualResultCombi, activeResult as Control);
        }
        
        #endregion object selection

        /// <summary>The section's layer of looped bars that holds the bar; null where none does.</summary>
        private static IShearLoopedBars GetLoopedByLayer(IReinforcedSection reinfSection, IOneLoopedBar loopedBar)
        {
            // Layers are searched in order, so when more than one layer contains the bar the first
            // one wins.
            return reinfSection.ShearReinf.LoopedBars.FirstOrDefault(layer => layer.Bars.Contains(loopedBar));
        }


    }

}
