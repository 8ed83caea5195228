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
    /// Interaction logic for CodeSIADefaultsControl.xaml
    /// </summary>
    public partial class CodeSIADefaultsControl : ObjectPresentationControl
    {
        #region constructor

        public CodeSIADefaultsControl()
        {
			this.InitializeComponent();
		}
        #endregion

        private void ObjectPresentationControl_Loaded(object sender, RoutedEventArgs e)
        {
        }
    }
}
