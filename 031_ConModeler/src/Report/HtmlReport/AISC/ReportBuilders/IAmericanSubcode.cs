/*
 * One read-write property lets callers get or set an AmericanSubcode value.
 */
using SyneLin.WsLibCssService;

namespace ConModeler.Report.HtmlReport.AISC.ReportBuilders
{
    public interface IAmericanSubcode
    {
        AmericanSubcode subcode { get; set; }
    }
}
