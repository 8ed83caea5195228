/*
 * WPF code-behind that loads its markup and offers PictureName, which resolves a fixed image path
 * relative to the folder of the assembly defining the control's runtime type.
 */
using GALVENO.Services.Concrete;
using GALVENO.UI.Common;
using System.Windows.Controls;


namespace GALVENO.UI.Concrete.ServicePoint
{
    /// <summary>
    /// Interaction logic for ReinfCreatorTwoWayOneLayer.xaml
    /// </summary>
    public partial class ReinfCreatorTwoWayOneLayer : ObjectPresentationControl
    {
        public ReinfCreatorTwoWayOneLayer()
        {
            InitializeComponent();
        }

        public string PictureName
        {
            get 
            {
                string strPictureName = "Pictures\\" + "CreatorTwoWaySlab.png";
                // When no assembly is found, the relative path is returned as is; otherwise
                // Path.Combine prefixes the assembly's folder.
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
