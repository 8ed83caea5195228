/*
 * Property-grid custom editor for weld data, built from XAML. SetFocus, required by
 * ICustomPGEditorControl, passes focus on to the inner weldEditor.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using SyneLin.Controls.PropertyGrid;
using SyneLin.Controls.PropertyGrid.Conditions;
using SyneLin.Controls.PropertyGrid.Editors;
using SyneLin.WsBase;
using SyneLin.WsLib;
using SyneLin.WsLibCssService;

namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// Interaction logic for WeldDataEditorControl.xaml
    /// </summary>
    public partial class WeldDataEditorControl : ICustomPGEditorControl
    {
        public WeldDataEditorControl()
        {
            InitializeComponent();
        }

        public void SetFocus()
        {
            this.weldEditor.SetFocus();
        }
    }

}
