/*
 * Modal dialog for editing one library item view-model, which becomes the DataContext once loaded.
 * OK and Cancel set DialogResult, and the base dialog's result event forwards it to onResult.
 * Restore passes RestoreFromDefault to onRestoreValue, which supplies the default data to apply.
 */
using System;
using System.Windows;
using SyneLin.Controls;
using SyneLin.WsLib;

namespace DRDModeler.DRDPlugIn
{
    public partial class DRDSetupDlg : ModalDialogWindow
    {
        private readonly WsLibItemVM myLibVM;
        private readonly Action<bool?> myOnResult;
        private readonly Action<Func<LibItemData, bool>> myOnRestoreValue;

        public DRDSetupDlg(WsLibItemVM libItemVM, Action<bool?> onResult, Action<Func<LibItemData, bool>> onRestoreValue)
        {
            InitializeComponent();

            myLibVM = libItemVM;
            myOnResult = onResult;
            myOnRestoreValue = onRestoreValue;
            Dialog_OnResultEvent += Dialog_OnResult;
        }

        protected override void OnLoaded()
        {
            DataContext = myLibVM;
        }

        private void Dialog_OnResult(object sender, bool? result)
        {
            // Passes the dialog's DialogResult property on rather than the event's result
            // argument.
            if (myOnResult != null)
                myOnResult(DialogResult);
        }

        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        private void RestoreButton_Click(object sender, RoutedEventArgs e)
        {
            if (myOnRestoreValue != null)
                myOnRestoreValue(RestoreFromDefault);
        }

        /// <summary>
        /// Null default data changes nothing and returns false. Otherwise the defaults are copied
        /// in and editing restarts, and the method returns true.
        /// </summary>
        private bool RestoreFromDefault(LibItemData defaultData)
        {
            bool result = false;
            if (defaultData != null)
            {
                myLibVM.RestoreDefaultFromCss(defaultData);
                myLibVM.OnEditStart();
                result = true;
            }
            return result;
        }

        private void OnCollapse(object sender, RoutedEventArgs e)
        {
            propertyGrid1.CollapseAll();
        }

        private void OnExpand(object sender, RoutedEventArgs e)
        {
            propertyGrid1.ExpandAll();
        }
    }
}
