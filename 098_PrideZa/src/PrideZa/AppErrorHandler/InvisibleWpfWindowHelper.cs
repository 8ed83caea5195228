/*
 * Shows a transparent, borderless 1x1 window at the top-left corner, kept out of the taskbar, for
 * as long as the helper lives. Disposing it closes the window.
 */
namespace PrideZa.AppErrorHandler
{
    using System;
    using System.Windows;
    using System.Windows.Media;

    public class InvisibleWpfWindowHelper : IDisposable
    {
        private Window wpfWindow;

        public InvisibleWpfWindowHelper()
        {
            wpfWindow = new Window
            {
                AllowsTransparency = true,
                Background = Brushes.Transparent,
                WindowStyle = WindowStyle.None,
                Top = 0,
                Left = 0,
                Width = 1,
                Height = 1,
                ShowInTaskbar = false,
            };
            wpfWindow.Show();
        }

        /// <summary>
        /// Dispose closes the window directly. The finalizer, which runs on another thread, posts
        /// the close to the window's dispatcher instead. Nulling the field makes repeated calls do
        /// nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (wpfWindow != null)
            {
                if (disposing)
                {
                    wpfWindow.Close();
                }
                else
                {
                    wpfWindow.Dispatcher.BeginInvoke(new Action(wpfWindow.Close));
                }

                wpfWindow = null;
            }
        }

        ~InvisibleWpfWindowHelper()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
