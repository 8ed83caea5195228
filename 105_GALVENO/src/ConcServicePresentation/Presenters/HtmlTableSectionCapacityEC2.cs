/*
 * Builds a section capacity table that shows, for every combination, the design forces next to two
 * capacity points. Table sets up nine columns and fills them from PrepareSectionCapacityList. That
 * method sorts the combinations by check value, highest first, and writes two
 * ColumnSectionCapacityVM rows for each one. The first row carries rank, forces, result, check
 * value and the first capacity point, and the second row carries only the second capacity point.
 * Both rows of the top-ranked combination get the bold class, and ColumnSectionCapacityVM is the
 * plain row model they use.
 */
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.Services.Concrete.ServicePoint.Results.Ec2;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using GALVENO.Results.Checks;
using PrideZa.ReportTools;
using GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters;
using CI.Common.UnitConverters;
using PrideZa.Translation;

namespace GALVENO.ConcServicePresentation.Presenters
{
    public class HtmlTableSectionCapacityEC2 : HtmlTable
    {
        /// <summary>
        /// Holds the combination results; it is read on each Table call and never changed here.
        /// </summary>
        private ResULSDiagramCapacityEC2 resultDiagramCapacity;
        public HtmlTableSectionCapacityEC2(ResourceDictionary resources, ResULSDiagramCapacityEC2 resultDiagramCapacity)
            : base(resources)
        {
            this.resultDiagramCapacity = resultDiagramCapacity;
        }

        public override SimpleTable Table()
        {
            // Each capacity header stacks two subscripted labels on separate lines, matching the
            // two rows written per combination, with the first-point row above the second-point
            // row.
            string NRdTitle = ProtocolHelpersCs.WriteSubscriptValue("N", "Ed1")?.ToString() + ProtocolHelpersCs.NewLine + ProtocolHelpersCs.WriteSubscriptValue("N", "Ed2")?.ToString();
            string MRdyTitle = ProtocolHelpersCs.WriteSubscriptValue("M", "Rd,y1")?.ToString() + ProtocolHelpersCs.NewLine + ProtocolHelpersCs.WriteSubscriptValue("M", "Rd,y2")?.ToString();
            string MRdzTitle = ProtocolHelpersCs.WriteSubscriptValue("M", "Rd,z1")?.ToString() + ProtocolHelpersCs.NewLine + ProtocolHelpersCs.WriteSubscriptValue("M", "Rd,z2")?.ToString();

            // The explanation texts are left as empty strings for every column of this table.
            TableColumnDefinition colExtreme = new TableColumnDefinition("Extreme", Resources.DictionaryConcreteResultsString_ExtremeName, null, "", true);
            TableColumnDefinition colN = new TableColumnDefinition("N", ProtocolHelpersCs.WriteSubscriptValue("N", "Ed"), new ForceConverter(), "", true);
            TableColumnDefinition colMy = new TableColumnDefinition("My", ProtocolHelpersCs.WriteSubscriptValue("M", "Ed,y"), new BendMomentConverter(), "", true);
            TableColumnDefinition colMz = new TableColumnDefinition("Mz", ProtocolHelpersCs.WriteSubscriptValue("M", "Ed,z"), new BendMomentConverter(), "", true);
            TableColumnDefinition colNRd = new TableColumnDefinition("NRd", NRdTitle, new ForceConverter(), "", true);
            TableColumnDefinition colMRdy = new TableColumnDefinition("MRy", MRdyTitle, new BendMomentConverter(), "", true);
            TableColumnDefinition colMRdz = new TableColumnDefinition("MRz", MRdzTitle, new BendMomentConverter(), "", true);
            TableColumnDefinition colExploatation = new TableColumnDefinition("CheckValue", Resources.DictionaryConcreteResultsString_ConcreteExploitation, new CheckValueConverter(), "", true);
            TableColumnDefinition colResult = new TableColumnDefinition("Result", Resources.DictionaryConcreteResultsString_ConcreteCheck, new CheckResultConverter(), null, "");

            // The capacity columns reuse the parameters of the matching design-force columns, so
            // NRd is converted as a force N, and MRy and MRz as the moments My and Mz.
            colN.ConverterParameter = "N";
            colMy.ConverterParameter = "My";
            colMz.ConverterParameter = "Mz";
            colNRd.ConverterParameter = "N";
            colMRdy.ConverterParameter = "My";
            colMRdz.ConverterParameter = "Mz";

            List<TableColumnDefinition> columns = new List<TableColumnDefinition>();
            columns.Add(colExtreme);
            columns.Add(colN);
            columns.Add(colMy);
            columns.Add(colMz);
            columns.Add(colNRd);
            columns.Add(colMRdy);
            columns.Add(colMRdz);
            columns.Add(colExploatation);
            columns.Add(colResult);

            // Rows are copied in the order they come, which keeps the rank order and the
            // two-rows-per-combination pairing set by PrepareSectionCapacityList.
            List<object> tableData = new List<object>();
            foreach (var item in PrepareSectionCapacityList(resultDiagramCapacity))
            {
                tableData.Add(item);
            }

            // With no combinations, no rows exist and null is returned instead of a table.
            if (tableData.Count == 0)
                return null;

            return new SimpleTable(tableData, columns);
        }
        /// <summary>
        /// Produces twice as many rows as there are combinations. Example: check values 0.4, 0.9,
        /// 0.7 give six rows, ranked 1 (0.9, bold), 2 (0.7) and 3 (0.4), and each is followed by
        /// its unnumbered second-point row.
        /// </summary>
        private List<ColumnSectionCapacityVM> PrepareSectionCapacityList(ResULSDiagramCapacityEC2 resultDiagramCapacity)
        {
            List<ColumnSectionCapacityVM> columnSectionCapacities = new List<ColumnSectionCapacityVM>();

            // Sorting by CheckValue descending puts the largest check value first, and
            // FirstOrDefault then picks that combination for highlighting, or null when the list
            // is empty.
            var ordered = from c in resultDiagramCapacity.CombiResults
                          orderby c.CheckValue descending
                          select c;

            var maxCombiRC = ordered.FirstOrDefault();

            // The loop bound is the count of CombiResults, while elements are taken by position
            // from the sorted sequence, so pass i handles the i-th largest check value.
            for (int i = 0; i < resultDiagramCapacity.CombiResults.Count; i++)
            {
                ResULSDiagramCapacityOneCombiEC2 resultDiagramCapacityOneCombi = ordered.ElementAt(i) as ResULSDiagramCapacityOneCombiEC2;
                ColumnSectionCapacityVM columnSectionCapacity = new ColumnSectionCapacityVM();
                // The rank is one-based and appears only on the first row of each pair.
                columnSectionCapacity.Extreme = (i + 1).ToString();

                columnSectionCapacity.Result = resultDiagramCapacityOneCombi.Result;
                columnSectionCapacity.CheckValue = resultDiagramCapacityOneCombi.CheckValue;
                // The class string is "bold" for the combination picked as the maximum and empty
                // for all others.
                columnSectionCapacity.Class = resultDiagramCapacityOneCombi == maxCombiRC ? "bold" : string.Empty;

                // A missing first capacity point is shown as a capacity of 0 rather than left
                // empty, because NRd, MRy and MRz are not nullable.
                columnSectionCapacity.NRd = resultDiagramCapacityOneCombi.Fu1 != null ? resultDiagramCapacityOneCombi.Fu1.N : 0;
                columnSectionCapacity.MRy = resultDiagramCapacityOneCombi.Fu1 != null ? resultDiagramCapacityOneCombi.Fu1.My : 0;
                columnSectionCapacity.MRz = resultDiagramCapacityOneCombi.Fu1 != null ? resultDiagramCapacityOneCombi.Fu1.Mz : 0;

                // The design forces are read from Fd without a null check, so every combination
                // must carry Fd.
                columnSectionCapacity.N = resultDiagramCapacityOneCombi.Fd.N;
                columnSectionCapacity.My = resultDiagramCapacityOneCombi.Fd.My;
                columnSectionCapacity.Mz = resultDiagramCapacityOneCombi.Fd.Mz;

                columnSectionCapacities.Add(columnSectionCapacity);

                // The second row carries only the second capacity point. Its N, My and Mz are
                // never set and stay null, and Result and CheckValue are set to null explicitly.
                ColumnSectionCapacityVM columnSectionCapacity2 = new ColumnSectionCapacityVM();
                columnSectionCapacity2.Extreme = String.Empty;
                columnSectionCapacity2.Result = null;
                columnSectionCapacity2.CheckValue = null;
                // Both rows of a pair share the same class, so the highlighted combination stands
                // out as a block.
                columnSectionCapacity2.Class = resultDiagramCapacityOneCombi == maxCombiRC ? "bold" : string.Empty;

                // As with Fu1, a missing Fu2 gives zeros.
                columnSectionCapacity2.NRd = resultDiagramCapacityOneCombi.Fu2 != null ? resultDiagramCapacityOneCombi.Fu2.N : 0;
                columnSectionCapacity2.MRy = resultDiagramCapacityOneCombi.Fu2 != null ? resultDiagramCapacityOneCombi.Fu2.My : 0;
                columnSectionCapacity2.MRz = resultDiagramCapacityOneCombi.Fu2 != null ? resultDiagramCapacityOneCombi.Fu2.Mz : 0;

                columnSectionCapacities.Add(columnSectionCapacity2);
            }
            return columnSectionCapacities;
        }
    }
    /// <summary>
    /// Row model for one table line. Class carries the row style, and the nullable members let the
    /// second row of a pair leave forces, result and check value empty.
    /// </summary>
    public class ColumnSectionCapacityVM : IRowProperties
    {
        public ColumnSectionCapacityVM()
        {
        }
        public string Class { get; set; }
        public string Extreme { get; set; }
        public double? N { get; set; }
        public double? My { get; set; }
        public double? Mz { get; set; }

        /// <summary>
        /// The capacity values are plain doubles and are 0 when a capacity point is absent.
        /// </summary>
        public double NRd { get; set; }
        public double MRy { get; set; }
        public double MRz { get; set; }
        public CheckResult? Result { get; set; }
        public double? CheckValue { get; set; }
    }
}
