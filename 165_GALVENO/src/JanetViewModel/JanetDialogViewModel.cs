using System.Windows.Input;

namespace GALVENO.JanetViewModel
{
    /// <summary>
    /// Janet Dialog Parameter view model.
    /// </summary>
    public class JanetDialogViewModel
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public JanetDialogViewModel()
        {
        }

        /// <summary>
        /// Gets or sets the Execute Ok Command
        /// </summary> 
        public ICommand ExecuteOkCommand
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the Execute Cancel Command
        /// </summary> 
        public ICommand ExecuteCancelCommand
        {
            get;
            set;
        }
    }
}
