/*
 * Partial ProtocolChapter subclass whose constructor only calls InitializeComponent to load its
 * paired XAML markup.
 */
using GALVENO.UI.Common;

namespace GALVENO.ConcServicePresentation.Presenters
{
    public partial class ResULSCheckLateralShearECENBlockExplChapter : ProtocolChapter
    {
        public ResULSCheckLateralShearECENBlockExplChapter()
        {
            InitializeComponent();
        }
    }
}
