/*
 * Code-behind matching the lower-layer control. Its handler turns off the layer-type combo box of
 * the nested ReinfCreatorTwoWayOneLayerGrid so the layer type cannot be changed here, and
 * PictureName builds a path to a shared slab image.
 */
using System.Windows;
using GALVENO.Services.Concrete;
using GALVENO.UI.Common;

namespace GALVENO.UI.Concrete.ServicePoint
{
    /// <summary>
    /// Interaction logic for ReinfCreatorTwoWayLayerUpper.xaml
    /// </summary>
    public partial class ReinfCreatorTwoWayLayerUpper : ObjectPresentationControl
    {
        public ReinfCreatorTwoWayLayerUpper()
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
                string strPictureName = "Pictures\\" + "CreatorTwoWaySlab.png";
                // Uses the assembly of the runtime type. Its Location folder is combined with the
                // relative path, so the result is absolute.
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
