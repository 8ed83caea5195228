/*
 * Builds a 2D scene for one vertical axis from the graph's Y values and the settings' X values,
 * each scaled by labelStep. CreateScene leaves its out parameter null when there are no Y values.
 * Otherwise it draws the axis line, optional ticks and labels for the Y values, a caption, and
 * then ticks and labels for the X values, with all text formatted by one converter.
 */
using System.Linq;
using System.Windows;
using System.Windows.Data;
using App.Instances;
using CI.SceneDrw2D;
using static CI.SceneDrw2D.Scene2D;

namespace GALVENO.Graph2D 
{
    public partial class GraphPresenter10000 : GraphPresenterBase
    {
        private void CreateScene(out Scene2D sceneToFill) {
            // No result on failure
            sceneToFill = null;
            int SpySize = graph.YValueCollection.Count();
            // An empty Y collection leaves sceneToFill null rather than yielding an empty scene.
            if (SpySize < 1) { return; }

            sceneToFill = new Scene2D();

            Point FromPoint = new Point(0, 0);
            Point ToPoint = new Point(0, 0);

            // The axis ends at the last Y value times labelStep; e.g. a last value of 5 with
            // labelStep 10 ends it at y = 50.
            ToPoint.Y = graph.YValueCollection.ElementAt(SpySize-1) * labelStep;

            DrawLine(sceneToFill, FromPoint, ToPoint, AxisPen);

            IValueConverter MyConverter;
            if (graph.Settings.XYValueFormatter == null) {
                MyConverter = new KeyValueFormatter();
            } else {
                MyConverter = graph.Settings.XYValueFormatter;
            }
            double DivisionTick;
            TextAlign VertAxLabelAlign;
            Point VertAxLabelLoc;
            for (int J = 0; J < SpySize; J++) {
                // Each Y tick is a 2-unit stub left of the axis, with its label rotated 90 degrees
                // and moved 0.5 units down in y.
                if (graph.Settings.DrawTicks != 0) {
                    FromPoint.Y = DivisionTick = graph.YValueCollection.ElementAt(J) * labelStep;
                    ToPoint.Y = DivisionTick;
                    FromPoint.X = -2;
                    ToPoint.X = 0;
                    DrawLine(sceneToFill, FromPoint, ToPoint, AxisPen);
                    VertAxLabelAlign = TextAlign.CenterRight;
                    Point TextPosition = new Point(FromPoint.X, FromPoint.Y - 0.5);

                    string aStr = (string)MyConverter.Convert(graph.YValueCollection.ElementAt(J), typeof(double), null, null);
                    DrawText(sceneToFill, aStr, graph.Settings.TextBrush, TextPosition, 90, VertAxLabelAlign);
                }
            }
            double FontScalingFactor = 1;
            int Numberofcharacters = 14;
            // Formats the constant 1 with the parameter "F14", which the tick labels never pass.
            string HorizAxLabelTxt = (string)MyConverter.Convert(FontScalingFactor, typeof(double), $"F{Numberofcharacters}", null);
            // FromPoint still holds the last tick drawn, or the origin when DrawTicks is zero, so
            // the caption is offset from that point.
            Point HorizAxLabelLoc = new Point(FromPoint.X + 2, FromPoint.Y - 1);
            string HorLabel = "s*" + HorizAxLabelTxt;
            TextAlign HorizAxLabelAlign = TextAlign.Left;

            DrawText(sceneToFill, HorLabel,
                        graph.Settings.TextBrush,
                        HorizAxLabelLoc, 0, HorizAxLabelAlign);

            // X ticks ignore DrawTicks and sit on the same vertical axis, at y = value *
            // labelStep.
            for (int I = 0; I < graph.Settings.XValueCollection.Count(); I++) {
                FromPoint.Y = DivisionTick = graph.Settings.XValueCollection.ElementAt(I) * labelStep;
                ToPoint.Y = DivisionTick;
                FromPoint.X = -2;
                ToPoint.X = 0;
                DrawLine(sceneToFill, FromPoint, ToPoint, AxisPen);
                VertAxLabelAlign = TextAlign.CenterRight;
                VertAxLabelLoc = new Point(FromPoint.X, FromPoint.Y - 0.5);

                string Hstr = (string)MyConverter.Convert(graph.Settings.XValueCollection.ElementAt(I), typeof(double), null, null);
                DrawText(sceneToFill, Hstr, graph.Settings.TextBrush, VertAxLabelLoc, 90, VertAxLabelAlign);
            }
        }
    }
}
