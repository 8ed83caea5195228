/*
 * Produces the short-term loss summary for a pretensioned tendon as HTML rows or as a SimpleTable,
 * with the same two-column layout and row striping as the post-tensioned variant. FillData always
 * starts with area and total length. When the check result is Ok it adds stresses, elongations,
 * the anchorage-set length, transmission lengths and blanketed lengths. Those last values come
 * from the view model's transmission-length objects and from the tendon's source geometry, so both
 * have to be filled in before a table is requested.
 */
using PrideZa.Translation;
using System.Collections.Generic;
using System.Text;
using System.Web;
using System.Windows;
using CI.Common.UnitConverters;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.Services.Prestress;
using GALVENO.StructModel.Structure;

namespace GALVENO.UI.Services.Prestress
{
    using Results = GALVENO.Results;
    /// <summary>
    /// Class responsible for filling tendon results
    /// </summary>
    public class HtmlTableShortTermLossesInfoPretenEc2 : HtmlTable
    {
        #region Fields

        private TendonLossesViewModel tendonResult;
        private ITendon tendon;

        #endregion

        #region Constructors

        public HtmlTableShortTermLossesInfoPretenEc2(ResourceDictionary resources, TendonLossesViewModel tendonResult, ITendon tendon)
            : base(resources)
        {
            this.tendonResult = tendonResult;
            this.tendon = tendon;
        }

        #endregion

        #region Public methods

        public IHtmlString GetTable()
        {
            // Since FillData always adds at least the area and length rows, the result here holds
            // two rows or more.
            List<LossesInfoVM> data = this.FillData();
            if (data != null && data.Count > 0)
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendLine("<table>");
                sb.AppendLine("<tbody>");
                int i = 0;
                foreach (LossesInfoVM item in data)
                {
                    // Odd-numbered rows get a plain tr and even-numbered rows the altRow class;
                    // for example, with ten rows, rows 2, 4, 6, 8 and 10 are striped.
                    i++;
                    if (i % 2 != 0)
                    {
                        sb.AppendLine("<tr>");
                    }
                    else
                    {
                        sb.AppendLine("<tr class=\"altRow\">");
                    }

                    sb.AppendFormat("<td class=\"left\">{0}</td>\r\n", item.Name);
                    sb.AppendFormat("<td class=\"left\">{0}</td>\r\n", item.PresentationValue);
                    sb.AppendLine("</tr>");
                }

                sb.AppendLine("</tbody>");
                sb.AppendLine("</table>");
                return new HtmlString(sb.ToString());
            }
            else
            {
                return null;
            }
        }

        public override SimpleTable Table()
        {
            TableColumnDefinition name = new TableColumnDefinition("Name", string.Empty);
            TableColumnDefinition nameCode = new TableColumnDefinition("PresentationValue", string.Empty);
            List<TableColumnDefinition> columnDefinition = new List<TableColumnDefinition>();
            columnDefinition.Add(name);
            columnDefinition.Add(nameCode);
            List<LossesInfoVM> data = this.FillData();
            if (data.Count == 0)
            {
                return null;
            }

            return new SimpleTable(data, columnDefinition) { UseAlternatingRowBackground = true };
        }

        #endregion

        #region Private methods

        private List<LossesInfoVM> FillData()
        {
            List<LossesInfoVM> values = new List<LossesInfoVM>();
            // Unlike the post-tensioned summary, no straight, arc, angle or radius rows appear
            // here, only area and total length.
            values.Add(new LossesInfoVM(Resources.DictionaryTendonDesigner_TendonArea, this.tendonResult.Ap, new PLLConverter()));
            values.Add(new LossesInfoVM(Resources.DictionaryTendonDesigner_TotalLength, this.tendonResult.Length, new GLConverter()));

            if (tendonResult.ResultSTL == Results.Checks.CheckResult.Ok)
            {
                // The value stored as AnchoringStress is shown under the tensioning maximum-stress
                // label, and MaxStress below under the transfer label.
                values.Add(new LossesInfoVM(Resources.DictionaryTendonDesigner_MaxStressTensioning, this.tendonResult.AnchoringStress, new StressConverter()));
                // No minimum stress row exists in this variant, and the transfer stress row is
                // left out when MaxStress has no value.
                if (tendonResult.MaxStress.HasValue)
                {
                    values.Add(new LossesInfoVM(Resources.DictionaryTendonDesigner_MaxStressTransfer, this.tendonResult.MaxStress.Value, new StressConverter()));
                }

                values.Add(new LossesInfoVM(Resources.DictionaryTendonDesigner_ElongationBeforeAnch, this.tendonResult.ElongationBeforeAnch, new DeflectConverter()));
                values.Add(new LossesInfoVM(Resources.DictionaryTendonDesigner_ElongationAfterAnch, this.tendonResult.ElongationAfterAnch, new DeflectConverter()));
                // Only the begin anchorage-set length is shown, formatted as a general length
                // rather than with the deflection converter used for the elongations above.
                values.Add(new LossesInfoVM(Resources.DictionaryTendonDesigner_LengthAffectedByAnchorageSet, this.tendonResult.LengthAffectedByAnchorageSetBegin, new GLConverter()));
                // Each transmission length is an object, and only its Length is taken, so
                // TransmissionLengthBegin and TransmissionLengthEnd must be set whenever the check
                // is Ok.
                values.Add(new LossesInfoVM(Resources.DictionaryTendonDesigner_TransmissionLengthBegin, this.tendonResult.TransmissionLengthBegin.Length, new GLConverter()));
                values.Add(new LossesInfoVM(Resources.DictionaryTendonDesigner_TransmissionLengthEnd, this.tendonResult.TransmissionLengthEnd.Length, new GLConverter()));
                // Blanketed lengths come from the tendon's source geometry, which must implement
                // ITendonSourceGeometryBlanketedLength for these two rows to be read.
                values.Add(new LossesInfoVM(Resources.DictionaryTendonDesigner_BlanketedLengthBegin, ((this.tendon.Geometry.SourceGeometry) as ITendonSourceGeometryBlanketedLength).BlanketedLengthBegin, new GLConverter()));
                values.Add(new LossesInfoVM(Resources.DictionaryTendonDesigner_BlanketedLengthEnd, ((this.tendon.Geometry.SourceGeometry) as ITendonSourceGeometryBlanketedLength).BlanketedLengthEnd, new GLConverter()));
            }

            return values;
        }

        #endregion
    }
}
