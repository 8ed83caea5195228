// Stand-in for Telerik UI for WPF: a window's content with a header; Show and ShowDialog put it in
// a WPF Window (owned by the window of Owner), PreviewClosed may cancel closing, and Closed reports
// the DialogResult.
using System;
using System.Windows;
using System.Windows.Controls;

namespace Telerik.Windows.Controls
{
    public class RadWindow : HeaderedContentControl
    {
        private Window host;

        public event EventHandler<WindowPreviewClosedEventArgs> PreviewClosed;

        public event EventHandler<WindowClosedEventArgs> Closed;

        public ContentControl Owner { get; set; }

        public bool? DialogResult { get; set; }

        public WindowStartupLocation WindowStartupLocation { get; set; }

        public void Show() => Open(false);

        public void ShowDialog() => Open(true);

        public void Close() => host?.Close();

        private void Open(bool modal)
        {
            if (host != null)
            {
                host.Activate();
                return;
            }
            host = new Window
            {
                Content = this,
                Title = Header?.ToString() ?? string.Empty,
                SizeToContent = SizeToContent.WidthAndHeight,
                WindowStartupLocation = WindowStartupLocation,
            };
            Window ownerWindow = Owner as Window ?? (Owner == null ? null : Window.GetWindow(Owner));
            if (ownerWindow != null && ownerWindow.IsLoaded)
                host.Owner = ownerWindow;
            host.Closing += (s, e) =>
            {
                var args = new WindowPreviewClosedEventArgs();
                PreviewClosed?.Invoke(this, args);
                if (args.Cancel == true)
                    e.Cancel = true;
            };
            host.Closed += (s, e) =>
            {
                host.Content = null;
                host = null;
                Closed?.Invoke(this, new WindowClosedEventArgs { DialogResult = DialogResult });
            };
            if (modal)
                host.ShowDialog();
            else
                host.Show();
        }
    }
}
