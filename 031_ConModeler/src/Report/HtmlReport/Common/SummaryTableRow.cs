using ConModeler.ConnectionPlugIn;
using SyneLin.WsBase.Converters;
using ConModeler.ConnectionPlugIn.DataContract;
using ConModeler.ConnectionPlugIn.Tools;
using System.Linq;
using System.Threading;


namespace ConModeler.Report.HtmlReport.Common
{
    /// <summary>
    /// Row of summary table. Its items define its content
    /// </summary>
    internal class SummaryTableRow
    {
        SummaryCheckResData mySummaryRes;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="summaryRes"></param>
        public SummaryTableRow(SummaryCheckResData summaryRes)
        {
            this.mySummaryRes = summaryRes;
        }

        /// <summary>
        /// Name of the check 
        /// </summary>
        public string Name => mySummaryRes.Name;

        /// <summary>
        /// Results
        /// </summary>
        public string UnityCheckMessage => mySummaryRes.UnityCheckMessage();

        /// <summary>
        /// Check value of corresponding check
        /// </summary>
        public double CheckValue => mySummaryRes.CheckValue;

        /// <summary>
        /// The status of check (defines cell color)
        /// </summary>
        public string CheckStatus
        {
            get
            {
                // For these contexts the status cell is left empty, so it gets no status color.
                SummaryCheckResData.Context[] emptyCheckStatusList = {
                    SummaryCheckResData.Context.AllPlatesInBearing,
                    SummaryCheckResData.Context.AllPlatesInYield,
                    SummaryCheckResData.Context.Cost,
                    SummaryCheckResData.Context.PlatesDeformation,
                    SummaryCheckResData.Context.WeldDeformation
                };

                if (emptyCheckStatusList.Contains(mySummaryRes.CheckContext))
                {
                    return string.Empty;
                }

                // The status text follows the current thread culture, not the culture required by
                // the report.
                return (new CheckStatusConverter().Convert(mySummaryRes.CheckStatus, typeof(string), null, Thread.CurrentThread.CurrentCulture)).ToString();
            }
        }
    }
}
