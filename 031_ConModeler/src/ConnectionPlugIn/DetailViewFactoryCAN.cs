/*
 * Formats check results as HTML through four ResultDetails overloads, for weld, bolt, concrete
 * block and base plate records. Each wraps the record's Form text in a single-cell table built
 * with DetailViewFactoryEN's helpers and appends a line break. The markup matches the AISC
 * factory's, under one shared method name.
 */
using CI.MathTools;
using SyneLin.ConnectionCalculator;
using System.Text;
using GALVENO.UI.Common.ViewBox2D;
using ConModeler.Report.HtmlReport;

namespace ConModeler.ConnectionPlugIn
{
    public class DetailViewFactoryCAN
    {
        public DetailViewFactoryCAN()
        {
        }

        #region Detailed form

        #region Welds
        /// <summary>
        /// Builds an equation in HTML format
        /// </summary>
        /// <param name="r"></param>
        /// <returns></returns>
        public static string ResultDetails(WeldCheckResData r)
        {
            // The overload is chosen at compile time from the argument's declared type, not its
            // runtime type.
            StringBuilder sb = new StringBuilder();

            sb.AppendLine(DetailViewFactoryEN.Table(
                DetailViewFactoryEN.Row(
                    DetailViewFactoryEN.Cell(r.Form))));
            sb.AppendLine("<br/>");
            return sb.ToString();
        }
        #endregion

        #region Bolt
        /// <summary>
        /// Builds an equation in HTML format
        /// </summary>
        /// <param name="r"></param>
        /// <returns></returns>
        public static string ResultDetails(BoltCheckResData r)
        {
            // For Form "x" this returns the one-cell table holding x, a newline, <br/> and a
            // newline. Form is not HTML-encoded.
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
        public static string ResultDetails(ConcreteBlockCheckResData r)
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
        public static string ResultDetails(BasePlateShearCheckResData r)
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
