using FrameModeler.DataProviderService.Data;

namespace FrameModeler.ViewModels
{
    /// <summary>The project data of the prestressing design: the kind of check the project is designed for.</summary>
    public class ProjectDataPrestressVM
    {
        private readonly FrameData myData;

        public ProjectDataPrestressVM(FrameData data)
        {
            myData = data;
        }

        public int CheckType
        {
            get { return myData.ProjectData.TypeCheck; }
            set { myData.ProjectData.TypeCheck = value; }
        }
    }
}
