/*
 * Presents the bar groups of a slab reinforcement as a protocol table. The constructor stores the
 * sequence, and Table turns it into a SimpleTable with eight columns bound by property name, or
 * returns null when there is nothing to show.
 */
using CI.Common.UnitConverters;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters;
using PrideZa.Translation;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace GALVENO.ConcServicePresentation.Presenters
{
    public class HtmlTableSlabReinforcementLayers : HtmlTable
    {
        /// <summary>
        /// Table enumerates this sequence twice, once through Count() and once through SimpleTable,
        /// so a lazily produced sequence is evaluated twice.
        /// </summary>
        IEnumerable<IReinfBarsGroupBase> layers;

        public HtmlTableSlabReinforcementLayers(IEnumerable<IReinfBarsGroupBase> layers, ResourceDictionary resources) : base(resources)
        {
            this.layers = layers;
        }

        override public SimpleTable Table()
        {
            // Returns null rather than an empty table for a null or empty sequence, so callers
            // must check the result before adding it.
            if (layers == null || layers.Count() < 1)
                return null;

            // Diameter, bar spacing and first-bar edge distance share one length converter; the
            // area, angle and attribute columns each use their own converter.
            var converterMm = new PLConverter();
            var converterAs = new PLLConverter();
            var converterAngle = new AngleConverter();
            var converterReinfType = new ReinforcementAttributeConvertor();

            var columnDefinitions = new List<TableColumnDefinition>
            {
                new TableColumnDefinition(nameof(IReinfBarsGroup.Id), Resources.ReinfSectionDictionary_layer),
                new TableColumnDefinition(nameof(IReinfBarsGroup.BarsDiameter), "Ø", converterMm),
                new TableColumnDefinition(nameof(IReinfBarsGroup.NumBarsSlab), Resources.ReinfSectionDictionary_number),
                new TableColumnDefinition(nameof(IReinfBarsGroup.BarsDistance), Resources.ReinfSectionDictionary_distance, converterMm),
                new TableColumnDefinition(nameof(IReinfBarsGroup.FirstBarEdgeDist), Resources.ReinfSectionDictionary_firstBarDist, converterMm),
                new TableColumnDefinition(nameof(IReinfBarsGroup.LayerAngle), Resources.ReinfSectionDictionary_angle, converterAngle),
                new TableColumnDefinition(nameof(IReinfBarsGroup.AsLayer), ProtocolHelpersCs.WriteSubscriptValue("A", "s"), converterAs),
                new TableColumnDefinition(nameof(IReinfBarsGroup.ReinfLayerAttribute), Resources.ReinfSectionDictionary_type, converterReinfType, null, null),
            };

            return new SimpleTable(layers, columnDefinitions);
        }
    }
}
