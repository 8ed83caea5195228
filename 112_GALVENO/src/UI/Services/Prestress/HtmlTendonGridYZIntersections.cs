/*
 * Builds a report table of tendon intersections with a Y or Z grid plane, taken from a
 * TendonGridYZPointsVM. It has one row per entry in Intersections, showing the tendon name, the
 * position from the beam start and three coordinates in the plane.
 */
using CI.Common.UnitConverters;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using PrideZa.Translation;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace GALVENO.UI.Services.Prestress
{
    public class HtmlTendonGridYZIntersections : HtmlTable
    {
        TendonGridYZPointsVM tendonGridYZVM;

        public HtmlTendonGridYZIntersections(TendonGridYZPointsVM tendonGridYZVM, ResourceDictionary resources) : base(resources) {
            this.tendonGridYZVM = tendonGridYZVM;
        }

        public override SimpleTable Table() {
            // The guard checks Levels, not Intersections. Without levels there is no table even if
            // intersections exist, and an empty Intersections list is caught by the count check
            // further down.
            if (tendonGridYZVM == null || tendonGridYZVM.Levels == null || !tendonGridYZVM.Levels.Any()) {
                return null;
            }
            TableColumnDefinition tendonName = new TableColumnDefinition("TendonName", PrideZa.Translation.Resources.DictionaryDocTendon_Tendon, null);
            TableColumnDefinition xBeam = new TableColumnDefinition("Xbeam", ProtocolHelpersCs.WriteSubscriptValue("X", "B"), new GLConverter(), PrideZa.Translation.Resources.DictionaryDocTendon_relatedBeginningBeam, true);
            // The three coordinate headers are built from the plane name; for a Plane of "Z" they
            // read "Z-", "Z" and "Z+". These columns use PLConverter, while the X column uses
            // GLConverter.
            TableColumnDefinition yFromMin = new TableColumnDefinition("YfromMin", tendonGridYZVM.Plane + "-", new PLConverter());
            TableColumnDefinition yAxis= new TableColumnDefinition("Yaxis", tendonGridYZVM.Plane, new PLConverter());
            TableColumnDefinition yFromMax= new TableColumnDefinition("YfromMax", tendonGridYZVM.Plane + "+", new PLConverter());
            
            List<TableColumnDefinition> columns = new List<TableColumnDefinition>();
            columns.Add(tendonName);
            columns.Add(xBeam);
            columns.Add(yFromMin);
            columns.Add(yAxis);
            columns.Add(yFromMax);

            List<object> table = new List<object>();
            table.AddRange(tendonGridYZVM.Intersections);
             
            if (table.Count == 0) {
                return null; 
            }
            return new SimpleTable(table, columns) { UseAlternatingRowBackground = true }; 
        }
    }
}
