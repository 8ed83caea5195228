// Stand-in for CefSharp's WPF browser control: keeps the address or HTML that it is given, and
// its zoom level. It counts as initialized once it is loaded into a window.
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace CefSharp.Wpf
{
    public class ChromiumWebBrowser : Control, IWebBrowser, IDisposable
    {
        public static readonly DependencyProperty AddressProperty =
            DependencyProperty.Register(nameof(Address), typeof(string), typeof(ChromiumWebBrowser), new FrameworkPropertyMetadata(null, OnAddressChanged));

        public static readonly DependencyProperty ZoomLevelProperty =
            DependencyProperty.Register(nameof(ZoomLevel), typeof(double), typeof(ChromiumWebBrowser), new FrameworkPropertyMetadata(0.0));

        private static readonly DependencyPropertyKey IsBrowserInitializedKey =
            DependencyProperty.RegisterReadOnly(nameof(IsBrowserInitialized), typeof(bool), typeof(ChromiumWebBrowser), new FrameworkPropertyMetadata(false, OnIsBrowserInitializedChanged));

        public static readonly DependencyProperty IsBrowserInitializedProperty = IsBrowserInitializedKey.DependencyProperty;

        private readonly BrowserCore core;
        private bool navigating;

        public ChromiumWebBrowser()
        {
            this.core = new BrowserCore(this.OnLoaded);
            this.ZoomInCommand = new ZoomCommand(() => this.ZoomLevel += this.ZoomLevelIncrement);
            this.ZoomOutCommand = new ZoomCommand(() => this.ZoomLevel -= this.ZoomLevelIncrement);
            this.ZoomResetCommand = new ZoomCommand(() => this.ZoomLevel = 0);
            this.Loaded += (s, e) =>
            {
                if (!this.IsDisposed)
                {
                    this.SetValue(IsBrowserInitializedKey, true);
                }
            };
        }

        public event DependencyPropertyChangedEventHandler IsBrowserInitializedChanged;

        public event EventHandler<LoadErrorEventArgs> LoadError;

        public event EventHandler<FrameLoadEndEventArgs> FrameLoadEnd;

        public string Address { get => (string)this.GetValue(AddressProperty); set => this.SetValue(AddressProperty, value); }

        public double ZoomLevel { get => (double)this.GetValue(ZoomLevelProperty); set => this.SetValue(ZoomLevelProperty, value); }

        public bool IsBrowserInitialized => (bool)this.GetValue(IsBrowserInitializedProperty);

        public double ZoomLevelIncrement { get; set; } = 0.1;

        public ICommand ZoomInCommand { get; }

        public ICommand ZoomOutCommand { get; }

        public ICommand ZoomResetCommand { get; }

        public IContextMenuHandler MenuHandler { get; set; }

        public bool IsDisposed { get; private set; }

        public void Load(string url) => this.core.Navigate(url);

        public void LoadHtml(string html, bool base64Encode = false) => this.core.Navigate(BrowserCore.DataUrl(html, base64Encode));

        public IBrowser GetBrowser() => this.core;

        public IFrame GetMainFrame() => this.core;

        public void Print() => this.core.Print();

        public Task<JavascriptResponse> EvaluateScriptAsync(string script, TimeSpan? timeout = null) => this.core.EvaluateScriptAsync(script);

        public void Dispose()
        {
            this.IsDisposed = true;
            this.SetValue(IsBrowserInitializedKey, false);
        }

        private static void OnAddressChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var browser = (ChromiumWebBrowser)d;
            if (!browser.navigating && e.NewValue is string url)
            {
                browser.core.Navigate(url);
            }
        }

        private static void OnIsBrowserInitializedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((ChromiumWebBrowser)d).IsBrowserInitializedChanged?.Invoke(d, e);
        }

        private void OnLoaded(string url)
        {
            this.navigating = true;
            this.Address = url;
            this.navigating = false;
            string path = Uri.TryCreate(url, UriKind.Absolute, out Uri uri) && uri.IsFile ? uri.LocalPath : null;
            if (path != null && !System.IO.File.Exists(path))
            {
                this.LoadError?.Invoke(this, new LoadErrorEventArgs("File not found: " + path));
                return;
            }

            this.FrameLoadEnd?.Invoke(this, new FrameLoadEndEventArgs(this.core));
        }

        private sealed class ZoomCommand : ICommand
        {
            private readonly Action execute;

            public ZoomCommand(Action execute)
            {
                this.execute = execute;
            }

            public event EventHandler CanExecuteChanged
            {
                add { }
                remove { }
            }

            public bool CanExecute(object parameter) => true;

            public void Execute(object parameter) => this.execute();
        }
    }
}
