/*
 * Builds 2D drawing scenes for a bracket's reinforcement: a nonconformity message is word-wrapped
 * into separate text scenes, and reinforcement shapes are labeled layer by layer in the XY or XZ
 * projection. Layer labeling runs only for the bracket reinforcement and check tasks. Per-layer
 * drawing is handed to LabelReinfLayerXY or LabelReinfLayerXZ. In XZ, the weld labels that
 * LabelReinfLayerXZ returns are gathered into a table passed back through an out parameter.
 */
using GALVENO;
using CI.Geometry2D;
using CI.SceneDrw2D;
using CI.Validation.Assert;
using DetailsModeler.Bracket;
using DetailsModeler.Bracket.Controls;
using DetailsModeler.Bracket.Data;
using DetailsModeler.Bracket.Dialogs;
using SyneLin.ConcResultsDetailEN.Data;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Code;
using SyneLin.OpenModel.Result;
using SyneLin.Services.Concrete.ReinforcedDetail;
using SyneLin.Services.Interfaces.ReinforcedDetail;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace DetailsModeler.Bracket
{
    public static partial class ReinforcementDrawing
    {
        /// <summary>
        /// Splits the message at spaces and wraps it greedily: a word joins the current line while
        /// the line's length plus the word's length stays within 50, with the separator's length
        /// not counted. A null message adds nothing to scenes.
        /// </summary>
        private static void AddNonconfInScene(IList<Scene2D> scenes, string nonConf)
        {
            var singeWordsNonConf = nonConf?.Split(' ');
            if (singeWordsNonConf != null)
            {
                if (singeWordsNonConf.Count() > 0)
                {
                    var strings = new List<string>();
                    var maxLenghtText = 50;
                    var i = 0;
                    var text = singeWordsNonConf[i++];
                    while (i < singeWordsNonConf.Count())
                    {
                        // Example: with a 47-character line and a 4-character word, 51 exceeds 50,
                        // so the line is stored and the word starts a new line behind the other
                        // prefix string.
                        if (text.Length + singeWordsNonConf[i].Length <= maxLenghtText)
                            text += Resources.str4493 + singeWordsNonConf[i];
                        else
                        {
                            strings.Add(text);
                            text = Resources.str4496 + singeWordsNonConf[i];
                        }
                        i++;
                    }

                    // The loop only stores a line when the next word overflows it, so the last
                    // line is still pending here and must be flushed.
                    if (text != string.Empty)
                        strings.Add(text);




                    if (strings != null)
                    {
                        if (strings.Count > 0)
                        {
                            var fp = Scene2D.FontPattern(string.Empty, DrawingData.FontSize(), Scene2D.FontStyle.Regular);
                            // Lines are walked last to first, so scenes receives the final line
                            // before the first one; each non-empty line becomes its own scene with
                            // its text anchored top-center at the origin.
                            for (var j = strings.Count - 1; j >= 0; j--)
                            {
                                if (strings[j].Length > 0)
                                {
                                    var sceneNonConf = new Scene2D();
                                    sceneNonConf.AddText(strings[j], -0.0040, new Point(0, 0), 0, Scene2D.TextAlign.TopCenter, fp);
                                    scenes.Add(sceneNonConf);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the label scene for the projection, or null for a missing setup, any other task,
        /// or a projection other than XY and XZ; tableIds stays null unless the XZ branch collects
        /// weld labels.
        /// </summary>
        private static Scene2D LabelReinfLayer(IList<IDetailReinfShapeData> reinfShapes, BracketPresenterSetup drawingSetup,
            Projection2D projection, out Scene2D tableIds)
        {
            tableIds = null;
            if (drawingSetup == null || drawingSetup.IdentTask != TaskIdent.bracketReinfor &&
                drawingSetup.IdentTask != TaskIdent.bracketCheck)
                return null;
            if (projection == Projection2D.XY)
            {
                var bendingLayerDistPairs = reinfShapes.AsBendingLayerPairOfDistances();
                var sceneLabel = new Scene2D();
                // Layer ids are walked from 1 up to the highest present; ids below 1 are never
                // labeled, and ids with no shapes are skipped by the count check.
                int maxIdLayer = reinfShapes.MaxBy(r => r.IdLayer).IdLayer;
                for (var idLayer = 1; idLayer <= maxIdLayer; idLayer++)
                {
                    var layerDist = double.NaN;
                    // A layer without a bending distance is still labeled, with NaN passed as its
                    // distance.
                    if (bendingLayerDistPairs == null || bendingLayerDistPairs.TryGetValue(idLayer, out layerDist) == false)
                        layerDist = double.NaN;

                    var idLayerData = reinfShapes.Where(r => r.IdLayer == idLayer);
                    if (idLayerData != null)
                    {
                        if (idLayerData.Count() > 0)
                        {
                            LabelReinfLayerXY(sceneLabel, idLayerData, drawingSetup, layerDist);
                        }
                    }
                }
                return sceneLabel;
            }
            else if (projection == Projection2D.XZ)
            {
                var olabel = new Scene2D();
                var sceneWeldLabels = new Dictionary<int, Scene2D>();
                int maxIdLayer = reinfShapes.MaxBy(r => r.IdLayer).IdLayer;
                for (var idLayer = 1; idLayer <= maxIdLayer; idLayer++)
                {
                    // ziskanie id layer data
                    var idLayerData = reinfShapes.Where(r => r.IdLayer == idLayer);
                    if (idLayerData != null)
                    {
                        if (idLayerData.Count() > 0)
                        {
                            Scene2D sceneWeldLabel = null;
                            // A weld label is kept only when the XZ labeler reports success and
                            // also returns a scene; idLayer rises on each pass, so each key is
                            // added at most once.
                            if (LabelReinfLayerXZ(olabel, idLayerData, drawingSetup, out sceneWeldLabel))
                            {
                                if (sceneWeldLabel != null)
                                    sceneWeldLabels.Add(idLayer, sceneWeldLabel);
                            }
                        }
                    }
                }
                if (sceneWeldLabels.Count > 0)
                {
                    const double offsetToRebar = -0.0045;
                    // Two-row table: row 0 holds each layer id as text offset toward the rebar,
                    // row 1 that layer's weld label. Columns are filled right to left, so with two
                    // entries the first enumerated goes to column 1 and the second to column 0.
                    var sceneRows = new Scene2D[2, sceneWeldLabels.Count];
                    for (int i = 0; i < sceneWeldLabels.Count; i++)
                    {
                        sceneRows[0, sceneWeldLabels.Count - 1 - i] =
                            sceneWeldLabels.ElementAt(i).Key.ToString().OffseYScene2D(offsetToRebar, false);
                        sceneRows[1, sceneWeldLabels.Count - 1 - i] = sceneWeldLabels.ElementAt(i).Value;
                    }
                    tableIds = new Scene2D();
                    // The table is placed at (0, -0.25) in a fresh scene that becomes the tableIds
                    // output.
                    var sceneTable = tableIds.AddTable(sceneRows, 0, new Point(0, -0.25), -0.001);
                }

                return olabel;
            }
            return null;
        }
    }
}
