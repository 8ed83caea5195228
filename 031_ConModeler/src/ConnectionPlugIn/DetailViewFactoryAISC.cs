/*
 * Formats AISC check results as HTML by wrapping the preformatted Form text of a result record in
 * a one-cell table followed by a line break. Every method uses DetailViewFactoryEN's Table, Row
 * and Cell helpers, and none builds equations itself. The output therefore depends only on what
 * was stored in Form beforehand. The seven methods differ only in the record type they accept.
 */
using CI.MathTools;
using SyneLin.ConnectionCalculator;
using System.Text;
using GALVENO.UI.Common.ViewBox2D;
using ConModeler.Report.HtmlReport;
using GALVENO.Services.Setup.Steel.American;

namespace ConModeler.ConnectionPlugIn
{
    public class DetailViewFactoryAISC
    {
        public DetailViewFactoryAISC()
        {
        }

        #region AISC


        #region Bolt
        /// <summary>
        /// Builds an equation in HTML format
        /// </summary>
        /// <param name="r"></param>
        /// <returns></returns>
        public static string BoltChekResultDetails(BoltCheckResData r)
        {
            // Form is inserted without HTML encoding, so any markup in it is rendered. For Form
            // "x" the result is <table cellpadding="5px"
            // class="nogrid"><tr><td>x</td></tr></table>, a newline, <br/> and a newline.
            StringBuilder sb = new StringBuilder();

            sb.AppendLine(DetailViewFactoryEN.Table(
                DetailViewFactoryEN.Row(
                    DetailViewFactoryEN.Cell(r.Form))));
            sb.AppendLine("<br/>");
            return sb.ToString();
        }

        /// <summary>
        /// Produces exactly the same markup as BoltChekResultDetails; here a preloaded bolt has no
        /// separate layout.
        /// </summary>
        public static string PreloadedBoltChekResultDetails(BoltCheckResData r)
        {
            StringBuilder sb = new StringBuilder();

            sb.AppendLine(DetailViewFactoryEN.Table(
                            DetailViewFactoryEN.Row(
                            DetailViewFactoryEN.Cell(r.Form))));
            sb.AppendLine("<br/>");
            return sb.ToString();
        }
        #endregion

        #region Anchor
        /// <summary>
        /// Builds an equation in HTML format
        /// </summary>
        /// <param name="r"></param>
        /// <returns></returns>
        public static string AnchorChekResultDetails(BoltCheckResData r)
        {
            // Unlike the EN anchor method, this ignores AnchorShear and Grouting and always emits
            // the single Form cell.
            StringBuilder sb = new StringBuilder();
            sb.AppendLine(DetailViewFactoryEN.Table(
                DetailViewFactoryEN.Row(
                    DetailViewFactoryEN.Cell(r.Form))));
            sb.AppendLine("<br/>");
            return sb.ToString();
        }
        #endregion

        #region Concrete block
        /// <summary>
        /// Builds an equation in HTML format
        /// </summary>
        /// <param name="r"></param>
        /// <returns></returns>
        public static string ConcreteBlockResultDetails(ConcreteBlockCheckResData r)
        {
            StringBuilder sb = new StringBuilder();

            sb.AppendLine(DetailViewFactoryEN.Table(
                DetailViewFactoryEN.Row(
                    DetailViewFactoryEN.Cell(r.Form))));
            sb.AppendLine("<br/>");
            return sb.ToString();
        }
        #endregion
        #region Welds
        /// <summary>
        /// Builds an equation in HTML format
        /// </summary>
        /// <param name="r"></param>
        /// <returns></returns>
        public static string WeldsResultDetails(WeldCheckResData r)
        {
            StringBuilder sb = new StringBuilder();

            sb.AppendLine(DetailViewFactoryEN.Table(
                DetailViewFactoryEN.Row(
                    DetailViewFactoryEN.Cell(r.Form))));
            sb.AppendLine("<br/>");
            return sb.ToString();
        }
        #endregion
        #region Base plate
        /// <summary>
        /// Builds an equation in HTML format
        /// </summary>
        /// <param name="r"></param>
        /// <returns></returns>
        public static string BasePlateResultDetails(BasePlateShearCheckResData r)
        {
            StringBuilder sb = new StringBuilder();

            sb.AppendLine(DetailViewFactoryEN.Table(
                DetailViewFactoryEN.Row(
                    DetailViewFactoryEN.Cell(r.Form))));
            sb.AppendLine("<br/>");
            return sb.ToString();
        }
        #endregion
        #region Common
        /// <summary>
        /// Reads Form through the base type, so one method serves any record passed as
        /// BaseCheckResData.
        /// </summary>
        public static string BaseChekResultDetails(BaseCheckResData r)
        {
            StringBuilder sb = new StringBuilder();
            
            sb.AppendLine(DetailViewFactoryEN.Table(
                DetailViewFactoryEN.Row(
                    DetailViewFactoryEN.Cell(r.Form))));
            sb.AppendLine("<br/>");
            return sb.ToString();
        }
        #endregion
        #endregion
    }
}
