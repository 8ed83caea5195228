using System.Windows.Input;

namespace GALVENO.JanetViewModel
{
    /// <summary>
    /// Window base view model.
    /// </summary>
    public class WindowBaseViewModel : IWindowBaseViewModel
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public WindowBaseViewModel()
        {
        } 

        /// <summary>
        /// Gets or sets the Apply Command.
        /// </summary>
        public ICommand ApplyCommand
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the Close Command.
        /// </summary>
        public ICommand CloseCommand
        {
            get;
            set;
        }
    }
}
