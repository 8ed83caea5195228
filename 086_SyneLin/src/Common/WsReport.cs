using System;
using System.IO;
using System.Text;
using System.Threading;
using System.Web;
using GALVENO.UI.Common.HtmlProtocol;
using SyneLin.WsLib;
using Unity;

namespace SyneLin.Common
{
    /// <summary>
    /// A report service whose report is one HTML document made from the client's report data
    /// <typeparamref name="D"/> (<see cref="WsDalReport{T, D}"/> sends it serialized): the derived
    /// report writes the HTML, this class puts it into the report's own folder.
    /// </summary>
    public abstract class WsReport<D> : IWsReport where D : class
    {
        private IWsCallback myWsCallback;

        /// <summary>Gets or sets the folder the service writes its reports into, one subfolder a report.</summary>
        [Dependency("TempDirReport")]
        public string ReportDirectory { get; set; }

        /// <summary>Gets or sets the service the report tells its progress to; its cancellation cancels the report.</summary>
        [OptionalDependency]
        public IWsCallback MyWsCallback
        {
            get { return myWsCallback; }
            set
            {
                if (myWsCallback != null)
                {
                    myWsCallback.CancellationEvent -= OnCancellation;
                }

                myWsCallback = value;
                if (myWsCallback != null)
                {
                    myWsCallback.CancellationEvent += OnCancellation;
                }
            }
        }

        /// <summary>Gets the source that cancels the report being created.</summary>
        protected CancellationTokenSource CancellationTokenSrc { get; private set; } = new CancellationTokenSource();

        /// <summary>Creates the report <paramref name="reportId"/>: its HTML document in the report's folder.</summary>
        public virtual DocumentIdentifierData CreateReport(GuidParam reportId, byte[] data)
        {
            string outputDir = Path.Combine(ReportDirectory, reportId.Value.ToString());
            Directory.CreateDirectory(outputDir);
            if (CancellationTokenSrc.IsCancellationRequested)
            {
                CancellationTokenSrc = new CancellationTokenSource();
            }

            string html = CreateHtml(outputDir, DataSerializer<D>.ReadBIN(data));
            string path = Path.Combine(outputDir, "report.html");
            File.WriteAllText(path, html ?? string.Empty, Encoding.UTF8);
            return new DocumentIdentifierData { Id = reportId.Value.ToString(), Path = path, Url = new Uri(Path.GetFullPath(path)).AbsoluteUri, IsTemporary = true };
        }

        /// <summary>Runs an action of the report by its name; the base report has none.</summary>
        public virtual void InvokeAction(StringParam actionName, object[] parameters)
        {
        }

        /// <summary>Deletes the folder of the report <paramref name="reportId"/>.</summary>
        public virtual void DeleteReport(GuidParam reportId)
        {
            string dir = Path.Combine(ReportDirectory, reportId.Value.ToString());
            if (Directory.Exists(dir))
            {
                Directory.Delete(dir, true);
            }
        }

        /// <summary>The report's HTML document, made from <paramref name="data"/>; its pictures go into <paramref name="outputDir"/>.</summary>
        protected abstract string CreateHtml(string outputDir, D data);

        /// <summary>Writes the page header and footer of the report into <paramref name="outputDir"/> and returns its file name.</summary>
        protected virtual string CreateHeaderFooterPage(string outputDir, IHeaderFooterViewModel headerFooterVM)
        {
            const string fileName = "ReportHeader.html";
            var html = new StringBuilder("<!DOCTYPE html><html><head><meta charset=\"utf-8\"/></head><body><table style=\"width:100%\"><tr>");
            html.Append($"<td>{HttpUtility.HtmlEncode(headerFooterVM.ProjectName)}</td><td>{HttpUtility.HtmlEncode(headerFooterVM.ProjectNumber)}</td><td>{HttpUtility.HtmlEncode(headerFooterVM.Author)}</td>");
            html.Append($"<td><img src=\"{HttpUtility.HtmlAttributeEncode(headerFooterVM.IdeaLogoFileName)}\"/></td></tr></table></body></html>");
            File.WriteAllText(Path.Combine(outputDir, fileName), html.ToString(), Encoding.UTF8);
            return fileName;
        }

        private void OnCancellation(object sender, EventArgs e)
        {
            CancellationTokenSrc.Cancel();
        }
    }
}
