// Stand-in for CefSharp's plain types: menu commands, print settings, script answers and event arguments.
using System;

namespace CefSharp
{
    public enum CefMenuCommand
    {
        Back = 100,
        Forward = 101,
        Reload = 102,
        ReloadNoCache = 103,
        StopLoad = 104,
        Undo = 110,
        Redo = 111,
        Cut = 112,
        Copy = 113,
        Paste = 114,
        SelectAll = 117,
        Find = 130,
        Print = 131,
        ViewSource = 132,
        AddToDictionary = 206,
    }

    [Flags]
    public enum CefEventFlags
    {
        None = 0,
    }

    public enum CefPdfPrintMarginType
    {
        Default = 0,
    }

    public class PdfPrintSettings
    {
        public CefPdfPrintMarginType MarginType { get; set; }

        public int MarginTop { get; set; }

        public int MarginBottom { get; set; }

        public int MarginLeft { get; set; }

        public int MarginRight { get; set; }

        public bool BackgroundsEnabled { get; set; }
    }

    public class JavascriptResponse
    {
        public bool Success { get; set; }

        public object Result { get; set; }

        public string Message { get; set; }
    }

    public class BindingOptions
    {
        public static BindingOptions DefaultBinder => new BindingOptions();
    }

    /// <summary>A file handed to the browser by a scheme handler, with its MIME type.</summary>
    public class ResourceHandler : IResourceHandler
    {
        public string FilePath { get; private set; }

        public static ResourceHandler FromFilePath(string fileName, string mimeType) =>
            new ResourceHandler { FilePath = fileName };
    }

    public class FrameLoadEndEventArgs : EventArgs
    {
        public FrameLoadEndEventArgs(IFrame frame)
        {
            this.Frame = frame;
        }

        public IFrame Frame { get; }
    }

    public class LoadErrorEventArgs : EventArgs
    {
        public LoadErrorEventArgs(string errorText)
        {
            this.ErrorText = errorText;
        }

        public string ErrorText { get; }
    }
}

namespace CefSharp.Event
{
    public class JavascriptBindingEventArgs : EventArgs
    {
        public JavascriptBindingEventArgs(IJavascriptObjectRepository objectRepository, string name)
        {
            this.ObjectRepository = objectRepository;
            this.ObjectName = name;
        }

        public IJavascriptObjectRepository ObjectRepository { get; }

        public string ObjectName { get; }
    }
}

namespace CefSharp.JavascriptBinding
{
    /// <summary>Gives .NET member names to scripts with a lower-case first letter.</summary>
    public class CamelCaseJavascriptNameConverter : IJavascriptNameConverter
    {
    }
}
