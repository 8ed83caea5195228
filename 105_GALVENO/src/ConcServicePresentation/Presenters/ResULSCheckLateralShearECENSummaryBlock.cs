/*
 * Partial ProtocolChapter subclass; constructing it runs InitializeComponent, which loads the
 * content defined in its XAML.
 */
using GALVENO.UI.Common;

namespace GALVENO.ConcServicePresentation.Presenters
{
    public partial class ResULSCheckLateralShearECENSummaryBlock : ProtocolChapter
    {
        public ResULSCheckLateralShearECENSummaryBlock()
        {
            InitializeComponent();
        }
    }
}
