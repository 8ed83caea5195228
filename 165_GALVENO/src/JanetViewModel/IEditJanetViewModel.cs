/*
 * Exposes settable commands for the new, edit, copy, move, delete and paste actions, plus CanPaste
 * as a settable flag.
 */
using System.Windows.Input;

namespace GALVENO.JanetViewModel
{
    public interface IEditJanetViewModel
    {
        ICommand NewCommand { get; set; }

        ICommand EditCommand { get; set; }

        ICommand CopyCommand { get; set; }

        ICommand MoveCommand { get; set; }

        ICommand DeleteCommand { get; set; }

        ICommand PasteCommand { get; set; }

        /// <summary>
        /// is Enabled command Paste
        /// </summary>
        bool CanPaste { get; set; }
    }
}
