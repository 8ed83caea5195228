using System.Windows.Input;

namespace GALVENO.JanetViewModel
{
    /// <summary>
    /// View Model for window base
    /// </summary>
    public interface IWindowBaseViewModel
    {
        /// <summary>
        /// ApplyCommand for main command in view
        /// </summary>
        ICommand ApplyCommand { get; set; }

        /// <summary>
        /// CloseCommand for closing window
        /// </summary>
        ICommand CloseCommand { get; set; }
    }
}
