/*
 * Builds HTML result tables for a connection check report: column definitions for the secant
 * stiffness bending, initial stiffness bending and axial stiffness tables, and the whole plate
 * results section. Each column definition pairs a property path on the row object with a header,
 * which is either a localized resource string or a literal symbol, and a converter that formats
 * the value. AddResTablePlate first collects one plate result per distinct material name. It then
 * writes a results table over all plate results and a design data table over those per-material
 * picks. The number of picks decides whether the results table gets a material column, and the
 * report setup decides whether symbol explanations are written inline or added to the caller's
 * shared explanation list.
 */
using CI.Common.UnitConverters;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using SyneLin.WsBase.Converters;
using PrideZa.ConDesignProposer.Common;
using PrideZa.ReportTools;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Resources;
using System.Text;

namespace ConModeler.Report.HtmlReport.Canada {
    internal partial class CheckResultsReportCAN_Obsolete : ICodeDependentReport
    {
        /// <summary>
        /// The identifying columns take localized headers from the resource manager for the given
        /// culture, while the moment, secant stiffness and rotation columns use fixed symbol
        /// headers. The first argument of each definition must match a property name on the row
        /// type.
        /// </summary>
        private static IEnumerable<TableColumnDefinition> GetSecantStiffnessBendingResultsTableColDef(CultureInfo cultureInfo)
        {
            ResourceManager rm = Properties.Resources.ResourceManager;
            var bendMomentConverter = new BendMomentConverter();
            var rotationConverter = new RotationConverter();
            var sTIF_FG_AngleConverter = new STIF_FG_AngleConverter();
            var specialCharactersConverter = new SpecialCharactersConverter();

            #region Table definition with props
            List<TableColumnDefinition> mtUI = new List<TableColumnDefinition>();

            mtUI.Add( new TableColumnDefinition( "Name", rm.GetString("Name", cultureInfo), specialCharactersConverter ) );
            mtUI.Add(new TableColumnDefinition("Component", rm.GetString("ComponentShort", cultureInfo), specialCharactersConverter));
            mtUI.Add(new TableColumnDefinition("LoadCase", rm.GetString("Loads", cultureInfo), specialCharactersConverter));
            mtUI.Add(new TableColumnDefinition("Myz", "M", bendMomentConverter));
            mtUI.Add(new TableColumnDefinition("Kyz", "Sjs", sTIF_FG_AngleConverter));
            mtUI.Add(new TableColumnDefinition("Ryz", "Φ", rotationConverter));
            #endregion
            return mtUI;
        }
        /// <summary>
        /// This column set extends the identifying columns with design moment resistance, initial
        /// stiffness, rotation capacity, theoretical length, the rigid and pinned stiffness limits
        /// and the classification text. Sjini, KyzLimitRigid and KyzLimitPinned share one stiffness
        /// converter, so the three are formatted in the same unit and can be compared directly.
        /// </summary>
        private static IEnumerable<TableColumnDefinition> GetStiffnessBendingResultsTableColDef(CultureInfo cultureInfo)
        {
            ResourceManager rm = Properties.Resources.ResourceManager;
            var bendMomentConverter = new BendMomentConverter();
            var rotationConverter = new RotationConverter();
            var sTIF_FG_AngleConverter = new STIF_FG_AngleConverter();
            var specialCharactersConverter = new SpecialCharactersConverter();
            // This converter is used only for the TheoreticalLength column.
            var gLConverter = new GLConverter();

            #region Table definition with props
            List<TableColumnDefinition> mtUI = new List<TableColumnDefinition>();

            mtUI.Add( new TableColumnDefinition( "Name", rm.GetString("Name", cultureInfo), specialCharactersConverter ) );
            mtUI.Add(new TableColumnDefinition("Component", rm.GetString("ComponentShort", cultureInfo), specialCharactersConverter));
            mtUI.Add(new TableColumnDefinition("LoadCase", rm.GetString("Loads", cultureInfo), specialCharactersConverter));
            mtUI.Add(new TableColumnDefinition("NMjrd", "Mj,Rd", bendMomentConverter));
            mtUI.Add(new TableColumnDefinition("Sjini", "Sj,ini", sTIF_FG_AngleConverter));
            mtUI.Add(new TableColumnDefinition("RyzCapacity", "Φc", rotationConverter));
            mtUI.Add(new TableColumnDefinition("TheoreticalLength", "L", gLConverter));
            mtUI.Add(new TableColumnDefinition("KyzLimitRigid", "Sj,R", sTIF_FG_AngleConverter));
            mtUI.Add(new TableColumnDefinition("KyzLimitPinned", "Sj,P", sTIF_FG_AngleConverter));
            mtUI.Add(new TableColumnDefinition("KyzClassification", rm.GetString("ClassificationShort", cultureInfo), specialCharactersConverter));
            #endregion
            return mtUI;
        }
        /// <summary>
        /// Unlike the two bending tables, the component header here uses the "Component" resource
        /// key rather than "ComponentShort".
        /// </summary>
        private static IEnumerable<TableColumnDefinition> GetStiffnessAxialResultsTableColDef(CultureInfo cultureInfo)
        {
            ResourceManager rm = Properties.Resources.ResourceManager;
            var forceConverter = new ForceConverter();
            var deflectConverter = new DeflectConverter();
            var sTIF_F_GConverter = new STIF_F_GConverter();
            var specialCharactersConverter = new SpecialCharactersConverter();

            #region Table definition with props
            List<TableColumnDefinition> mtUI = new List<TableColumnDefinition>();

            mtUI.Add( new TableColumnDefinition( "Name", rm.GetString("Name", cultureInfo), specialCharactersConverter ) );
            mtUI.Add(new TableColumnDefinition("Component", rm.GetString("Component", cultureInfo), specialCharactersConverter));
            mtUI.Add(new TableColumnDefinition("LoadCase", rm.GetString("Loads", cultureInfo), specialCharactersConverter));
            mtUI.Add(new TableColumnDefinition("Nx", "N", forceConverter));
            // The bending table formats the same NMjrd property with a moment converter, but this
            // axial table formats it as a force.
            mtUI.Add(new TableColumnDefinition("NMjrd", "Nj,Rd", forceConverter));
            mtUI.Add(new TableColumnDefinition("Dx", "dx", deflectConverter));
            mtUI.Add(new TableColumnDefinition("Kx", "St", sTIF_F_GConverter));
            #endregion
            return mtUI;
        }

        /// <summary>
        /// Nothing is written when PlateResults is empty. Otherwise the method appends two chapter
        /// headers and two tables to sb, plus either an inline legend or entries in
        /// explanationTable, depending on the setup.
        /// </summary>
        private static void AddResTablePlate(StringBuilder sb, ConnItemReportModel model, IList<ExplanationTableItem> explanationTable)
        {
            var set = model.PlateResults;
            if (set.Count > 0)
            {
                // Each tuple pairs the first plate result seen for a material with a fixed limit
                // strain of 0.05, which the design data table shows as ε_lim. For example, plates
                // A (S355), B (S235) and C (S355) yield two tuples, for A and B. That count of 2
                // then adds the material column to the results table.
                List<Tuple<ConnectionPlugIn.PlateCheckResData, double>> plateSet = new List<Tuple<ConnectionPlugIn.PlateCheckResData, double>>();
                foreach (var row in set)
                {
                    if (plateSet.Count == 0)
                        plateSet.Add(new Tuple<ConnectionPlugIn.PlateCheckResData, double>(row, 0.05));
                    else
                    {
                        // Materials are matched with == on MaterialName, so a later plate with an
                        // already seen material contributes no row to the design data table.
                        if (!plateSet.Any(x => x.Item1.MaterialName == row.MaterialName))
                            plateSet.Add(new Tuple<ConnectionPlugIn.PlateCheckResData, double>(row, 0.05));
                    }
                }
                ResourceManager rm = Properties.Resources.ResourceManager;
                // A fresh GUID makes each header ID unique, so calling this method more than once
                // for the same report output does not produce duplicate anchors.
                var titleID = "ResTable_Plate_" + Guid.NewGuid().ToString();
                var title = rm.GetString("Plates", model.RequiredCulture);
                sb.Append(ProtocolHelpersCs.WriteChapterHeader(3, title, titleID, false, false, model.RequiredCulture));
                // The results table has one row per plate result, and its column set depends on
                // how many distinct materials were found above.
                string tableString = ProtocolHelpersCs.WriteSimpleTable(new SimpleTable(set, GetPlateResultsTableColDef(model.RequiredCulture, plateSet.Count)) { UseAlternatingRowBackground = true }, model.RequiredCulture).ToHtmlString();
                sb.Append(tableString);

                titleID = "ResTable_Plate2_" + Guid.NewGuid().ToString();
                title = rm.GetString("DesignData", model.RequiredCulture);
                sb.Append(ProtocolHelpersCs.WriteChapterHeader(4, title, titleID, false, false, model.RequiredCulture));
                // The rows of this table are the tuples rather than the plate results, which is
                // why its column paths start with Item1 and Item2.
                tableString = ProtocolHelpersCs.WriteSimpleTable(new SimpleTable(plateSet, GetPlateDesignDataTableColDef(model.RequiredCulture)) { UseAlternatingRowBackground = true }, model.RequiredCulture).ToHtmlString();
                sb.Append(tableString);

                // Explanations appear only when the setup enables them. An ExplanationTableType
                // other than ChapterHeader or Symbol writes nothing.
                if (model.Setup.Explanation)
                {
                    // In ChapterHeader mode, a small gridless legend for the two plate symbols is
                    // written directly under this section.
                    if (model.Setup.ExplanationTableType == ExplanationTableType.ChapterHeader)
                    {
                        var titleID2 = "ChapterHeader" + Guid.NewGuid().ToString();
                        sb.Append(ProtocolHelpersCs.WriteChapterHeader(4, rm.GetString("Explanation", model.RequiredCulture), titleID2, false, false, model.RequiredCulture));

                        sb.AppendLine("<table class=\"nogrid\">");
                        ConnReportHelper.AppendTableLine(sb, ProtocolHelpersCs.WriteSubscriptValue("ε", "Pl"), rm.GetString("MaxStrain", model.RequiredCulture));
                        ConnReportHelper.AppendTableLine(sb, ProtocolHelpersCs.WriteSubscriptValue("σ", "Ed"), rm.GetString("MaxStress", model.RequiredCulture));
                        sb.AppendLine("</table>");
                    }
                    // In Symbol mode, the symbols go into the list shared with the other report
                    // sections. The Contains checks keep each symbol from being listed twice when
                    // several sections need it.
                    if (model.Setup.ExplanationTableType == ExplanationTableType.Symbol)
                    {
                        if (!explanationTable.Contains(ExplanationTableItem.EpsPl))
                            explanationTable.Add(ExplanationTableItem.EpsPl);
                        if (!explanationTable.Contains(ExplanationTableItem.SigmaEd))
                            explanationTable.Add(ExplanationTableItem.SigmaEd);
                    }
                }
            }
        }

        /// <summary>
        /// The material column is added only when materialCount is greater than 1. With a single
        /// material, its name appears only in the design data table.
        /// </summary>
        private static IEnumerable<TableColumnDefinition> GetPlateResultsTableColDef(CultureInfo cultureInfo, int materialCount)
        {
            ResourceManager rm = Properties.Resources.ResourceManager;
            var sc = new StressConverter();
            var str = new StrainConverter();
            var plc = new PLConverter();
            var csc = new CheckStatusConverter();
            var specialCharactersConverter = new SpecialCharactersConverter();

            var mtUI = new List<TableColumnDefinition>();
            mtUI.Add(new TableColumnDefinition("Name", rm.GetString("Name", cultureInfo), specialCharactersConverter));
            if (materialCount > 1)
            {
                mtUI.Add(new TableColumnDefinition("MaterialName", rm.GetString("MaterialCaption", cultureInfo), specialCharactersConverter));
            }
            mtUI.Add(new TableColumnDefinition("Thickness", rm.GetString("ThicknessCaption", cultureInfo), plc));
            mtUI.Add(new TableColumnDefinition("LoadCase", rm.GetString("Loads", cultureInfo), specialCharactersConverter));
            // The stress and strain headers are built as subscripted symbols, the same form the
            // explanation legend uses, so table and legend show matching notation.
            mtUI.Add(new TableColumnDefinition("MaxStress", ProtocolHelpersCs.WriteSubscriptValue("σ", "Ed"), sc));
            mtUI.Add(new TableColumnDefinition("MaxStrain", ProtocolHelpersCs.WriteSubscriptValue("ε", "Pl"), str));
            mtUI.Add(new TableColumnDefinition("CheckStatus", rm.GetString("CheckStatus", cultureInfo), csc));


            return mtUI;
        }
        /// <summary>
        /// The rows are the material tuples built in AddResTablePlate. Item1.MaterialFy is the
        /// yield stress of that material's first plate, formatted as a stress, and Item2 is the
        /// fixed limit strain, formatted with the strain converter used for the plate strain
        /// column.
        /// </summary>
        private static IEnumerable<TableColumnDefinition> GetPlateDesignDataTableColDef(CultureInfo cultureInfo)
        {
            ResourceManager rm = Properties.Resources.ResourceManager;
            var sc = new StressConverter();
            var str = new StrainConverter();
            var specialCharactersConverter = new SpecialCharactersConverter();

            var mtUI = new List<TableColumnDefinition>();
            mtUI.Add(new TableColumnDefinition("Item1.MaterialName", rm.GetString("MaterialCaption", cultureInfo), specialCharactersConverter));
            mtUI.Add(new TableColumnDefinition("Item1.MaterialFy", "fy", sc));
            mtUI.Add(new TableColumnDefinition("Item2", ProtocolHelpersCs.WriteSubscriptValue("ε", "lim"), str));

            return mtUI;
        }
    }
}
