/*
 * Holds the reinforcement task's cover display, visibility toggles and reinforcement actions:
 * starting torsion or concrete-strength setup, exploding, deleting and importing reinforcement.
 * Each setup method fills a context with this controller, the section polygon and a new view
 * model. It then sends a typed command to myService with the context's SetupReinforcement as the
 * callback, and finally requests expanded navigation to that view model. The display toggles read
 * and write flags on the section wrapper, which is fetched from myService on every access. The
 * explode actions ask for confirmation first. After the calc command runs, they clear the active
 * reinforcement, apply the returned id, reset the ribbon and refresh the owner.
 */
using Ca.W3.Vs.Generated.Xaml.Appl.Cs.Model;
using Prism.Commands;
using Prism.Events;
using Prism.Regions;
using SyneLin.WsBase;
using SyneLin.WsBasicTypes;
using SyneLin.WsCommon;
using SyneLin.WsLibCssClient;
using SyneLin.WsLibCssService;
using SyneLin.WsLibCssService.Dimension;
using SyneLin.WsLibCssService.Elset;
using SyneLin.WsLibCssService.Grcs;
using SyneLin.WsLibCssService.Model;
using SyneLin.WsLibCssService.Uls;
using System;
using System.Linq;
using System.Windows;
using System.Xml.Serialization;
using CiTexts = SyneLin.WsLibCssClient.CiTexts;
using CiCrossSection3D = CI.CrossSection3D;
using Geo2D = CI.Geometry2D;
using SyneLin.Controls;
using SyneLin.Controls.PropertyGrid;
using System.Windows.Controls;
using Geo3D = CI.Geometry3D;
using SyneLin.Common.PlugIn;
using PrideZa.Translation;
using SyneLin.WsBaseCore;
using SyneLin.Common.Language;
using SyneLin.WsLibBlock2DService;
using SyneLin.WsLibCssService.Composite;
using CI.Material;

namespace SyneLin.Grcs.Member
{
    public partial class TaskMemberReinforcementVM : SyneLin.Common.PlugIn.VMControllerChild<MemberGrcsEditorVM, MemberReinforcementSetupDataWr, IGrcsEditorDAL>, ITaskReinforcement
    {
        /// <summary>
        /// Picks the setup by the code type reported for myService. Ec and Aci each get their own
        /// context class and view model type, and any other code type does nothing. Both branches
        /// send the same command type.
        /// </summary>
        private void UserSettingTorsion()
        {
            if (W1Grcs.GetGrcsCodeType(data: this.myService) == CodeType.Ec)
            {
                TorsionSetupContext cis = new TorsionSetupContext();
                cis.parentTaskSetup = this;
                cis.reinfSectionData = W1Grcs.GetCssPolygon(css: this.myOwner.Data.CssSection);
                // The view model takes its event aggregator and DAL from the Unity container. Its
                // section view's controller is set to this before the command is sent, so it is
                // already in place whenever SetupReinforcement runs.
                cis.vm = new GrcsSetupRolePrSternBau3DVM(this.Unity.Resolve<IEventAggregator>(), this.Unity.Resolve<IGrcsEditorDAL>());
                cis.vm.SectionView.ControllerBasic = this;
                this.myService.SendCmd<GrcsReinfCreatorEffTorsionCssData>(cis.SetupReinforcement);
                // Navigation is requested right after the command is sent, not from inside the
                // SetupReinforcement callback.
                RequestExpandedNavigation(cis.vm);
            }
            else if (W1Grcs.GetGrcsCodeType(data: this.myService) == CodeType.Aci)
            {
                TorsionCheckContext cia = new TorsionCheckContext();
                cia.parentTaskSetup = this;
                cia.reinfSectionData = W1Grcs.GetCssPolygon(css: this.myOwner.Data.CssSection);
                cia.vm = new GrcsSetupRolePrSternBauAci3DVM(this.Unity.Resolve<IEventAggregator>(), this.Unity.Resolve<IGrcsEditorDAL>());
                cia.vm.SectionView.ControllerBasic = this;
                this.myService.SendCmd<GrcsReinfCreatorEffTorsionCssData>(cia.SetupReinforcement);
                RequestExpandedNavigation(cia.vm);
            }
        }

        /// <summary>
        /// Follows the same context, command and navigation sequence as the torsion setup, but has
        /// no code-type branch and builds a parameterless view model.
        /// </summary>
        private void ConcreteStrengthReduction()
        {
            StrengthReductionContext cis = new StrengthReductionContext();
            cis.parentTaskSetup = this;
            cis.reinfSectionData = W1Grcs.GetCssPolygon(css: this.myOwner.Data.CssSection);
            cis.vm = new GrcsSetupTaskCsLstSectionVM();
            cis.vm.SectionView.ControllerBasic = this;
            this.myService.SendCmd<GrcsAlternativeConcreteStrength>(cis.SetupReinforcement);
            RequestExpandedNavigation(cis.vm);
        }

        /// <summary>
        /// Both cover lists are fetched again from CssSection on each read, so they reflect the
        /// current section without any caching here.
        /// </summary>
        public DiViewModelList<MemberGrcsCssEdgeCoverVM> AllEdgesCover => W1Grcs.GetEffCoverWr(CssSection);
        public DiViewModelList<MemberGrcsCssEdgeCoverVM> BaseEdgesCover => W1Grcs.GetBaseCoverWr(CssSection);

        /// <summary>
        /// Unlike the toggles below, the setter raises the change notification even when the value
        /// is unchanged. It does not refresh this view or the owner.
        /// </summary>
        public bool AllCovers
        {
            get
            {
                return W1Grcs.GetGrcsSectionWr(myService).DrawCovers;
            }
            set
            {
                W1Grcs.GetGrcsSectionWr(myService).DrawCovers = value;
                PropHaveChanged(TaskReinf_Props.AllCovers.CreateDiPropName());
            }
        }

        /// <summary>
        /// Returns the inverse of IsPuredCssPolygon for the section polygon.
        /// </summary>
        public bool PuredCssPolygon => !W1Grcs.GetCssPolygon(CssSection).IsPuredCssPolygon();

        /// <summary>
        /// The setter does nothing when the new value equals the stored flag, so repeated
        /// assignments cause no notification or redraw. Otherwise it stores the value, notifies,
        /// and refreshes this controller and then the owner.
        /// </summary>
        public bool DrawReinforcement
        {
            get
            {
                return W1Grcs.GetGrcsSectionWr(myService).ShowGrcsReinforcement;
            }
            set
            {
                if (value != W1Grcs.GetGrcsSectionWr(myService).ShowGrcsReinforcement)
                {
                    W1Grcs.GetGrcsSectionWr(myService).ShowGrcsReinforcement = value;
                    PropHaveChanged(TaskReinf_Props.DrawReinforcement.CreateDiPropName());
                    Refresh();
                    this.myOwner.Refresh();
                }
            }
        }

        /// <summary>
        /// Same change-guarded pattern as DrawReinforcement, applied to the effective cross-section
        /// outline flag.
        /// </summary>
        public bool DrawCoverLine
        {
            get
            {
                return W1Grcs.GetGrcsSectionWr(myService).ShowEffctiveCrossSectionOutline;
            }
            set
            {
                if (value != W1Grcs.GetGrcsSectionWr(myService).ShowEffctiveCrossSectionOutline)
                {
                    W1Grcs.GetGrcsSectionWr(myService).ShowEffctiveCrossSectionOutline = value;
                    PropHaveChanged(TaskReinf_Props.DrawCoverLine.CreateDiPropName());
                    Refresh();
                    this.myOwner.Refresh();
                }
            }
        }

        /// <summary>
        /// Same change-guarded pattern, applied to the dimension-line flag.
        /// </summary>
        public bool CssDimLines
        {
            get
            {
                return W1Grcs.GetGrcsSectionWr(myService).ShowDimensionLines;
            }
            set
            {
                if (value != W1Grcs.GetGrcsSectionWr(myService).ShowDimensionLines)
                {
                    W1Grcs.GetGrcsSectionWr(myService).ShowDimensionLines = value;
                    PropHaveChanged(TaskReinf_Props.CssDimLines.CreateDiPropName());
                    Refresh();
                    this.myOwner.Refresh();
                }
            }
        }

        /// <summary>
        /// Returns false for a pure polygon, or when either cover list is empty, or when the code
        /// id is 25. Only when all those checks pass does it follow ShowGrcsReinforcement. For
        /// example, code id 25 with both lists filled yields false whatever the reinforcement flag
        /// is.
        /// </summary>
        public bool AllCoversVisibility
        {
            get
            {
                if (W1Grcs.GetCssPolygon(CssSection).IsPuredCssPolygon())
                {
                    return false;
                }
                int codeId = W1Grcs.GetCodeId(myService);
                if (W1Grcs.GetEffCoverWr(CssSection).Count > 0)
                {
                    if (W1Grcs.GetBaseCoverWr(CssSection).Count > 0 && codeId != 25)
                    {
                        return W1Grcs.GetGrcsSectionWr(myService).ShowGrcsReinforcement;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// True when any effective edge cover carries an opening id above zero. An empty cover list
        /// yields false.
        /// </summary>
        public bool AddOpeningColumn()
        {
            return AllEdgesCover.Any(c => c.IdOpening > 0);
        }

        /// <summary>
        /// The first cover with a positive PositionState becomes the reference in the context. If
        /// there is none, the result is false. Otherwise each cover in the list is tested with
        /// HasOtherComponent against that reference.
        /// </summary>
        public bool AddComponentColumn()
        {
            ComponentColumnContext context = new ComponentColumnContext();
            context.firstCover = AllEdgesCover.FirstOrDefault(c => c.PositionState > 0);
            if (context.firstCover != null)
            {
                return AllEdgesCover.Any(context.HasOtherComponent);
            }
            return false;
        }

        /// <summary>
        /// Only effective covers with IdCovType below 3 and a positive PositionState are compared.
        /// NaN marks that no reference has been taken yet, and the first match sets it. For
        /// example, base covers 0.03, 0.0300005 and 0.03 give true, while 0.03 then 0.035 returns
        /// false at the second. No matching cover gives true.
        /// </summary>
        private bool OtherEdgesIdenticalCover()
        {
            double _cov = double.NaN;
            foreach (MemberGrcsCssEdgeCoverVM cover in W1Grcs.GetEffCoverWr(CssSection).Where(c => c.IdCovType < 3 && c.PositionState > 0))
            {
                if (double.IsNaN(_cov))
                {
                    _cov = W1Grcs.GetBaseCover(cover);
                }
                else if (Math.Abs(_cov - W1Grcs.GetBaseCover(cover)) > 0.000001)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Acts only for the stirrup shear load type when the stirrup wrapper exists and holds at
        /// least one item or vertex; otherwise it returns silently.
        /// </summary>
        public void ExplodeStirrupVertexes()
        {
            if (myOwner.Data.LoadType == TypeIdent.StirShearWr && myOwner.Data.MemberReinfStirrWr != null && (myOwner.Data.MemberReinfStirrWr.Count >= 1 || myOwner.Data.MemberReinfStirrWr.VertexCount >= 1))
            {
                // The callback proceeds only on an explicit true answer, so a null or false result
                // leaves the reinforcement untouched.
                SetUserMessage(CiTexts.Cis.Instance.ExplodeStirrupVertexesMsg, CiTexts.Cis.Instance.msgIdExplodeReinforcement, MessageDesign.ConfirmError, delegate (bool? res)
                {
                    if (res.HasValue && res.Value)
                    {
                        bool explode;
                        // The id returned by the named calc command is applied only after the
                        // active reinforcement is cleared. The ribbon and the owner are then
                        // refreshed in that order.
                        int id = W1Grcs.InvokeGrcsCalcCommand(this.myService, "DeleteAllStirrupVertex", false, out explode);
                        SetActiveReinforcement(null);
                        ApplyChanges(id);
                        SetRibbonSection();
                        myOwner.Refresh();
                    }
                });
                return;
            }
        }

        /// <summary>
        /// Mirrors ExplodeStirrupVertexes for longitudinal reinforcement, requiring at least one
        /// item or layer.
        /// </summary>
        public void ExplodeLongReinfLayer()
        {
            if (myOwner.Data.LoadType == TypeIdent.ConnLongReinf && myOwner.Data.MemberReinfLongWr != null && (myOwner.Data.MemberReinfLongWr.Count >= 1 || myOwner.Data.MemberReinfLongWr.LayerCount >= 1))
            {
                SetUserMessage(CiTexts.Cis.Instance.ExplodeReinfLayer,
                    CiTexts.Cis.Instance.msgIdExplodeReinfLayer, MessageDesign.ConfirmError, delegate (bool? res)
                    {
                        if (res.HasValue && res.Value)
                        {
                            bool explode;
                            int id = W1Grcs.InvokeGrcsCalcCommand(this.myService, "ExplodeReinfLayer", false, out explode);
                            SetActiveReinforcement(null);
                            ApplyChanges(id);
                            SetRibbonSection();
                            myOwner.Refresh();
                        }
                    });
                return;
            }
        }

        /// <summary>
        /// Works only on the first item of the relevant list and returns without change for a null
        /// list or a missing first item. Load types other than stirrup shear and longitudinal
        /// reinforcement also return at once.
        /// </summary>
        private void DeleteSelectedReinforcement()
        {
            if (myOwner.Data.LoadType == TypeIdent.StirShearWr)
            {
                // In the stirrup-vertex task, the first stirrup shear item is handed to the
                // owner's DeleteGrcsCss.
                if (IsStirrupsVertexesTask)
                {
                    if (myOwner.Data.MemberStirrupShearWr == null || myOwner.Data.MemberStirrupShearWr.FirstOrDefault() == null)
                    {
                        return;
                    }
                    myOwner.DeleteGrcsCss(myOwner.Data.MemberStirrupShearWr.FirstOrDefault());
                    return;
                }
                else
                {
                    if (myOwner.Data.MemberReinfStirrWr == null || myOwner.Data.MemberReinfStirrWr.FirstOrDefault() == null)
                    {
                        return;
                    }
                    Refresh(myOwner.Data.MemberReinfStirrWr.FirstOrDefault());
                    return;
                }
            }
            else
            {
                if (myOwner.Data.LoadType != TypeIdent.ConnLongReinf)
                {
                    return;
                }
                if (myOwner.Data.MemberReinfLongWr == null || myOwner.Data.MemberReinfLongWr.FirstOrDefault() == null)
                {
                    return;
                }
                Refresh(myOwner.Data.MemberReinfLongWr.FirstOrDefault());
            }
        }

        private void DeleteAllReinforcement()
        {
            // The owner's sections are all deleted only when the reset callback reports true.
            myService.ResetAllReinforcement(true, false, new Action<bool>((res) =>
            {
                if (res)
                {
                    myOwner.DeleteAllGrcsCss();
                }
            }));
        }

        private void ImportReinforcement()
        {
            // Imports without asking only when all three reinforcement lists are null or empty. If
            // any of them holds items, the user must confirm the replacement first.
            if ((myOwner.Data.MemberReinfLongWr == null || myOwner.Data.MemberReinfLongWr.Count <= 0) && (myOwner.Data.MemberReinfStirrWr == null || myOwner.Data.MemberReinfStirrWr.Count <= 0) && (myOwner.Data.MemberStirrupShearWr == null || myOwner.Data.MemberStirrupShearWr.Count <= 0))
            {
                myService.SendCmd("GetReinforcement", false, new Action<string>((res) =>
                {
                    // A null reply is ignored. Otherwise the reply is turned into a binding
                    // wrapper, its IdLayer is fixed to 1, and the calc root updates its bars from
                    // it.
                    if (res == null) return;
                    Css3DGroupBindingWr data = W1Grcs.CreateCss3DBindinWr(cssGroup: res);
                    data.IdLayer = 1;
                    VM.DataInput.CalcRoot.UpdateReinforcementBars(data);
                }));
            }
            else
            {
                this.SetUserMessage(CiTexts.Cis.Instance.msgReplaceReinfWithNewGeomry, CiTexts.Cis.Instance.msgIdRemoveReinforcement, MessageDesign.ConfirmError, new Action<bool?>((res) =>
                {
                    // A null or false answer cancels the import. Only true goes on to request the
                    // reinforcement, which is then handled the same way as in the branch above.
                    if (res == null || !res.Value)
                    {
                        return;
                    }
                    myService.SendCmd("GetReinforcement", false, new Action<string>((reinf) =>
                    {
                        if (reinf == null) return;
                        Css3DGroupBindingWr data = W1Grcs.CreateCss3DBindinWr(cssGroup: reinf);
                        data.IdLayer = 1;
                        VM.DataInput.CalcRoot.UpdateReinforcementBars(data);
                    }));
                }));
                return;
            }
        }

        /// <summary>
        /// A null or empty reply triggers a partial-load request from the owner. A reply without
        /// "InitTraverse" is shown as error text. A reply containing it needs no further handling
        /// here.
        /// </summary>
        public void ImportReinfLayer()
        {
            myService.SendCmd("ImportReinforcement", false, new Action<string>((res) =>
            {
                if (string.IsNullOrEmpty(res))
                {
                    myOwner.SendReqPartialLoad();
                    return;
                }
                else if (!res.IsValueExists("InitTraverse"))
                {
                    UserMessageService.ShowErrorMessage(res, null);
                    return;
                }
            }));
        }
    }
}
