/*
 * Exports the plate drawings from the bill-of-material reports of the selected connections into
 * one DXF file. For each selected connection, Execute makes it the active item in the editor and
 * builds a BOM report model. ExtractDrawingsFromBOM then draws every plate of each BOM entry into
 * its own 2D scene and collects them as one row per entry. The rows are placed as block inserts
 * into a single grid scene, running left to right and then downwards with 0.2 gaps.
 * ExportSceneToDXF draws that grid scene into a DXF document and saves it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;

using CI.SceneDrw2D;

using ConModeler.Communication;
using ConModeler.ConnectionPlugIn;
using ConModeler.ConnectionPlugIn.Service.Tools;

using ConModeler.Report.HtmlReport;

using SyneLin.LibraryDxf;

using Point = System.Windows.Point;

namespace ConModeler.ConnectionPlugIn.Service.Tools
{
    using Scene2D = CI.SceneDrw2D.Scene2D;
    /// <summary>
    /// command exports plate drawings of the bill of material into a DXF file
    /// </summary>
    internal class ExportBOMToDXFCommand : CommandBase
    {
        public override void Execute(object arg)
        {
            var param = arg as ExportBOMToDXFCommandArg;
            if (param == null)
            {
                // A null argument and an argument of another type both end here.
                throw new ArgumentException();
            }

            var gridScene2D = new Scene2D();
            List<List<Scene2D>> sceneMatrix = new List<List<Scene2D>>();
            var top = 0.0;
            foreach (var actualConnGuid in param.SelectedConnections)
            {
                var model = new ConnItemReportModel(ConnectionEditorTools.SetActualConnItem(param.Editor, actualConnGuid, param.Data), ReportSetupData.CreateBOMReportSetup(), Path.GetDirectoryName(param.FileName), false);
                ExtractDrawingsFromBOM(param, model, model.BOMItems, sceneMatrix);
                // Regular BOM items are collected before the large-drawing items, so their rows
                // are laid out first.
                ExtractDrawingsFromBOM(param, model, model.BOMItemsForLargeDrawings, sceneMatrix);
            }

            // stack all plate drawings
            if (sceneMatrix.Any())
            {
                foreach (var row in sceneMatrix)
                {
                    var rowLeft = 0.0;
                    foreach (var matrixCell in row)
                    {
                        // The insertion y is top plus half the cell height, so with top 0 and a
                        // cell 4 high the block goes in at y 2.
                        gridScene2D.AddBlockInsert(matrixCell, 1, 0, new Point(rowLeft, top + matrixCell.Bounds.Height * 0.5),
                            string.Empty, null, string.Empty);
                        // The next cell starts 0.2 past this cell's Bounds.Right rather than past
                        // its width: rowLeft 0 with Right 3 gives 3.2, and a second cell with
                        // Right 2 then gives 5.4.
                        rowLeft += matrixCell.Bounds.Right + 0.2;
                    }

                    // Each new row starts 0.2 beyond the bottom of everything already inserted
                    // into the grid.
                    top = gridScene2D.Bounds.Bottom + 0.2;
                }
            }

            // The export runs even when nothing was collected, and then saves an empty scene.
            ExportSceneToDXF(gridScene2D, param);
        }


        private static void ExtractDrawingsFromBOM(ExportBOMToDXFCommandArg param, ConnItemReportModel model, IList<BOMData> bomData, List<List<Scene2D>> sceneMatrix)
        {
            foreach (var bom in bomData)
            {
                var row = new List<Scene2D>(bom.Plates.Count);
                foreach (var plate in bom.Plates)
                {
                    var scene = new Scene2D();
                    ConnItemReportModel.DrawPlateShape(scene, plate.Source, model.Editor.ConnectionModel, param.Setup.Dimensions, model.Editor.Owner.UnitsProvider, false, false, true);
                    row.Add(scene);
                }

                // BOM entries without plates add no empty row.
                if (row.Any())
                {
                    sceneMatrix.Add(row);
                }
            }
        }

        private void ExportSceneToDXF(Scene2D gridScene2D, ExportBOMToDXFCommandArg param)
        {
            try
            {
                DxfHostDocument dxfDocument = new DxfHostDocument(param.Setup);
                gridScene2D.Draw(dxfDocument);
                dxfDocument.Save(param.FileName);
            }
            catch (Exception e)
            {
                // Failures while drawing or saving are shown to the user instead of being passed
                // on to the caller.
                MessageBox.Show(e.Message);
            }
        }
    }
}
