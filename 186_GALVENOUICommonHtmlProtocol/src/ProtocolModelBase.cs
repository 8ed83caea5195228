using System.Globalization;
using System.Threading;

namespace GALVENO.UI.Common.HtmlProtocol
{
    /// <summary>
    /// Base of the HTML report models: the folder the report and its pictures are written to and
    /// the culture its values are formatted in (the user interface's culture unless set).
    /// </summary>
    public abstract class ProtocolModelBase
    {
        protected ProtocolModelBase(string outputDir)
        {
            this.OutputDir = outputDir;
            this.RequiredCulture = Thread.CurrentThread.CurrentUICulture;
        }

        public string OutputDir { get; protected set; }

        public CultureInfo RequiredCulture { get; set; }
    }
}
