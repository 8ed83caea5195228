using System.Windows.Controls;
using System.Windows.Forms.Integration;
using CI.GraphicModel;

namespace GALVENO.UI.Common
{
    /// <summary>
    /// The view that hosts the 3D viewport (registered as "3DView"); the viewport is a Windows
    /// Forms control of the viewer, shown through a Windows Forms host.
    /// </summary>
    public class ViewPort3DHostView : UserControl
    {
        private IViewport viewPort;

        /// <summary>Gets or sets the hosted viewport.</summary>
        public IViewport ViewPort
        {
            get { return viewPort; }
            set
            {
                viewPort = value;
                Content = value is System.Windows.Forms.Control control ? new WindowsFormsHost { Child = control } : null;
            }
        }
    }
}
