/*
 * Lists the input and short-term loss values of a pretensioned tendon as name/value rows, either
 * as raw HTML through GetTable or as a SimpleTable through Table. Both paths take their rows from
 * FillData, which reads the tendon result view model and the tendon's source geometry stored by
 * the constructor. Area and total length are always listed; the stress, elongation, anchorage,
 * transmission and blanketed lengths follow only when the short-term loss check is Ok. Each row
 * pairs a translated label with a value and the unit converter that formats it.
 */
using GALVENO.StructModel.Structure;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Services.Converters;
using GALVENO.UI.Services.Prestress;
using GALVENO.UI.Services.Results.Presenters;
using System.Collections.Generic;
using System.Text;
using System.Web;
using System.Windows;

namespace GALVENO.UI.Services.Prestress
{
    public class HtmlTableShortTermLossesInfoPretenSIA : HtmlTable
    {
        private TendonLossesViewModel tendonResult = null;
        /// <summary>
        /// Its source geometry supplies the blanketed lengths, which the loss result does not
        /// carry.
        /// </summary>
        private ITendon tendon;

        public HtmlTableShortTermLossesInfoPretenSIA(ResourceDictionary resources, TendonLossesViewModel tendonResult, ITendon tendon)
            : base(resources)
        {
            this.tendonResult = tendonResult;
            this.tendon = tendon;
        }

        /// <summary>
        /// Writes the rows by hand into a table body with two left-aligned cells each, name and
        /// formatted value, and returns null when FillData gives no rows.
        /// </summary>
        public IHtmlString GetTable()
        {
            List<LossesInfoVM> collection = FillData();
            if (collection != null && collection.Count > 0)
            {
                StringBuilder table = new StringBuilder();
                table.AppendLine("<table>");
                table.AppendLine("<tbody>");

                int rowIndex = 0;
                foreach (LossesInfoVM item in collection)
                {
                    rowIndex++;
                    // rowIndex counts from 1, so rows 1, 3, 5 get a plain tr and rows 2, 4, 6 get
                    // the altRow class.
                    if (rowIndex % 2 != 0)
                    {
                        table.AppendLine("<tr>");
                    }
                    else
                    {
                        // Style for every second row to be presneted with gray background in Details section of Losses
                        table.AppendLine("<tr class=\"altRow\">");
                    }

                    table.AppendFormat("<td class=\"left\">{0}</td>\r\n", item.Name);
                    table.AppendFormat("<td class=\"left\">{0}</td>\r\n", item.PresentationValue);

                    table.AppendLine("</tr>");
                }

                table.AppendLine("</tbody>");
                table.AppendLine("</table>");
                return new HtmlString(table.ToString());
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Builds the same rows as GetTable but as a SimpleTable bound to the Name and
        /// PresentationValue properties of each LossesInfoVM.
        /// </summary>
        public override SimpleTable Table()
        {
            TableColumnDefinition col1 = new TableColumnDefinition("Name", "", null, null, "");
            TableColumnDefinition col2 = new TableColumnDefinition("PresentationValue", "", null, null, "");

            List<TableColumnDefinition> colDef = new List<TableColumnDefinition>();
            colDef.Add(col1);
            colDef.Add(col2);

            List<LossesInfoVM> collection = FillData();

            if (collection.Count == 0)
            {
                return null;
            }
            SimpleTable previewShortTermLossesTab = new SimpleTable(collection, colDef) { UseAlternatingRowBackground = true };

            return previewShortTermLossesTab;
        }

        /// <summary>
        /// Rows are added in display order, and the list is rebuilt on every call, so GetTable and
        /// Table each read the view model values current at that moment.
        /// </summary>
        private List<LossesInfoVM> FillData()
        {
            List<LossesInfoVM> collection = new List<LossesInfoVM>();

            collection.Add(new LossesInfoVM(PrideZa.Translation.Resources.DictionaryTendonDesigner_TendonArea, this.tendonResult.Ap, new CI.Common.UnitConverters.PLLConverter()));

            collection.Add(new LossesInfoVM(PrideZa.Translation.Resources.DictionaryTendonDesigner_TotalLength, this.tendonResult.Length, new CI.Common.UnitConverters.GLConverter()));

            // For any other check result only the area and length rows remain.
            if (this.tendonResult.ResultSTL == GALVENO.Results.Checks.CheckResult.Ok)
            {
                collection.Add(new LossesInfoVM(PrideZa.Translation.Resources.DictionaryTendonDesigner_MaxStressTensioning, this.tendonResult.AnchoringStress, new CI.Common.UnitConverters.StressConverter()));

                // The stress-at-transfer row is left out when no maximum stress value is present.
                if (this.tendonResult.MaxStress.HasValue == true)
                {
                    collection.Add(new LossesInfoVM(PrideZa.Translation.Resources.DictionaryTendonDesigner_MaxStressTransfer, this.tendonResult.MaxStress.Value, new CI.Common.UnitConverters.StressConverter()));
                }

                
                collection.Add(new LossesInfoVM(PrideZa.Translation.Resources.DictionaryTendonDesigner_ElongationBeforeAnch, this.tendonResult.ElongationBeforeAnch, new CI.Common.UnitConverters.DeflectConverter()));

                collection.Add(new LossesInfoVM(PrideZa.Translation.Resources.DictionaryTendonDesigner_ElongationAfterAnch, this.tendonResult.ElongationAfterAnch, new CI.Common.UnitConverters.DeflectConverter()));

                collection.Add(new LossesInfoVM(PrideZa.Translation.Resources.DictionaryTendonDesigner_LengthAffectedByAnchorageSet, this.tendonResult.LengthAffectedByAnchorageSetBegin, new CI.Common.UnitConverters.GLConverter()));

                // Transmission lengths are objects here, and only their Length value is shown.
                collection.Add(new LossesInfoVM(PrideZa.Translation.Resources.DictionaryTendonDesigner_TransmissionLengthBegin, this.tendonResult.TransmissionLengthBegin.Length, new CI.Common.UnitConverters.GLConverter()));

                collection.Add(new LossesInfoVM(PrideZa.Translation.Resources.DictionaryTendonDesigner_TransmissionLengthEnd, this.tendonResult.TransmissionLengthEnd.Length, new CI.Common.UnitConverters.GLConverter()));

                // The tendon's source geometry must implement
                // ITendonSourceGeometryBlanketedLength; with any other geometry the as-cast gives
                // null and reading the blanketed length throws.
                collection.Add(new LossesInfoVM(PrideZa.Translation.Resources.DictionaryTendonDesigner_BlanketedLengthBegin, (this.tendon.Geometry.SourceGeometry as ITendonSourceGeometryBlanketedLength).BlanketedLengthBegin, new CI.Common.UnitConverters.GLConverter()));

                collection.Add(new LossesInfoVM(PrideZa.Translation.Resources.DictionaryTendonDesigner_BlanketedLengthEnd, (this.tendon.Geometry.SourceGeometry as ITendonSourceGeometryBlanketedLength).BlanketedLengthEnd, new CI.Common.UnitConverters.GLConverter()));
            }

            return collection;
        }
    }
}
