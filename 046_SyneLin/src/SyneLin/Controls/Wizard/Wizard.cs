using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;

namespace SyneLin.Controls
{
    /// <summary>
    /// The window of a wizard: it shows the controller's pages one by one, Back and Next go to the
    /// page before and after (past the last page Next finishes), Finish ends it through the
    /// controller and Cancel closes it. The callback gets how it ended.
    /// </summary>
    public class Wizard : Window
    {
        private readonly IWizardController controller;
        private readonly Action<WizardArgs> onClose;
        private readonly ContentControl page = new ContentControl();
        private bool? result;
        private bool confirmCancel;

        public Wizard(IWizardController controller, IntPtr owner, Action<WizardArgs> onClose)
        {
            this.controller = controller;
            this.onClose = onClose;
            this.Title = controller.Title;
            this.SizeToContent = SizeToContent.WidthAndHeight;
            this.WindowStartupLocation = owner == IntPtr.Zero ? WindowStartupLocation.CenterScreen : WindowStartupLocation.CenterOwner;
            if (owner != IntPtr.Zero)
                new WindowInteropHelper(this).Owner = owner;

            var back = new Button { Content = "< Back", Margin = new Thickness(4), MinWidth = 80 };
            var next = new Button { Content = "Next >", Margin = new Thickness(4), MinWidth = 80 };
            var finish = new Button { Content = "Finish", Margin = new Thickness(4), MinWidth = 80 };
            var cancel = new Button { Content = "Cancel", Margin = new Thickness(4), MinWidth = 80 };
            back.Click += (s, e) => this.controller.BackPage(this.ActualId, p => this.ShowPage(p));
            next.Click += (s, e) => this.controller.NextPage(this.ActualId, p =>
            {
                if (p == null)
                    this.FinishWizard();
                else
                    this.ShowPage(p);
            });
            finish.Click += (s, e) => this.FinishWizard();
            cancel.Click += (s, e) => this.CancelWizard();

            var buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            buttons.Children.Add(back);
            buttons.Children.Add(next);
            buttons.Children.Add(finish);
            buttons.Children.Add(cancel);
            var body = new DockPanel();
            DockPanel.SetDock(buttons, Dock.Bottom);
            body.Children.Add(buttons);
            body.Children.Add(this.page);
            this.Content = body;
        }

        private string ActualId => this.controller.ActPage?.Id ?? string.Empty;

        /// <summary>
        /// Opens the wizard on its first page, modal (it returns when the wizard is closed) or not.
        /// With confirmCancel, Cancel asks before it closes; topMost keeps it above other windows.
        /// </summary>
        public void Show(bool modal, bool confirmCancel, bool topMost)
        {
            this.confirmCancel = confirmCancel;
            this.Topmost = topMost;
            this.controller.NextPage(string.Empty, p => this.ShowPage(p));
            if (modal)
                this.ShowDialog();
            else
                this.Show();
        }

        private void ShowPage(IWizardPage next)
        {
            if (next == null)
                return;
            this.controller.ActPage = next;
            this.page.Content = next;
        }

        private void FinishWizard()
        {
            if (!this.controller.Finish())
                return;
            this.result = true;
            this.Close();
        }

        private void CancelWizard()
        {
            if (this.confirmCancel && MessageBox.Show(this, "Cancel the wizard?", this.Title, MessageBoxButton.YesNo) != MessageBoxResult.Yes)
                return;
            this.result = false;
            this.Close();
        }

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            this.onClose?.Invoke(new WizardArgs { Result = this.result ?? false });
        }
    }
}
