/*
 * Hosts one editor under a text header: the write-only Header and Editor properties push values
 * straight into the XAML-named header text and editor content elements.
 */
using System.Windows;
using System.Windows.Controls;


namespace ConModeler.ConnectionPlugIn.View.ContextMenu
{
    /// <summary>
    /// Interaction logic for PGEditorContainer.xaml
    /// </summary>
    public partial class PGEditorContainer : UserControl
    {

        public PGEditorContainer()
        {
            InitializeComponent();
        }

        public string Header
        {
            set
            {
                this.header.Text = value;
            }
        }

        public Control Editor
        {
            set
            {
                this.editor.Content = value;
            }
        }
    }
}
