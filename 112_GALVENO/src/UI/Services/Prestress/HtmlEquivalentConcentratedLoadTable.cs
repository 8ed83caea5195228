/*
 * Builds the report table of equivalent concentrated loads, one row per
 * EquivalentConcentratedLoadSectionDocumentLine in the list given at construction. Table defines
 * nine columns: name, point index, position, and the three force and three moment components. Each
 * column's first argument equals the name of the row property it shows, and each has a unit
 * converter and translated header and explanation texts. An empty list yields no table.
 */
using System.Collections.Generic;
using System.Windows;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Services.Prestress.Properties;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using CI.Common.UnitConverters;
using PrideZa.Translation;

namespace GALVENO.UI.Services.Prestress
{
    internal class HtmlEquivalentConcentratedLoadTable : HtmlTable
    {
        /// <summary>
        /// The caller's list is kept by reference, so rows added before Table is called still
        /// appear.
        /// </summary>
        List<EquivalentConcentratedLoadSectionDocumentLine> equivalentConcentratedLoadSectionDocumentLines;
        public HtmlEquivalentConcentratedLoadTable(ResourceDictionary resources, List<EquivalentConcentratedLoadSectionDocumentLine> equivalentConcentratedLoadSectionDocumentLines)
            : base(resources)
        {
            this.equivalentConcentratedLoadSectionDocumentLines = equivalentConcentratedLoadSectionDocumentLines;
        }

        /// <summary>
        /// Columns are rebuilt on every call. Their first arguments equal property names of
        /// EquivalentConcentratedLoadSectionDocumentLine, so renaming a property there means
        /// changing the matching string here.
        /// </summary>
        public override UI.Common.HtmlProtocol.SimpleTable Table()
        {
            TableColumnDefinition name = new TableColumnDefinition("Name", PrideZa.Translation.Resources.DictionaryEquivalentload_EquivalentConcentratedLoadTendonname, null, null, PrideZa.Translation.Resources.DictionaryEquivalentload_EquivalentConcentratedLoadTendonnameExplanation);
            TableColumnDefinition pointNumber = new TableColumnDefinition("PointNumber", PrideZa.Translation.Resources.DictionaryEquivalentload_EquivalentConcentratedLoadIndex, null, null, PrideZa.Translation.Resources.DictionaryEquivalentload_EquivalentConcentratedLoadIndexExplanation);
            // Position is a length and uses GLConverter; forces use ForceConverter and moments
            // BendMomentConverter, with subscripted symbols such as F x as headers.
            TableColumnDefinition xPosition = new TableColumnDefinition("Position", "x", new GLConverter(), PrideZa.Translation.Resources.DictionaryEquivalentload_EquivalentConcentratedLoadxExplanation, true);
            TableColumnDefinition fX = new TableColumnDefinition("Fx", ProtocolHelpersCs.WriteSubscriptValue("F", "x"), new ForceConverter(), PrideZa.Translation.Resources.DictionaryEquivalentload_EquivalentConcentratedLoadFxExplanation, true);
            TableColumnDefinition fY = new TableColumnDefinition("Fy", ProtocolHelpersCs.WriteSubscriptValue("F", "y"), new ForceConverter(), PrideZa.Translation.Resources.DictionaryEquivalentload_EquivalentConcentratedLoadFyExplanation, true);
            TableColumnDefinition fZ = new TableColumnDefinition("Fz", ProtocolHelpersCs.WriteSubscriptValue("F", "z"), new ForceConverter(), PrideZa.Translation.Resources.DictionaryEquivalentload_EquivalentConcentratedLoadFzExplanation, true);

            TableColumnDefinition mX = new TableColumnDefinition("Mx", ProtocolHelpersCs.WriteSubscriptValue("M", "x"), new BendMomentConverter(), PrideZa.Translation.Resources.DictionaryEquivalentload_EquivalentConcentratedLoadMxExplanation, true);
            TableColumnDefinition mY = new TableColumnDefinition("My", ProtocolHelpersCs.WriteSubscriptValue("M", "y"), new BendMomentConverter(), PrideZa.Translation.Resources.DictionaryEquivalentload_EquivalentConcentratedLoadMyExplanation, true);
            TableColumnDefinition mZ = new TableColumnDefinition("Mz", ProtocolHelpersCs.WriteSubscriptValue("M", "z"), new BendMomentConverter(), PrideZa.Translation.Resources.DictionaryEquivalentload_EquivalentConcentratedLoadMzExplanation, true);

            List<TableColumnDefinition> columns = new List<TableColumnDefinition>();
            columns.Add(name); //0
            columns.Add(pointNumber); //1
            columns.Add(xPosition); //2
            columns.Add(fX);
            columns.Add(fY);
            columns.Add(fZ);
            columns.Add(mX);
            columns.Add(mY);
            columns.Add(mZ);

            // An empty list returns null, checked only after the columns are built. A null list
            // throws a NullReferenceException here instead.
            if (equivalentConcentratedLoadSectionDocumentLines.Count == 0) return null;
			// Rows are passed in list order and drawn with alternating backgrounds.
			return new SimpleTable(equivalentConcentratedLoadSectionDocumentLines, columns) { UseAlternatingRowBackground = true };
		}

	}
}
