/*
 * Builds a two-column label and value summary of one post-tensioned tendon's short-term loss
 * results, either as raw HTML rows or as a SimpleTable. Both GetTable and Table call FillData.
 * FillData reads the view model and tendon given to the constructor and wraps each quantity in a
 * LossesInfoVM that holds a localized label, the number and the converter used to format it. Six
 * geometry rows are always produced, and the stress, elongation and length rows follow only when
 * the short-term check result is Ok.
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
    using StructModel = GALVENO.StructModel;
    public class HtmlTableShortTermLossesInfoEc2 : HtmlTable
    {
        #region Fields

        private TendonLossesViewModel tendonResult;
        /// <summary>
        /// Read only in FillData, through a cast to ITendonCalculationData, to pick which anchorage
        /// or friction length row to add.
        /// </summary>
        private ITendon tendon;

        #endregion

        #region Constructors

        public HtmlTableShortTermLossesInfoEc2(ResourceDictionary resources, TendonLossesViewModel tendonResult, ITendon tendon)
            : base(resources)
        {
            this.tendonResult = tendonResult;
            this.tendon = tendon;
        }

        #endregion

        #region Public methods

        public IHtmlString GetTable()
        {
            // FillData builds a fresh list on each call, so GetTable and Table each rebuild every
            // row; an empty list makes this method return null rather than an empty table.
            List<LossesInfoVM> data = this.FillData();
            if (data != null && data.Count > 0)
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendLine("<table>");
                sb.AppendLine("<tbody>");
                // The counter is incremented before the parity test, so row 1 (i = 1) gets a plain
                // tr, row 2 (i = 2) gets class altRow, and so on with rows 1, 3 and 5 plain and 2,
                // 4 and 6 striped.
                int i = 0;
                foreach (LossesInfoVM item in data)
                {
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
            // The column keys are the names of the LossesInfoVM properties that hold the label and
            // the formatted value, which each row object supplies.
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
            // These six rows come first and in this order regardless of the check result, each
            // with a converter suited to its kind of quantity (area, length or angle).
            values.Add(new LossesInfoVM(Resources.DictionaryTendonDesigner_TendonArea, this.tendonResult.Ap, new PLLConverter()));
            values.Add(new LossesInfoVM(Resources.DictionaryTendonDesigner_TotalLength, this.tendonResult.Length, new GLConverter()));
            values.Add(new LossesInfoVM(Resources.DictionaryTendonDesigner_StraightLength, this.tendonResult.Lstraight, new GLConverter()));
            values.Add(new LossesInfoVM(Resources.DictionaryTendonDesigner_ArcLength, this.tendonResult.Larc, new GLConverter()));
            values.Add(new LossesInfoVM(Resources.DictionaryTendonDesigner_AngleTurn, this.tendonResult.AngleTurn, new AngleConverter()));
            values.Add(new LossesInfoVM(Resources.DictionaryTendonDesigner_Rmin, this.tendonResult.Rmin, new GLConverter()));

            // For any result other than Ok, the table ends with the geometry rows, because
            // stresses and elongations are shown only from a successful calculation.
            if (tendonResult.ResultSTL == Results.Checks.CheckResult.Ok)
            {
                values.Add(new LossesInfoVM(Resources.DictionaryTendonDesigner_AnchoringStress, this.tendonResult.AnchoringStress, new StressConverter()));
                // Minimum and maximum stress are nullable, and a row is added only when a value
                // exists, so the final row count can vary by up to two.
                if (tendonResult.MinStress.HasValue)
                {
                    values.Add(new LossesInfoVM(Resources.DictionaryTendonDesigner_MinStress, this.tendonResult.MinStress.Value, new StressConverter()));
                }

                if (tendonResult.MaxStress.HasValue)
                {
                    values.Add(new LossesInfoVM(Resources.DictionaryTendonDesigner_MaxStress, this.tendonResult.MaxStress.Value, new StressConverter()));
                }

                values.Add(new LossesInfoVM(Resources.DictionaryTendonDesigner_ElongationBeforeAnch, this.tendonResult.ElongationBeforeAnch, new DeflectConverter()));
                values.Add(new LossesInfoVM(Resources.DictionaryTendonDesigner_ElongationAfterAnch, this.tendonResult.ElongationAfterAnch, new DeflectConverter()));

                // The tendon must implement ITendonCalculationData at this point, because its
                // Indication is read three times below.
                var tendArea = this.tendon as ITendonCalculationData;
                // The three tests compare one Indication value against separate cases, so at most
                // one row is added: Begin gives the begin anchorage-set length, End gives the end
                // one, and Both or Middle gives the begin friction range length; any other value
                // adds nothing.
                if (tendArea.Indication == StructModel.Libraries.Prestress.TendonIndication.Begin)
                {
                    values.Add(new LossesInfoVM(Resources.DictionaryTendonDesigner_LengthAffectedByAnchorageSetBegin, this.tendonResult.LengthAffectedByAnchorageSetBegin, new DeflectConverter()));
                }

                if (tendArea.Indication == StructModel.Libraries.Prestress.TendonIndication.End)
                {
                    values.Add(new LossesInfoVM(Resources.DictionaryTendonDesigner_LengthAffectedByAnchorageSetEnd, this.tendonResult.LengthAffectedByAnchorageSetEnd, new DeflectConverter()));
                }

                if (tendArea.Indication == StructModel.Libraries.Prestress.TendonIndication.Both || tendArea.Indication == StructModel.Libraries.Prestress.TendonIndication.Middle)
                {
                    values.Add(new LossesInfoVM(Resources.DictionaryTendonDesigner_LengthFrictionRangeBegin, this.tendonResult.LengthFrictionRangeBegin, new DeflectConverter()));
                }
            }
            
            return values;
        }

        #endregion
    }
}
