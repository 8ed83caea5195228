/*
 * A user control with no code of its own beyond loading the layout defined for it in XAML.
 */
using System.Windows.Controls;

namespace GALVENO.LibrariesPresentationControler.EditCrossSection
{
    /// <summary>
    /// Interakční logika pro EditableContentControl.xaml
    /// </summary>
    public partial class EditableContentControl : UserControl
    {
        public EditableContentControl()
        {
            this.InitializeComponent();
        }
    }
}
