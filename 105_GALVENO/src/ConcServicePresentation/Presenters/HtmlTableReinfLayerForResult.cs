/*
 * Shows reinforcement layers as a seven-column table in which each ReinfLayersData entry becomes
 * one row without conversion. The diameter, bar distance and elevation columns use PLConverter,
 * the area column uses PLLConverter, and the index, surface and bar-count columns show raw values.
 * Table() returns null when the list has no entries.
 */
using GALVENO.UI.Common;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Services.Concrete.ServicePoint.Results;
using PrideZa.Translation;
using System.Collections.Generic;
using System.Windows;
using CI.Common.UnitConverters;

namespace GALVENO.ConcServicePresentation.Presenters
{
    public class HtmlTableReinfLayerForResult : HtmlTable
    {
        /// <summary>
        /// Must not be null, because Table() enumerates it directly on every call.
        /// </summary>
        private IList<ReinfLayersData> layersData;

        public HtmlTableReinfLayerForResult(IList<ReinfLayersData> layersData, ResourceDictionary resources) : base(resources)
        {
            this.layersData = layersData;
        }

        public override SimpleTable Table()
        {
            // A null converter means the property value goes into the cell unconverted.
            TableColumnDefinition indexColumn = new TableColumnDefinition("Index", Resources.DictionaryConcreteResultsString_TwoWaySlabLayer, null, "");
            TableColumnDefinition typeLayer = new TableColumnDefinition("TypeLayer", Resources.DictionaryConcreteResultsString_TwoWaySlabSurface, null,"");
            TableColumnDefinition diameterColumn = new TableColumnDefinition("Diameter", "Φ", new PLConverter(),"");
            TableColumnDefinition numberOfBars = new TableColumnDefinition("NumberOfBars", Resources.DictionaryConcreteResultsString_TwoWaySlabNumber, null, "");
            TableColumnDefinition distanceOfBars = new TableColumnDefinition("BarsDistance", Resources.DictionaryConcreteResultsString_TwoWaySlabDistance, new PLConverter(), "");
            TableColumnDefinition position = new TableColumnDefinition("ElevationZ", Resources.DictionaryConcreteResultsString_TwoWaySlabPosition, new PLConverter(), "");
            // The area column uses PLLConverter, while the other length-like columns use
            // PLConverter.
            TableColumnDefinition area = new TableColumnDefinition("Area", Resources.DictionaryConcreteResultsString_TwoWaySlabArea, new PLLConverter(), "");

            var columnDefs = new List<TableColumnDefinition>();
            columnDefs.Add(indexColumn);
            columnDefs.Add(typeLayer);
            columnDefs.Add(diameterColumn);
            columnDefs.Add(numberOfBars);
            columnDefs.Add(distanceOfBars);
            columnDefs.Add(position);
            columnDefs.Add(area);

            var items = new List<object>();
            // Copies the layers into a new List<object>, so the rows are a snapshot of layersData
            // at the moment Table() is called.
            foreach (ReinfLayersData data in layersData)
            {
                items.Add(data);
            }
            // An empty layersData gives null rather than a header-only table.
            if (items.Count <= 0)
                return null;
            return new SimpleTable(items, columnDefs);
        }
    }
}
