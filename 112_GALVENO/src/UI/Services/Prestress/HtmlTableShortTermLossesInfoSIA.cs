/*
 * Lists the geometry and short-term loss values of a tendon as name/value rows, written either as
 * raw HTML by GetTable or as a SimpleTable by Table. FillData supplies both: six geometry rows
 * (area, total, straight and arc length, turning angle, minimum radius) are always present.
 * Stresses, elongations and one anchorage-related length follow only when the short-term loss
 * check is Ok. Which anchorage length appears depends on the indication of the tendon passed to
 * the constructor.
 */
using GALVENO.Services.Prestress;
using GALVENO.StructModel.Libraries.Prestress;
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
    public class HtmlTableShortTermLossesInfoSIA : HtmlTable
    {
        private TendonLossesViewModel tendonResult = null;

        /// <summary>
        /// Read only for its indication, which picks the anchorage-related row in FillData.
        /// </summary>
        private ITendon tendon;

        public HtmlTableShortTermLossesInfoSIA(ResourceDictionary resources, TendonLossesViewModel tendonResult, ITendon tendon)
            : base(resources)
        {
            this.tendonResult = tendonResult;
            this.tendon = tendon;
        }

        /// <summary>
        /// Emits a tbody with one two-cell row per FillData entry, label then formatted value, and
        /// returns null when there are no entries.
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
                    // With rowIndex starting at 1, odd rows are plain and even rows carry altRow;
                    // for example the arc length row, fourth in the list, is shaded.
                    if(rowIndex % 2 != 0)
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
        /// Same rows as GetTable, bound through the Name and PresentationValue column properties,
        /// with alternating row backgrounds.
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
            SimpleTable previewShortTermLossesTab = new SimpleTable(collection, colDef) {UseAlternatingRowBackground = true };

            return previewShortTermLossesTab;
        }

        /// <summary>
        /// Builds a fresh list on each call, so the HTML and table paths reflect the view model at
        /// the moment they are called.
        /// </summary>
        private List<LossesInfoVM> FillData()
        {
            List<LossesInfoVM> collection = new List<LossesInfoVM>();

            collection.Add(new LossesInfoVM(PrideZa.Translation.Resources.DictionaryTendonDesigner_TendonArea, this.tendonResult.Ap, new CI.Common.UnitConverters.PLLConverter()));
            
            collection.Add(new LossesInfoVM(PrideZa.Translation.Resources.DictionaryTendonDesigner_TotalLength, this.tendonResult.Length, new CI.Common.UnitConverters.GLConverter()));

            collection.Add(new LossesInfoVM(PrideZa.Translation.Resources.DictionaryTendonDesigner_StraightLength, this.tendonResult.Lstraight, new CI.Common.UnitConverters.GLConverter()));

            collection.Add(new LossesInfoVM(PrideZa.Translation.Resources.DictionaryTendonDesigner_ArcLength, this.tendonResult.Larc, new CI.Common.UnitConverters.GLConverter()));

            collection.Add(new LossesInfoVM(PrideZa.Translation.Resources.DictionaryTendonDesigner_AngleTurn, this.tendonResult.AngleTurn, new CI.Common.UnitConverters.AngleConverter()));

            collection.Add(new LossesInfoVM(PrideZa.Translation.Resources.DictionaryTendonDesigner_Rmin, this.tendonResult.Rmin, new CI.Common.UnitConverters.GLConverter()));

            // For any result other than Ok the list ends after the six geometry rows.
            if (this.tendonResult.ResultSTL == GALVENO.Results.Checks.CheckResult.Ok)
            {
                collection.Add(new LossesInfoVM(PrideZa.Translation.Resources.DictionaryTendonDesigner_AnchoringStress, this.tendonResult.AnchoringStress, new CI.Common.UnitConverters.StressConverter()));

                // Minimum and maximum stress are each optional and are skipped when the view model
                // holds no value.
                if(this.tendonResult.MinStress.HasValue == true)
                {
                    collection.Add(new LossesInfoVM(PrideZa.Translation.Resources.DictionaryTendonDesigner_MinStress, this.tendonResult.MinStress.Value, new CI.Common.UnitConverters.StressConverter()));
                }

                if(this.tendonResult.MaxStress.HasValue == true)
                {
                    collection.Add(new LossesInfoVM(PrideZa.Translation.Resources.DictionaryTendonDesigner_MaxStress, this.tendonResult.MaxStress.Value, new CI.Common.UnitConverters.StressConverter()));
                }
             
                // The elongations and the anchorage-related lengths below are formatted with the
                // deflection converter, not the length converter used for the geometry rows.
                collection.Add(new LossesInfoVM(PrideZa.Translation.Resources.DictionaryTendonDesigner_ElongationBeforeAnch, this.tendonResult.ElongationBeforeAnch, new CI.Common.UnitConverters.DeflectConverter()));

                collection.Add(new LossesInfoVM(PrideZa.Translation.Resources.DictionaryTendonDesigner_ElongationAfterAnch, this.tendonResult.ElongationAfterAnch, new CI.Common.UnitConverters.DeflectConverter()));

                // The tendon must implement ITendonCalculationData; otherwise the as-cast yields
                // null and reading Indication throws.
                ITendonCalculationData calcData = this.tendon as ITendonCalculationData;
                // At most one row is added here: BeginAnchorageEnd adds the anchorage-set length
                // at the begin, EndAnchorageBegin the one at the end, and
                // BeginAnchoragePrestressed or EndAnchoragePrestressed the friction range from the
                // begin; any other indication adds no row.
                if (calcData.Indication == TendonIndication.BeginAnchorageEnd)
                {
                    collection.Add(new LossesInfoVM(PrideZa.Translation.Resources.DictionaryTendonDesigner_LengthAffectedByAnchorageSetBegin, this.tendonResult.LengthAffectedByAnchorageSetBegin, new CI.Common.UnitConverters.DeflectConverter()));
                }
                else if (calcData.Indication == TendonIndication.EndAnchorageBegin)
                {
                    collection.Add(new LossesInfoVM(PrideZa.Translation.Resources.DictionaryTendonDesigner_LengthAffectedByAnchorageSetEnd, this.tendonResult.LengthAffectedByAnchorageSetEnd, new CI.Common.UnitConverters.DeflectConverter()));
                }
                else if (calcData.Indication == TendonIndication.BeginAnchoragePrestressed || calcData.Indication == TendonIndication.EndAnchoragePrestressed)
                {
                    collection.Add(new LossesInfoVM(PrideZa.Translation.Resources.DictionaryTendonDesigner_LengthFrictionRangeBegin, this.tendonResult.LengthFrictionRangeBegin, new CI.Common.UnitConverters.DeflectConverter()));
                }
            }

            // The list holds six rows for a non-Ok result and nine to twelve for Ok, depending on
            // the optional stresses and the indication.
            return collection;
        }
    }
}
