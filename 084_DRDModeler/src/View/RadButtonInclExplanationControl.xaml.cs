/*
 * Code-behind for a UserControl whose constructor only loads its XAML-defined content.
 */
using System.Windows.Controls;

namespace DRDModeler.View
{
    public partial class RadButtonInclExplanationControl : UserControl
    {
        #region CTor

        public RadButtonInclExplanationControl()
        {
            InitializeComponent();
        }
        #endregion
    }
}
