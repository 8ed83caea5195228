/*
 * Exports the stress-limitation check points to a new Excel workbook through late-bound COM
 * automation. The results are first turned into result tables, then each table is written down the
 * active sheet as a bold header, an optional forces line, a bold column-title row and one row per
 * check point. Errors from Excel are reported to the user in a message box.
 */
using System;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Windows;
using CI.BasicTypes;
using CI.Common;
using CI.Common.BIM.BIMCore;
using CI.Common.BIM.ConcCrossSection;
using CI.Common.IO;
using CI.Common.Reports;
using CI.Geometry2D;
using GALVENO.LibrariesPresentationControler;
using CI.ProjectData.Apps.Conc.Concrete;
using CI.ProjectData.Apps.Conc.ServicePoint;
using CI.ProjectData.Apps.Conc.ServicePoint.ImpFailStandardProbability;
using CI.ProjectData.Apps.Conc.ServicePoint.ResEffectors;
using CI.ProjectData.Apps.Conc.ServicePoint.ResEffectors.IdealDesign;
using CI.ProjectData.Apps.Conc.ServicePoint.ResEffectors.InStdDesign;
using CI.ProjectData.Apps.Conc.ServicePoint.ResEffectors.PrestressSchematization;
using CI.ProjectData.Apps.Conc.ServicePoint.ResLimitContribution;
using CI.ProjectData.Apps.Conc.ServicePoint.ResStateProbability;
using GALVENO.Services.Common.Factory;
using GALVENO.Services.Concrete.ConcShortTerm;
using GALVENO.Services.Concrete.Metadata.SingleCheckReport;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.Services.Concrete.ServicePoint.Results.Ec2;
using GALVENO.Services.Concrete.ServicePoint.Results.Ec2.Utils;
using GALVENO.Services.Concrete.ServicePoint.Results.Ec2.Utils.ResultTables;
using GALVENO.Services.Concrete.ServicePoint.Results.Ec2.Utils.ResultTables.ConcShortTerm;
using GALVENO.UI.Common;
using GALVENO.UI.Common.ResultsUI;
using GALVENO.UI.Common.TaskManagement;
using GALVENO.UI.Concrete.ServicePoint.Properties;
using SyneLin.OpenModel.Model;
using SyneLin.OpenModel.Result;
using Prism.Commands;

namespace GALVENO.UI.Concrete.ServicePoint
{
    public partial class SingleCheckViewModel : NotifyPropertyChangedImpl, IServiceViewModel, IDisposable
    {
        #region Export to Excel in localization

        private void SavePointsToExcel(ResSLSStressLimitationEC2 results)
        {
            // GenerateTables runs outside the try block, so any exception it throws propagates to
            // the caller instead of being shown in the message box.
            ResultTables tables = GenerateTables(results);

            try
            {
                // If Excel is not registered, GetTypeFromProgID returns null and CreateInstance
                // throws, which lands in the catch below.
                var excelType = Type.GetTypeFromProgID("Excel.Application");           // get excel application ProgID
                dynamic excelDynamic = Activator.CreateInstance(excelType);            // create excel application

                // Excel app is open as visible
                excelDynamic.Visible = true;

                // get new workbook
                object missing = Type.Missing;
                dynamic excelWorkBook = excelDynamic.Workbooks.Add(missing);
                dynamic excelWorkSheet = excelWorkBook.ActiveSheet;

                // Row 1 stays empty because rowIdx is incremented before each write; table headers
                // and column titles are made bold as they are written.
                excelWorkSheet.Rows[1].Font.Bold = true;

                // rowIdx holds the last row written; each write first advances it. For a table
                // with a forces line and 3 points this gives header 2, forces 3, titles 4 and
                // points 5 to 7, so the next header goes on row 8.
                int rowIdx = 1;
                for (int i = 0; i < tables.Count; i++)
                {
                    var table = tables.GetTable(i);

                    rowIdx++;
                    excelWorkSheet.Cells[rowIdx, 1] = table.Header;
                    excelWorkSheet.Rows[rowIdx].Font.Bold = true;
                    // Without a forces line the titles move up one row, for example header 2,
                    // titles 3 and points from 4.
                    if (!string.IsNullOrEmpty(table.Forces))
                    {
                        ++rowIdx;
                        excelWorkSheet.Cells[rowIdx, 1] = table.Forces;
                    }
                    rowIdx++;

                    excelWorkSheet.Cells[rowIdx, 1] = "Index";
                    excelWorkSheet.Cells[rowIdx, 2] = "Y";
                    excelWorkSheet.Cells[rowIdx, 3] = "Z";
                    excelWorkSheet.Cells[rowIdx, 4] = "Strain";
                    excelWorkSheet.Cells[rowIdx, 5] = "Stress";
                    excelWorkSheet.Rows[rowIdx].Font.Bold = true;

                    for (int j = 0; j < table.Count; j++)
                    {
                        rowIdx++;
                        IResultCheckPoint checkPoint = table.Row(j).ResultCheckPoint;

                        excelWorkSheet.Cells[rowIdx, 1] = checkPoint.PointIndex;
                        // The point's X coordinate is written under the "Y" title and its Y
                        // coordinate under "Z".
                        excelWorkSheet.Cells[rowIdx, 2] = checkPoint.Point2D.X;
                        excelWorkSheet.Cells[rowIdx, 3] = checkPoint.Point2D.Y;
                        excelWorkSheet.Cells[rowIdx, 4] = checkPoint.Strain;
                        excelWorkSheet.Cells[rowIdx, 5] = checkPoint.Stress;
                    }
                }

                excelDynamic.Visible = true;
                // With UserControl set, Excel stays open for the user after this method's
                // reference to it goes away.
                excelDynamic.UserControl = true;
            }
            catch (Exception e)
            {
                // Any failure during automation shows the localized error prefix followed by the
                // exception text, and the workbook may be left partly filled.
                MessageBox.Show(Resources.ExcelExportError + e.Message);
            }

        }
        #endregion
    }
}
