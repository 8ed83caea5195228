/*
 * Lists the stirrups of a reinforced section as a protocol table. Table returns null for a null or
 * empty list; otherwise it builds eight column definitions and hands them to SimpleTable together
 * with the list.
 */
using CI.Common.UnitConverters;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters;
using GALVENO.UI.Services.Converters;
using PrideZa.Translation;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace GALVENO.ConcServicePresentation.Presenters
{
    public class HtmlTableStirrups : HtmlTable
    {
        IList<IOneStirrup> stirrups;
        public HtmlTableStirrups(IList<IOneStirrup> stirrups, ResourceDictionary resources) : base(resources)
        {
            this.stirrups = stirrups;
        }

        override public SimpleTable Table()
        {
            if (stirrups == null || stirrups.Count < 1)
                return null;

            // Diameter and base distance share the length converter, and the closed, shear-check
            // and torsion-check flags share one boolean converter.
            var converterMm = new PLConverter();
            var converterMaterial = new MaterialNameConverter();
            var converterBool = new BoolNameConverter();
            var convertercoeff = new CoeffConverter();

            // Columns are bound by literal property names rather than nameof, so the compiler does
            // not catch a renamed property on the stirrup type.
            var columnDefinitions = new List<TableColumnDefinition>
            {
                new TableColumnDefinition("Id", Resources.ReinfSectionDictionary_stirrup),
                new TableColumnDefinition("Diameter", "Ø", converterMm),
                new TableColumnDefinition("Material", Resources.ReinfSectionDictionary_material, converterMaterial, null, string.Empty),
                new TableColumnDefinition("BaseDistance", Resources.ReinfSectionDictionary_distance, converterMm),
                new TableColumnDefinition("IsClosed", Resources.ReinfSectionDictionary_Closed, converterBool, null, null),
                new TableColumnDefinition("ShearCheck", Resources.ReinfSectionDictionary_ShearCheck, converterBool, null, null),
                new TableColumnDefinition("TorsionCheck", Resources.ReinfSectionDictionary_TorsionCheck, converterBool, null, null),
                new TableColumnDefinition("InnerDiameterOfMandrel", Resources.ReinfSectionDictionary_DiameterMandrel, convertercoeff, null, null),
            };

            return new SimpleTable(stirrups, columnDefinitions);
        }
    }
}
