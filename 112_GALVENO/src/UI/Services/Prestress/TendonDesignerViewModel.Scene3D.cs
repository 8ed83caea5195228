/*
 * Builds the tendon designer's graphics: a 2D diagram of internal forces for the actual design
 * member, the cross-section view at the actual check position with its reinforcement, and the 3D
 * structural scene with coloured members and tendons. PresentInternalForces returns a Scene2D and
 * CheckPositionCssView fills one. ViewMain3D creates the PresentationManager on its first call and
 * then rebuilds StructureDataModel, whose changes are followed by Notify and ClearDataList. The
 * add and remove helpers and the Members change handler keep StructureDataModel in step with the
 * design members, also adding or removing support nodes that lie on member geometry. Setters for
 * scale, result component and diagram drawing call DoActionMainView(true), so each change redraws
 * the view.
 */
using CI.Common;
using AnalysisModel;
using CI.Common.CheckMember;
using CI.Common.UnitConverters;
using CI.ControlLibraryWpf;
using CI.DataModel;
using CI.Geometry2D;
using SyneLin;
using CI.Geometry3D;
using CI.GraphicModel;
using GALVENO.LibsPresenter.Attribute;
using GALVENO.PresenterSetup.Presenter3D;
using GALVENO.PresenterSetup.Settings;
using GALVENO.Prestress.TendonDesignerProject;
using GALVENO.Results;
using CI.SceneDrw2D;
using GALVENO.Services.Common;
using GALVENO.Services.Common.ServiceOne.Controller;
using GALVENO.Services.Common.ServiceOne.Presenter;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.NonConformity;
using GALVENO.Services.Prestress.TendonDesigner;
using GALVENO.Services.Report;
using GALVENO.Services.Setup;
using GALVENO.Services.TendonDesigner.Presenter;
using GALVENO.ServicesPresentation.ReinfSect.View.Dialog;
using GALVENO.ServicesPresentation.Settings;
using GALVENO.StructModel;
using GALVENO.StructModel.Inputs.ConstructionStage;
using GALVENO.StructModel.Inputs.LoadCase;
using GALVENO.StructModel.Inputs.LoadCase.Combination;
using GALVENO.StructModel.Inputs.LoadCase.CombinationClause;
using GALVENO.StructModel.Inputs.LoadCase.CombinationSpectrum;
using GALVENO.StructModel.Inputs.LoadCase.OwnWeightCase;
using GALVENO.StructModel.Inputs.LoadCase.TimeDependentForceCases;
using GALVENO.StructModel.Inputs.LoadCombination;
using GALVENO.StructModel.Inputs.LoadCombination.LyrOut;
using GALVENO.StructModel.Inputs.LoadCombination.MultCreep;
using GALVENO.StructModel.Inputs.LoadCombination.StructureAge;
using GALVENO.StructModel.Libraries;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.CrossSection.Inputs;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Libraries.NodalSupport;
using GALVENO.StructModel.Libraries.Shading;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Loading.LyrOut;
using GALVENO.StructModel.Structure;
using GALVENO.StructModel.Structure.CheckMember;
using GALVENO.StructModel.Structure.LSA;
using GALVENO.StructModel.Structure.VolumeElements;
using GALVENO.StructModel.StructureElements;
using GALVENO.StructModel.StructureElements.MeshElements.MeshLines;
using GALVENO.StructModel.StructureElements.MeshElements.Volume;
using GALVENO.UI.Common;
using PrideZaUI.PrideZaWebServices;
using PresenterRegion;
using Prism.Commands;
using Prism.Regions;
using SettingsModel;
using StructuralModelTools;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace GALVENO.UI.Services.Prestress
{
    public partial class TendonDesignerViewModel : NotifyPropertyChangedImpl, IServiceViewModel
    {
        #region Properties

        /// <summary>
        /// Plane 0 is plane xz, plane 1 is plane xy
        /// </summary>
        public Scene2D PresentInternalForces(int plane)
        {
            // Builds a temporary ResultsSettings for one plane and reads internal forces for the
            // actual design member and actual result item into the first solver's result provider.
            // It draws them with ResultsGraph2D and then restores the provider's original
            // settings. The scene returned is the one from DrawGraph, which replaces the Scene2D
            // created here.
            Scene2D ret = new Scene2D();

            var resultProvider = this.Project.ServiceInputParam.ProjectResultManager.GetFirstSolverResultManager().GetResultProvider(this.Project.ServiceInputParam, GALVENO.Results.TypeResults.Internal);
            // Kept so the provider's own settings can be put back after the temporary read below.
            var resultSettings = resultProvider.ResultsSettings;
            var result2DSettings = new GALVENO.Results.ResultsSettings();
            result2DSettings.ResultsSettingsGlobal = new GALVENO.Results.ResultsSettingsGlobal();
            result2DSettings.TypeResults = GALVENO.Results.TypeResults.Internal;

            ForceConverter fConv = new CI.Common.UnitConverters.ForceConverter();
            BendMomentConverter bConv = new CI.Common.UnitConverters.BendMomentConverter();

            // The property list is emptied first so that only this plane's components are present
            // and the index chosen below maps onto them; list positions follow the AddProp order.
            result2DSettings.ListResultsProp.MyList().Clear();
            // For plane 0 the list holds Vy then Mz, so ResultComponentXYInx must be 0 or 1. Any
            // other plane gives N, Vz, Mx, My, so ResultComponentXZInx must be 0 to 3.
            if (plane == 0)
            {
                result2DSettings.ListResultsProp.AddProp(new GALVENO.Results.ResultsProperty("Vy", "Vy", 1, fConv, 1.0f, GALVENO.Results.GraphDirection.ZX) { Visible = false });
                result2DSettings.ListResultsProp.AddProp(new ResultsProperty("Mz", "Mz", 5, bConv, -1.0f, GraphDirection.ZX) { Visible = false });
                result2DSettings.ActResultsProp = result2DSettings.ListResultsProp.MyList()[ResultComponentXYInx];
                
            }
            else
            {
                result2DSettings.ListResultsProp.AddProp(new ResultsProperty("N", "N", 0, fConv, 1.0f, GraphDirection.XY) { Visible = false });
                result2DSettings.ListResultsProp.AddProp(new ResultsProperty("Vz", "Vz", 2, fConv, 1.0f, GraphDirection.XY) { Visible = false });
                result2DSettings.ListResultsProp.AddProp(new ResultsProperty("Mx", "Mx", 3, bConv, 1.0f, GraphDirection.XY) { Visible = false });
                result2DSettings.ListResultsProp.AddProp(new ResultsProperty("My", "My", 4, bConv, -1.0f, GraphDirection.XY) { Visible = false });
                result2DSettings.ActResultsProp = result2DSettings.ListResultsProp.MyList()[ResultComponentXZInx];
            }

            // Every entry is created hidden, and only the chosen active component is made visible,
            // so the graph shows a single component.
            result2DSettings.ActResultsProp.Visible = true;

            // Fixes the evaluation for this diagram to one-dimensional internal forces, min/max
            // extremes, ultimate load evaluation and local force directions, whatever is set in
            // the provider's own settings.
            result2DSettings.ResultsSettingsGlobal = new GALVENO.Results.ResultsSettingsGlobal();
            result2DSettings.ResultsSettingsGlobal.InternalForcesSettings.InternalForcesSolverDimensional = GALVENO.Results.InternalForcesSolverDimensional.Force1D;
            result2DSettings.ResultsSettingsGlobal.Extreme = ResultsExtreme.MinMax;
            result2DSettings.ResultsSettingsGlobal.TypeLoadEvaluation.TypeClassEvaluation = GALVENO.StructModel.Loading.TypeClassEvaluation.Ultimate;
            result2DSettings.ResultsSettingsGlobal.InternalForcesSettings.InternalForceDirection = GALVENO.Results.InternalForceDirection.Local;

            result2DSettings.ExMultipleResultsItem = false;
            result2DSettings.MultipleResultsItem = null;
            

            var combinationContainer = this.Project.StructuralModel.ContainerStorage.GetContainer<ICombiInput>();
            var constructionContainer = this.Project.StructuralModel.ContainerStorage.GetContainer<SyneLin.StructModel.Libraries.ConstructionStage.IConstructionStage>();

            // The actual result item becomes the item selected for calculation; if it is a result
            // class of fatigue type, fatigue evaluation is limited to initial stress only.
            IModelItem resultItem = this.ActualSimpleResultItem;

            result2DSettings.ResultsSettingsGlobal.TypeLoadEvaluation.SelectedCLCCForCalculation = resultItem;

            if (resultItem is GALVENO.StructModel.Loading.IResultClass rc)
            {
                if (rc.TypeResultClass == TypeResultsClass.Fatigue)
                {
                    result2DSettings.ResultsSettingsGlobal.TypeCalcFatigue = GALVENO.Results.TypeCalcFatigue.OnlyInitialStress;
                }
            }

            // The selection is reset and limited to the actual design member, and temporary
            // results are cleared before ReadResults, so the graph is built from this read alone.
            result2DSettings.SelectionItemList.ResultCheckIntity = ResultCheckIntity.DesignMember;
            result2DSettings.SelectionItemList.ClearUI(true);
            result2DSettings.SelectionItemList.AddDesignMemberToSelectionUI(DesignMembers.ActualDesignMember.DesignMember as IModelItem);
            resultProvider.ClearTemporaryResultsInProvider();
            resultProvider.ReadResults(result2DSettings);

            // ResultScale, whose setter redraws the main view, scales the graph.
            Result2DDrawingSettings drwSettings = new Result2DDrawingSettings()
            {
                ColorFill = System.Windows.Media.Colors.LightSkyBlue,
                UncoiledView = true,
                ScaleOfGraph = this.ResultScale,
                WillBeRotated = false,
            };

            IList<IAnalysisModel> analysisModels = new List<IAnalysisModel>();
            analysisModels.Add(this.Project.ServiceInputParam.AnalysisModel);
            double? min = null;
            ret = GALVENO.Results.ResultsGraph2D.DrawGraph(this.Project.StructuralModel, analysisModels, resultProvider, result2DSettings, null, drwSettings, ref min);

            // Restores the settings saved at the start, so the provider is left as it was found.
            resultProvider.ResultsSettings = resultSettings;

            return ret;
        }

        /// <summary>
        /// Finds the reinforced section assigned to the check zone that contains a position, and
        /// returns through relativePositionInZone where that position lies for tapered sections.
        /// When onDesignMember is true, position is measured along the design member and mapped to
        /// the leading member; otherwise it is taken as already on the leading member. Returns null
        /// when the mapper or check member is missing, there are no zones, no zone contains the
        /// position, or no section is found. relativePositionInZone ends as 0 except for tapered
        /// sections.
        /// </summary>
        private IReinforcedSection GetReinforcedSection(DesignMemberViewModel designMember, double position, bool onDesignMember, out double relativePositionInZone)
        {
            relativePositionInZone = 0;
            if (designMember.DesignMemberCheckMemberMapper == null || designMember.CheckMember == null)
                return null;

            if (!designMember.CheckMember.Zones.Any())
                return null;

            var leadingMember = designMember.DesignMemberCheckMemberMapper.LeadingDesignMember;
            double leaderPosition = position;
            if (onDesignMember)
                leaderPosition = designMember.DesignMemberCheckMemberMapper.LeaderPosition(position, true, false);

            // Zones store their start as a fraction of the leading member's length, so the
            // position is normalised the same way; for example, 5 on a member of length 10 gives
            // 0.5.
            double relativePosition = leaderPosition / leadingMember.Length;
            CheckZoneOnDesignMember1D actualZone = null;
            double zoneBegin = 0;
            double zoneEnd = 1;

            // Each zone runs from its own RelativePosition to the next zone's, and the last zone
            // ends at 1. With zones starting at 0, 0.4 and 0.7, a relative position of 0.5 falls
            // in the second zone. Entries that are not CheckZoneOnDesignMember1D are skipped, but
            // if the entry after a valid zone is not one, the search returns null.
            for (int i = 0; i < designMember.CheckMember.Zones.Count; i++)
            {
                var zone = designMember.CheckMember.Zones[i] as CheckZoneOnDesignMember1D;
                if (zone == null)
                    continue;

                zoneBegin = zone.RelativePosition;
                zoneEnd = 1;
                if (i + 1 < designMember.CheckMember.Zones.Count)
                {
                    var nextZone = designMember.CheckMember.Zones[i + 1] as CheckZoneOnDesignMember1D;
                    if (nextZone == null)
                        return null;

                    zoneEnd = nextZone.RelativePosition;
                }

                // A zone matches when the position is strictly after its start and not after its
                // end, within 1e-06, so a boundary such as 0.4 belongs to the zone that ends
                // there. Position 0 is the exception: it is accepted at a start not after it,
                // which lets the first zone take the start of the member.
                bool atStart = GALVENO.Extension.IsZero(relativePosition, 1e-06) && GALVENO.Extension.IsGreaterOrEqual(relativePosition, zoneBegin, 1e-06);
                if ((atStart || GALVENO.Extension.IsGreater(relativePosition, zoneBegin, 1e-06)) && GALVENO.Extension.IsLesserOrEqual(relativePosition, zoneEnd, 1e-06))
                {
                    // Fraction within the zone, for example (0.5 - 0.4) / (0.7 - 0.4) = 0.333; the
                    // steps after the search set relativePositionInZone again.
                    relativePositionInZone = (relativePosition - zoneBegin) / (zoneEnd - zoneBegin);
                    actualZone = zone;
                    break;
                }
            }

            if (actualZone == null)
                return null;

            // The section comes from the zone's structural reinforcement attribute. A positive
            // ReinforcementCrossSectionId is looked up directly in the reinforced section
            // container. Otherwise a directly held ReinforcedSection is accepted only if the
            // container stores that same instance under its Id. Its Id is then written back into
            // the reinforcement type, so later calls take the Id path.
            IStructuralReinforcementAttribute reinfAttribute = ((IMemberAttributes)actualZone).GetAttribute<StructuralReinforcementAttribute>();
            var sections = this.Project.StructuralModel.ContainerStorage.GetContainer<IReinforcedSection>();
            IReinforcedSection reinfSection = null;

            if (reinfAttribute != null && reinfAttribute.ReinforcementType != null)
            {
                int sectionId = reinfAttribute.ReinforcementType.ReinforcementCrossSectionId;
                if (sectionId > 0)
                {
                    sections.GetElements().TryGetValue(sectionId, out reinfSection);
                }
                else if (reinfAttribute.ReinforcedSection != null)
                {
                    bool found = sections.GetElements().TryGetValue(reinfAttribute.ReinforcedSection.Id, out reinfSection)
                        && object.ReferenceEquals(reinfSection, reinfAttribute.ReinforcedSection);

                    if (found)
                        reinfAttribute.ReinforcementType.ReinforcementCrossSectionId = (reinfSection as IModelItem).Id;
                    else
                        reinfSection = null;
                }

                // The direct reference is dropped on every call that reaches here, whether or not
                // the section was found, so afterwards only the stored Id links the attribute to a
                // section.
                reinfAttribute.ReinforcedSection = null;
            }

            // For tapered sections the position is re-expressed as a fraction along the zone's
            // begin 1D element, and the caller passes that fraction to GetReinfSectionAtPos.
            if (reinfSection is ITaperedReinfSection)
            {
                var zoneWrapper = new CheckZoneWrapper(actualZone, zoneBegin, zoneEnd, leadingMember);
                double beginStart = 0, beginOffset = 0, endStart = 0, endOffset = 0;
                IElement1D beginElement = zoneWrapper.GetBeginElement1D(ref beginStart, ref beginOffset);
                IElement1D endElement = zoneWrapper.GetEndElement1D(ref endStart, ref endOffset);
                ICrossSection crossSectionBegin = beginElement.CrossSectionBegin;
                ICrossSection crossSectionEnd = endElement.CrossSectionEnd;

                // The type counts as reversed when its two cross-section ids match the zone's
                // begin and end sections only in swapped order. For example, begin 3 and end 7
                // while the type holds 7 and 3 is reversed, and a result of 0.25 then becomes
                // 0.75.
                bool reversed = false;
                if (reinfAttribute != null && reinfAttribute.ReinforcementType != null)
                {
                    var reinfType = reinfAttribute.ReinforcementType as IReinforcementType1D;
                    int beginId = (crossSectionBegin as IModelItem).Id;
                    int endId = (crossSectionEnd as IModelItem).Id;
                    if ((reinfType.CrossSectionId != beginId || reinfType.CrossSectionId2 != endId)
                        && reinfType.CrossSectionId == endId && reinfType.CrossSectionId2 == beginId)
                    {
                        reversed = true;
                    }
                }

                // Worked example: leading length 10 and zone start 0.4 give 4, and position 0.5
                // gives 5. A beginOffset of 1 puts the element start at 3, and an element length
                // of 4 gives (5 - 3) / 4 = 0.5.
                double elementLength = GeomOperation.GetLength(beginElement.LineSegment);
                double zoneStartLength = leadingMember.Length * zoneBegin;
                double positionLength = leadingMember.Length * relativePosition;
                double elementStart = zoneStartLength - beginOffset;
                relativePositionInZone = (positionLength - elementStart) / elementLength;
                if (reversed)
                    relativePositionInZone = 1 - relativePositionInZone;
            }
            else
            {
                // Only tapered sections use this position in CheckPositionCssView, so it is reset
                // to 0 for all other sections.
                relativePositionInZone = 0;
            }

            return reinfSection;
        }

        /// <summary>
        /// Draws the cross-section at the actual check position into the scene. It includes
        /// longitudinal groups and shear reinforcement when a reinforced section is found, and
        /// draws the section without reinforcement otherwise. Nothing is drawn when no check
        /// position is selected.
        /// </summary>
        private void CheckPositionCssView(Scene2D scene)
        {
            var actualMember = DesignMembers.ActualDesignMember;
            if (actualMember.CheckPositions.ActualCheckPosition == null)
                return;

            double relativePositionInZone;
            // TotalPosition is passed with onDesignMember false, so it is used as a leading-member
            // position without mapping. A tapered section is then replaced by the section it gives
            // at the returned relative position.
            var reinfSection = GetReinforcedSection(actualMember, actualMember.CheckPositions.ActualCheckPosition.TotalPosition, false, out relativePositionInZone);
            if (reinfSection is ITaperedReinfSection taperedSection)
                reinfSection = taperedSection.GetReinfSectionAtPos(relativePositionInZone, false, null, null, false);

            var uncoiledView = PresentationSettings.UncoiledView;
            // Text height depends on the device-size setting. With it, the value is TxtHeightDim /
            // 1000 made negative, so 5 gives -0.005. Without it, the value is TxtHeightDim / 100 *
            // 1.25, so 5 gives 0.0625.
            double textHeight = uncoiledView.TxtSizeByDevice ? -uncoiledView.TxtHeightDim / 1000.0 : uncoiledView.TxtHeightDim / 100.0 * 1.25;

            if (reinfSection != null)
            {
                actualMember.ActualCss.CssScene(scene, null, reinfSection.LongReinf.Groups, reinfSection.ShearReinf, GetViewSetting().ViewCssDimLines, textHeight, false, true);
                return;
            }

            actualMember.ActualCss.CssScene(scene, null, null, null, GetViewSetting().ViewCssDimLines, textHeight, false, true);
        }

        /// <summary>
        /// Always collapsed, so anything bound to it stays hidden in this designer.
        /// </summary>
        public Visibility ExDrawReductionRedistribution
        {
            get { return Visibility.Collapsed; }
        }

        /// <summary>
        /// Scale used by PresentInternalForces; every assignment notifies and redraws the main
        /// view, even when the value is unchanged.
        /// </summary>
        public double ResultScale
        {
            get { return resultScale; }
            set
            {
                resultScale = value;
                OnPropertyChanged("ResultScale");
                DoActionMainView(true);
            }
        }

        /// <summary>
        /// Exposes ResultComponentXZInx as an enum by casting. The index picks the active component
        /// in PresentInternalForces for planes other than 0, so the enum's numeric values act as
        /// positions in the N, Vz, Mx, My list there.
        /// </summary>
        public InternalForcesTypeXZ ResultComponentXZ
        {
            get
            {
                return (InternalForcesTypeXZ)ResultComponentXZInx;
            }
            set
            {
                ResultComponentXZInx = (int)value;
                OnPropertyChanged("ResultComponentXZ");
                DoActionMainView(true);
            }
        }

        /// <summary>
        /// Same pattern for ResultComponentXYInx, which selects between Vy and Mz for plane 0.
        /// </summary>
        public InternalForcesTypeXY ResultComponentXY
        {
            get
            {
                return (InternalForcesTypeXY)ResultComponentXYInx;
            }
            set
            {
                ResultComponentXYInx = (int)value;
                OnPropertyChanged("ResultComponentXY");
                DoActionMainView(true);
            }
        }

        /// <summary>
        /// Each assignment notifies and redraws the main view.
        /// </summary>
        public bool DrawResultsDiagram
        {
            get { return drawResultsDiagram; }
            set
            {
                this.drawResultsDiagram = value;
                OnPropertyChanged("DrawResultsDiagram");
                DoActionMainView(true);
            }
        }

        /// <summary>
        /// All six availability flags are constant true, so every internal force component is
        /// always offered.
        /// </summary>
        public bool AvailableN { get { return true; } }

        public bool AvailableVz { get { return true; } }

        public bool AvailableMy { get { return true; } }

        public bool AvailableMx { get { return true; } }

        public bool AvailableVy { get { return true; } }

        public bool AvailableMz { get { return true; } }

        /// <summary>
        /// Controller for the StructuralModelPresenter.
        /// </summary>
        public GALVENO.Services.Common.ServiceOne.Controller.PresentationManager PresentationManagerData
        {
            // ViewMain3D creates this manager when it finds a View3D and the field is null;
            // setting it to null makes the next such call create a new manager and repeat the
            // one-time setup.
            get
            {
                return this.presentationManager;
            }
            set
            {
                this.presentationManager = value;
            }
        }

        /// <summary>
        /// True if the elementItems from structure model should be redrawn.
        /// </summary>
        public bool RedrawStructureModeldata
        {
            // When true, ViewMain3D clears the viewport before rebuilding the structure data
            // model.
            get
            {
                return this.redrawStructureModelData;
            }
            set
            {
                this.redrawStructureModelData = value;
            }
        }

        /// <summary>
        /// Gets or sets the command that changes the camera position.
        /// </summary>
        public DelegateCommand<object> ViewCommand { get; set; }

        /// <summary>
        /// Gets or sets the command that creates a zoom on the 3dView.
        /// </summary>
        public DelegateCommand<object> ZoomWindowCommand { get; set; }

        /// <summary>
        /// Gets or sets the command that changes the camera projection type (parallel/perspective).
        /// </summary>
        public DelegateCommand<object> CameraProjectionCommand { get; set; }

        /// <summary>
        /// Gets or sets the command that changes between 3DView and 2DView.
        /// </summary>
        public DelegateCommand<object> ViewStructureCommand { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Refreshes the main view only while availableMainRefresh is set, so updates are held back
        /// while it is false.
        /// </summary>
        public void UpdateView(object[] p = null)
        {
            if (availableMainRefresh) 
                DoActionMainView(p);
        }

        /// <summary>
        /// Selects the tendon for a check position context. A tendon matches when its load case is
        /// the context's post- or pretensioned load case and its allocation contains the context's
        /// check member. The actual tendon is kept when it matches; otherwise the first match in
        /// Tendons becomes actual, and with no match the selection is cleared.
        /// </summary>
        public void SetTendonByContext(DesignMemberLoadCasePartContextVM context)
        {
            if (this.ActualTendon != null)
            {
                if (this.ActualTendon.LoadCase == context.PosttensionedLC || this.ActualTendon.LoadCase == context.PretensionedLC)
                {
                    // When CheckPosition is null, the lambda compares each allocation entry with
                    // null.
                    if ((this.ActualTendon as ITendonSolverData).Allocation.Any(x => context.CheckPosition?.CheckMember == x))
                        return;
                }
            }

            foreach (var tendonVM in this.Tendons)
            {
                if (tendonVM.Tendon.LoadCase == context.PosttensionedLC || tendonVM.Tendon.LoadCase == context.PretensionedLC)
                {
                    if ((tendonVM.Tendon as ITendonSolverData).Allocation.Any(x => context.CheckPosition?.CheckMember == x))
                    {
                        this.Tendons.ActualTendon = tendonVM;
                        return;
                    }
                }
            }

            this.Tendons.SelectTendon(null, false);
        }

        /// <summary>
        /// The settings come from the structural model presenter setup, which ViewMain3D also hands
        /// to the results setup and the presentation manager.
        /// </summary>
        public GALVENO.PresenterSetup.Settings.IViewSetting GetViewSetting()
        {
            return structuralModelPresenterSetup.ViewSettings;
        }

        public GALVENO.PresenterSetup.Settings.IViewSetting ViewSetting
        {
            get
            {
                return GetViewSetting();
            }
        }

        /// <summary>
        /// Resets the scene flags and creates the four view commands, so it must run before a view
        /// binds to ViewCommand, ZoomWindowCommand, CameraProjectionCommand or
        /// ViewStructureCommand.
        /// </summary>
        private void ViewMain3DConstructor()
        {
            this.structureModelDataCreated = false;
            this.redrawStructureModelData = false;
            this.ViewCommand = new DelegateCommand<object>(View, CanView);
            this.ZoomWindowCommand = new DelegateCommand<object>(ZoomWindow, CanZoomWindow);
            this.CameraProjectionCommand = new DelegateCommand<object>(ProjectCamera, CanProjectCamera);
            this.ViewStructureCommand = new DelegateCommand<object>(ViewStructure, CanViewStructure);
            
        }

        /// <summary>
        /// Shows the structure in MainRegion. With a View3D present, it sets up the presentation
        /// manager once, rebuilds the structure data model and colours members and tendons;
        /// otherwise it puts an empty scene into View2D. activateView also makes the chosen view
        /// active in the region.
        /// </summary>
        private void ViewMain3D(bool activateView)
        {
            IViewSetting viewSetting = GetViewSetting();

            object obj = regionManager.Regions["MainRegion"].GetView("View3D");
            if (obj != null)
            {
                SceneControl3D drawing3D = obj as SceneControl3D;

                bool first = false;

                // Sets the StructuralModelPresenter.
                if (presentationManager == null)
                {
                    // First call only: sets the 3D view type, parallel projection, the results
                    // setup and the observer, and subscribes the setup PropertyChanged and
                    // viewport click handlers. Later calls skip this because presentationManager
                    // is no longer null.
                    this.SetTypeOf3DViewBySizeOfStructure();
                    this.OnPropertyChanged("ViewSetting");
                    drawing3D.ViewPort.CameraProjectionType = CameraProjection.ParallelProjection;
                    this.OnPropertyChanged("View3DPerspective");
                    this.resultsPresenterSetup.Element2DSetup.ContStorage = this.Project.StructuralModel.ContainerStorage;
                    this.resultsPresenterSetup.Element2DSetup.ViewSettings = viewSetting;
                    presentationManager = new GALVENO.Services.Common.ServiceOne.Controller.PresentationManager(
                        this.StructureDataModel,
                        null,
                        null,
                        drawing3D.ViewPort,
                        this.Project.StructuralModel,
                        this.Project.AnalysisModel,
                        this.resultsPresenterSetup,
                        this.structuralModelPresenterSetup);

                    this.structuralPresenterObserver = new GALVENO.ServicePresentationManager.StructuralPresenterObserver(this.Project.StructuralModel, this.StructureDataModel, presentationManager.GetStructuralModelPresenter(), structuralModelPresenterSetup);
                    this.structuralModelPresenterSetup.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnStructuralModelPresenterSetupPropertyChanged);
                    drawing3D.ViewPort.OnViewportMouseClick += OnViewPortMouseClick;
                    drawing3D.ViewPort.TypeOfView = ViewType.T3D;
                    drawing3D.ViewPort.Clear();
                    // The viewport zooms to fit only after this initial setup, so later redraws
                    // keep the current zoom.
                    first = true;
                }

                if (activateView)
                    regionManager.Regions["MainRegion"].Activate(obj);

                // The viewport is cleared before rebuilding when a full redraw of the structure
                // data was requested.
                if (this.redrawStructureModelData)
                {
                    drawing3D.ViewPort.Clear();
                }

                // The boolean result chooses between colouring every design member and colouring
                // only the actual one. Notify and ClearDataList follow in the same order as in the
                // scene helpers below.
                var atLeastOnSelected = this.CreateStructureDataModel();
                this.StructureDataModel.Notify();
                this.StructureDataModel.ClearDataList();
                if (first)
                    drawing3D.ViewPort.ZoomFit();

                drawing3D.ViewPort.Invalidate();

                #region results visualization

                // Palette colours are looked up with fallbacks: magenta for the active tendon and
                // yellow for the actual member.
                var activeColor = GetMemberColor(PaletteSettingItem.ActiveMember, Colors.Magenta);
                var actualSelColor = GetMemberColor(PaletteSettingItem.ActualMember, Colors.Yellow);

                if (atLeastOnSelected)
                {
                    var selectedColor = GetMemberColor(PaletteSettingItem.SelectedMember, Colors.Lime);
                    var deselectedColor = GetMemberColor(PaletteSettingItem.DeselectedMember, Colors.Blue);

                    // Every design member is coloured, the actual one in the actual colour and the
                    // others as selected. Each tendon of a member's prestressed attribute gets the
                    // active colour if it is the actual tendon and the deselected colour
                    // otherwise.
                    foreach (var dmVM in this.DesignMembers)
                    {
                        SetBeamColor(ViewMode.Linear, dmVM.DesignMember, dmVM.DesignMember.Equals(this.ActualDesignMember) ? actualSelColor : selectedColor);

                        foreach (var tendon in dmVM.PrestressedAttribute.Tendons)
                        {
                            SetTendonColor(ViewMode.Linear, tendon, tendon.Equals(this.ActualTendon) ? activeColor : deselectedColor);
                        }
                    }
                }
                else
                {
                    // In this case only the actual design member and the actual tendon are
                    // coloured.
                    SetBeamColor(ViewMode.Linear, this.ActualDesignMember, actualSelColor);
                    SetTendonColor(ViewMode.Linear, this.ActualTendon, activeColor);
                }
                #endregion 
            }
            else
            {
                // Without a View3D, the 2D view is given a new empty scene that replaces what it
                // showed.
                obj = regionManager.Regions["MainRegion"].GetView("View2D");
                SceneControl2D drawing2D = obj as SceneControl2D;
                Scene2D s = new Scene2D();

                drawing2D.PresenterScene.RewriteScene(s, true);
                if (activateView)
                    regionManager.Regions["MainRegion"].Activate(obj);

            }
        }

        /// <summary>
        /// Adds one tendon to the structure data model and pushes the change. A null tendon or
        /// viewport does nothing, and refresh decides whether the viewport is invalidated at once.
        /// </summary>
        private void AddTendonIntoScene(IViewport viewPort, ITendon tendon, bool refresh)
        {
            if (tendon == null || viewPort == null)
                return;

            StructureDataModel.AddDataElement(tendon as ElementBase);
            StructureDataModel.Notify();
            StructureDataModel.ClearDataList();
            if (refresh)
                viewPort.Invalidate();
        }

        /// <summary>
        /// Reverse of AddTendonIntoScene, with the same null handling and refresh choice.
        /// </summary>
        private void RemoveTendonFromScene(IViewport viewPort, ITendon tendon, bool refresh)
        {
            if (tendon == null || viewPort == null)
                return;

            this.StructureDataModel.RemoveDataElement(tendon as ElementBase);
            this.StructureDataModel.Notify();
            this.StructureDataModel.ClearDataList();
            if (refresh)
                viewPort.Invalidate();
        }

        /// <summary>
        /// Adds the design member's members that are not yet in the data collection, plus the
        /// support nodes whose position equals a point on those newly added members. It does
        /// nothing until the structure data model has been created, and it does not call Notify
        /// itself.
        /// </summary>
        private void AddDesignMemberIntoScene(IViewport viewPort, IDesignMember designMember)
        {
            if (!this.structureModelDataCreated)
                return;

            var support = this.Project.ContainerStorage.GetContainer<IPointSupportNode>();

            List<IPoint3D> points = new List<IPoint3D>();
            foreach (var member in designMember.Members)
            {
                if (!this.StructureDataModel.DataCollection.Contains(member))
                {
                    this.StructureDataModel.AddDataElement(member);
                    // Only the geometry of newly added members is sampled, so supports on members
                    // already shown are not looked at again here.
                    GeomOperation.ConvertPolylineToPointList((member as IMember1D).Geometry, points, true, 15);
                }
            }


            // A support matches by exact position equality with one of the collected points.
            foreach (var node in support.Where(x => points.Any(p => p.Equals(x.Geometry.Position))))
            {
                if (!this.StructureDataModel.DataCollection.Contains(node))
                    this.StructureDataModel.AddDataElement(node);
            }
        }

        /// <summary>
        /// Removes the design member's members that no other design member in DesignMembers also
        /// contains. Each is taken out of the data collection or, if it is only in NewDataList, out
        /// of that list. Support nodes whose position equals a point on a removed member are
        /// removed in the same two ways.
        /// </summary>
        private void RemoveDesignMemberFromScene(IViewport viewPort, IDesignMember designMember)
        {
            if (!this.structureModelDataCreated)
                return;



            var support = this.Project.ContainerStorage.GetContainer<IPointSupportNode>();
            var container = this.Project.ContainerStorage.GetContainer<IMember1D>();

            List<IPoint3D> points = new List<IPoint3D>();
            List<IPointSupportNode> deleteNodes = new List<IPointSupportNode>();

            foreach (var member in designMember.Members)
            {
                // A member shared with another design member stays in the scene; Equals skips the
                // design member being removed during this comparison.
                bool deletable = true;

                foreach (var dmVM in this.DesignMembers)
                {
                    if (!dmVM.DesignMember.Equals(designMember))
                    {
                        var line = member as IMember1D;
                        if (dmVM.DesignMember.Members.Contains(line))
                        {
                            deletable = false;
                            break;
                        }
                    }
                }


                if (deletable)
                {
                    if (this.StructureDataModel.DataCollection.Contains(member))
                        this.StructureDataModel.RemoveDataElement(member);
                    else
                    {
                        if (this.StructureDataModel.NewDataList.Contains(member))
                            this.StructureDataModel.NewDataList.Remove(member);
                    }

                    // points is refilled for each member while deleteNodes gathers across all
                    // members, so a node may be listed twice; the Contains checks below skip a
                    // node that was already removed.
                    points.Clear();
                    GeomOperation.ConvertPolylineToPointList((member as IMember1D).Geometry, points, true, 15);
                    deleteNodes.AddRange(support.Where(x => points.Any(p => p.Equals(x.Geometry.Position))).ToList());
                }
            }

            foreach (var node in deleteNodes)
            {
                if (this.StructureDataModel.DataCollection.Contains(node))
                    this.StructureDataModel.RemoveDataElement(node);
                else
                {
                    if (this.StructureDataModel.NewDataList.Contains(node))
                        this.StructureDataModel.NewDataList.Remove(node);
                }
            }
        }

        /// <summary>
        /// Handler for a design member's PropertyChanged; it reacts only to a change of Members and
        /// ignores other senders and property names.
        /// </summary>
        internal void UpdateDesignMemberInScene(object sender, PropertyChangedEventArgs arg)
        {
            if (sender == null || !(sender is IDesignMember) || arg.PropertyName == null)
                return;

            if (arg.PropertyName.Equals(nameof(IDesignMember.Members)))
            {
                var support = this.Project.ContainerStorage.GetContainer<IPointSupportNode>();
                // oldMembers is a deferred query over DataCollection, so each use sees the
                // collection as it is at that moment, including members added in the loop below.
                var newMembers = (sender as IDesignMember).Members.OfType<IMember1D>();
                var oldMembers = this.StructureDataModel.DataCollection.OfType<IMember1D>();

                // Members new to the scene are added together with the support nodes lying on
                // their points.
                foreach (var member in newMembers)
                {
                    if (!oldMembers.Contains(member))
                    {
                        this.StructureDataModel.AddDataElement(member);
                        var points = new List<IPoint3D>();
                        GeomOperation.ConvertPolylineToPointList((member as IMember1D).Geometry, points, true, 15);

                        foreach (var node in support.Where(x => points.Any(p => p.Equals(x.Geometry.Position))))
                        {
                            if (!this.StructureDataModel.DataCollection.Contains(node))
                                this.StructureDataModel.AddDataElement(node);
                        }
                    }
                }

                // The snapshot holds every member in the data collection minus those of any design
                // member in DesignMembers. What is left belongs to no listed design member and is
                // removed, together with the supports at its points. Members added above therefore
                // stay only if the sender is among DesignMembers.
                var deleteMembers = oldMembers.ToList();
                foreach (var dmVM in this.DesignMembers)
                {
                    foreach(var member in dmVM.DesignMember.Members.OfType<IMember1D>())
                        deleteMembers.Remove(member);
                }

                var deletePoints = new List<IPoint3D>();

                foreach (var member in deleteMembers)
                {
                    this.StructureDataModel.RemoveDataElement(member);

                    // deletePoints gathers the points of all removed members before the supports
                    // are matched against them.
                    GeomOperation.ConvertPolylineToPointList((member as IMember1D).Geometry, deletePoints, true, 15);
                }

                foreach (var node in support.Where(x => deletePoints.Any(p => p.Equals(x.Geometry.Position))))
                {
                    this.StructureDataModel.RemoveDataElement(node);
                }
            }
        }



        #endregion
    }
}
