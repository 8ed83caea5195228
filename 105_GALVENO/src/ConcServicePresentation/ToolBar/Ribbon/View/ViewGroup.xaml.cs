/*
 * Code-behind for the view ribbon group; its constructor only loads the XAML content and it has no
 * other members.
 */
using GALVENO.ConcServicePresentation.Presenters;
using GALVENO.LibConLib;
using GALVENO.UI.Common;
using GALVENO.UI.Concrete.ServicePoint;
using GALVENO.UI.Services.Concrete.ReinforcedSection;
using Fluent;
using PrideZa.Plugin;
using Microsoft.Win32;

namespace GALVENO.ConcServicePresentation.ToolBar.Ribbon.View
{
    /// <summary>
    /// Interaction logic for ViewGroup.xaml
    /// </summary>
    public partial class ViewGroup
    {
        public ViewGroup()
        {
            InitializeComponent();
        }
    }
}
