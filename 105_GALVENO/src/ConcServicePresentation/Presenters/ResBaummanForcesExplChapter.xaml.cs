/*
 * Code-behind for a ProtocolChapter whose whole content is loaded from XAML by
 * InitializeComponent.
 */
namespace GALVENO.ConcServicePresentation.Presenters
{
    using GALVENO.UI.Common;
    using System.Windows;

    public partial class ResBaummanForcesExplChapter : ProtocolChapter
    { 
        public ResBaummanForcesExplChapter()
        {
            InitializeComponent();
        }
    }
}
