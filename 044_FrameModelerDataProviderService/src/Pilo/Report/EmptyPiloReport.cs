namespace FrameModeler.DataProviderService.Pilo.Report
{
    using System.Linq;
    using System.Text;
    using System.Web;
    using System.Web.WebPages;
    using RazorGenerator.Templating;
    using SyneLin.PiloModeler;
    using PrideZa.ReportTools.Html;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "1.5.4.0")]
    internal partial class EmptyPiloReport : RazorGenerator.Templating.RazorTemplateBase
    {
#line hidden
        public EmptyPiloReport()
        {
        }

        public SyneLin.PiloModeler.PiloReportData Model
        {
            get;
            set;
        }

        public override void Execute()
        {
WriteLiteral(new System.Text.StringBuilder(6320)
.Append("\r\n\r\n<div class=\"report-image\">\r\n    <div class=\"report-image-logo\">\r\n\t\t<img widt" +
"h=\"845\" height=\"31\" src=\"")
.ToString());

WriteLiteral(new System.Text.StringBuilder(1729)
.Append("\" />\r\n    </div>\r\n</div>\r\n\r\n<div class=\"report-pilo-header\">\r\n    <div style=\"page-br" +
"eak-after: avoid; margin-bottom: 360px;\">\r\n        <div style=\"margin-top: 570px;" +
" margin-left: 50px;\">\r\n             ")
.ToString());

WriteLiteral(new System.Text.StringBuilder(7912)
.Append("\r\n        </div>\r\n    </div>\r\n</div>\r\n\r\n<div class=\"report-presentation-page\"></div>\r\n\r" +
"\n")
.ToString());


            
            #line 24 "Pilo/Report/Reports/EmptyPiloReport.cshtml"
Write(Html.Raw(Model.Payload.PilesMoments.FrontElevationImage));

            
            #line default
            #line hidden
WriteLiteral(new System.Text.StringBuilder(8296)
.Append("\r\n\r\n\r\n\r\n\r\n\r\n<style>\r\n    @media print {\r\n        .report-pilo-header {\r\n            dis" +
"play: none;\r\n        }\r\n    }\r\n</style>\n")
.ToString());

        }
    }
}
