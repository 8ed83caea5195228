/*
 * Builds a description view from its XAML through InitializeComponent and adds no behaviour of its
 * own.
 */
using GALVENO.UI.Common;
using System.Windows;
using System.Windows.Controls;


namespace GALVENO.ConcServicePresentation
{
    public partial class CodeGFRPDescriptionControl : ObjectPresentationControl
    {
        public CodeGFRPDescriptionControl()
        {
            this.InitializeComponent();
        }
    }
}
