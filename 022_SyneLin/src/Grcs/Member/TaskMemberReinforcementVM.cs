/*
 * Drives the member reinforcement panel of the editor. It creates the setup wrapper and hooks its
 * change callback. It maps the selected table index to the active reinforcement type. It reacts to
 * data-change events by refreshing views and running a calculation. It also builds the ribbon
 * groups for the panel. Setup changes enter through Setup_OnChanged, which routes by property name
 * to service updates, type switching or refreshes, while OnDataChanged scans each change event for
 * reinforcement type prefixes and runs at most one invalidate-and-calculate pass per event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Telerik.Windows.Controls;
using CI.SceneDrw2D.Draw;
using SyneLin.Common.PlugIn;
using SyneLin.Controls.Base;
using SyneLin.Controls.PropertyGrid;
using SyneLin.PlugIn.Framework;
using SyneLin.WsLibCssService.Grcs;
using SyneLin.WsLibCssService.Mprl;
using SyneLin.WsLibBlock2DService.Block2D;
using System.Windows.Controls;
using SyneLin.Common;
using System.Windows.Markup;
using CI.BasicTypes;
using SyneLin.WsBase;
using System.Windows;
using SyneLin.WsCommon.Logging;
using Prism.Commands;
using System.Xml.Serialization;
using System.Xml.Schema;
using CI.Geometry2D;
using CI.Geometry3D;
using PrideZa.WebBrowser.Browser;

namespace SyneLin.Grcs.Member
{
    /// <summary>
    /// pripojitelny panel na hlavni editor reprezentujici Member
    /// </summary>
    public partial class TaskMemberReinforcementVM : VMControllerChild<MemberGrcsEditorVM, MemberReinforcementSetupDataWr, IGrcsEditorDAL>, ITaskReinforcement
    {
        /// <summary>
        /// Read and cleared at the end of every OnDataChanged call; while true, bottom or
        /// slab-transverse changes also reset the stirrup or transverse spacing proposals.
        /// </summary>
        bool templateAction = false;

    /// <summary>
    /// Holds the list passed to the last AddRibbonControls call, after all groups were appended to
    /// it.
    /// </summary>
    private List<System.Windows.Controls.Control> ribbonControls = null;
    /// <summary>
    /// Built lazily by CurrentLabelCssPoint on first read and reused afterwards.
    /// </summary>
    private IList<LabelCssPointSource> currentLabelCssPoint;
    private CI.SceneDrw2D.Scene2D myScene;
        #region biz
        public TaskMemberReinforcementVM(MemberGrcsEditorVM owner)
            : base(owner)
        { }

        /// <summary>
        /// Passes through to the project held by the data root; it may be null, as
        /// AddRibbonControls checks.
        /// </summary>
        public GrcsProjectDataWr GrcsProjectDataWrapper
        {
            get { return this.DalRoot.GrcsProject; }
        }

        /// <summary>
        /// The equality check keeps an unchanged index from being written back to the setup.
        /// </summary>
        public int SelectedTabIndex
        {
            get { return DalReinforcement.MprTableIndex; }
            set
            {
                if (value != DalReinforcement.MprTableIndex)
                {
                    DalReinforcement.MprTableIndex = value;
                }
            }
        }

        /// <summary>
        /// The setter raises the change notification on every assignment, even when the value is
        /// the same.
        /// </summary>
        public TypeIdent ActualTypeIdent
        {
            get { return DalReinforcement.ActualTypeIdent; }
            set
            {
                DalReinforcement.ActualTypeIdent = value;
                RaisePropertyChanged(MprGrcsDataPropertyNames.ActualTypeIdent);
            }
        }

        /// <summary>
        /// Registers the new setup with urService and routes its client changes to Setup_OnChanged;
        /// the table starts at index 0, which Setup_OnChanged maps to position reinforcement.
        /// </summary>
        protected override MemberReinforcementSetupDataWr CreateSetup(Unity.IUnityContainer unityContainer, IUrService urService)
        {
            MemberReinforcementSetupDataWr mpr = new MemberReinforcementSetupDataWr();
            urService.Register(mpr);
            mpr.MprTableIndex = 0;
            mpr.OnClientChange = new UrClientComplexChangedProperty(Setup_OnChanged);
            return mpr;
        }

        private void Setup_OnChanged(object sender, string propName, Type propType, object oldValue, object newValue)
        {
            // The new value is cast to bool, so this branch expects a boolean shape flag; the
            // notification is raised without waiting for the async service call.
            if (propName == MprDataPropertyNames.LongReinfShape)
            {
                myService.UpdateLongReinfShapeAsync((bool)newValue, R =>
                {
                });
                RaisePropertyChanged(MprDataPropertyNames.LongReinfShape);
            }
            else if (propName == MprDataPropertyNames.TranReinfShape)
            {
                myService.UpdateTranReinfShapeAsync((bool)newValue, R =>
                {
                });
                RaisePropertyChanged(MprDataPropertyNames.TranReinfShape);
            }
            else if (propName == MemberReinforcementSetupDataWr.MprTableIndexPropName)
            {
                // Index 0 selects position reinforcement. For a beam member, 1 is top and any
                // other index is bottom; for other members, 1 is bottom and any other index is
                // top. Example: index 2 on a non-beam member gives TI_REINF_MEMBER_TOP.
                if ((int)newValue == 0)
                {
                    this.ActualTypeIdent = TypeIdent.TI_REINF_MEMBER_POS;
                }
                else
                {
                    if (IsBeamMember)
                    {
                        if ((int)newValue == 1)
                            this.ActualTypeIdent = TypeIdent.TI_REINF_MEMBER_TOP;
                        else
                            this.ActualTypeIdent = TypeIdent.TI_REINF_MEMBER_BOT;
                    }
                    else
                    {
                        if ((int)newValue == 1)
                            this.ActualTypeIdent = TypeIdent.TI_REINF_MEMBER_BOT;
                        else
                            this.ActualTypeIdent = TypeIdent.TI_REINF_MEMBER_TOP;
                    }
                }
                // inform
                InvalidateRibbonTabs();
                // Ribbon tabs are invalidated before the index change is announced, then views,
                // controls and shown points are refreshed for the new type.
                RaisePropertyChanged(MprGrcsDataPropertyNames.MprTableIndex);

                RefreshDataViews();
                RefreshControls();
                Temp_custom.RefreshShowPoints();
            }
            else if (propName == MprGrcsDataPropertyNames.ActualTypeIdent
                || propName == MprDataPropertyNames.CoverDrawing
                || propName == MprDataPropertyNames.ShowLabelPoints
                || propName == MprDataPropertyNames.DrawingStyle)
            {
                // Display-only settings need views and controls refreshed, but not the drawing
                // refresh used for other data properties.
                RefreshDataViews();
                RefreshControls();
            }
            else if (propName == MprDataPropertyNames.ActiveSettings)
            {
                // Changing the active settings only re-notifies the settings object id.
                RaisePropertyChanged(MprDataPropertyNames.MprSettingsObjId);
            }
            else
            {
                // Data Property Changed
                RefreshDataViews();
                // Any other property is treated as data, so views and the drawing are both
                // refreshed.
                RefreshDrawing();
            }
        }

        /// <summary>
        /// With mesh items enabled and no selected mesh rebars, the panel is disabled and the
        /// method stops. Otherwise it is enabled, except when mesh items are off, rebars are
        /// selected and IsMesh is true; in that case IsEnabled keeps its prior value.
        /// </summary>
        public override void InitializeVM(bool bStart)
        {
            if (IsMeshItemEnabled)
            {
                if (MeshSelection.SelectedRebars.Count < 1)
                {
                    this.IsEnabled = false;
                    return;
                }
            }

            if (!IsMeshItemEnabled)
            {
                if (RebarSelection.SelectedRebars.Count < 1 || !IsMesh)
                {
                    this.IsEnabled = true;
                }
            }
            else
            {
                this.IsEnabled = true;
            }
        }

        public override void CleanVM()
        {
        }

        /// <summary>
        /// Each check matches event properties whose names start with a reinforcement type's name.
        /// Bottom and position changes also refresh shown points. Any match sets bCalculate, so the
        /// node is invalidated and Calculate runs once however many types changed.
        /// </summary>
        public override void OnDataChanged(DataChangedEventArg arg)
        {
            DataChangedEventArg.Rec res = arg.FindPropertyStartWith(TypeIdent.TI_REINF_MEMBER_BOT.ToString());
          bool bCalculate = false;
            if (!res.IsEmpty)
            {
                Temp_custom.RefreshShowPoints();
                if (templateAction)
                {
                    StirrupSpacingProposal.SetNodeAvailable();
                    StirrupSpacingProposal.Mode = null;
                }
                bCalculate = true;
            }
            
            res = arg.FindPropertyStartWith(TypeIdent.TI_REINF_MEMBER_SLAB_TRAN.ToString());
            if (!res.IsEmpty)
            {
                if (templateAction)
                {
                    TransverseSpacingProposal.SetNodeAvailable();
                    TransverseSpacingProposal.Mode = null;
                }
                bCalculate = true;
            }

            res = arg.FindPropertyStartWith(TypeIdent.TI_REINF_MEMBER_TOP.ToString());
            if (!res.IsEmpty)
            {
                bCalculate = true;
            }
            res = arg.FindPropertyStartWith(TypeIdent.TI_REINF_MEMBER_MESH.ToString());
            if (!res.IsEmpty)
            {
                bCalculate = true;
            }
            res = arg.FindPropertyStartWith(TypeIdent.TI_REINF_MEMBER_POS.ToString());
            if (!res.IsEmpty)
            {
                Temp_custom.RefreshShowPoints();
                if (IsMeshItemEnabled)
                {
                    RaisePropertyChanged(MprDataPropertyNames.MeshItems);
                }
                bCalculate = true;
            }

            // The flag is cleared only after all checks, so both proposal resets see the same
            // value within one event.
            if (templateAction)
            {
                templateAction = false;
            }

            // Invalidation comes before Calculate, so the node is marked stale before new results
            // are produced.
            if (bCalculate)
            {
                GuiNode.Invalidate(true);

                Calculate();
            }
        }

        /// <summary>
        /// Presenters and the scene are copied into the reinforcement data only when both the
        /// project and its presenter exist. Ribbon groups are then appended in a fixed order.
        /// </summary>
        public override void AddRibbonControls(List<System.Windows.Controls.Control> controls, TypeRibbon typeRibbon)
        {
            if (this.DalRoot.GrcsProject != null)
            {
                if (this.DalRoot.GrcsProject.GrcsPresenter != null)
                {
                    GrcsSetupPresenter prst = this.DalRoot.GrcsProject.GrcsPresenter;
                    // proposals
                    DalReinforcement.PresenterSpiral = prst.PresenterSpiral;
                    DalReinforcement.PresenterDisk = prst.PresenterDisk;
                    DalReinforcement.PresenterFlexural = prst.PresenterFlexural;
                    DalReinforcement.PresenterFlexuralCompressed = prst.PresenterFlexuralCompressed;
                    DalReinforcement.PresenterVertShear = this.DalRoot.GrcsProject.PresenterVertShear;
                    DalReinforcement.PresenterLongShear = this.DalRoot.GrcsProject.PresenterLongShear;
                    DalReinforcement.Scene = this.Scene;
                }
            }
            // reinforcing actions
            AddRibbonReinforcing(controls, typeRibbon);

            // template 
            MemberGroupTemplateView templGrpView = new MemberGroupTemplateView();
            templGrpView.Task = this;
            controls.Add(templGrpView);

            // user settings
            if (TemplateData.IsActive || AdministratorLevel < 2)
            {
                MemberGroupUserSettings usrSettingsGrpTemplate = new MemberGroupUserSettings();
                usrSettingsGrpTemplate.Task = this;
                controls.Add(usrSettingsGrpTemplate);
            }

            // member reinf actions
            MemberGroupReinforcementActions memReinfActions = new MemberGroupReinforcementActions();
            memReinfActions.Task = this;
            controls.Add(memReinfActions);
            // shifting
            if (this.DalRoot.GrcsProject != null && this.DalRoot.GrcsProject.IsActive && DalOptMode == 0)
            {
                MemberGroupShifting grpShifting = new MemberGroupShifting();
                grpShifting.Task = this;
                controls.Add(grpShifting);
            }

            // cross-section
            MemberGroupCrossSectionPoints labPoints = new MemberGroupCrossSectionPoints();
            labPoints.Task = this;
            controls.Add(labPoints);
         
            // drawing
            MemberGroupCoverDrawing coverDrawing = new MemberGroupCoverDrawing();
            coverDrawing.Task = this;
            controls.Add(coverDrawing);

            // calculation
            if (IsReinforcementTable)
            {
                MemberGroupCalculation groupCalcTempl = new MemberGroupCalculation();
                groupCalcTempl.Task = this;
                controls.Add(groupCalcTempl);
            }

            // The list is stored after all groups are added, then tabs are invalidated to reflect
            // them.
            this.ribbonControls = controls;
            InvalidateRibbonTabs();
        }

        public override System.Windows.Controls.Control GetDataControl()
        {
            return DataPageView;
        }

        public override System.Windows.Controls.Control GetDetailControl()
        {
            // Returns null outside reinforcement tables, the same condition that leaves out the
            // calculation group.
            if (!IsReinforcementTable)
                return null;
            return DetailView;
        }
        #endregion

        /// <summary>
        /// Three fixed entries, None, Principal and Both, with localized labels; every read returns
        /// the same list instance.
        /// </summary>
        public IList<LabelCssPointSource> CurrentLabelCssPoint
        {
            get {
                if(currentLabelCssPoint == null)
                {
                    currentLabelCssPoint = new List<LabelCssPointSource>()
                    {
                        new LabelCssPointSource(Resources.LabelCssPointNone, LabelCssPoint.None),
                        new LabelCssPointSource(Resources.LabelCssPointPrincipal, LabelCssPoint.Principal),
                        new LabelCssPointSource(Resources.LabelCssPointBoth, LabelCssPoint.Both),
                    };
                }
                return currentLabelCssPoint;
            }
        }
    }
}
