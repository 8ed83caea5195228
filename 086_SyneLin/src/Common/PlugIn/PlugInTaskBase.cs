using SyneLin.PlugIn.Framework;

namespace SyneLin.Common.PlugIn
{
    /// <summary>
    /// One task of a plug-in as the plug-in lists it: its ID (the task ID its view model knows),
    /// texts and the layout the window takes for it.
    /// </summary>
    public class PlugInTaskBase : IPlugInTask
    {
        public string ID { get; set; }

        public string Ident
        {
            get { return ID; }
            set { ID = value; }
        }

        public string Text { get; set; }

        public string ToolTip { get; set; }

        public bool IsDisable { get; set; }

        public TypeLayout Layout { get; set; }

        public bool CustomLayout { get; set; }

        public bool SpecialControlPlace { get; set; }
    }
}
