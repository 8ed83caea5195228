// Stand-in for CefSharp's interfaces that the parts implement or are handed.
using System.Threading.Tasks;

namespace CefSharp
{
    public interface IWebBrowser
    {
        string Address { get; }

        void Load(string url);
    }

    public interface IBrowser
    {
        IFrame FocusedFrame { get; }

        IBrowserHost GetHost();

        void GoBack();

        void GoForward();

        void StopLoad();

        void Reload(bool ignoreCache = false);
    }

    public interface IBrowserHost
    {
        void Print();

        void Find(int identifier, string searchText, bool forward, bool matchCase, bool findNext);

        void AddWordToDictionary(string word);

        void PrintToPdf(string path, PdfPrintSettings settings, IPrintToPdfCallback callback);
    }

    public interface IFrame
    {
        bool IsMain { get; }

        void Undo();

        void Redo();

        void Cut();

        void Copy();

        void Paste();

        void SelectAll();

        void ViewSource();

        void ExecuteJavaScriptAsync(string code);

        Task<JavascriptResponse> EvaluateScriptAsync(string script);
    }

    public interface IRequest
    {
        string Url { get; }
    }

    public interface IResourceHandler
    {
    }

    public interface ISchemeHandlerFactory
    {
        IResourceHandler Create(IBrowser browser, IFrame frame, string schemeName, IRequest request);
    }

    public interface IPrintToPdfCallback
    {
        void OnPdfPrintFinished(string path, bool ok);
    }

    public interface IContextMenuParams
    {
        string SelectionText { get; }

        string MisspelledWord { get; }
    }

    public interface IMenuModel
    {
        int Count { get; }

        bool Clear();

        bool AddSeparator();

        bool AddItem(CefMenuCommand commandId, string label);

        string GetLabelAt(int index);

        CefMenuCommand GetCommandIdAt(int index);

        bool IsEnabledAt(int index);
    }

    public interface IRunContextMenuCallback
    {
        bool IsDisposed { get; }

        void Cancel();
    }

    public interface IContextMenuHandler
    {
        void OnBeforeContextMenu(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IContextMenuParams parameters, IMenuModel model);

        bool OnContextMenuCommand(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IContextMenuParams parameters, CefMenuCommand commandId, CefEventFlags eventFlags);

        void OnContextMenuDismissed(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame);

        bool RunContextMenu(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IContextMenuParams parameters, IMenuModel model, IRunContextMenuCallback callback);
    }

    public interface IJavascriptNameConverter
    {
    }

    public interface IJavascriptObjectRepository
    {
        IJavascriptNameConverter NameConverter { get; set; }

        event System.EventHandler<Event.JavascriptBindingEventArgs> ResolveObject;

        void Register(string name, object objectToBind, bool isAsync = false, BindingOptions options = null);

        bool UnRegister(string name);
    }
}
