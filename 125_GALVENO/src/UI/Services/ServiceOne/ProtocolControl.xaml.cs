/*
 * Shows a generated HTML protocol in a hosted WinForms WebBrowser. Assigning Protocol renders it
 * to Protocol.html in the model's output directory and navigates there. Print and PrintPreview
 * first overwrite Internet Explorer's page-setup header and footer in the registry and keep the
 * previous values in two fields. RestoreHeaderFooter writes those values back, so callers should
 * invoke it once printing is done.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using GALVENO.UI.Services.ServiceOne.HtmlProtocol;
using Microsoft.Win32;

namespace GALVENO.UI.Services.ServiceOne
{
    /// <summary>
    /// Interaction logic for ProtocolControl.xaml
    /// </summary>
    public partial class ProtocolControl : UserControl
    {
        #region Fields

        /// <summary>
        /// Identifies the Protocol dependency property.
        /// </summary>
        public static readonly DependencyProperty ProtocolProperty =
            DependencyProperty.Register("Protocol", typeof(Protocol), typeof(ProtocolControl), new FrameworkPropertyMetadata(null, OnProtocolChange));

        /// <summary>
        /// Internet Explorer's page-setup values in the current user's hive, which the WebBrowser
        /// control reads for printed headers and footers.
        /// </summary>
        const string pageSetupRegistry = @"HKEY_CURRENT_USER\Software\Microsoft\Internet Explorer\PageSetup";
        const string headerNameRegistry = "header";
        const string footerNameRegistry = "footer";
        /// <summary>
        /// Values saved by SetHeaderFooter before it overwrites them. Null means there is nothing
        /// for RestoreHeaderFooter to write back.
        /// </summary>
        object headerTemp;
        object footerTemp;
        #endregion

        #region Constructors
        public ProtocolControl()
        {
            InitializeComponent();
            this.browserHost.Child = new System.Windows.Forms.WebBrowser();
        }
        #endregion

        #region Properties

        public Protocol Protocol
        {
            get { return (Protocol)GetValue(ProtocolProperty); }
            set { SetValue(ProtocolProperty, value); }
        }

        /// <summary>
        /// Reads CompanyName from a vendor subkey under HKEY_LOCAL_MACHINE. It returns an empty
        /// string when the subkey is missing; otherwise it returns whatever GetValue yields, which
        /// is null when the value is absent.
        /// </summary>
        private string LicenceName
        {
            get
            {//CompanyName
                string Company = string.Empty;
                string keyName = @"Software\Example Vendor\";

                // Opening the registry key
                Microsoft.Win32.RegistryKey rk = Microsoft.Win32.Registry.LocalMachine;

                // Open a subKey as read-only
                Microsoft.Win32.RegistryKey sk1 = rk.OpenSubKey(keyName);

                // If the RegistrySubKey doesn't exist -> (null)
                if (sk1 != null)
                {
                    Company = (String)sk1.GetValue("CompanyName");
                    sk1.Close();
                }
                return Company;
            }
        }
        #endregion

        #region Methods

        public void Print()
        {
            // The header and footer must be in the registry before the dialog opens so the
            // printout picks them up.
            this.SetHeaderFooter();
            System.Windows.Forms.WebBrowser browser = this.browserHost.Child as System.Windows.Forms.WebBrowser;
            browser.ShowPrintDialog();
        }

        public void PrintPreview()
        {
            this.SetHeaderFooter();
            System.Windows.Forms.WebBrowser browser = this.browserHost.Child as System.Windows.Forms.WebBrowser;
            browser.ShowPrintPreviewDialog();
        }

        public void SaveAs()
        {
            System.Windows.Forms.WebBrowser browser = this.browserHost.Child as System.Windows.Forms.WebBrowser;
            browser.ShowSaveAsDialog();
        }


        /// <summary>
        /// Writes back only the values that were saved. Each field is cleared afterwards, so a
        /// second call does nothing.
        /// </summary>
        public void RestoreHeaderFooter()
        {
            if (this.headerTemp != null)
            {
                Microsoft.Win32.Registry.SetValue(pageSetupRegistry, headerNameRegistry, this.headerTemp.ToString(), RegistryValueKind.String);
                this.headerTemp = null;
            }

            if (this.footerTemp != null)
            {
                object value = Microsoft.Win32.Registry.GetValue(pageSetupRegistry, footerNameRegistry, null);
                Microsoft.Win32.Registry.SetValue(pageSetupRegistry, footerNameRegistry, this.footerTemp.ToString(), RegistryValueKind.String);
                this.footerTemp = null;
            }
        }
        private void SetHeaderFooter()
        {
            this.headerTemp = Microsoft.Win32.Registry.GetValue(pageSetupRegistry, headerNameRegistry, null);
            this.footerTemp = Microsoft.Win32.Registry.GetValue(pageSetupRegistry, footerNameRegistry, null);

            Microsoft.Win32.Registry.SetValue(pageSetupRegistry, headerNameRegistry, "", RegistryValueKind.String);
            // With a CompanyName of X this yields "Licence:X &b&d &T&b&p/&P"; the ampersand codes
            // are left for the browser's page setup to expand.
            string footerText = string.Format("{0}:{1} &b&d &T&b&p/&P", "Licence", this.LicenceName);
            Microsoft.Win32.Registry.SetValue(pageSetupRegistry, footerNameRegistry, footerText, RegistryValueKind.String);
        }

        private static void OnProtocolChange(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            ProtocolControl host = source as ProtocolControl;
            // This compares references, so assigning the same Protocol instance again does not
            // regenerate the page.
            if (e.OldValue != e.NewValue)
            {
                string outName = string.Empty;
                // For null, or any value that is not a Protocol, outName stays empty and the
                // browser is navigated to an empty string.
                if (e.NewValue is Protocol)
                {
                    string content= ((Protocol)(e.NewValue)).CreateHtml();
                    // The support files are copied into the output directory before the HTML is
                    // written there, so Protocol.html ends up beside them.
                    Common.HtmlProtocol.Helpers.ProtocolHelpersCs.CopyFiles(((Protocol)(e.NewValue)).Model.OutputDir, false);
                    outName = System.IO.Path.Combine(((Protocol)(e.NewValue)).Model.OutputDir, "Protocol.html");
                    File.WriteAllText(outName, content);
                }
                System.Windows.Forms.WebBrowser browser = host.browserHost.Child as System.Windows.Forms.WebBrowser;
                browser.Navigate(outName);
            }
        }
        #endregion
    }
}
