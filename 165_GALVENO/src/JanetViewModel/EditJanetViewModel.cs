using System.Windows.Input;

namespace GALVENO.JanetViewModel
{
    /// <summary>
    /// Edit Janet view Model.
    /// </summary>
    public class EditJanetViewModel : IEditJanetViewModel
    {
        /// <summary>
        /// Constructor.
        /// </summary> 
        public EditJanetViewModel()
        {
            // Paste starts disabled, so the paste command is off until something sets CanPaste.
            CanPaste = false;
        } 

        /// <summary>
        /// Gets or sets the New Command.
        /// </summary>
        public ICommand NewCommand
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the Edit Command.
        /// </summary>
        public ICommand EditCommand
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the Copy Command.
        /// </summary>
        public ICommand CopyCommand
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the Move Command.
        /// </summary>
        public ICommand MoveCommand
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the Delete Command.
        /// </summary>
        public ICommand DeleteCommand
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the Paste Command.
        /// </summary>
        public ICommand PasteCommand
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the Can paste flag.
        /// </summary>
        public bool CanPaste
        {
            get;
            set;
        }
    }
}
