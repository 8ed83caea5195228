/*
 * Declares the members an HTML control exposes: report URLs, the current Uri, navigation,
 * printing, print preview, save-as and header/footer restore.
 */
using System;

namespace PrideZa.WebBrowser.Html
{
    /// <summary>
    /// This interface represents public methods of HtmlControl
    /// </summary>
    public interface IHtmlControl
    {
        string ReportUrl { get; set; }
        string ReportWithHeaderUrl { get; set; }
        Uri Url { get; set; }
        void Navigate(string source);
        void ShowPrintDialog();
        void ShowSaveAsDialog(string subApp);
        void ShowPrintPreviewDialog();
        void RestoreHeaderFooter();
    }
}
