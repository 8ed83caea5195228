using System.Reflection;

namespace SyneLin.PlugIn.Framework
{
    /// <summary>
    /// How a window of plug-ins is laid out: its header, the task it starts in, the name its
    /// window layout is stored under, and the views and bars it shows.
    /// </summary>
    public class LayoutSetup
    {
        public string LayoutHeader { get; set; }

        public string StartTask { get; set; }

        private string myLayoutID;

        /// <summary>The name the window's layout is stored under (the header where none is given).</summary>
        public string LayoutID
        {
            get => myLayoutID ?? LayoutHeader;
            set => myLayoutID = value;
        }

        public bool HasCommandBars { get; set; } = true;

        public bool HasHorLayout { get; set; } = true;

        public string TaskView { get; set; }

        public string SolutionView { get; set; }

        public string OutputView { get; set; }

        public Assembly ResourceAssembly { get; set; }
    }
}
