/*
 * Gathers the tendon materials of every selected design member that will be printed and turns them
 * into one level-1 prestressing-material chapter through
 * param.Operations.GetPrestressReinforcementMatChapter. Only the detailed level produces output;
 * the brief and standard builders return null. A member counts when Present or ActualDesignMember
 * is set and its own Print flag or ActualDesignMember allows it.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Documents;
using GALVENO.Services.Prestress;
using GALVENO.Services;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.Prestress.TendonDesignerProject;
using GALVENO.UI.Common;
using GALVENO.UI.Services.Prestress.Properties;
using static GALVENO.UI.Common.ProtocolBuilder;

namespace GALVENO.UI.Services.Prestress
{
    internal class ProtocolMaterials : ProtocolItem
    {

        public ProtocolMaterials() : base() { }

        public override HtmlProtocolChapter Generate(IInputParam inputParameters)
        {
            return ProtocolBuilder.GenerateBlockByType(inputParameters, this.GenerateBrief, this.GenerateStandard, this.GenerateDetailed);
        }

        private HtmlProtocolChapter GenerateBrief(IInputParam inputParameters)
        {
            return null;
        }

        private HtmlProtocolChapter GenerateStandard(IInputParam inputParameters)
        {
            return null;
        }

        private HtmlProtocolChapter GenerateDetailed(IInputParam inputParameters)
        {
            ProtocolBuilderTD.InputParam param = inputParameters as ProtocolBuilderTD.InputParam;
            IList<IMaterial> materials = new List<IMaterial>();
            bool explanationsEx = false;
            if (param != null)
            {
                if (this.Present || param.ActualDesignMember)
                {
                    foreach (DesignMemberViewModel dm in param.SelectedDesignMembers)
                    {
                        if (dm != null && dm.PrestressedAttribute != null)
                        {
                            if (dm.PrestressedAttribute.ReportSetting.Print || param.ActualDesignMember)
                            {
                                foreach (var item in dm.PrestressedAttribute.Tendons)
                                {
                                    // List.Contains keeps each material once, by the material's
                                    // equality, in first-seen order; for example three tendons of
                                    // material A and one of B give [A, B].
                                    if (!materials.Contains(item.Material))
                                    {
                                        materials.Add(item.Material);
                                    }
                                }
                                if (dm.PrestressedAttribute.Tendons.Any())
                                {
                                    explanationsEx |= dm.PrestressedAttribute.ReportSetting.DocumentSettings.ExplanationsEx; // print settings for materials from explanations - save setting in all design member explanations global setting
                                }
                            }
                        }
                    }
                }
            }

            // Also reached with a null or foreign input type, since materials then stays empty, so
            // param is not used below in that case.
            if (!materials.Any())
                return null;

            HtmlProtocolChapter chapter = new HtmlProtocolChapter() {ChapterId = "ExMaterials"};
            chapter.ChapterLevel = 1;
            chapter.BreakPageBefore = true; // start on the new page

            chapter.AddChapterDestription(Resources.PrestresssingMat, 1);
            // The material table itself is built by the shared Operations service from the
            // collected list.
            chapter.AddProtocolChapter(param.Operations.GetPrestressReinforcementMatChapter(materials));

            return chapter;

        }
    }
}
