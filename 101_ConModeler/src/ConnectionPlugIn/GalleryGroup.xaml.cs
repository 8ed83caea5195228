/*
 * Code-behind for a WPF control declared in XAML; its constructor does nothing except load that
 * markup through InitializeComponent.
 */
using System.Windows;
using SyneLin.Common.PlugIn;
using Telerik.Windows.Controls;
using SyneLin.WsBase;

namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// Interaction logic for GalleryGroup.xaml
    /// </summary>
    public partial class GalleryGroup
    {
        public GalleryGroup()
        {

            InitializeComponent();
        }

    }
}
