/*
 * Builds the table that describes one pretensioned tendon group placed on a cross-section edge.
 * Each row shows the component and edge label, the number of tendons in the group, three cover
 * distances and the end-bar position text. The caller passes in the resource dictionary and the
 * row list. Table() returns null for an empty list, so the caller can skip the table. Each
 * column's first argument matches a property that ProtocolTendonGeometryChapter fills on
 * PretensionedGroupGeomDataOnEdge.
 */
using CI.Common.UnitConverters;
using GALVENO.UI.Common.HtmlProtocol;
using System.Collections.Generic;
using System.Windows;
using PrideZa.Translation;

namespace GALVENO.UI.Services.Prestress
{
	public class HtmlTendonPretensionedGeomOnEdgeListGeom : HtmlTable
	{
		/// <summary>
		/// Row source taken from the constructor. ProtocolTendonGeometryChapter always passes a
		/// list holding a single entry.
		/// </summary>
		List<PretensionedGroupGeomDataOnEdge> listGeom { get; set; }
		public HtmlTendonPretensionedGeomOnEdgeListGeom
			                (ResourceDictionary resources,
                            List<PretensionedGroupGeomDataOnEdge> listGeom):
			base(resources)
		{
			this.listGeom = listGeom;
		}
		/// <summary>
		/// Creates the six column definitions in display order and returns null when there are no
		/// rows.
		/// </summary>
		public override SimpleTable Table()
		{
            //--- prepare TableColumnDefinition
            TableColumnDefinition colCompEdge = new TableColumnDefinition
                                            ("CompEdge"
											, Resources.DictionaryDocTendon_edge
										    , null
										    , ""
                                            , true);
            TableColumnDefinition colNumInLayer = new TableColumnDefinition
                                            ("NumberOfTendonInGroup"
                                            , Resources.DictionaryDocTendon_numInLayer
                                            , null
                                            , ""
                                            , true);
            // The three cover columns carry lengths and are formatted through PLConverter. The
            // label and tendon-count columns pass a null converter.
            TableColumnDefinition colEdgeCover = new TableColumnDefinition
                                            ("EdgeCover"
											, Resources.DictionaryDocTendon_edgeCover
											, new PLConverter()
											, ""
											, true);
            TableColumnDefinition colLeftEdgeCover = new TableColumnDefinition
                                            ("LeftEdgeCover"
											, Resources.DictionaryDocTendon_leftCover
											, new PLConverter()
											, ""
											, true);
            TableColumnDefinition colRightEdgeCover = new TableColumnDefinition
                                            ("RightEdgeCover"
											, Resources.DictionaryDocTendon_rightCover
											, new PLConverter()
											, ""
											, true);
            TableColumnDefinition colEndBarPosition = new TableColumnDefinition
                                            ("EndBarPosition"
											, Resources.DictionaryDocTendon_endsBarsPosition
											, null
											, null
											, "");
            //--- 
            List<TableColumnDefinition> cols = new List<TableColumnDefinition>();

            cols.Add(colCompEdge);
            cols.Add(colNumInLayer);
            cols.Add(colEdgeCover);
            cols.Add(colLeftEdgeCover);
            cols.Add(colRightEdgeCover);
            cols.Add(colEndBarPosition);
            // A null result tells the chapter to skip this table, because AddTable is only called
            // for non-null tables.
            if (this.listGeom.Count == 0) return null;
			return new SimpleTable(listGeom, cols) { UseAlternatingRowBackground = true };
		}
	}
}
