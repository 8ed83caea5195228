/*
 * Hosts either a given control or a tab control built from setup pages in a modal window with a
 * configurable button bar. The constructor chooses which fixed buttons show, and each fixed
 * button's click records Result before closing. A data context that implements IExtendedDialogVM
 * adds command buttons beside the fixed ones, bound to that context.
 */
namespace GALVENO.UI.Services {
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    
    
    public partial class ExtendedDialog : Window {
        
        // Contructor
        public ExtendedDialog(Control content, bool oKContinueButton = false, bool closeButton = false) {
            InitializeComponent();
            
            if (!oKContinueButton) {
                this.OkContinueBtn.Visibility = Visibility.Collapsed;
            }
            
            // Close-only mode hides both OK and Cancel and leaves Close as the sole fixed button;
            // otherwise Close is hidden and OK and Cancel stay.
            if (closeButton) {
                this.OkBtn.Visibility = Visibility.Collapsed;
                this.CancelBtn.Visibility = Visibility.Collapsed;
                this.CloseBtn.Visibility = Visibility.Visible;
            }
            else {
                this.CloseBtn.Visibility = Visibility.Collapsed;
            }
            
            cnt1.Content = content;
            DataContextChanged += this.ExtendedDialog_DataContextChanged;
            // Cancel is the starting value, so a dialog closed without pressing a button reports
            // Cancel.
            this.Result = ExtendedDialog.ResultStatus.Cancel;
        }

        /// <summary>
        /// A dialog over paged setup content (158's preferences): each page a tab headed by its name.
        /// </summary>
        public ExtendedDialog(GALVENO.UI.Services.Setup.IPagedSetupContentController pages, bool oKContinueButton = false, bool closeButton = false)
            : this(CreatePages(pages), oKContinueButton, closeButton) {
        }

        private static Control CreatePages(GALVENO.UI.Services.Setup.IPagedSetupContentController pages) {
            TabControl tabs = new TabControl();
            // Tabs follow the order in which GetPages yields pages, with the key as the header and
            // the control as the tab's content; an empty set gives an empty tab control.
            foreach (KeyValuePair<string, Control> page in pages.GetPages()) {
                tabs.Items.Add(new TabItem { Header = page.Key, Content = page.Value });
            }
            return tabs;
        }

        public enum ResultStatus {
            
            OK,
            
            Cancel,
            
            OkAndContinue,

            /// <summary>OK, under the name 158's preferences dialog reads it by.</summary>
            Ok = OK,
        }

        /// <summary>The dialog's header, shown as its title (075's settings command sets it).</summary>
        public object Header {
            get { return this.Title; }
            // Title is a string, so a header object is stored as its ToString text and null clears
            // the title; reading returns that string, not the original object.
            set { this.Title = value == null ? null : value.ToString(); }
        }

        public ExtendedDialog.ResultStatus Result {
            get;
            private set;
        }
        
        private void OkContinueBtn_Click(object sender, RoutedEventArgs e) {
            this.Result = ExtendedDialog.ResultStatus.OkAndContinue;
            this.Close();
        }
        
        private void OkBtn_Click(object sender, RoutedEventArgs e) {
            this.Result = ExtendedDialog.ResultStatus.OK;
            this.Close();
        }
        
        private void CancelBtn_Click(object sender, RoutedEventArgs e) {
            this.Result = ExtendedDialog.ResultStatus.Cancel;
            this.Close();
        }
        
        private void ExtendedDialog_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e) {
            if (e.NewValue is IExtendedDialogVM) {
                RegisterButtons((e.NewValue as IExtendedDialogVM));
            }
        }
        
        private void RegisterButtons(IExtendedDialogVM iExtendedDialogVM) {
            // Buttons generated for a previous view model are removed first, so switching data
            // contexts does not pile up buttons.
            UnregisterButtons();
            int num = 1;
            foreach (ButtonDefinition button in iExtendedDialogVM.ButtonsDefinition) {
                Button localBtn = new Button();
                // Names run genBtn1, genBtn2 and so on in definition order, which keeps them
                // distinct from the four fixed button names that UnregisterButtons spares.
                localBtn.Name = "genBtn" + num.ToString();
                num++;
                localBtn.Content = button.Caption;
                // The binding has no explicit source, so the Command is looked up under that
                // property name on the button's inherited data context.
                Binding localBinding = new Binding(button.CommandPropertyName);
                localBtn.SetBinding(Button.CommandProperty, localBinding);
                ButtonBar.Children.Add(localBtn);
            }
        }
        
        private void UnregisterButtons() {
            // Buttons are collected first and removed in a second loop, because removing from
            // Children while enumerating it would throw.
            List<Button> remBtns = new List<Button>();
            foreach (Button child in ButtonBar.Children) {
                if (((child != null) && ((((child.Name != "CancelBtn") && (child.Name != "OkContinueBtn")) && (child.Name != "OkBtn")) 
                            && (child.Name != "CloseBtn")))) {
                    remBtns.Add(child);
                }
            }
            
            foreach (Button child in remBtns) {
                ButtonBar.Children.Remove(child);
            }
        }
    }

    /// <summary>
    /// Strature for description additional buttons
    /// </summary>
    public struct ButtonDefinition {
        public string Caption; /*!< Field by caption */
        public string CommandPropertyName; /*!< Names of command interface object */

        public ButtonDefinition(string caption, string commandName) {
            Caption = caption;
            CommandPropertyName = commandName;
        }

        /// <summary>
        /// No buttons beside the dialog's own OK and Cancel (158's preferences dialog).
        /// </summary>
        public static IList<ButtonDefinition> CreateOKCancelDialogButtons() {
            // Returns a fresh empty list on each call, so a caller may add to it without affecting
            // any other caller.
            return new List<ButtonDefinition>();
        }
    }
}
