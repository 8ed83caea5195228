/*
 * Edits the language and customer-logo preferences held in a WsAppPreferencesVM data context. On
 * load it records the stored logo in both CustLogo and NewCustLogo and remembers the selected
 * language. The Browse and Reset handlers then write a 200 by 68 thumbnail to a ".tmp" path, store
 * that path in NewCustLogo and preview it, leaving CustLogo as the accepted value. Choosing any
 * language other than the one selected at load shows a reload warning. Every handler casts
 * DataContext, so the view-model must be set before the control is used.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.IO;
using System.Resources;
using SyneLin.WsBase.Controls;
using PrideZa.Common;
using SyneLin.WsBase;
using System.ComponentModel.Design;
using PrideZa.WindowsTools;

namespace PrideZa.Controls
{
    /// <summary>
    /// Interaction logic for OptionsControl.xaml
    /// </summary>
    public partial class OptionsControl : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// New instance of the OptionsControl
        /// </summary>
        public OptionsControl()
        {
            InitializeComponent();
            // These buttons get the control itself as data context, so they read from the control
            // rather than inheriting the view-model.
            LoadCustLogoBtn.DataContext = this;
            ResetCustLogoBtn.DataContext = this;
        }

        /// <summary>
        /// The preferences the control edits: its data context.
        /// </summary>
        public WsAppPreferencesVM WorkingPrefs
        {
            // A DataContext of another type makes this cast throw; a null one returns null.
            get { return (WsAppPreferencesVM)this.DataContext; }
            set { this.DataContext = value; }
        }

        /// <summary>
        /// TExt on the Browse button
        /// </summary>
        public string LoadCustLogoText
        {
            get { return LibResources.ALI_txtBrowse; }
        }

        /// <summary>
        /// Text on the reset button
        /// </summary>
        public string ResetCustLogoText
        {
            get { return LibResources.ALI_txtReset; }
        }

        #region Events
        private void LoadCustLogoBtn_Click(object sender, RoutedEventArgs e)
        {
            var vm = (WsAppPreferencesVM)this.DataContext;
            // The filter is a list of description|pattern pairs: the supported image formats
            // first, then all files.
            var filter = $"Images ({SyneLin.WsBase.Controls.WsAppPreferences.SupportedImageFormats}) |{SyneLin.WsBase.Controls.WsAppPreferences.SupportedImageFormats}|All files (*.*)|*.*";
            var fpath = IOTools.OpenFileDialog(filter, IOTools.GetCurrentProcessPath());

            // A null path skips the thumbnail, but the preview below still refreshes to the
            // unchanged NewCustLogo.
            if (fpath != null)
            {
                try
                {
                    string src = IOTools.RelativePath(fpath, TempFileNameExtension);
                    var size = new System.Windows.Size(200, 68);
                    // If thumbnail generation throws, the catch leaves NewCustLogo as it was, so
                    // the preview keeps the previous candidate.
                    CommonUtils.GenerateThumbnail(fpath, src, size, true);
                    vm.NewCustLogo = src;
                }
                catch
                {
                }
            }
            // Shows NewCustLogo, the new candidate logo.
            SetImage(vm.NewCustLogo);
        }

        private void ResetCustLogoBtn_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var fpath = IOTools.GetLogoPath();
                var cust = IOTools.RelativePath(IOTools.RelativePath(Path.GetDirectoryName(fpath), TempFileNameExtension), "customObjects.dat");
                // Copies the current logo to customObjects.dat beside the ".tmp" path; File.Copy
                // overwrites that file if it already exists.
                File.Copy(Path.GetFullPath(fpath), cust, true);

                var size = new System.Windows.Size(200, 68);
                // The thumbnail is made from default_customer_logo.png, so the deletion of that
                // file further down has to come after this step.
                CommonUtils.GenerateThumbnail(IOTools.RelativePath(fpath, "default_customer_logo.png"), IOTools.RelativePath(fpath, TempFileNameExtension), size, true);

                var vm = (WsAppPreferencesVM)this.DataContext;
                vm.NewCustLogo = IOTools.RelativePath(fpath, TempFileNameExtension);
                SetImage(vm.NewCustLogo);
                if (File.Exists(IOTools.RelativePath(fpath, "default_customer_logo.png")))
                    IOTools.EnsureDeleteFile(IOTools.RelativePath(fpath, "default_customer_logo.png"));
            }
            catch (System.Exception ex)
            {
                // Any failure stops the remaining steps and shows the exception text in the system
                // message box, not in the one from this namespace.
                System.Windows.MessageBox.Show(ex.Message);
            }
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            var vm = (WsAppPreferencesVM)this.DataContext;
            // Both start as the stored logo path, so until Browse or Reset runs there is no
            // pending change.
            vm.CustLogo = IOTools.GetLogoPath();
            vm.NewCustLogo = IOTools.GetLogoPath();
            SetImage(vm.CustLogo);
            langByLoading = vm.SelectedLang;

            // The handler is attached only after langByLoading is captured, so no selection change
            // before this point can raise the warning.
            langSelCombo.SelectionChanged += langSelCombo_SelectionChanged;
        }

        #endregion

        #region Lang changed warning
        private LangRec langByLoading;

        private void langSelCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Events with no added item, such as a cleared selection, leave the warning as it is.
            if (e.AddedItems.Count > 0)
            {
                var vm = (WsAppPreferencesVM)this.DataContext;
                var selected = vm.SelectedLang;

                // LangRec defines no equality, so this compares references: only the very object
                // captured at load hides the warning.
                if (selected != langByLoading)
                {
                    warningText.Text = LibResources.WRN_LibReloadRequired ;
                    warningText.Visibility = System.Windows.Visibility.Visible;
                }
                else
                    warningText.Visibility = System.Windows.Visibility.Collapsed;
            }
        }
        #endregion

        #region Private methods

        private void SetImage(string filePath)
        {
            // A null or empty path clears the preview instead of calling the converter.
            if(!string.IsNullOrEmpty(filePath))
            {
                // The converter returns an ImageSource, such as a bitmap frame.
                var image = new ImageSourceConverter().ConvertFromString(filePath) as ImageSource;

                custLogoImg.Source = image;
            }
            else
            {
                custLogoImg.Source = null;
            }            
        }

        #endregion

        #region Private Fields

        /// <summary>
        /// Passed to IOTools.RelativePath wherever the temporary thumbnail path is built.
        /// </summary>
        private const string TempFileNameExtension = ".tmp";

        #endregion Private Fields
    }
}
