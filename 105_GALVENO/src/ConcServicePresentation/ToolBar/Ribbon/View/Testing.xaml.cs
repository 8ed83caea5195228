/*
 * Code-behind whose constructor only loads the Testing markup.
 */
using System.Windows;
using System.Windows.Controls;
using GALVENO.UI.Common;
using Microsoft.Win32;

namespace GALVENO.ConcServicePresentation.ToolBar.Ribbon.View
{
    public partial class Testing
    {
        public Testing()
        {
            InitializeComponent();
        }
    }
}
