/*
 * Builds the ribbon buttons that offer reinforcement templates for each cross-section shape
 * family. Every method creates a fresh list and adds buttons to it. Each button comes from
 * GetTemplate, which gets the string form of a ReinfSectItem_GUID member and a localized caption
 * from Resources. Each method reads Model.IsGroupPage once and takes one of two parallel branches:
 * when it is true, every identifier used ends in ZDown, and otherwise none does. Within a method,
 * both branches add the same number of buttons with the same captions in the same order, so only
 * the identifier behind each button depends on the page kind. Nothing here caches a list, so every
 * call builds new buttons and a new list.
 */
using SyneLin.Common.PlugIn;
using SyneLin.WsLibCssService;
using System.Collections.Generic;
using Telerik.Windows.Controls;
using System.Windows;
using PrideZa.Plugin.Navigation;
using PrideZa.Plugin;
using SyneLin.Utilities.Mprl;

namespace SyneLin.Grcs
{
	public partial class TaskReinforcementVM : VMControllerChild<GrcsEditorVM, ReinforcementSetupDataWr, IGrcsEditorDAL>, ITaskReinforcement
	{
        //-----------------------------------------RectBeam

        private IList<RadRibbonButton> BeamRectangleTemplates()
        {
            // Rectangular beams get four buttons in both branches: the 2Cut and 4Cut members, each
            // in plain and then NonUniform form, so position in the list is stable whichever
            // branch runs.
            if (Model.IsGroupPage)
            {
                // A new list per call, so anything the caller adds to or removes from it does not
                // carry into the next call.
                List<RadRibbonButton> templates = new List<RadRibbonButton>();
                // ToString turns the identifier into the string form GetTemplate takes, and the
                // caption resource supplies the text shown on the button.
                templates.Add(GetTemplate(SyneLin.WsLibCssService.ReinfSectItem_GUID.RectBeam2CutZDown.ToString(), Resources.IDS_REINFSECTBEAMRECT));
                templates.Add(GetTemplate(SyneLin.WsLibCssService.ReinfSectItem_GUID.RectBeam4CutZDown.ToString(), Resources.IDS_REINFSECTBEAMRECT4));
                // The NonUniform variants reuse the plain captions with an NU suffix, so the
                // caption alone distinguishes them from the uniform buttons above.
                templates.Add(GetTemplate(SyneLin.WsLibCssService.ReinfSectItem_GUID.RectBeam2CutNonUniformZDown.ToString(), Resources.IDS_REINFSECTBEAMRECTNU));
                templates.Add(GetTemplate(SyneLin.WsLibCssService.ReinfSectItem_GUID.RectBeam4CutNonUniformZDown.ToString(), Resources.IDS_REINFSECTBEAMRECT4NU));
                return templates;
            }
            else
            {
                // Mirror of the group-page branch: the captions and their order are the same, and
                // each identifier is the one without the ZDown suffix.
                List<RadRibbonButton> templates = new List<RadRibbonButton>();
                templates.Add(GetTemplate(SyneLin.WsLibCssService.ReinfSectItem_GUID.RectBeam2Cut.ToString(), Resources.IDS_REINFSECTBEAMRECT));
                templates.Add(GetTemplate(SyneLin.WsLibCssService.ReinfSectItem_GUID.RectBeam4Cut.ToString(), Resources.IDS_REINFSECTBEAMRECT4));
                templates.Add(GetTemplate(SyneLin.WsLibCssService.ReinfSectItem_GUID.RectBeam2CutNonUniform.ToString(), Resources.IDS_REINFSECTBEAMRECTNU));
                templates.Add(GetTemplate(SyneLin.WsLibCssService.ReinfSectItem_GUID.RectBeam4CutNonUniform.ToString(), Resources.IDS_REINFSECTBEAMRECT4NU));
                return templates;
            }
        }

        //-----------------------------------------RectSlab
        private IList<RadRibbonButton> SlabRectangleTemplates()
        {
            // Three slab templates in the order Dist, DistWithAdd, Number; only the identifier set
            // depends on IsGroupPage.
            if (Model.IsGroupPage)
            {
                List<RadRibbonButton> templates = new List<RadRibbonButton>();
                // The first two buttons differ only by the WithAdd part of the identifier and the
                // ADD suffix on the caption.
                templates.Add(GetTemplate(SyneLin.WsLibCssService.ReinfSectItem_GUID.RectBeamSlabDistZDown.ToString(), Resources.IDS_REINFSECTBEAMRECTSLABDIST));
                templates.Add(GetTemplate(SyneLin.WsLibCssService.ReinfSectItem_GUID.RectBeamSlabDistWithAddZDown.ToString(), Resources.IDS_REINFSECTBEAMRECTSLABDISTADD));
                templates.Add(GetTemplate(SyneLin.WsLibCssService.ReinfSectItem_GUID.RectBeamSlabNumberZDown.ToString(), Resources.IDS_REINFSECTBEAMRECTSLABNUMBER));
                return templates;
            }
            else
            {
                // Same three captions as above in the same order, paired with the members that
                // lack ZDown.
                List<RadRibbonButton> templates = new List<RadRibbonButton>();
                templates.Add(GetTemplate(SyneLin.WsLibCssService.ReinfSectItem_GUID.RectBeamSlabDist.ToString(), Resources.IDS_REINFSECTBEAMRECTSLABDIST));
                templates.Add(GetTemplate(SyneLin.WsLibCssService.ReinfSectItem_GUID.RectBeamSlabDistWithAdd.ToString(), Resources.IDS_REINFSECTBEAMRECTSLABDISTADD));
                templates.Add(GetTemplate(SyneLin.WsLibCssService.ReinfSectItem_GUID.RectBeamSlabNumber.ToString(), Resources.IDS_REINFSECTBEAMRECTSLABNUMBER));
                return templates;
            }
        }
        //----------------------------------------RectSlabOnTrapezoidSheet
        private IList<RadRibbonButton> SlabRectOnTrapezoidSheetTemplates()
        {
            // Only one template exists for this family, yet it is still wrapped in a list so the
            // return type matches every other method here.
            if (Model.IsGroupPage)
            {
                List<RadRibbonButton> templates = new List<RadRibbonButton>();
                templates.Add(GetTemplate(SyneLin.WsLibCssService.ReinfSectItem_GUID.ReinfSectSlabOnTrapezoidSheetZDown.ToString(), Resources.IDS_REINFSECTBEAMSLABTRAPEZOIDSHEET));
                return templates;
            }
            else
            {
                // The single button uses the same caption as in the group-page branch.
                List<RadRibbonButton> templates = new List<RadRibbonButton>();
                templates.Add(GetTemplate(SyneLin.WsLibCssService.ReinfSectItem_GUID.ReinfSectSlabOnTrapezoidSheet.ToString(), Resources.IDS_REINFSECTBEAMSLABTRAPEZOIDSHEET));
                return templates;
            }
        }
        //----------------------------------------RectSlabOnTrapezoidSheet - negative
        private IList<RadRibbonButton> SlabRectOnTrapezoidSheetNegTemplates()
        {
            // Same structure as SlabRectOnTrapezoidSheetTemplates, but with the Neg members and
            // the NEG caption.
            if (Model.IsGroupPage)
            {
                List<RadRibbonButton> templates = new List<RadRibbonButton>();
                templates.Add(GetTemplate(SyneLin.WsLibCssService.ReinfSectItem_GUID.ReinfSectSlabOnTrapezoidSheetNegZDown.ToString(), Resources.IDS_REINFSECTBEAMSLABTRAPEZOIDSHEETNEG));
                return templates;
            }
            else
            {
                // Outside a group page, the Neg member without the ZDown suffix is used.
                List<RadRibbonButton> templates = new List<RadRibbonButton>();
                templates.Add(GetTemplate(SyneLin.WsLibCssService.ReinfSectItem_GUID.ReinfSectSlabOnTrapezoidSheetNeg.ToString(), Resources.IDS_REINFSECTBEAMSLABTRAPEZOIDSHEETNEG));
                return templates;
            }
        }

        //-----------------------------------------RectHollow
        private IList<RadRibbonButton> BeamRectangleHollowTemplates()
        {
            // The hollow rectangle has one 2Cut template per page kind.
            if (Model.IsGroupPage)
            {
                List<RadRibbonButton> templates = new List<RadRibbonButton>();
                templates.Add(GetTemplate(SyneLin.WsLibCssService.ReinfSectItem_GUID.RectHollow2CutZDown.ToString(), Resources.IDS_REINFSECTBEAMRECTHOLLOW));
                return templates;
            }
            else
            {
                // Same caption as the group-page button, paired with the identifier without ZDown.
                List<RadRibbonButton> templates = new List<RadRibbonButton>();
                templates.Add(GetTemplate(SyneLin.WsLibCssService.ReinfSectItem_GUID.RectHollow2Cut.ToString(), Resources.IDS_REINFSECTBEAMRECTHOLLOW));
                return templates;
            }
        }
        //-----------------------------------------ShapeT
        private IList<RadRibbonButton> BeamShapeTTemplates()
        {
            // T sections get four buttons: TSectSimple, TSect4Cut and the two NonUniform forms, in
            // the same order in both branches.
            if (Model.IsGroupPage)
            {
                List<RadRibbonButton> templates = new List<RadRibbonButton>();
                // The TSTD caption labels TSectSimple here and also the first TChamfer1 button in
                // BeamShapeTChamferTemplates, so two families show this text.
                templates.Add(GetTemplate(SyneLin.WsLibCssService.ReinfSectItem_GUID.TSectSimpleZDown.ToString(), Resources.IDS_REINFSECTBEAMTSTD));
                templates.Add(GetTemplate(SyneLin.WsLibCssService.ReinfSectItem_GUID.TSect4CutZDown.ToString(), Resources.IDS_REINFSECTBEAMTST4));
                // The TST2NU caption is likewise reused by the third TChamfer1 button further
                // down.
                templates.Add(GetTemplate(SyneLin.WsLibCssService.ReinfSectItem_GUID.TSect2CutNonUniformZDown.ToString(), Resources.IDS_REINFSECTBEAMTST2NU));
                templates.Add(GetTemplate(SyneLin.WsLibCssService.ReinfSectItem_GUID.TSect4CutNonUniformZDown.ToString(), Resources.IDS_REINFSECTBEAMTST4NU));
                return templates;
            }
            else
            {
                // Mirror of the group-page list with the identifiers that lack ZDown.
                List<RadRibbonButton> templates = new List<RadRibbonButton>();
                templates.Add(GetTemplate(SyneLin.WsLibCssService.ReinfSectItem_GUID.TSectSimple.ToString(), Resources.IDS_REINFSECTBEAMTSTD));
                templates.Add(GetTemplate(SyneLin.WsLibCssService.ReinfSectItem_GUID.TSect4Cut.ToString(), Resources.IDS_REINFSECTBEAMTST4));
                templates.Add(GetTemplate(SyneLin.WsLibCssService.ReinfSectItem_GUID.TSect2CutNonUniform.ToString(), Resources.IDS_REINFSECTBEAMTST2NU));
                templates.Add(GetTemplate(SyneLin.WsLibCssService.ReinfSectItem_GUID.TSect4CutNonUniform.ToString(), Resources.IDS_REINFSECTBEAMTST4NU));
                return templates;
            }
        }
        //-----------------------------------------ShapeTOneHaunch
        private IList<RadRibbonButton> BeamShapeTTopFlangeHaunchTemplates()
        {
            // Top-flange haunch: two buttons, the plain 2Cut form first and the NonUniform form
            // second.
            if (Model.IsGroupPage)
            {
                List<RadRibbonButton> templates = new List<RadRibbonButton>();
                // TSOSFLANGH2C and its NU variant are used only by this method in this file.
                templates.Add(GetTemplate(SyneLin.WsLibCssService.ReinfSectItem_GUID.TSectHaunchFlange2CutZDown.ToString(), Resources.IDS_REINFSECTBEAMTSTOSFLANGH2C));
                templates.Add(GetTemplate(SyneLin.WsLibCssService.ReinfSectItem_GUID.TSectHaunchFlange2CutNonUniformZDown.ToString(), Resources.IDS_REINFSECTBEAMTSTOSFLANGH2CNU));
                return templates;
            }
            else
            {
                // The same two captions as above, paired with the members that lack ZDown.
                List<RadRibbonButton> templates = new List<RadRibbonButton>();
                templates.Add(GetTemplate(SyneLin.WsLibCssService.ReinfSectItem_GUID.TSectHaunchFlange2Cut.ToString(), Resources.IDS_REINFSECTBEAMTSTOSFLANGH2C));
                templates.Add(GetTemplate(SyneLin.WsLibCssService.ReinfSectItem_GUID.TSectHaunchFlange2CutNonUniform.ToString(), Resources.IDS_REINFSECTBEAMTSTOSFLANGH2CNU));
                return templates;
            }
        }
        //-----------------------------------------ShapeTOneHaunchWall
        private IList<RadRibbonButton> BeamShapeTWallHaunchTemplates()
        {
            // Wall haunch follows the top-flange pattern with two buttons, plain first and
            // NonUniform second.
            if (Model.IsGroupPage)
            {
                List<RadRibbonButton> templates = new List<RadRibbonButton>();
                // These two wall-haunch captions also label the two TChamfer2 buttons in
                // BeamShapeTChamfer2Templates.
                templates.Add(GetTemplate(SyneLin.WsLibCssService.ReinfSectItem_GUID.TSectHaunchWall2CutZDown.ToString(), Resources.IDS_REINFSECTBEAMTSTOSWALLH2C));
                templates.Add(GetTemplate(SyneLin.WsLibCssService.ReinfSectItem_GUID.TSectHaunchWall2CutNonUniformZDown.ToString(), Resources.IDS_REINFSECTBEAMTSTOSWALLH2CNU));
                return templates;
            }
            else
            {
                // The same captions as above, with the identifiers that lack ZDown.
                List<RadRibbonButton> templates = new List<RadRibbonButton>();
                templates.Add(GetTemplate(SyneLin.WsLibCssService.ReinfSectItem_GUID.TSectHaunchWall2Cut.ToString(), Resources.IDS_REINFSECTBEAMTSTOSWALLH2C));
                templates.Add(GetTemplate(SyneLin.WsLibCssService.ReinfSectItem_GUID.TSectHaunchWall2CutNonUniform.ToString(), Resources.IDS_REINFSECTBEAMTSTOSWALLH2CNU));
                return templates;
            }
        }
        //-----------------------------------------ShapeTTwoHaunch
        private IList<RadRibbonButton> BeamShapeTChamferTemplates()
        {
            // Four TChamfer1 buttons. The first and third borrow the T-section captions TSTD and
            // TST2NU, and the second and fourth use the VARB captions that only this method uses.
            if (Model.IsGroupPage)
            {
                List<RadRibbonButton> templates = new List<RadRibbonButton>();
                templates.Add(GetTemplate(SyneLin.WsLibCssService.ReinfSectItem_GUID.TChamfer1Sect2CutZDown.ToString(), Resources.IDS_REINFSECTBEAMTSTD));
                // The VarB members sit between the plain and NonUniform entries, so the order is
                // plain, VarB, NonUniform, VarB NonUniform.
                templates.Add(GetTemplate(SyneLin.WsLibCssService.ReinfSectItem_GUID.TChamfer1Sect2CutVarBZDown.ToString(), Resources.IDS_REINFSECTBEAMTCT2CVARB));
                templates.Add(GetTemplate(SyneLin.WsLibCssService.ReinfSectItem_GUID.TChamfer1Sect2CutNonUniformZDown.ToString(), Resources.IDS_REINFSECTBEAMTST2NU));
                templates.Add(GetTemplate(SyneLin.WsLibCssService.ReinfSectItem_GUID.TChamfer1Sect2CutVarBNonUniformZDown.ToString(), Resources.IDS_REINFSECTBEAMTCT2CNUVARB));
                return templates;
            }
            else
            {
                // Same caption order as the group-page branch; each identifier is the form without
                // ZDown.
                List<RadRibbonButton> templates = new List<RadRibbonButton>();
                templates.Add(GetTemplate(SyneLin.WsLibCssService.ReinfSectItem_GUID.TChamfer1Sect2Cut.ToString(), Resources.IDS_REINFSECTBEAMTSTD));
                templates.Add(GetTemplate(SyneLin.WsLibCssService.ReinfSectItem_GUID.TChamfer1Sect2CutVarB.ToString(), Resources.IDS_REINFSECTBEAMTCT2CVARB));
                templates.Add(GetTemplate(SyneLin.WsLibCssService.ReinfSectItem_GUID.TChamfer1Sect2CutNonUniform.ToString(), Resources.IDS_REINFSECTBEAMTST2NU));
                templates.Add(GetTemplate(SyneLin.WsLibCssService.ReinfSectItem_GUID.TChamfer1Sect2CutVarBNonUniform.ToString(), Resources.IDS_REINFSECTBEAMTCT2CNUVARB));
                return templates;
            }
        }
        //-----------------------------------------ShapeTTwoHaunch
        private IList<RadRibbonButton> BeamShapeTChamfer2Templates()
        {
            // Two TChamfer2 buttons that carry the wall-haunch captions, so their text matches the
            // BeamShapeTWallHaunchTemplates buttons even though the identifiers differ.
            if (Model.IsGroupPage)
            {
                List<RadRibbonButton> templates = new List<RadRibbonButton>();
                templates.Add(GetTemplate(SyneLin.WsLibCssService.ReinfSectItem_GUID.TChamfer2Sect2CutZDown.ToString(), Resources.IDS_REINFSECTBEAMTSTOSWALLH2C));
                templates.Add(GetTemplate(SyneLin.WsLibCssService.ReinfSectItem_GUID.TChamfer2Sect2CutNonUniformZDown.ToString(), Resources.IDS_REINFSECTBEAMTSTOSWALLH2CNU));
                return templates;
            }
            else
            {
                // Non-group branch: the same two captions, with TChamfer2Sect2Cut and its
                // NonUniform form.
                List<RadRibbonButton> templates = new List<RadRibbonButton>();
                templates.Add(GetTemplate(SyneLin.WsLibCssService.ReinfSectItem_GUID.TChamfer2Sect2Cut.ToString(), Resources.IDS_REINFSECTBEAMTSTOSWALLH2C));
                templates.Add(GetTemplate(SyneLin.WsLibCssService.ReinfSectItem_GUID.TChamfer2Sect2CutNonUniform.ToString(), Resources.IDS_REINFSECTBEAMTSTOSWALLH2CNU));
                return templates;
            }
        }

    }//clss
}
