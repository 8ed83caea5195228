namespace SyneLin.WsLibCssService.Gcss.Report.Views
{
    [System.CodeDom.Compiler.GeneratedCode("RazorGenerator", "1.2.0.0")]
    internal class StressResults
    {
        public static System.Web.WebPages.HelperResult WriteStressPointsTable() {
            return new System.Web.WebPages.HelperResult(__razor_helper_writer => {
            });
        }
    }
}
