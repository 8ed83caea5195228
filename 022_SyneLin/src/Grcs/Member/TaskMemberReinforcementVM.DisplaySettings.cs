/*
 * Exposes the reinforcement editor's drawing options and the visibility flags of its ribbon
 * actions as bindable properties. Most setters first compare the incoming value with the one
 * already stored in Data or Controller.MemberModel, then write it. They then call FromUIToData
 * with a dotted settings path built from nameof, and most go on to call
 * Controller.UpdateGui4SetupProperties and IntervalManager.StartInterval(Controller). The setters
 * that change the reinforcement sections' appearance also call ResetGrafReinfSections before the
 * GUI refresh. Visibility getters are derived from the member type, the Type code, or flags such
 * as HasWavyBars and HasEadTable.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using SyneLin.Common;
using SyneLin.Common.PlugIn;
using SyneLin.Controls.Controls;
using SyneLin.Dal.UserSet;
using SyneLin.Grcs.Manager;
using SyneLin.OneClickDesign.Data.Connection;
using SyneLin.OneClickDesign.Model;
using SyneLin.OneClickDesign.Model.Load;
using SyneLin.OneClickDesign.Model.Load.Generators;
using SyneLin.OneClickDesign.Model.Materials;
using SyneLin.OneClickDesign.Model.Member;
using SyneLin.OneClickDesign.Model.Member.Grcs;
using SyneLin.OneClickDesign.Model.Member.Reinforcement;
using SyneLin.OneClickDesign.Model.Member.Setups;
using SyneLin.OneClickDesign.Model.MemberSystem;
using SyneLin.OneClickDesign.Model.ReinfTable;
using SyneLin.OneClickDesign.Plugins.Member.Code;
using SyneLin.OneClickDesign.Plugins.Member.Code.Ec2;
using SyneLin.OneClickDesign.Plugins.Member.Code.Ec2os;
using SyneLin.OneClickDesign.Plugins.Member.Grcs;
using SyneLin.OneClickDesign.Plugins.Member.Grcs.CodeCa;
using SyneLin.OneClickDesign.Plugins.Member.Grcs.CodeFib;
using SyneLin.OneClickDesign.Plugins.Member.Grcs.CodeFr;
using SyneLin.OneClickDesign.Plugins.Shared.Forms.Utils;
using SyneLin.OneClikDesign.Dal.PanelSet;
using SyneLin.OneClikDesign.Dal.ReinforcementSet;
using SyneLin.Pdf.Helper;
using SyneLin.WsBase.Business.PlanarStruct.Entities;
using SyneLin.WsLibBlock2DService;
using SyneLin.WsLibCssService;
using SyneLin.WsLibCssService.Grcs;
using Telerik.Windows.Controls;

namespace SyneLin.Grcs.Member
{
    public partial class TaskMemberReinforcementVM : VMControllerChild<MemberGrcsEditorVM, MemberReinforcementSetupDataWr, IGrcsEditorDAL>, ITaskReinforcement
    {
        /// <summary>
        /// Picks the entry of currentLabelCssPoint whose LabelCssPoint equals the model's current
        /// value; FirstOrDefault yields null if no entry matches.
        /// </summary>
        public LabelCssPointSource CurrentLabelCssPointCase
        {
            get
            {
                return currentLabelCssPoint.FirstOrDefault(s => s.LabelCssPoint == Controller.MemberModel.LabelCssPoint);
            }
            set
            {
                if (Controller.MemberModel.LabelCssPoint != value.LabelCssPoint)
                {
                    Controller.MemberModel.LabelCssPoint = value.LabelCssPoint;

                    // nameof returns only the last identifier of each member access, so the three
                    // parts join into the path
                    // "GrcsDrawBuilderSettings.ViewSettingsA.LabelCssPoint".
                    FromUIToData(nameof(GrcsMemberModel.Settings.GrcsDrawBuilderSettings) + "." + nameof(GrcsMemberModel.Settings.GrcsDrawBuilderSettings.ViewSettingsA) + "." + nameof(GrcsMemberModel.Settings.GrcsDrawBuilderSettings.ViewSettingsA.LabelCssPoint));
                    // The data is pushed before the GUI refresh and the interval start, so both
                    // see the new value.
                    Controller.UpdateGui4SetupProperties();
                    IntervalManager.StartInterval(Controller);
                }
            }
        }
        /// <summary>
        /// Unlike the CSS point label, this flag lives in Data rather than on
        /// Controller.MemberModel, but it is pushed through the same ViewSettingsA path chain.
        /// </summary>
        public bool LabelBarsInReinfSection
        {
            get
            {
                return Data.LabelBarsInReinfSection;
            }
            set
            {
                if (value != Data.LabelBarsInReinfSection)
                {
                    Data.LabelBarsInReinfSection = value;

                    FromUIToData(nameof(GrcsMemberModel.Settings.GrcsDrawBuilderSettings) + "." + nameof(GrcsMemberModel.Settings.GrcsDrawBuilderSettings.ViewSettingsA) + "." + nameof(GrcsMemberModel.Settings.GrcsDrawBuilderSettings.ViewSettingsA.LabelBarsInReinfSection));
                    Controller.UpdateGui4SetupProperties();
                    IntervalManager.StartInterval(Controller);
                }
            }
        }
        /// <summary>
        /// Constant: bar labels are always offered, while LabelTendonsVisibility below is always
        /// false.
        /// </summary>
        public bool LabelBarsVisibility
        {
            get
            {
                return true;
            }
        }
        /// <summary>
        /// Plain auto-property: setting it writes nothing to Data or the model and triggers no
        /// refresh.
        /// </summary>
        public bool LabelTendonsInReinfSection { get; set; }

        public bool LabelTendonsVisibility
        {
            get
            {
                return false;
            }
        }

        public bool DetailedStirrupPicture
        {
            get
            {
                return Data.DetailedStirrupPicture;
            }
            set
            {
                if (value != Data.DetailedStirrupPicture)
                {
                    Data.DetailedStirrupPicture = value;

                    FromUIToData(nameof(GrcsMemberModel.Settings.GrcsDrawBuilderSettings) + "." + nameof(GrcsMemberModel.Settings.GrcsDrawBuilderSettings.ViewSettingsA) + "." + nameof(GrcsMemberModel.Settings.GrcsDrawBuilderSettings.ViewSettingsA.DetailedStirrupPicture));
                    Controller.UpdateGui4SetupProperties();
                    IntervalManager.StartInterval(Controller);
                }
            }
        }

        /// <summary>
        /// True only for Wall and Bridge members; any other type falls through to the Bridge
        /// comparison and gets false.
        /// </summary>
        public bool DetailedStirrupPictureVisible
        {
            get
            {
                if (Member.GrcsMemberType != GrcsMemberType.Wall)
                {
                    return Member.GrcsMemberType == GrcsMemberType.Bridge;
                }

                return true;
            }
        }

        public bool LabelEdges
        {
            get
            {
                return Controller.MemberModel.LabelEdges;
            }
            set
            {
                if (value != Controller.MemberModel.LabelEdges)
                {
                    Controller.MemberModel.LabelEdges = value;

                    // Unlike the view settings, LabelEdges is a top-level model property, so the
                    // path is just "LabelEdges".
                    FromUIToData(nameof(GrcsMemberModel.LabelEdges));
                    Controller.UpdateGui4SetupProperties();
                    IntervalManager.StartInterval(Controller);
                }
            }
        }

        /// <summary>
        /// Maps a checkbox onto the three-state DrawTaperedReinfSect enum: any value other than
        /// NoDraw reads as checked.
        /// </summary>
        public bool DrawTaperedReinfSection
        {
            get
            {
                return Controller.MemberModel.TaperedReinfSect != DrawTaperedReinfSect.NoDraw;
            }
            set
            {
                if (value)
                {
                    // Checking only acts when nothing is drawn yet, so an already chosen mode is
                    // kept rather than reset to Ends.
                    if (Controller.MemberModel.TaperedReinfSect == DrawTaperedReinfSect.NoDraw)
                    {
                        // Assigning through the TaperedReinfSection property rather than the model
                        // field runs that setter's sync, reset and refresh chain. The extra
                        // FromUIToData below then pushes the same ViewSettingsA path a second
                        // time.
                        TaperedReinfSection = DrawTaperedReinfSect.Ends;
                        FromUIToData(nameof(GrcsMemberModel.Settings.GrcsDrawBuilderSettings) + "." + nameof(GrcsMemberModel.Settings.GrcsDrawBuilderSettings.ViewSettingsA) + "." + nameof(GrcsMemberModel.Settings.GrcsDrawBuilderSettings.ViewSettingsA.TaperedReinfSection));
                        return;
                    }
                }
                else if (Controller.MemberModel.TaperedReinfSect != DrawTaperedReinfSect.NoDraw)
                {
                    // Unchecking goes through the property setter as well, so the sections are
                    // reset and the GUI refreshed.
                    TaperedReinfSection = DrawTaperedReinfSect.NoDraw;
                    FromUIToData(nameof(GrcsMemberModel.Settings.GrcsDrawBuilderSettings) + "." + nameof(GrcsMemberModel.Settings.GrcsDrawBuilderSettings.ViewSettingsA) + "." + nameof(GrcsMemberModel.Settings.GrcsDrawBuilderSettings.ViewSettingsA.TaperedReinfSection));
                }
            }
        }

        /// <summary>
        /// Writes the enum to the model and pushes it under two paths, the top-level
        /// "TaperedReinfSect" and "GrcsDrawBuilderSettings.ViewSettingsA.TaperedReinfSection",
        /// before the graphic sections are reset.
        /// </summary>
        public DrawTaperedReinfSect TaperedReinfSection
        {
            get
            {
                return Controller.MemberModel.TaperedReinfSect;
            }
            set
            {
                if (value != Controller.MemberModel.TaperedReinfSect)
                {
                    Controller.MemberModel.TaperedReinfSect = value;

                    FromUIToData(nameof(GrcsMemberModel.TaperedReinfSect));
                    FromUIToData(nameof(GrcsMemberModel.Settings.GrcsDrawBuilderSettings) + "." + nameof(GrcsMemberModel.Settings.GrcsDrawBuilderSettings.ViewSettingsA) + "." + nameof(GrcsMemberModel.Settings.GrcsDrawBuilderSettings.ViewSettingsA.TaperedReinfSection));
                    ResetGrafReinfSections();
                    Controller.UpdateGui4SetupProperties();
                    IntervalManager.StartInterval(Controller);
                }
            }
        }

        /// <summary>
        /// Shown once at least one entity has a tapered reinforcement section; each read rescans
        /// the entities through TaperedReinfSectionCount.
        /// </summary>
        public bool DrawTaperedReinfSectionVisible
        {
            get
            {
                return TaperedReinfSectionCount() > 0;
            }
        }

        /// <summary>
        /// The context option needs more than one tapered entity; with exactly one it stays hidden
        /// while the draw checkbox is shown.
        /// </summary>
        public bool ContextTaperedReinfSectionVisible
        {
            get
            {
                return TaperedReinfSectionCount() > 1;
            }
        }

        /// <summary>
        /// GetEntities calls the delegate once per entity id, and the closure increments the
        /// captured counter. Ids of -1 are skipped; for the ids 3, -1 and 7, where only 7 reports a
        /// tapered section, the result is 1.
        /// </summary>
        public int TaperedReinfSectionCount()
        {
            int idEntities = 0;

            GetEntities(myService, delegate (int ie)
            {
                if (ie != -1)
                {
                    // The counter only grows when MemberService.GetTaperedReinfSection returns
                    // true for this id.
                    idEntities = SyneLin.OneClickDesign.Business.Member.MemberService.GetTaperedReinfSection(myService, ie) ? (idEntities + 1) : idEntities;
                }
            });
            return idEntities;
        }
        /// <summary>
        /// Checkbox over DimLineBarsTypes, with NoDraw meaning unchecked. Unlike
        /// DrawTaperedReinfSection, it writes Data directly, so it runs the whole sync, reset and
        /// refresh chain itself.
        /// </summary>
        public bool DrawDimLineBars
        {
            get
            {
                return Data.DimLineBarsTypes != DimLineBarsTypes.NoDraw;
            }
            set
            {
                if (value)
                {
                    // Checking while already drawing keeps the current side; only a switch from
                    // NoDraw defaults to Left.
                    if (Data.DimLineBarsTypes == DimLineBarsTypes.NoDraw)
                    {
                        Data.DimLineBarsTypes = DimLineBarsTypes.Left;
                        // Both the type and the DimLineBar setting are pushed, because the
                        // dimension line depends on the chosen type.
                        FromUIToData(nameof(GrcsMemberModel.Settings.GrcsDrawBuilderSettings) + "." + nameof(GrcsMemberModel.Settings.GrcsDrawBuilderSettings.ViewSettingsA) + "." + nameof(GrcsMemberModel.Settings.GrcsDrawBuilderSettings.ViewSettingsA.DimLineBarsTypes));
                        FromUIToData(nameof(GrcsMemberModel.Settings.GrcsDrawBuilderSettings) + "." + nameof(GrcsMemberModel.Settings.GrcsDrawBuilderSettings.ViewSettingsA) + "." + nameof(GrcsMemberModel.Settings.GrcsDrawBuilderSettings.ViewSettingsA.DimLineBar));
                        ResetGrafReinfSections();
                        Controller.UpdateGui4SetupProperties();
                        IntervalManager.StartInterval(Controller);
                        return;
                    }
                }
                else if (Data.DimLineBarsTypes != DimLineBarsTypes.NoDraw)
                {
                    Data.DimLineBarsTypes = DimLineBarsTypes.NoDraw;
                    FromUIToData(nameof(GrcsMemberModel.Settings.GrcsDrawBuilderSettings) + "." + nameof(GrcsMemberModel.Settings.GrcsDrawBuilderSettings.ViewSettingsA) + "." + nameof(GrcsMemberModel.Settings.GrcsDrawBuilderSettings.ViewSettingsA.DimLineBarsTypes));
                    FromUIToData(nameof(GrcsMemberModel.Settings.GrcsDrawBuilderSettings) + "." + nameof(GrcsMemberModel.Settings.GrcsDrawBuilderSettings.ViewSettingsA) + "." + nameof(GrcsMemberModel.Settings.GrcsDrawBuilderSettings.ViewSettingsA.DimLineBar));
                    ResetGrafReinfSections();
                    Controller.UpdateGui4SetupProperties();
                    IntervalManager.StartInterval(Controller);
                }
            }
        }

        /// <summary>
        /// Same pair of pushes as the checkbox, here in the order DimLineBar then DimLineBarsTypes,
        /// followed by the section reset and the GUI refresh.
        /// </summary>
        public DimLineBarsTypes DimLineBarsTypes
        {
            get
            {
                return Data.DimLineBarsTypes;
            }
            set
            {
                if (value != Data.DimLineBarsTypes)
                {
                    Data.DimLineBarsTypes = value;

                    FromUIToData(nameof(GrcsMemberModel.Settings.GrcsDrawBuilderSettings) + "." + nameof(GrcsMemberModel.Settings.GrcsDrawBuilderSettings.ViewSettingsA) + "." + nameof(GrcsMemberModel.Settings.GrcsDrawBuilderSettings.ViewSettingsA.DimLineBar));
                    FromUIToData(nameof(GrcsMemberModel.Settings.GrcsDrawBuilderSettings) + "." + nameof(GrcsMemberModel.Settings.GrcsDrawBuilderSettings.ViewSettingsA) + "." + nameof(GrcsMemberModel.Settings.GrcsDrawBuilderSettings.ViewSettingsA.DimLineBarsTypes));
                    ResetGrafReinfSections();
                    Controller.UpdateGui4SetupProperties();
                    IntervalManager.StartInterval(Controller);
                }
            }
        }

        /// <summary>
        /// The tendon dimension-line options are plain auto-properties with no link to Data and no
        /// refresh.
        /// </summary>
        public bool DrawDimLineTendons { get; set; }

        public DimLineBarsTypes DimLineTendonsTypes { get; set; }

        /// <summary>
        /// Pushes five display settings to the data layer in one go, without the GUI refresh or
        /// interval start the individual setters perform. TaperedReinfSection and DimLineBarsTypes
        /// are not part of this batch.
        /// </summary>
        private void RefreshSetupProperties()
        {
            FromUIToData(nameof(GrcsMemberModel.Settings.GrcsDrawBuilderSettings) + "." + nameof(GrcsMemberModel.Settings.GrcsDrawBuilderSettings.ViewSettingsA) + "." + nameof(GrcsMemberModel.Settings.GrcsDrawBuilderSettings.ViewSettingsA.LabelCssPoint));
            FromUIToData(nameof(GrcsMemberModel.Settings.GrcsDrawBuilderSettings) + "." + nameof(GrcsMemberModel.Settings.GrcsDrawBuilderSettings.ViewSettingsA) + "." + nameof(GrcsMemberModel.Settings.GrcsDrawBuilderSettings.ViewSettingsA.LabelBarsInReinfSection));
            FromUIToData(nameof(GrcsMemberModel.Settings.GrcsDrawBuilderSettings) + "." + nameof(GrcsMemberModel.Settings.GrcsDrawBuilderSettings.ViewSettingsA) + "." + nameof(GrcsMemberModel.Settings.GrcsDrawBuilderSettings.ViewSettingsA.DetailedStirrupPicture));
            FromUIToData(nameof(GrcsMemberModel.Settings.GrcsDrawBuilderSettings) + "." + nameof(GrcsMemberModel.Settings.GrcsDrawBuilderSettings.ViewSettingsA) + "." + nameof(GrcsMemberModel.Settings.GrcsDrawBuilderSettings.ViewSettingsA.DimLineBar));
            FromUIToData(nameof(GrcsMemberModel.LabelEdges));
        }

        /// <summary>
        /// A null template list and an empty one both hide the template action.
        /// </summary>
        public bool ReinfTemplateVisible
        {
            get
            {
                IList<RadRibbonButton> userReinfTemplates = GuiUserReinfTemplates;
                if (userReinfTemplates != null)
                {
                    return userReinfTemplates.Count > 0;
                }

                return false;
            }
        }
        /// <summary>
        /// Same Wall or Bridge rule as DetailedStirrupPictureVisible, but read through
        /// Controller.Model.Member.
        /// </summary>
        public bool ActionStirrupVisible
        {
            get
            {
                if (Controller.Model.Member.GrcsMemberType != GrcsMemberType.Bridge)
                {
                    return Controller.Model.Member.GrcsMemberType == GrcsMemberType.Wall;
                }

                return true;
            }
        }
        /// <summary>
        /// Requires a Bridge or Wall member, and even then the Type codes 22, 23, 24 and 32 hide
        /// it; any other member type returns false.
        /// </summary>
        public bool NewStirrupFromCssVisible
        {
            get
            {
                if (Controller.Model.Member.GrcsMemberType == GrcsMemberType.Bridge || Controller.Model.Member.GrcsMemberType == GrcsMemberType.Wall)
                {
                    switch (Type)
                    {
                        case 22:
                        case 23:
                        case 24:
                        case 32:
                            return false;
                    }

                    return true;
                }

                return false;
            }
        }
        /// <summary>
        /// Shown only for the two wall-opening member types, CwallOpening and CWallHookOpening.
        /// </summary>
        public bool NewLinksVisible
        {
            get
            {
                if (Member.GrcsMemberType != GrcsMemberType.CwallOpening)
                {
                    return Member.GrcsMemberType == GrcsMemberType.CWallHookOpening;
                }

                return true;
            }
        }
        public bool ActionNewBarsInWaveVisible
        {
            get
            {
                return HasWavyBars;
            }
        }
        /// <summary>
        /// The Type codes 1 and 25 always show it; every other code follows HasWavyBars, the same
        /// flag as ActionNewBarsInWaveVisible.
        /// </summary>
        public bool ActionNewBarsOnEdgeByDistanceVisible
        {
            get
            {
                switch (Type)
                {
                    case 1:
                    case 25:
                        return true;
                    default:
                        return HasWavyBars;
                }
            }
        }
        /// <summary>
        /// The torsion user setting is hidden whenever HasEadTable is set.
        /// </summary>
        public bool UserSettingTorsionVisible
        {
            get
            {
                return !HasEadTable;
            }
        }
        /// <summary>
        /// Offered only when the member's code type is Bs.
        /// </summary>
        public bool ConcreteStrengthReductionVisible
        {
            get
            {
                return Member.CodeType == CodeType.Bs;
            }
        }
        public bool NewBarsAllCssEdgesVisible
        {
            get
            {
                if (Member.GrcsMemberType != GrcsMemberType.Wall)
                {
                    return Member.GrcsMemberType == GrcsMemberType.Bridge;
                }

                return true;
            }
        }
        /// <summary>
        /// Only pushes "DesingReinfInTemplate" to the data layer; unlike the display options, it
        /// does not refresh the GUI or start the interval.
        /// </summary>
        public bool DesingReinfInTemplate
        {
            get
            {
                return Data.DesingReinfInTemplate;
            }
            set
            {
                if (value != Data.DesingReinfInTemplate)
                {
                    Data.DesingReinfInTemplate = value;
                    FromUIToData(nameof(GrcsMemberModel.Settings.DesingReinfInTemplate));
                }
            }
        }
        /// <summary>
        /// Needs a member with HasRecSection and a non-null template list; unlike
        /// ReinfTemplateVisible, an empty list still counts as available.
        /// </summary>
        public bool DesingReinfInTemplateAvailable
        {
            get
            {
                if (Member.HasRecSection)
                {
                    return GuiUserReinfTemplates != null;
                }

                return false;
            }
        }
        /// <summary>
        /// Pass-through of the member's own AreChecksAvailable flag.
        /// </summary>
        public bool AreChecksAvailable
        {
            get
            {
                return Member.AreChecksAvailable;
            }
        }
        /// <summary>
        /// nameof yields just "CodeStrutAngleOptimalization" as the path. As with
        /// DesingReinfInTemplate, the setter only pushes the value and triggers no GUI refresh.
        /// </summary>
        public bool CodeStrutAngleOptimalization
        {
            get
            {
                return Data.CodeStrutAngleOptimalization;
            }
            set
            {
                if (value != Data.CodeStrutAngleOptimalization)
                {
                    Data.CodeStrutAngleOptimalization = value;

                    FromUIToData(nameof(GrcsMemberModel.Settings.CodeStrutAngleOptimalization));
                }
            }
        }
    }
}
