/*
 * Presentation control for creating a slice, whose whole layout and bindings come from its XAML.
 */
using CI.DataModel;
using GALVENO.UI.Common;

namespace GALVENO.UI.Services.Prestress
{
    /// <summary>
    /// SliceCreateControl.xaml.
    /// </summary>
    public partial class SliceCreateControl : ObjectPresentationControl
    {
        #region constructor
        public SliceCreateControl()
        {
            InitializeComponent();
        }
        #endregion
    }
}
