/*
 * Code-behind for a code settings control that only loads its XAML.
 */
using GALVENO.UI.Common;
using System.Windows.Controls;

namespace GALVENO.ConcServicePresentation {
    public partial class CodeSetting : ObjectPresentationControl {
        public CodeSetting() {
            InitializeComponent();
        }
    }
}
