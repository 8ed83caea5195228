/*
 * WPF code-behind whose handler disables the layer-type combo box in the nested
 * ReinfCreatorTwoWayOneLayerGrid, and whose PictureName returns the path of a fixed image under a
 * Pictures folder.
 */
using System.Windows;
using GALVENO.Services.Concrete;
using GALVENO.UI.Common;

namespace GALVENO.UI.Concrete.ServicePoint
{
    /// <summary>
    /// Interaction logic for ReinfCreatorTwoWayLayerLower.xaml
    /// </summary>
    public partial class ReinfCreatorTwoWayLayerLower : ObjectPresentationControl
    {
        public ReinfCreatorTwoWayLayerLower()
        {
            InitializeComponent();
        }

        private void Reinforcement_for_TwoWayslab_Loaded(object sender, RoutedEventArgs e)
        {
            ReinfCreatorTwoWayOneLayerGrid.comboLayerType.IsEnabled = false;
        }

        public string PictureName
        {
            get
            {
                // Stays relative if no assembly is found. Otherwise it is joined to the folder of
                // the assembly holding this control's runtime type, giving
                // <folder>\Pictures\CreatorTwoWaySlab.png.
                string strPictureName = "Pictures\\" + "CreatorTwoWaySlab.png";
                System.Reflection.Assembly assebmly = System.Reflection.Assembly.GetAssembly(this.GetType());
                if (assebmly != null)
                {
                    System.IO.FileInfo loc = new System.IO.FileInfo(assebmly.Location);
                    strPictureName = System.IO.Path.Combine(loc.DirectoryName, strPictureName);
                }
                return strPictureName;
            }

        }
    }
}
