/*
 * Property-grid editor control built around an edit button. The constructor can replace the
 * button's caption, and SetFocus moves keyboard focus to that button.
 */
using SyneLin.Controls.PropertyGrid;
using SyneLin.Controls.PropertyGrid.Editors;
using SyneLin.WsBase;
using SyneLin.WsBase.Controls;
using Microsoft.Win32;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;

namespace DRDModeler.DRDPlugIn
{
    /// <summary>
    /// Interaction logic for PolyLineDataDXFPropertyEditor.xaml
    /// </summary>
    public partial class PolyLineDataDXFPropertyEditor : UserControl, ICustomPGEditorControl
    {
        #region Public Constructor(s), Destructor

        public PolyLineDataDXFPropertyEditor(string btnContent = null)
        {
            InitializeComponent();

            // Null or empty text keeps the caption set in XAML.
            if (!string.IsNullOrEmpty(btnContent))
            {
                edit_btn.Content = btnContent;
            }
        }
        #endregion

        #region Public Methods
        public void SetFocus()
        {
            bool ret = edit_btn.Focus();
        }
        #endregion
    }
}
