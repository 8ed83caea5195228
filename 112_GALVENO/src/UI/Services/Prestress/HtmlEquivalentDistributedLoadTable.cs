/*
 * Builds the report table of equivalent distributed loads from a list of
 * EquivalentDistributedLoadDocumentLine rows. Table sorts the rows by begin position, then
 * CorrectionDocument pairs neighbouring rows and merges each pair into one row carrying both force
 * and moment components, numbered from 1. Ten columns (name, index, begin and end position, and
 * three force and three moment intensities) are bound by property name to these merged rows. A
 * null list, or too few rows to form a pair, yields no table.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Services.Prestress.Properties;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using CI.Common.UnitConverters;
using System.Linq;
using PrideZa.Translation;

namespace GALVENO.UI.Services.Prestress
{
    internal class HtmlEquivalentDistributedLoadTable : HtmlTable
    {
        /// <summary>
        /// Held by reference; Table does not change it, since sorting and merging work on new
        /// sequences and new row objects.
        /// </summary>
        List<EquivalentDistributedLoadDocumentLine> linesDistributed;
        
        public HtmlEquivalentDistributedLoadTable(ResourceDictionary resources, List<EquivalentDistributedLoadDocumentLine> linesDistributed)
            :base(resources)
        {
            this.linesDistributed = linesDistributed;

        }

        public override UI.Common.HtmlProtocol.SimpleTable Table()
        {
            if (linesDistributed == null) return null;

            // OrderBy is a stable sort, so rows with equal begin positions keep their input order,
            // and that order decides how they pair in CorrectionDocument.
            var sortedLinesDistributed = linesDistributed.OrderBy(c => c.BeginPosition);
            List<EquivalentDistributedLoadDocumentLine> tempLine = CorrectionDocument(sortedLinesDistributed);
            if (tempLine == null && !sortedLinesDistributed.Any()) return null;

            TableColumnDefinition nameColumn = new TableColumnDefinition("Name", PrideZa.Translation.Resources.DictionaryEquivalentload_EquivalentDistributedLoadTendonname, null, null, PrideZa.Translation.Resources.DictionaryEquivalentload_EquivalentDistributedLoadTendonnameExplanation);
            TableColumnDefinition pointNumberColumn = new TableColumnDefinition("PointNumber", PrideZa.Translation.Resources.DictionaryEquivalentload_EquivalentDistributedLoadIndex, null,null, PrideZa.Translation.Resources.DictionaryEquivalentload_EquivalentDistributedLoadIndexExplanation);
            TableColumnDefinition beginPositionX = new TableColumnDefinition("BeginPosition", GALVENO.UI.Common.HtmlProtocol.Helpers.ProtocolHelpersCs.WriteSubscriptValue("x", PrideZa.Translation.Resources.DictionaryEquivalentload_EquivalentDistributedLoadxbegin), new GLConverter(), PrideZa.Translation.Resources.DictionaryEquivalentload_EquivalentDistributedLoadxbeginExplanation, true);
            TableColumnDefinition endPositionX = new TableColumnDefinition("EndPosition", GALVENO.UI.Common.HtmlProtocol.Helpers.ProtocolHelpersCs.WriteSubscriptValue("x", PrideZa.Translation.Resources.DictionaryEquivalentload_EquivalentDistributedLoadxend), new GLConverter(), PrideZa.Translation.Resources.DictionaryEquivalentload_EquivalentDistributedLoadxendExplanation, true);

            // Distributed forces and moments use lower-case p and m symbols but the same
            // converters as the concentrated table.
            TableColumnDefinition fxColumn = new TableColumnDefinition("Fx", GALVENO.UI.Common.HtmlProtocol.Helpers.ProtocolHelpersCs.WriteSubscriptValue("p", "x"), new ForceConverter(), PrideZa.Translation.Resources.DictionaryEquivalentload_EquivalentDistributedLoadpxExplanation, true);
            TableColumnDefinition fyColumn = new TableColumnDefinition("Fy", GALVENO.UI.Common.HtmlProtocol.Helpers.ProtocolHelpersCs.WriteSubscriptValue("p", "y"), new ForceConverter(), PrideZa.Translation.Resources.DictionaryEquivalentload_EquivalentDistributedLoadpyExplanation, true);
            TableColumnDefinition fzColumn = new TableColumnDefinition("Fz", GALVENO.UI.Common.HtmlProtocol.Helpers.ProtocolHelpersCs.WriteSubscriptValue("p", "z"), new ForceConverter(), PrideZa.Translation.Resources.DictionaryEquivalentload_EquivalentDistributedLoadpzExplanation, true);

            TableColumnDefinition mxColumn = new TableColumnDefinition("Mx", GALVENO.UI.Common.HtmlProtocol.Helpers.ProtocolHelpersCs.WriteSubscriptValue("m", "x"), new BendMomentConverter(), PrideZa.Translation.Resources.DictionaryEquivalentload_EquivalentDistributedLoadmxExplanation, true);
            TableColumnDefinition myColumn = new TableColumnDefinition("My", GALVENO.UI.Common.HtmlProtocol.Helpers.ProtocolHelpersCs.WriteSubscriptValue("m", "y"), new BendMomentConverter(), PrideZa.Translation.Resources.DictionaryEquivalentload_EquivalentDistributedLoadmyExplanation, true);
            TableColumnDefinition mzColumn = new TableColumnDefinition("Mz", GALVENO.UI.Common.HtmlProtocol.Helpers.ProtocolHelpersCs.WriteSubscriptValue("m", "z"), new BendMomentConverter(), PrideZa.Translation.Resources.DictionaryEquivalentload_EquivalentDistributedLoadmzExplanation, true);

            List<TableColumnDefinition> columns = new List<TableColumnDefinition>();
            columns.Add(nameColumn); //0
            columns.Add(pointNumberColumn); //1
            columns.Add(beginPositionX); //2
            columns.Add(endPositionX);
            columns.Add(fxColumn);
            columns.Add(fyColumn);
            columns.Add(fzColumn);
            columns.Add(mxColumn);
            columns.Add(myColumn);
            columns.Add(mzColumn);

            // An empty list or a single row gives no pairs and so no table.
            if (tempLine.Count == 0) return null;
			return new SimpleTable(tempLine, columns) { UseAlternatingRowBackground = true };
		}


        /// <summary>
        /// Walks the sorted rows two at a time, merging rows 0 and 1, then 2 and 3, and so on; with
        /// 5 rows, i takes 1 and 3, giving 2 merged rows, and the fifth row is left out. Merge
        /// takes forces only from the first row of a pair when it is a Force row, and moments only
        /// from the second when it is a Moment row. Each pair therefore needs to be a force row
        /// followed by a moment row to show both.
        /// </summary>
        private List<EquivalentDistributedLoadDocumentLine> CorrectionDocument(IOrderedEnumerable<EquivalentDistributedLoadDocumentLine> sortedLinesDistributed)
        {
			List<EquivalentDistributedLoadDocumentLine> temp = new List<EquivalentDistributedLoadDocumentLine>();

			int pointIndex = 1;
			for (int i = 1; i < sortedLinesDistributed.Count(); i += 2)
			{
				EquivalentDistributedLoadDocumentLine curLine = EquivalentDistributedLoadDocumentLine.Merge(
					sortedLinesDistributed.ElementAt(i-1), sortedLinesDistributed.ElementAt(i));

				// Merge leaves PointNumber unset, so numbering is assigned here as 1, 2, 3 in
				// sorted order.
				curLine.PointNumber = pointIndex++;

				temp.Add(curLine);
			}

            return temp;
        }
    }
}
