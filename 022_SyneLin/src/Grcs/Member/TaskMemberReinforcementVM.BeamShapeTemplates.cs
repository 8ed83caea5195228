/*
 * Builds the lists of ribbon buttons that offer reinforcement section templates for each beam
 * cross-section shape family. Each builder checks the parent editor's IsHaunch flag and returns
 * either the haunch set, whose section GUIDs carry the ZDown suffix, or the plain set. The one
 * exception is the right L-shape builder, which also asks the service whether reinforcement is up
 * or down before choosing among four sets. Every button is made by InitializeRibbonButton from a
 * section GUID's string form and a resource ID. A new list is allocated on each call, so callers
 * get fresh buttons and can change the list freely.
 */
using System.Collections.Generic;

using CI.BasicTypes;
using CI.BasicTypes.SceneSettings;
using CI.Common;
using CI.CommonUI.Base;
using CI.ControlLibraryWpf.Controls.BIM360;
using CI.ControlLibraryWpf.Controls.BIM360.Camera;
using CI.CrossSection;
using CI.EC.Base;
using CI.Material;
using CI.ServiceTypes;
using CI.ServiceTypes.FormOper;
using SyneLin.Common.Dal;
using SyneLin.Common.PlugIn;
using SyneLin.MprlManager;
using SyneLin.WsCommon;
using SyneLin.WsCommon.InputCheck;
using SyneLin.WsCommonLib;
using SyneLin.WsCommonLib.InputCheck;
using SyneLin.WsCommonLib.Types;
using SyneLin.WsLibBVal.Enhancements.ArcStressesCalculation;
using SyneLin.WsLibCssService;
using SyneLin.WsLibCssService.XSectionLib;
using IidRes = CI.EC.Base.Properties.IDs;

namespace SyneLin.Grcs.Member
{
    public partial class TaskMemberReinforcementVM : VMControllerChild<MemberGrcsEditorVM, MemberReinforcementSetupDataWr, IGrcsEditorDAL>, ITaskReinforcement
    {
        /// <summary>
        /// Returns the two double-T templates, uniform and non-uniform, with four cuts. The list is
        /// rebuilt on every call, so the buttons follow the current haunch state of the parent
        /// member.
        /// </summary>
        private IList<Telerik.Windows.Controls.RadRibbonButton> BeamShapeDoubledTTemplates()
        {
            // IsHaunch is read on each call rather than cached, so toggling the haunch on the
            // parent changes the next list built here.
            if (base.Parent.IsHaunch)
            {
                var returned = new List<Telerik.Windows.Controls.RadRibbonButton>();
                // The GUID is passed as a string and is what tells the templates apart. Within a
                // family, only the ZDown suffix separates the haunch entries from the plain ones.
                returned.Add(InitializeRibbonButton(ReinfSectItem_GUID.TTSect4CutZDown.ToString(), iResIDs.iId_AddTTSectionTemplate4CutZDown));
                returned.Add(InitializeRibbonButton(ReinfSectItem_GUID.TTSect4CutNonUniformZDown.ToString(), iResIDs.iId_AddTTSectionTemplate4CutNonUniformZDown));
                return returned;
            }
            else
            {
                List<Telerik.Windows.Controls.RadRibbonButton> returned = new List<Telerik.Windows.Controls.RadRibbonButton>();
                // In the plain case the same two templates are offered in the same order, uniform
                // before non-uniform, but with the GUIDs without ZDown.
                returned.Add(InitializeRibbonButton(ReinfSectItem_GUID.TTSect4Cut.ToString(), iResIDs.iId_AddTTSectionTemplate4Cut));
                returned.Add(InitializeRibbonButton(ReinfSectItem_GUID.TTSect4CutNonUniform.ToString(), iResIDs.iId_AddTTSectionTemplate4CutNonUniform));
                return returned;
            }
        }

        /// <summary>
        /// Returns four reversed T-section templates: two-cut and four-cut, each in a uniform and a
        /// non-uniform form.
        /// </summary>
        private IList<Telerik.Windows.Controls.RadRibbonButton> BeamShapeTrevTemplates()
        {
            // In both branches the order is 2Cut, 4Cut, 2CutNonUniform, 4CutNonUniform. Code that
            // relies on the button position should keep the two branches aligned.
            if (base.Parent.IsHaunch)
            {
                List<Telerik.Windows.Controls.RadRibbonButton> returned = new List<Telerik.Windows.Controls.RadRibbonButton>();
                // The haunch branch takes the ZDown GUID of each of the four templates listed in
                // the plain branch.
                returned.Add(InitializeRibbonButton(ReinfSectItem_GUID.TSectRev2CutZDown.ToString(), iResIDs.iId_AddTSectRev2TemplateCutZDown));
                returned.Add(InitializeRibbonButton(ReinfSectItem_GUID.TSectRev4CutZDown.ToString(), iResIDs.iId_AddTSectRev4TemplateCutZDown));
                returned.Add(InitializeRibbonButton(ReinfSectItem_GUID.TSectRev2CutNonUniformZDown.ToString(), iResIDs.iId_AddTSectRev2TemplateCutNonUniformZDown));
                returned.Add(InitializeRibbonButton(ReinfSectItem_GUID.TSectRev4CutNonUniformZDown.ToString(), iResIDs.iId_AddTSectRev4TemplateCutNonUniformZDown));
                return returned;
            }
            else
            {
                List<Telerik.Windows.Controls.RadRibbonButton> returned = new List<Telerik.Windows.Controls.RadRibbonButton>();
                // These are the plain GUIDs that match the ZDown entries above one for one.
                returned.Add(InitializeRibbonButton(ReinfSectItem_GUID.TSectRev2Cut.ToString(), iResIDs.iId_AddTSectRev2TemplateCut));
                returned.Add(InitializeRibbonButton(ReinfSectItem_GUID.TSectRev4Cut.ToString(), iResIDs.iId_AddTSectRev4TemplateCut));
                returned.Add(InitializeRibbonButton(ReinfSectItem_GUID.TSectRev2CutNonUniform.ToString(), iResIDs.iId_AddTSectRev2TemplateCutNonUniform));
                returned.Add(InitializeRibbonButton(ReinfSectItem_GUID.TSectRev4CutNonUniform.ToString(), iResIDs.iId_AddTSectRev4TemplateCutNonUniform));
                return returned;
            }
        }

        /// <summary>
        /// Returns the two-cut reversed T templates whose GUIDs name the haunch on the flange, in
        /// uniform and non-uniform form.
        /// </summary>
        private IList<Telerik.Windows.Controls.RadRibbonButton> BeamShapeTrev1Templates()
        {
            // The GUID names contain "HaunchFlange" in both branches. The IsHaunch flag only adds
            // or drops the ZDown suffix; it does not switch to another template family.
            if (base.Parent.IsHaunch)
            {
                List<Telerik.Windows.Controls.RadRibbonButton> returned = new List<Telerik.Windows.Controls.RadRibbonButton>();
                returned.Add(InitializeRibbonButton(ReinfSectItem_GUID.TSectRevHaunchFlange2CutZDown.ToString(), iResIDs.iId_AddTSectRevHaunchFlange2TemplateCutZDown));
                returned.Add(InitializeRibbonButton(ReinfSectItem_GUID.TSectRevHaunchFlange2CutNonUniformZDown.ToString(), iResIDs.iId_AddTSectRevHaunchFlange2TemplateCutNonUniformZDown));
                return returned;
            }
            else
            {
                List<Telerik.Windows.Controls.RadRibbonButton> returned = new List<Telerik.Windows.Controls.RadRibbonButton>();
                returned.Add(InitializeRibbonButton(ReinfSectItem_GUID.TSectRevHaunchFlange2Cut.ToString(), iResIDs.iId_AddTSectRevHaunchFlange2TemplateCut));
                returned.Add(InitializeRibbonButton(ReinfSectItem_GUID.TSectRevHaunchFlange2CutNonUniform.ToString(), iResIDs.iId_AddTSectRevHaunchFlange2TemplateCutNonUniform));
                return returned;
            }
        }

        /// <summary>
        /// Returns the two-cut reversed T templates whose GUIDs name the haunch on the wall. Apart
        /// from the GUIDs used, it follows the same branch pattern as the flange version above.
        /// </summary>
        private IList<Telerik.Windows.Controls.RadRibbonButton> BeamShapeTrev2Templates()
        {
            // As with the flange version, IsHaunch only chooses between the ZDown and the plain
            // GUIDs of the same wall templates.
            if (base.Parent.IsHaunch)
            {
                List<Telerik.Windows.Controls.RadRibbonButton> returned = new List<Telerik.Windows.Controls.RadRibbonButton>();
                returned.Add(InitializeRibbonButton(ReinfSectItem_GUID.TSectRevHaunchWall2CutZDown.ToString(), iResIDs.iId_AddTSectRevHaunchWall2TemplateCutZDown));
                returned.Add(InitializeRibbonButton(ReinfSectItem_GUID.TSectRevHaunchWall2CutNonUniformZDown.ToString(), iResIDs.iId_AddTSectRevHaunchWall2TemplateCutNonUniformZDown));
                return returned;
            }
            else
            {
                List<Telerik.Windows.Controls.RadRibbonButton> returned = new List<Telerik.Windows.Controls.RadRibbonButton>();
                returned.Add(InitializeRibbonButton(ReinfSectItem_GUID.TSectRevHaunchWall2Cut.ToString(), iResIDs.iId_AddTSectRevHaunchWall2TemplateCut));
                returned.Add(InitializeRibbonButton(ReinfSectItem_GUID.TSectRevHaunchWall2CutNonUniform.ToString(), iResIDs.iId_AddTSectRevHaunchWall2TemplateCutNonUniform));
                return returned;
            }
        }

        /// <summary>
        /// Returns four I-section templates: two-cut and four-cut, each uniform and non-uniform, in
        /// the same order as the reversed T list.
        /// </summary>
        private IList<Telerik.Windows.Controls.RadRibbonButton> BeamShapeITemplates()
        {
            // The GUIDs differ between the branches by the ZDown suffix, but the resource ID
            // passed with each position is the same in both branches.
            if (base.Parent.IsHaunch)
            {
                List<Telerik.Windows.Controls.RadRibbonButton> returned = new List<Telerik.Windows.Controls.RadRibbonButton>();
                // The first entry is the two-cut I-section with ZDown.
                returned.Add(InitializeRibbonButton(ReinfSectItem_GUID.ISect2CutZDown.ToString(), iResIDs.iId_AddISectTemplate2Cut));
                returned.Add(InitializeRibbonButton(ReinfSectItem_GUID.ISect4CutZDown.ToString(), iResIDs.iId_AddISectTemplate4Cut));
                returned.Add(InitializeRibbonButton(ReinfSectItem_GUID.ISect2CutNonUniformZDown.ToString(), iResIDs.iId_AddISectTemplate2CutNonUniform));
                returned.Add(InitializeRibbonButton(ReinfSectItem_GUID.ISect4CutNonUniformZDown.ToString(), iResIDs.iId_AddISectTemplate4CutNonUniform));
                return returned;
            }
            else
            {
                List<Telerik.Windows.Controls.RadRibbonButton> returned = new List<Telerik.Windows.Controls.RadRibbonButton>();
                returned.Add(InitializeRibbonButton(ReinfSectItem_GUID.ISect2Cut.ToString(), iResIDs.iId_AddISectTemplate2Cut));
                returned.Add(InitializeRibbonButton(ReinfSectItem_GUID.ISect4Cut.ToString(), iResIDs.iId_AddISectTemplate4Cut));
                returned.Add(InitializeRibbonButton(ReinfSectItem_GUID.ISect2CutNonUniform.ToString(), iResIDs.iId_AddISectTemplate2CutNonUniform));
                returned.Add(InitializeRibbonButton(ReinfSectItem_GUID.ISect4CutNonUniform.ToString(), iResIDs.iId_AddISectTemplate4CutNonUniform));
                return returned;
            }
        }

        /// <summary>
        /// Returns the two-cut I-section templates whose GUIDs name a flange haunch, uniform first
        /// and then non-uniform.
        /// </summary>
        private IList<Telerik.Windows.Controls.RadRibbonButton> BeamShapeIGeneralTemplates()
        {
            // The two branches pass the same resource IDs and differ only in the GUID suffix.
            if (base.Parent.IsHaunch)
            {
                List<Telerik.Windows.Controls.RadRibbonButton> returned = new List<Telerik.Windows.Controls.RadRibbonButton>();
                returned.Add(InitializeRibbonButton(ReinfSectItem_GUID.ISectHaunchFlange2CutZDown.ToString(), iResIDs.iId_AddISectHaunchFlange2TemplateCut));
                returned.Add(InitializeRibbonButton(ReinfSectItem_GUID.ISectHaunchFlange2CutNonUniformZDown.ToString(), iResIDs.iId_AddISectHaunchFlange2TemplateCutNonUniform));
                return returned;
            }
            else
            {
                List<Telerik.Windows.Controls.RadRibbonButton> returned = new List<Telerik.Windows.Controls.RadRibbonButton>();
                returned.Add(InitializeRibbonButton(ReinfSectItem_GUID.ISectHaunchFlange2Cut.ToString(), iResIDs.iId_AddISectHaunchFlange2TemplateCut));
                returned.Add(InitializeRibbonButton(ReinfSectItem_GUID.ISectHaunchFlange2CutNonUniform.ToString(), iResIDs.iId_AddISectHaunchFlange2TemplateCutNonUniform));
                return returned;
            }
        }

        /// <summary>
        /// Reads the up/down reinforcement setting through a callback on myService and returns it
        /// as a bool.
        /// </summary>
        private bool ShapeLUp()
        {
            // The false default is what the method returns if the callback has not run by the time
            // the method returns.
            bool value = false;
            // The lambda captures the local variable, so any assignment the service makes during
            // this call shows up in the return value. A later, asynchronous invocation would
            // change only the captured variable, after the result has already been returned.
            myService.GetReinforcementUpDown(up => value = up);
            // If the callback runs more than once before this point, the last value assigned wins.
            return value;
        }

        /// <summary>
        /// Returns the right L-shape templates, chosen by two conditions: haunch or not, and
        /// reinforcement up or down. This gives four possible two-button lists.
        /// </summary>
        private IList<Telerik.Windows.Controls.RadRibbonButton> BeamShapeLrTemplates()
        {
            // The orientation is fetched before the haunch check, so the service is queried on
            // every call, even though both haunch branches then branch on it.
            var up = ShapeLUp();
            // The outer branch picks the ZDown GUIDs for a haunch member. The inner branch picks
            // between the RightUp and RightDown GUID families. For example, IsHaunch true with up
            // false yields LShapeRightDown2CutZDown and LShapeRightDown2CutNonUniformZDown.
            if (base.Parent.IsHaunch)
            {
                // The up value comes from ShapeLUp. When the service has given no answer, this is
                // false, and the Down set below is built.
                if (up)
                {
                    var returned = new List<Telerik.Windows.Controls.RadRibbonButton>();
                    returned.Add(InitializeRibbonButton(ReinfSectItem_GUID.LShapeRightUp2CutZDown.ToString(), iResIDs.iId_AddLSectTemplateLeftCutZDown));
                    returned.Add(InitializeRibbonButton(ReinfSectItem_GUID.LShapeRightUp2CutNonUniformZDown.ToString(), iResIDs.iId_AddLSectTemplateLeftCutNonUniformZDown));
                    return returned;
                }
                else
                {
                    var returned = new List<Telerik.Windows.Controls.RadRibbonButton>();
                    returned.Add(InitializeRibbonButton(ReinfSectItem_GUID.LShapeRightDown2CutZDown.ToString(), iResIDs.iId_AddLSectTemplateLeftCut));
                    returned.Add(InitializeRibbonButton(ReinfSectItem_GUID.LShapeRightDown2CutNonUniformZDown.ToString(), iResIDs.iId_AddLSectTemplateLeftCutNonUniform));
                    return returned;
                }
            }
            else
            {
                // The non-haunch branch repeats the same up/down choice with the GUIDs that lack
                // the ZDown suffix.
                if (up)
                {
                    var returned = new List<Telerik.Windows.Controls.RadRibbonButton>();
                    returned.Add(InitializeRibbonButton(ReinfSectItem_GUID.LShapeRightUp2Cut.ToString(), iResIDs.iId_AddLSectTemplateRightCutZDown));
                    returned.Add(InitializeRibbonButton(ReinfSectItem_GUID.LShapeRightUp2CutNonUniform.ToString(), iResIDs.iId_AddLSectTemplateRightCutNonUniformZDown));
                    return returned;
                }
                else
                {
                    var returned = new List<Telerik.Windows.Controls.RadRibbonButton>();
                    returned.Add(InitializeRibbonButton(ReinfSectItem_GUID.LShapeRightDown2Cut.ToString(), iResIDs.iId_AddLSectTemplateRightCut));
                    returned.Add(InitializeRibbonButton(ReinfSectItem_GUID.LShapeRightDown2CutNonUniform.ToString(), iResIDs.iId_AddLSectTemplateRightCutNonUniform));
                    return returned;
                }
            }
        }

        /// <summary>
        /// Returns the left L-shape templates. Unlike the right-hand builder, it takes no up/down
        /// input and offers both the Down and the Up variants together.
        /// </summary>
        private IList<Telerik.Windows.Controls.RadRibbonButton> BeamShapeLlTemplates()
        {
            // Only IsHaunch drives the choice here. Each branch returns four buttons, in the order
            // Down, Up, Down non-uniform, Up non-uniform.
            if (base.Parent.IsHaunch)
            {
                var returned = new List<Telerik.Windows.Controls.RadRibbonButton>();
                // The haunch branch uses the ZDown GUIDs for each of the four left L-shape
                // variants.
                returned.Add(InitializeRibbonButton(ReinfSectItem_GUID.LShapeLeftDown2CutZDown.ToString(), iResIDs.iId_AddLSectTemplateRightCutZDown));
                returned.Add(InitializeRibbonButton(ReinfSectItem_GUID.LShapeLeftUp2CutZDown.ToString(), iResIDs.iId_AddLSectTemplateRightCut));
                returned.Add(InitializeRibbonButton(ReinfSectItem_GUID.LShapeLeftDown2CutNonUniformZDown.ToString(), iResIDs.iId_AddLSectTemplateRightCutNonUniformZDown));
                returned.Add(InitializeRibbonButton(ReinfSectItem_GUID.LShapeLeftUp2CutNonUniformZDown.ToString(), iResIDs.iId_AddLSectTemplateRightCutNonUniform));
                return returned;
            }
            else
            {
                // The plain branch lists the same four variants in the same order, using the GUIDs
                // without ZDown.
                var returned = new List<Telerik.Windows.Controls.RadRibbonButton>();
                returned.Add(InitializeRibbonButton(ReinfSectItem_GUID.LShapeLeftDown2Cut.ToString(), iResIDs.iId_AddLSectTemplateLeftCutZDown));
                returned.Add(InitializeRibbonButton(ReinfSectItem_GUID.LShapeLeftUp2Cut.ToString(), iResIDs.iId_AddLSectTemplateLeftCut));
                returned.Add(InitializeRibbonButton(ReinfSectItem_GUID.LShapeLeftDown2CutNonUniform.ToString(), iResIDs.iId_AddLSectTemplateLeftCutNonUniformZDown));
                returned.Add(InitializeRibbonButton(ReinfSectItem_GUID.LShapeLeftUp2CutNonUniform.ToString(), iResIDs.iId_AddLSectTemplateLeftCutNonUniform));
                return returned;
            }
        }
    }
}
