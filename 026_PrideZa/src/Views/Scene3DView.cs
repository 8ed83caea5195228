/*
 * Hosts the 3D scene inside Scene3DViewBase and passes it the host control from its markup.
 */
using System.Windows.Controls;
using System.Windows.Forms.Integration;
using GALVENO.StructuralModelPresenterGUI.Controls;
using PrideZa.ViewModels;
using CI.BasicTypes.Graphics;
using CI.StructuralElements;
using GALVENO.UI.Common.Helpers;
using CI.DataModel;
using SyneLin.OpenModel.BuildingCodeSettings;


namespace PrideZa.Views
{
    /// <summary>
    /// Interaction logic for Scene3DView.xaml
    /// </summary>
    public partial class Scene3DView : Scene3DViewBase
    {

        #region Constructors.

        public Scene3DView()
        {
            InitializeComponent();
            // Runs after InitializeComponent, because eyeShotHost exists only once the markup is
            // loaded.
            SetEyeshotHost(eyeShotHost);
        }    
        #endregion
    }

}
