/*
 * Code-behind for a protocol chapter that only loads its XAML-defined content.
 */
using GALVENO.UI.Common;

namespace GALVENO.SteelEN1993Presentation
{
    public partial class DetailedPresentationEN199311Protocol : ProtocolChapter
    {
        public DetailedPresentationEN199311Protocol()
        {
            InitializeComponent();
        }
    }
}
