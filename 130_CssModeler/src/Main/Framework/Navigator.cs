using SyneLin.PlugIn.Framework;
using Prism.Unity;
using System.Windows.Controls;

namespace CssModeler.Main.Framework
{
    /// <summary>
    /// User control for browser
    /// </summary>
    public partial class Navigator : UserControl
    {
        #region Construction
        /// <summary>
        /// Constructs user control
        /// </summary>
        public Navigator()
        {
            // The tree view named myLayout is defined in the matching XAML.
            InitializeComponent();
        }
        #endregion
    }
}
