using CefSharp;
using System;

namespace PrideZa.WebBrowser.Html
{
	/// <summary>
	/// Implements pdf print callback interface. Contains an event PrintFinished,
	/// which is used in the print preview
	/// </summary>
	internal class PrintPreviewCallback : IPrintToPdfCallback, IDisposable
	{
		public string FilePath { get; set; }

		public bool IsDisposed { get; private set; }

		public PrintPreviewCallback(string filePath)
		{
			this.FilePath = filePath;
		}

		public void Dispose()
		{
			this.IsDisposed = true;
		}

		public event EventHandler<EventArgs> PrintFinished;

		public void OnPdfPrintFinished(string path, bool ok)
		{
			PrintFinished?.Invoke(this, EventArgs.Empty);
		}
	}
}
