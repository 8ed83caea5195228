using Telerik.Windows.Controls;

namespace SyneLin.Common.PlugIn
{
    /// <summary>
    /// The navigator's group of one plug-in: its name as the header and one
    /// <see cref="NavigatorButton"/> per task of the plug-in (a disabled task's button is disabled).
    /// </summary>
    public class NavigatorGroup : RadTreeViewItem
    {
        private IPlugIn myPlugIn;

        public IPlugIn PlugIn
        {
            get => myPlugIn;
            set
            {
                myPlugIn = value;
                Items.Clear();
                Header = value?.Name;
                ToolTip = value?.ToolTip;
                if (value?.Tasks == null)
                    return;
                foreach (IPlugInTask task in value.Tasks)
                {
                    Items.Add(new NavigatorButton
                    {
                        PlugIn = value,
                        Task = task,
                        Content = task.Text,
                        ToolTip = task.ToolTip,
                        IsEnabled = !task.IsDisable
                    });
                }
            }
        }
    }
}
