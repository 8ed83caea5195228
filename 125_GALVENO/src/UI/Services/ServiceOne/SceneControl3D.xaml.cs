/*
 * Hosts a GL viewport from Scene3DCoreCs inside a WindowsFormsHost. The constructor creates the
 * viewport and applies shading, anti-aliasing, hardware acceleration and renderer options from the
 * IScene3DSetup. Assigning ViewPort places the control into Host through the property's change
 * callback.
 */
using System.Windows;
using System.Windows.Controls;
using GALVENO.EyeshotStarter;
using CI.GraphicModel;
using GALVENO.Services.Common.Setup;

namespace GALVENO.UI.Services.ServiceOne
{
    /// <summary>
    /// Interaction logic for SceneControl3D.xaml
    /// </summary>
    public partial class SceneControl3D : UserControl
    {
        #region Fields

        /// <summary>
        /// Identifies the ViewPort dependency property.
        /// </summary>
        public static readonly DependencyProperty ViewPortProperty =
            DependencyProperty.Register("ViewPort", typeof(IViewport), typeof(SceneControl3D), new FrameworkPropertyMetadata(null, OnViewPortChange));

        #endregion

        #region Constructors

        public SceneControl3D(IScene3DSetup setup)
        {
            this.InitializeComponent();
            IViewport viewPort = Scene3DCoreCs.CreateGlViewport();
            // Assigning ViewPort first puts the viewport into Host at once. The settings that
            // follow then apply to that same instance.
            this.ViewPort = viewPort;
            viewPort.ShadowVisible = setup.Shade;
            viewPort.AskForFSAA = setup.EnableAntiAliasing;
            viewPort.FSAASamples = setup.AntialiasingSamplesNumber;
            viewPort.AskForHWAcceleration = setup.AskForHardwareAcceleration;           
            viewPort.SetRenderer(setup.Renderer);
            viewPort.HideOriginSymbol();            
        }
        #endregion

        #region Properties

        public IViewport ViewPort
        {
            get { return (IViewport)GetValue(ViewPortProperty); }
            set { SetValue(ViewPortProperty, value); }
        }
        #endregion

        #region Methods
        private static void OnViewPortChange(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            SceneControl3D host = source as SceneControl3D;
            // The new value must be a WinForms Control or the cast throws; a null value leaves
            // Host with no child.
            host.Host.Child = (System.Windows.Forms.Control)e.NewValue;
        }       
        #endregion
    }
}
