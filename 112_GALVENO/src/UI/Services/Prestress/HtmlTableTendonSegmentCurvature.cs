/*
 * Builds a report table of tendon segment curvature data. Six columns (begin, end, type, length,
 * radius, angular change) are defined over the SegmentCurvatureData list given to the constructor,
 * and Table returns null instead of a table when that list is empty.
 */
using CI.Common.UnitConverters;
using GALVENO.UI.Common.HtmlProtocol;
using PrideZa.Translation;
using System.Collections.Generic;
using System.Windows;

namespace GALVENO.UI.Services.Prestress
{
    public class HtmlTableTendonSegmentCurvature : HtmlTable
    {
        /// <summary>
        /// Row source for the table. Only the reference is stored, so changes the caller makes to
        /// the list later are seen by the next call to Table.
        /// </summary>
        private IList<SegmentCurvatureData> curvatures;

        public HtmlTableTendonSegmentCurvature(ResourceDictionary resources, IList<SegmentCurvatureData> curvatures) : base(resources) {
            this.curvatures = curvatures;
        }

        /// <summary>
        /// Begin, end, length and radius use GLConverter, the angle uses AngleConverter, and Type
        /// has no converter. The columns appear in the order they are added to the list below.
        /// </summary>
        public override SimpleTable Table() {
            TableColumnDefinition xBegin= new TableColumnDefinition("XBegin", PrideZa.Translation.Resources.DictionaryDocTendon_Begin, new GLConverter(), "", true);
            TableColumnDefinition xEnd= new TableColumnDefinition("XEnd", PrideZa.Translation.Resources.DictionaryDocTendon_End, new GLConverter(), "", true);
            TableColumnDefinition type= new TableColumnDefinition("Type", PrideZa.Translation.Resources.DictionaryDocTendon_Type, null, "", true);
            TableColumnDefinition length = new TableColumnDefinition("Length", PrideZa.Translation.Resources.DictionaryDocTendon_Length, new GLConverter(), "", true);
            TableColumnDefinition radius= new TableColumnDefinition("Radius", PrideZa.Translation.Resources.DictionaryDocTendon_Radius, new GLConverter(), "", true);
            TableColumnDefinition angle= new TableColumnDefinition("Angle", PrideZa.Translation.Resources.DictionaryDocTendon_AngularChange, new AngleConverter(), "", true);

            List<TableColumnDefinition> columns = new List<TableColumnDefinition>();
            columns.Add(xBegin);
            columns.Add(xEnd);
            columns.Add(type);
            columns.Add(length);
            columns.Add(radius);
            columns.Add(angle);

            if (curvatures.Count == 0) {
                return null;
            }

            return new SimpleTable(curvatures, columns) { UseAlternatingRowBackground = true };
        }
    }
}
