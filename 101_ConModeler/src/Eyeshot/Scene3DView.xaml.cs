using CI.EyeshotStarter;
using CI.GraphicModel;
using SyneLin.Controls;
using Prism.Commands;
using System.Windows.Input;
using UserControl = System.Windows.Controls.UserControl;

namespace ConModeler.Eyeshot
{
    public partial class Scene3DView
    {
        public Scene3DView()
        {
            InitializeComponent();

            // The viewport is a Windows Forms control, which is why it is placed in the
            // WindowsFormsHost below.
            Viewport = ViewPortCreator.CreateViewPort();
            Viewport.HideCoordinateSymbol();

            var viewportControl = Viewport as System.Windows.Forms.Control;
            // Anchoring on all four sides makes the viewport follow the host's size.
            viewportControl.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            // The parent does not exist yet during construction, so the resize handler is attached
            // once the control gets a parent. Each parent change moves the handler to the new parent.
            System.Windows.Forms.Control currentParent = null;
            System.EventHandler onParentSizeChanged = (s, e) =>
            {
                GALVENO.UI.Common.WinformsHelper.HandleParentSizeChanged(viewportControl);
            };
            viewportControl.ParentChanged += (a, _) =>
            {
                if (currentParent != null)
                {
                    currentParent.SizeChanged -= onParentSizeChanged;
                }
                currentParent = viewportControl.Parent;
                if (currentParent != null)
                {
                    currentParent.SizeChanged += onParentSizeChanged;
                }
            };

            eyshotHost.Child = viewportControl;
            // m is the name of a viewport method, which the helper invokes by name.
            InvokeViewportMethodCommand = new DelegateCommand<string>(m => 
            {
                ViewportHelper.InvokeMethod(Viewport, m);
            });
        }

        public ICommand InvokeViewportMethodCommand { get; }

        public IViewport Viewport { get; }

        /// <summary>
        /// Stops the behavior of the control after actionmode is changed from some other source than the control itself.
        /// </summary>
        private void OnViewActionUnchecked(object sender, ViewActionEventArgs e)
        {
            // The mode is cleared only when the unchecked action is the active one, matched by its
            // enum name. Unchecking any other action leaves the current mode in place.
            if (Viewport.ViewActionMode.ToString() == e.Action)
            {
                Viewport.ViewActionMode = ViewActionMode.None;
            }
        }
    }
}
