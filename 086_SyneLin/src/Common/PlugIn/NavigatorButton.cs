using System.Windows;
using System.Windows.Controls;

namespace SyneLin.Common.PlugIn
{
    /// <summary>
    /// A button of the navigator: pressed, it makes its <see cref="Task"/> the actual task of its
    /// <see cref="PlugIn"/> (through the plug-in's SetActualTaskCommand).
    /// </summary>
    public class NavigatorButton : Button
    {
        public static readonly DependencyProperty PlugInProperty = DependencyProperty.Register(
            nameof(PlugIn), typeof(IPlugIn), typeof(NavigatorButton), new PropertyMetadata(null));

        public static readonly DependencyProperty TaskProperty = DependencyProperty.Register(
            nameof(Task), typeof(IPlugInTask), typeof(NavigatorButton), new PropertyMetadata(null));

        public IPlugIn PlugIn
        {
            get => (IPlugIn)GetValue(PlugInProperty);
            set => SetValue(PlugInProperty, value);
        }

        public IPlugInTask Task
        {
            get => (IPlugInTask)GetValue(TaskProperty);
            set => SetValue(TaskProperty, value);
        }

        protected override void OnClick()
        {
            base.OnClick();
            var command = PlugIn?.SetActualTaskCommand;
            if (Task != null && command != null && command.CanExecute(Task))
                command.Execute(Task);
        }
    }
}
