// Stand-in for CefSharp's off-screen browser: keeps the address that it is given and the objects
// registered for its scripts; it counts as created once CreateBrowser is called.
using System;
using System.Threading.Tasks;

namespace CefSharp.OffScreen
{
    public class ChromiumWebBrowser : IWebBrowser, IDisposable
    {
        private readonly BrowserCore core;
        private string address;

        public ChromiumWebBrowser(string address = "", bool automaticallyCreateBrowser = true)
        {
            this.core = new BrowserCore(this.OnLoaded);
            this.address = address;
            if (automaticallyCreateBrowser)
            {
                this.CreateBrowser();
            }
        }

        public event EventHandler<FrameLoadEndEventArgs> FrameLoadEnd;

        public string Address => this.address;

        public bool IsBrowserInitialized { get; private set; }

        public IJavascriptObjectRepository JavascriptObjectRepository { get; } = new JavascriptObjectRepository();

        public void CreateBrowser()
        {
            if (!this.IsBrowserInitialized)
            {
                this.IsBrowserInitialized = true;
                this.core.Navigate(this.address);
            }
        }

        public void Load(string url)
        {
            if (this.IsBrowserInitialized)
            {
                this.core.Navigate(url);
            }
            else
            {
                this.address = url;
            }
        }

        public IBrowser GetBrowser() => this.core;

        public Task<string> GetSourceAsync() => this.core.GetSourceAsync();

        public void Dispose()
        {
            this.IsBrowserInitialized = false;
        }

        private void OnLoaded(string url)
        {
            this.address = url;
            this.FrameLoadEnd?.Invoke(this, new FrameLoadEndEventArgs(this.core));
        }
    }
}
