/*
 * Code-behind for the WallDataEc2 presentation control; it only loads the layout defined in its
 * markup and adds no logic.
 */
using GALVENO.Services.MemberData.Concrete.Ec2;
using GALVENO.UI.Common;

namespace GALVENO.UI.Concrete.ServicePoint.AddData
{
    /// <summary>
    /// Interaction logic for WallDataEc2Control.xaml
    /// </summary>
    public partial class WallDataEc2Control : ObjectPresentationControl
    {
        public WallDataEc2Control()
        {
            InitializeComponent();
        }
    }
}
