using CefSharp;
using System;

namespace PrideZa.WebBrowser.Html
{
	/// <summary>
	/// Implements the callback for pdf print. Contains an event PrintDialogFinished, which
	/// is used in the print dialog
	/// </summary>
	internal class PrintDialogCallback : IPrintToPdfCallback, IDisposable
	{
		public string FilePath { get; set; }

		public bool IsDisposed { get; private set; }

		public PrintDialogCallback(string filePath)
		{
			this.FilePath = filePath;
		}

		public void Dispose()
		{
			this.IsDisposed = true;
		}

		public event EventHandler<EventArgs> PrintDialogFinished;

		public void OnPdfPrintFinished(string path, bool ok)
		{
			PrintDialogFinished?.Invoke(this, EventArgs.Empty);
		}
	}
}
