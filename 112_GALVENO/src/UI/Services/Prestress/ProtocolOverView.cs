/*
 * Builds the level-1 overview chapter that lists the selected design members through
 * ChapterProtocolOverView. The brief builder serves the brief level, and the detailed builder is
 * handed to GenerateBlockByType for both the standard and the detailed level. Both builders return
 * null when the RCS check is disabled while the actual design member is being reported.
 */
using System.Linq;
using GALVENO.Services;
using GALVENO.UI.Common;
using GALVENO.UI.Services.Prestress.Properties;
using static GALVENO.UI.Common.ProtocolBuilder;

namespace GALVENO.UI.Services.Prestress
{
    internal class ProtocolOverView : ProtocolItem
    {

        public ProtocolOverView() : base() { }

        public override HtmlProtocolChapter Generate(IInputParam inputParameters)
        {
            return ProtocolBuilder.GenerateBlockByType(inputParameters, this.GenerateBrief, this.GenerateDetailed, this.GenerateDetailed);
        }

        private HtmlProtocolChapter GenerateBrief(IInputParam inputParameters)
        {
            if (inputParameters is ProtocolBuilderTD.InputParam inputParam)
            {
                if (inputParam.DisableRcsCheck && inputParam.ActualDesignMember)
                {
                    return null;
                }

                // The brief builder keeps only members whose Print flag is set; unlike
                // GenerateDetailed, it neither needs Present nor lets ActualDesignMember widen the
                // selection. Where is deferred, so the filter runs when the chapter enumerates it.
                var results = (inputParam.SelectedDesignMembers as System.Collections.Generic.IList<DesignMemberViewModel>).Where(c => c.PrestressedAttribute.ReportSetting.Print);

                ChapterProtocolOverView chapter = new ChapterProtocolOverView(inputParam.DisableRcsCheck, results) { ChapterId = "ExOverView" };
                chapter.ChapterLevel = 1;

                chapter.AddChapterDestription(Resources.OverView, 1);
                return chapter;
            }
            return null;
        }

        private HtmlProtocolChapter GenerateDetailed(IInputParam inputParameters)
        {
            if (this.Present && inputParameters is ProtocolBuilderTD.InputParam inputParam)
            {
                if (inputParam.DisableRcsCheck && inputParam.ActualDesignMember)
                {
                    return null;
                }

                // Null entries are dropped, and ActualDesignMember includes every member
                // regardless of its Print flag.
                var results = (inputParam.SelectedDesignMembers as System.Collections.Generic.IList<DesignMemberViewModel>).Where(c => c != null && (c.PrestressedAttribute.ReportSetting.Print || inputParam.ActualDesignMember));

                ChapterProtocolOverView chapter = new ChapterProtocolOverView(inputParam.DisableRcsCheck, results) { ChapterId = "ExOverView" };
                chapter.ChapterLevel = 1;

                chapter.AddChapterDestription(Resources.OverView, 1);
                return chapter;
            }
            return null;
        }
    }
}
