/*
 * Code-behind for the mesh operation group; it only loads the XAML-defined content and adds no
 * behavior of its own.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// Interaction logic for MeshOperationGroup.xaml
    /// </summary>
    public partial class MeshOperationGroup
    {
        public MeshOperationGroup()
        {
            this.InitializeComponent();           
        }
    }
}
