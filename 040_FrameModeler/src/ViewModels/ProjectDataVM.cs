using FrameModeler.DataProviderService.Data;

namespace FrameModeler.ViewModels
{
    /// <summary>The project data's pane: its prestressing design's part (ProjectDataVMPr).</summary>
    public class ProjectDataVM
    {
        public ProjectDataVM(FrameData data)
        {
            ProjectDataVMPr = new ProjectDataPrestressVM(data);
        }

        public ProjectDataPrestressVM ProjectDataVMPr { get; private set; }
    }
}
