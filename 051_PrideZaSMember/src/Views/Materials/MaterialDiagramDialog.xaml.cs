/*
 * Window that takes a MaterialDiagramDialogVM as its DataContext and closes itself when that view
 * model raises DialogClosed; the parameterless constructor sets no DataContext.
 */
using PrideZa.SMember.ViewModels.Materials;
using System.Windows;
using System.Windows.Controls;

namespace PrideZa.SMember.Views.Materials
{
    /// <summary>
    /// Interaction logic for MaterialDiagramDialog.xaml
    /// </summary>
    public partial class MaterialDiagramDialog : Window
    {
        public MaterialDiagramDialog()
        {
            InitializeComponent();
        }

        public MaterialDiagramDialog(MaterialDiagramDialogVM materialDiagramDialogVM)
        {
            InitializeComponent();

            this.DataContext = materialDiagramDialogVM;
            var vm = this.DataContext as MaterialDiagramDialogVM;
            // A null view model leaves vm null, so this line throws a NullReferenceException.
            vm.DialogClosed += OnDialogClosed;
        }

        private void OnDialogClosed()
        {
            this.Close();
        }
    }
}
