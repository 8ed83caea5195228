/*
 * A window that loads a PDF file into a Telerik PDF viewer and hides or disables printing and
 * copying when shared application flags ask for it. The file is copied into memory with shared
 * read access. If opening fails, the exception message is shown and the viewer stays empty.
 */
using System;
using System.IO;
using System.Windows;
using Telerik.Windows.Documents.Fixed;
using CI.Common;

namespace PrideZa.WebBrowser.Html
{
	public partial class PrintPreview : Window
	{
		public PrintPreview(string fileName)
		{
			InitializeComponent();
			var readStream = new MemoryStream();

			bool fileExist = false;
			fileName = new Uri(fileName).LocalPath;
			try
			{
				using (FileStream fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read))
				{
					fileStream.CopyTo(readStream);
					fileExist = true;
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}

			if (fileExist)
			{
				pdfViewer.DocumentSource = new PdfDocumentSource(readStream);
			}
			// disable printing and copying when required
			CI.Common.DE.Instance.Data.TryGetValue(DataKey.DisablePrint, out object disablePrint);
			CI.Common.DE.Instance.Data.TryGetValue(DataKey.DisableCopy, out object disableCopy);
			bool cpy = disableCopy == null ? false : Convert.ToBoolean(disableCopy);
			bool prin = disablePrint == null ? false : Convert.ToBoolean(disablePrint);

			// Either flag alone disables both printing and copying; a missing key counts as false.
			if (prin || cpy)
			{
				pdfViewerToolBar.HasPrintButton = false;
				pdfViewerToolBar.HasPanTextSelectionGroup = false;

				pdfViewer.CommandDescriptors.PrintCommandDescriptor.IsEnabled = false;
				pdfViewer.CommandDescriptors.CopyCommandDescriptor.IsEnabled = false;
				pdfViewer.CommandDescriptors.SelectAllCommandDescriptor.IsEnabled = false;
				pdfViewer.CommandDescriptors.TextSelectionCommandDescriptorsGroup.IsEnabled = false;

				pdfViewer.CommandDescriptors.CopyCommandDescriptor.IsEnabled = false;
				pdfViewer.CommandDescriptors.AdditionalCommandDescriptorsGroup.IsEnabled = false;
			}
		}
	}
}
