using System.Windows.Controls;
using GALVENO.UI.Common;

namespace GALVENO.UI.Concrete.ServicePoint.AddData
{
    /// <summary>
    /// Interaction logic for CheckMemberControl2.xaml.
    /// </summary>
    public partial class CheckMemberControl2 : ObjectViewModelControlBase
    {
        /// <summary>
        /// CTor.
        /// </summary>
        public CheckMemberControl2()
        {
            // No logic here; the control relies only on its base class and XAML.
            this.InitializeComponent();
        }
    }
}
