// Stand-in for CefSharp's browser, shared by the WPF and the off-screen control: it keeps the
// address or HTML that it is given, with a history to go back and forward in. It renders nothing
// and runs no script: printing, finding, spelling and editing commands find no page to act on,
// a script is answered with a failure, and a PDF print reports that nothing was printed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading.Tasks;

namespace CefSharp
{
    internal sealed class BrowserCore : IBrowser, IBrowserHost, IFrame
    {
        private readonly List<string> history = new List<string>();
        private readonly Action<string> loaded;
        private int current = -1;

        public BrowserCore(Action<string> loaded)
        {
            this.loaded = loaded;
        }

        public string Url => this.current >= 0 ? this.history[this.current] : null;

        public IFrame FocusedFrame => this;

        public bool IsMain => true;

        public void Navigate(string url)
        {
            this.history.RemoveRange(this.current + 1, this.history.Count - this.current - 1);
            this.history.Add(url);
            this.current = this.history.Count - 1;
            this.loaded(url);
        }

        public IBrowserHost GetHost() => this;

        public void GoBack()
        {
            if (this.current > 0)
            {
                this.loaded(this.history[--this.current]);
            }
        }

        public void GoForward()
        {
            if (this.current < this.history.Count - 1)
            {
                this.loaded(this.history[++this.current]);
            }
        }

        public void Reload(bool ignoreCache = false)
        {
            if (this.current >= 0)
            {
                this.loaded(this.Url);
            }
        }

        public void StopLoad()
        {
        }

        public void Print()
        {
        }

        public void Find(int identifier, string searchText, bool forward, bool matchCase, bool findNext)
        {
        }

        public void AddWordToDictionary(string word)
        {
        }

        public void PrintToPdf(string path, PdfPrintSettings settings, IPrintToPdfCallback callback)
        {
            callback?.OnPdfPrintFinished(path, false);
        }

        public void Undo()
        {
        }

        public void Redo()
        {
        }

        public void Cut()
        {
        }

        public void Copy()
        {
        }

        public void Paste()
        {
        }

        public void SelectAll()
        {
        }

        public void ViewSource()
        {
        }

        public void ExecuteJavaScriptAsync(string code)
        {
        }

        public Task<JavascriptResponse> EvaluateScriptAsync(string script) =>
            Task.FromResult(new JavascriptResponse { Success = false, Message = "This browser runs no script." });

        /// <summary>The HTML of the current page: the HTML that was given, or the file that the address names.</summary>
        public Task<string> GetSourceAsync() => Task.Run(() => Source(this.Url));

        internal static string DataUrl(string html, bool base64Encode) =>
            base64Encode
                ? "data:text/html;base64," + Convert.ToBase64String(Encoding.UTF8.GetBytes(html))
                : "data:text/html," + Uri.EscapeDataString(html);

        private static string Source(string url)
        {
            if (string.IsNullOrEmpty(url))
            {
                return string.Empty;
            }

            const string base64 = "data:text/html;base64,";
            const string plain = "data:text/html,";
            if (url.StartsWith(base64, StringComparison.Ordinal))
            {
                return Encoding.UTF8.GetString(Convert.FromBase64String(url.Substring(base64.Length)));
            }

            if (url.StartsWith(plain, StringComparison.Ordinal))
            {
                return Uri.UnescapeDataString(url.Substring(plain.Length));
            }

            string path = Uri.TryCreate(url, UriKind.Absolute, out Uri uri) && uri.IsFile ? uri.LocalPath : url;
            return File.Exists(path) ? File.ReadAllText(path) : string.Empty;
        }
    }

    /// <summary>Keeps the objects registered for the page's scripts by name.</summary>
    internal sealed class JavascriptObjectRepository : IJavascriptObjectRepository
    {
        public IJavascriptNameConverter NameConverter { get; set; }

        public Dictionary<string, object> Objects { get; } = new Dictionary<string, object>();

        public event EventHandler<Event.JavascriptBindingEventArgs> ResolveObject;

        public void Register(string name, object objectToBind, bool isAsync = false, BindingOptions options = null) => this.Objects[name] = objectToBind;

        public bool UnRegister(string name) => this.Objects.Remove(name);
    }
}
