using System;
using CefSharp;

namespace PrideZa.WebBrowser.Html
{
    /// <summary>
    /// Implements the callback for pdf print. Contains an event PrintToPdfFinished wich is
    /// used in the PrintToPdf method
    /// </summary>
    internal class PrintToPdfCallback : IPrintToPdfCallback, IDisposable
    {
        public string FilePath { get; set; }
        public bool IsDisposed { get; private set; }

        public PrintToPdfCallback(string filePath)
        {
            FilePath = filePath;
        }

        public void Dispose()
        {
            IsDisposed = true;
        }


        public event EventHandler<EventArgs> PrintToPdfFinished;

        public void OnPdfPrintFinished(string path, bool ok)
        {
            PrintToPdfFinished?.Invoke(this, EventArgs.Empty);
        }
    }
}
