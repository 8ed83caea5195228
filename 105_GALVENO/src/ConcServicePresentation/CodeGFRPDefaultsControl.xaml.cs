/*
 * Builds a defaults view from its XAML; the Loaded handler has an empty body, so loading the
 * control runs no code of its own.
 */
using GALVENO.UI.Common;
using System.Windows;
using System.Windows.Controls;

namespace GALVENO.ConcServicePresentation
{
    /// <summary>
    /// Interaction logic for CodeGFRPDefaultsControl.xaml
    /// </summary>
    public partial class CodeGFRPDefaultsControl : ObjectPresentationControl
    {
        #region constructor

        public CodeGFRPDefaultsControl()
        {
			this.InitializeComponent();
		}
        #endregion

        private void ObjectPresentationControl_Loaded(object sender, RoutedEventArgs e)
        {
        }
    }
}
