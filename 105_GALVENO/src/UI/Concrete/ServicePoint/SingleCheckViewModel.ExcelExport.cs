/*
 * Flattens the permanent and accidental capacity-diagram points of a result into two seven-column
 * arrays, then starts Excel by late-bound COM and writes each non-empty set as a titled block with
 * a bold header row and one row per point. The same running row counter places both blocks and
 * then fourteen explanatory resource lines below them. Any exception, from starting Excel to
 * writing cells, is caught and shown in a message box.
 */
using System;
using System.Linq;
using CI.Common;
using System.Windows;
using GALVENO.Services.Concrete.ServicePoint.Results;
using System.Windows.Media.Effects;
using System.Reflection;
using GALVENO.UI.Common;
using GALVENO.UI.Concrete.ServicePoint.Properties;
using GALVENO.Services.Concrete.Results;
using GALVENO.Services.Concrete.Results.ServiceResults;
using GALVENO.Services.Concrete.ServicePoint.Results.Common;
using GALVENO.UI.ServicePoint;
using GALVENO.UI.ServiceUI;
using System.Collections.Concurrent;
using GALVENO.Service.ServicesEnums;
using SyneLin.OpenModel.Model;
using GALVENO.Services.Common.PersistenceModel;
using CI.ProjectData;
using SyneLin.RsDocument;
using PrideZa.Settings;
using PrideZa.Plugin.Utilities;
using PrideZa.Plugin;

namespace GALVENO.UI.Concrete.ServicePoint
{
    public partial class SingleCheckViewModel : NotifyPropertyChangedImpl, IServiceViewModel, IDisposable
    {
        #region private methods

        private void SaveToExcel(ResDiagramPoints result)
        {
            // Rows match the point count, and a null list gives a zero-row array. Columns are 0
            // for N, 1–2 for My/Mz of Fu, 3–4 for Fu1 and 5–6 for Fu2, matching the seven header
            // labels written later.
            double[,] permd = new double[result.PermanentForces?.Count ?? 0, 7];
            double[,] accid = new double[result.AccidentalForces?.Count ?? 0, 7];
            // rr serves first as the array row index for each list and is later reset to count
            // worksheet rows.
            int rr = 0;
            if (result.PermanentForces != null)
            foreach (ResultDiagramCapacityUltimaLimitMoments point in result.PermanentForces)
            {
                permd[rr, 0] = point.Fu.N;
                permd[rr, 1] = point.Fu.My;
                permd[rr, 2] = point.Fu.Mz;

                permd[rr, 3] = point.Fu1.My;
                permd[rr, 4] = point.Fu1.Mz;

                permd[rr, 5] = point.Fu2.My;
                permd[rr, 6] = point.Fu2.Mz;
                rr++;
            }

            // Reset so the accidental points fill accid from its first row.
            rr = 0;
            if (result.AccidentalForces != null)
            foreach (ResultDiagramCapacityUltimaLimitMoments point in result.AccidentalForces)
            {
                accid[rr, 0] = point.Fu.N;
                accid[rr, 1] = point.Fu.My;
                accid[rr, 2] = point.Fu.Mz;

                accid[rr, 3] = point.Fu1.My;
                accid[rr, 4] = point.Fu1.Mz;

                accid[rr, 5] = point.Fu2.My;
                accid[rr, 6] = point.Fu2.Mz;
                rr++;
            }
            try
            {
                // Excel is bound through its ProgID and dynamic calls, so no interop reference is
                // needed; when no Excel is registered the type is null and the next line throws
                // into the catch.
                Type objClassType = Type.GetTypeFromProgID("Excel.Application");
                Assembly assembly = objClassType.Assembly;
                dynamic xlApp = Activator.CreateInstance(objClassType);
                xlApp.Visible = true;
                dynamic xlWorkBook = xlApp.Workbooks.Add(Missing.Value);
                dynamic xlWorkSheet = xlWorkBook.ActiveSheet;
                // Excel rows are 1-based, so rr is incremented before each write. Example: 2
                // permanent and 3 accidental points give row 1 "Permanent", row 2 header, rows 3–4
                // data, row 5 "Accidental", row 6 header and rows 7–9 data.
                rr = 0;
                // A null or empty list skips its whole block, so with only accidental points that
                // block starts at row 1.
                if (result.PermanentForces != null && result.PermanentForces.Count > 0)
                {
                    rr++;
                    xlWorkSheet.Cells[rr, 1] = "Permanent";
                    rr++;
                    // Bolds the whole header row before its labels are written.
                    xlWorkSheet.Rows[rr].Font.Bold = true;

                    xlWorkSheet.Cells[rr, 1] = "N";
                    xlWorkSheet.Cells[rr, 2] = "Mu1";
                    xlWorkSheet.Cells[rr, 3] = "Mu2";
                    xlWorkSheet.Cells[rr, 4] = "Muy1";
                    xlWorkSheet.Cells[rr, 5] = "Muz1";
                    xlWorkSheet.Cells[rr, 6] = "Muy2";
                    xlWorkSheet.Cells[rr, 7] = "Muz2";

                    for (int i = 0; i < permd.GetLength(0); i++)
                    {
                        rr++;
                        for (int j = 0; j < permd.GetLength(1); j++)
                        {
                            // j + 1 turns the 0-based array column into Excel's 1-based column.
                            xlWorkSheet.Cells[rr, j + 1] = permd[i, j];
                        }
                    }
                }

                if (result.AccidentalForces != null && result.AccidentalForces.Count > 0)
                {
                    rr++;
                    xlWorkSheet.Cells[rr, 1] = "Accidental";
                    rr++;
                    xlWorkSheet.Rows[rr].Font.Bold = true;

                    xlWorkSheet.Cells[rr, 1] = "N";
                    xlWorkSheet.Cells[rr, 2] = "Mu1";
                    xlWorkSheet.Cells[rr, 3] = "Mu2";
                    xlWorkSheet.Cells[rr, 4] = "Muy1";
                    xlWorkSheet.Cells[rr, 5] = "Muz1";
                    xlWorkSheet.Cells[rr, 6] = "Muy2";
                    xlWorkSheet.Cells[rr, 7] = "Muz2";

                    for (int i = 0; i < accid.GetLength(0); i++)
                    {
                        rr++;
                        for (int j = 0; j < accid.GetLength(1); j++)
                        {
                            xlWorkSheet.Cells[rr, j + 1] = accid[i, j];
                        }
                    }
                }

                // Moves one past the last written row; in the example above the first note lands
                // on row 10, and with both blocks skipped it lands on row 1.
                rr++;
                // Each Cells[rr++, 1] writes to the current row and then advances, so the notes
                // stack down column A.
                xlWorkSheet.Cells[rr++, 1] = Resources.EvaluationID_Line1;
                xlWorkSheet.Cells[rr++, 1] = Resources.EvaluationID_Line2;
                xlWorkSheet.Cells[rr++, 1] = Resources.EvaluationID_Line3;
                xlWorkSheet.Cells[rr++, 1] = Resources.EvaluationID_Line4;
                xlWorkSheet.Cells[rr++, 1] = Resources.EvaluationID_Line5;
                xlWorkSheet.Cells[rr++, 1] = Resources.EvaluationID_Line6;
                xlWorkSheet.Cells[rr++, 1] = Resources.EvaluationID_Line7;
                xlWorkSheet.Cells[rr++, 1] = Resources.EvaluationID_LineN;
                xlWorkSheet.Cells[rr++, 1] = Resources.EvaluationID_LineMu1;
                xlWorkSheet.Cells[rr++, 1] = Resources.EvaluationID_LineMu2;
                xlWorkSheet.Cells[rr++, 1] = Resources.EvaluationID_LineMuy1;
                xlWorkSheet.Cells[rr++, 1] = Resources.EvaluationID_LineMuz1;
                xlWorkSheet.Cells[rr++, 1] = Resources.EvaluationID_LineMuy2;
                xlWorkSheet.Cells[rr++, 1] = Resources.EvaluationID_LineMuz2;

                xlApp.Visible = true;
                // Hands the instance to the user, so Excel stays open with the workbook after this
                // method returns.
                xlApp.UserControl = true;
            }
            catch (Exception ex)
            {
                // The exception text is appended to the localized prefix.
                MessageBox.Show(Resources.ExcelExportError + ex.Message);
            }
        }

        #endregion
    }
}
