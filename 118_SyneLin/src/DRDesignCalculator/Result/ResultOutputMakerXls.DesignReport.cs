/*
 * Fills one report worksheet with the design settings of a DR analysis setup, one labelled value
 * per row. WriteDesignReport reads each setting from the setup through a static Get accessor and
 * turns flags into numbers with BoolToInt. It then hands the section title, label and value to
 * WriteReportRow, which places them in columns 1, 2 and 3. Sections start at rows 1, 11, 21 and so
 * on, so each block owns a band of ten rows. The last part depends on the runtime type of the
 * calculation setup: only an IConcSetupECEN setup gets its own rows, while any other gets a single
 * note at row 91.
 */
namespace SyneLin.DRDesignCalculator.Result
{
    using SyneLin.DRDesign;
    using GALVENO.Services.Setup;
    using GALVENO.Services.Setup.Concrete.Ec2;
    using GALVENO.Services.Setup.Concrete.ACI;
    using Singletons;

    public partial class ResultOutputMakerXls
    {
        /// <summary>
        /// Row numbers are fixed rather than counted, so a row added to a section must stay inside
        /// that section's ten-row band or it overwrites the next section. The section string is
        /// reassigned before each band and reused for every row in it.
        /// </summary>
        private void WriteDesignReport(ExcelSheet sheet,
          DRAnalysisSetup setup, ICalculationSetup calculationSetup) {
            // The sheet name, section titles and row labels all come from ResourceStrings by
            // number, so the report text follows whatever those entries hold.
            sheet.Name = ResourceStrings.GetText(5109);
            string section = ResourceStrings.GetText(5120);
            // Flags go through BoolToInt because WriteReportRow only takes a double; the int
            // result widens to double implicitly.
            WriteReportRow(sheet, 1, section, ResourceStrings.GetText(5137),
              BoolToInt(InstanceHolder0808.Get(setup)));
            WriteReportRow(sheet, 2, section, ResourceStrings.GetText(5162),
              BoolToInt(SingletonHolder1074.Get(setup)));
            // The flag written in row 2 decides how rows 3 and 4 are filled. When it is false,
            // each row holds one number. When it is true, the same two labels are paired with
            // values joined into one string by JoinFormattedValues and written through
            // WriteRowCells instead.
            if(!SingletonHolder1074.Get(setup)) {
                WriteReportRow(sheet, 3, section, ResourceStrings.GetText(5203),
                  PlainKey.Get(setup));
                WriteReportRow(sheet, 4, section, ResourceStrings.GetText(5234),
                  Holder0192.Get(setup));
            } else {
                WriteRowCells(sheet, 3, section, ResourceStrings.GetText(5203),
                  JoinFormattedValues(HeapSentinel.Get(setup)));
                WriteRowCells(sheet, 4, section, ResourceStrings.GetText(5234),
                  JoinFormattedValues(SingletonHolder0535.Get(setup)));
            }
            // Rows 5 to 10 stay empty; the next section begins at row 11.
            section = ResourceStrings.GetText(5263);
            WriteReportRow(sheet, 11, section, ResourceStrings.GetText(5272),
              BoolToInt(ProtectedHolder121.Get(setup)));
            WriteReportRow(sheet, 12, section, ResourceStrings.GetText(5283),
              SingletonHolder63.Get(setup));
            WriteReportRow(sheet, 13, section, ResourceStrings.GetText(5288),
              InstanceHolder0127.Get(setup));
            WriteReportRow(sheet, 14, section, ResourceStrings.GetText(5319),
              SingletonHolder0093.Get(setup));
            WriteReportRow(sheet, 15, section, ResourceStrings.GetText(5338),
              PlainToken.Get(setup));
            WriteReportRow(sheet, 16, section, ResourceStrings.GetText(5375),
              InstanceHolder0537.Get(setup));
            WriteReportRow(sheet, 17, section, ResourceStrings.GetText(5402),
              StaticHolder51.Get(setup));

            section = ResourceStrings.GetText(5447);
            WriteReportRow(sheet, 21, section, ResourceStrings.GetText(5470),
              SingletonHolder0023.Get(setup));
            WriteReportRow(sheet, 22, section, ResourceStrings.GetText(5503),
              InstanceHolder41.Get(setup));
            WriteReportRow(sheet, 23, section, ResourceStrings.GetText(5534),
              BoolToInt(Holder064.Get(setup)));
            WriteReportRow(sheet, 24, section, ResourceStrings.GetText(5561),
              InstanceHolder0517.Get(setup));

            section = ResourceStrings.GetText(5598);
            WriteReportRow(sheet, 31, section, ResourceStrings.GetText(5643),
              SingletonHolder29.Get(setup));
            WriteReportRow(sheet, 32, section, ResourceStrings.GetText(5662),
              Holder0663.Get(setup));
            WriteReportRow(sheet, 33, section, ResourceStrings.GetText(5673),
              InstanceHolder532.Get(setup));
            WriteReportRow(sheet, 34, section, ResourceStrings.GetText(5714),
              BoolToInt(Holder0612.Get(setup)));

            section = ResourceStrings.GetText(5775);
            WriteReportRow(sheet, 41, section, ResourceStrings.GetText(5784),
              DigestSentinel.Get(setup));
            WriteReportRow(sheet, 42, section, ResourceStrings.GetText(5823),
              JuniperSignal.Get(setup));
            WriteReportRow(sheet, 43, section, ResourceStrings.GetText(5884),
              ProtectedHolder026.Get(setup));
            WriteReportRow(sheet, 44, section, ResourceStrings.GetText(5931),
              BoolToInt(LongReinfLayerReader.Get(setup)));

            section = ResourceStrings.GetText(5972);
            WriteReportRow(sheet, 51, section, ResourceStrings.GetText(6011),
              BoolToInt(InstanceHolder06710.Get(setup)));
            WriteReportRow(sheet, 52, section, ResourceStrings.GetText(6038),
              InstanceHolder0326.Get(setup));
            WriteReportRow(sheet, 53, section, ResourceStrings.GetText(6069),
              SingletonHolder0483.Get(setup));
            WriteReportRow(sheet, 54, section, ResourceStrings.GetText(6134),
              SingletonHolder0643.Get(setup));
            WriteReportRow(sheet, 55, section, ResourceStrings.GetText(6205),
              InstanceHolder0895.Get(setup));

            section = ResourceStrings.GetText(6276);
            WriteReportRow(sheet, 61, section, ResourceStrings.GetText(6291),
              BoolToInt(InstanceHolder0252.Get(setup)));
            WriteReportRow(sheet, 62, section, ResourceStrings.GetText(6304),
              SingletonHolder0843.Get(setup));
            WriteReportRow(sheet, 63, section, ResourceStrings.GetText(6347),
              ResultShearReader.Get(setup));

            section = ResourceStrings.GetText(6408);
            // Each row in this band asks Marker081 for one LongReinfEndType in the value
            // StaticHolder083 returns. Rows 71 to 76 therefore cover Straight, Bend, Hook, Loop,
            // WeldedBar and Coupler in that order.
            WriteReportRow(sheet, 71, section, ResourceStrings.GetText(6455),
              Marker081.Get(StaticHolder083.Get(setup), LongReinfEndType.Straight));
            WriteReportRow(sheet, 72, section, ResourceStrings.GetText(6466),
              Marker081.Get(StaticHolder083.Get(setup), LongReinfEndType.Bend));
            WriteReportRow(sheet, 73, section, ResourceStrings.GetText(6475),
              Marker081.Get(StaticHolder083.Get(setup), LongReinfEndType.Hook));
            WriteReportRow(sheet, 74, section, ResourceStrings.GetText(6484),
              Marker081.Get(StaticHolder083.Get(setup), LongReinfEndType.Loop));
            WriteReportRow(sheet, 75, section, ResourceStrings.GetText(6493),
              Marker081.Get(StaticHolder083.Get(setup), LongReinfEndType.WeldedBar));
            WriteReportRow(sheet, 76, section, ResourceStrings.GetText(6528),
              Marker081.Get(StaticHolder083.Get(setup), LongReinfEndType.Coupler));

            section = ResourceStrings.GetText(6549);
            // The stirrup band reuses several labels from the band above but lists Hook before
            // Bend, so label 6475 lands on row 82 and 6466 on row 83. Hook135 and Lap have labels
            // of their own.
            WriteReportRow(sheet, 81, section, ResourceStrings.GetText(6455),
              StaticHolder073.Get(InstanceHolder03411.Get(setup), StirrupEndType.Straight));
            WriteReportRow(sheet, 82, section, ResourceStrings.GetText(6475),
              StaticHolder073.Get(InstanceHolder03411.Get(setup), StirrupEndType.Hook));
            WriteReportRow(sheet, 83, section, ResourceStrings.GetText(6466),
              StaticHolder073.Get(InstanceHolder03411.Get(setup), StirrupEndType.Bend));
            WriteReportRow(sheet, 84, section, ResourceStrings.GetText(6604),
              StaticHolder073.Get(InstanceHolder03411.Get(setup), StirrupEndType.Hook135));
            WriteReportRow(sheet, 85, section, ResourceStrings.GetText(6493),
              StaticHolder073.Get(InstanceHolder03411.Get(setup), StirrupEndType.WeldedBar));
            WriteReportRow(sheet, 86, section, ResourceStrings.GetText(6528),
              StaticHolder073.Get(InstanceHolder03411.Get(setup), StirrupEndType.Coupler));
            WriteReportRow(sheet, 87, section, ResourceStrings.GetText(6647),
              StaticHolder073.Get(InstanceHolder03411.Get(setup), StirrupEndType.Lap));

            // The as cast yields null both for a setup of another type and for a null
            // calculationSetup, and either way no further rows are written. An IConcSetupACI setup
            // gets one message in row 91, column 1; anything else, null included, gets a different
            // message in the same cell.
            IConcSetupECEN ecSetup = calculationSetup as IConcSetupECEN;
            if(ecSetup == null) {
                if(calculationSetup is IConcSetupACI) {
                    CellGrid.GetCells(sheet)[91, 1].Text =
                      ResourceStrings.GetText(6686);
                    // Returning here also skips the Select call at the end, so the sheet is
                    // activated only on the IConcSetupECEN path.
                    return;
                }
                CellGrid.GetCells(sheet)[91, 1].Text =
                  ResourceStrings.GetText(6741);
                return;
            }
            section = ResourceStrings.GetText(6804);
            // Rows 91 and 92 pass two different values read from the setup through the same
            // InstanceHolder106 accessor.
            WriteReportRow(sheet, 91, section, ResourceStrings.GetText(6837),
              InstanceHolder106.Get(SingletonHolder0975.Get(ecSetup)));
            WriteReportRow(sheet, 92, section, ResourceStrings.GetText(6852),
              InstanceHolder106.Get(SingletonHolder1235.Get(ecSetup)));
            WriteReportRow(sheet, 93, section, ResourceStrings.GetText(6867),
              StaticHolder062.Get(ecSetup));
            WriteReportRow(sheet, 94, section, ResourceStrings.GetText(6882),
              InstanceHolder02610.Get(ecSetup));

            section = ResourceStrings.GetText(6931);
            // As in the upper sections, the flag rows 101, 103 and 105 hold the BoolToInt result,
            // not text.
            WriteReportRow(sheet, 101, section, ResourceStrings.GetText(6966),
              BoolToInt(ComplianceReader.Get(ecSetup)));
            WriteReportRow(sheet, 102, section, ResourceStrings.GetText(7003),
              SingletonHolder01.Get(ecSetup));
            WriteReportRow(sheet, 103, section, ResourceStrings.GetText(7044),
              BoolToInt(ErrorFlagReader.Get(ecSetup)));
            WriteReportRow(sheet, 104, section, ResourceStrings.GetText(7081),
              StaticHolder099.Get(ecSetup));
            WriteReportRow(sheet, 105, section, ResourceStrings.GetText(7122),
              BoolToInt(WarningFlagReader.Get(ecSetup)));
            WriteReportRow(sheet, 106, section, ResourceStrings.GetText(7159),
              ItemTemplateMarker.Get(ecSetup));

            // Reached only after every row through 106 has been written, so the worksheet is
            // activated with the full report in place.
            sheet.AsWorksheet.Select();
        }
        
        /// <summary>
        /// Writes one report line: the section title in column 1, the label in column 2 and the
        /// number in column 3. The number is set through Value rather than Text, so the cell keeps
        /// a numeric value instead of a string. Each assignment replaces what the cell held before,
        /// and the grid is fetched again from CellGrid for every cell.
        /// </summary>
        private void WriteReportRow(ExcelSheet sheet, int row,
          string section, string label, double value) {
            CellGrid.GetCells(sheet)[row, 1].Text = section;
            CellGrid.GetCells(sheet)[row, 2].Text = label;
            CellGrid.GetCells(sheet)[row, 3].Value = value;
        }
    }
}
