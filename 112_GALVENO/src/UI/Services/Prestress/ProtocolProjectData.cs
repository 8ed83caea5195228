/*
 * Emits the level-1 project data chapter: an HtmlTableProjectData bound to a ProjectDataViewModel
 * over the project's data, with the design code data chapter from param.Operations nested inside
 * it. The detailed builder serves both the standard and detailed levels and needs Present, while
 * the brief builder yields nothing.
 */
using GALVENO.Services;
using GALVENO.UI.Common;
using GALVENO.UI.Concrete.ServicePoint.Presenters;
using GALVENO.ConcServicePresentation.Presenters.ProjectDataPresentation;
using GALVENO.UI.Services.Prestress.Properties;
using static GALVENO.UI.Common.ProtocolBuilder;

namespace GALVENO.UI.Services.Prestress
{
    internal class ProtocolProjectData : ProtocolItem
    {

        public ProtocolProjectData() : base() { }

        public override HtmlProtocolChapter Generate(IInputParam inputParameters)
        {
            return ProtocolBuilder.GenerateBlockByType(inputParameters, this.GenerateBrief, this.GenerateDetailed, this.GenerateDetailed);
        }

        private HtmlProtocolChapter GenerateBrief(IInputParam inputParameters)
        {
            return null;
        }

        private HtmlProtocolChapter GenerateDetailed(IInputParam inputParameters)
        {
            if (this.Present && inputParameters is ProtocolBuilderTD.InputParam param)
            {
                var cId = "ExProjectData";
                var project = param.Project;

                // project data
                HtmlTableProjectData chapter = new HtmlTableProjectData(false) { ChapterId = cId };
                chapter.ChapterLevel = 1;
                chapter.AddChapterDestription(Resources.ProjectData, 1);

                // The view model combines the concrete calculation data from param with the
                // project's data and container storage; the two trailing arguments are null.
                chapter.DataContext = new ProjectDataViewModel(param.ProjectConcreteCalcData, project.ProjectData, project.ContainerStorage, null, null);

                // The code data chapter receives the whole input so the Operations service can
                // read whatever it needs from it.
                chapter.AddProtocolChapter(param.Operations.GetCodeDataChapter(param));
                return chapter;
            }
            return null;
        }
    }
}
