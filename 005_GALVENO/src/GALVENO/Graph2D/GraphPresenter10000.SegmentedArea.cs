/*
 * Fills the area between a plotted point sequence and the X axis as closed paths added to a
 * Scene2D, and picks the brushes and scale coefficient used for that fill. DrawSegmentedArea walks
 * the points once, cutting the area into separate pieces wherever consecutive points cross the
 * threshold ratio from _rytRAG_1, and colours each piece by whether its highest point lies above
 * that threshold. DrawColumnSegment fills a single strip between two points. ComputeBrushes
 * derives two brushes from the graph's colours, the coefficient from GetCoefficient and the mean
 * value, unless a brush is supplied.
 */
using System.Windows;
using System.Windows.Media;
using System.Collections.Generic;
using CI.GiCL2D;
using CI.Geometry2D;
using App.Instances;

using CI.SceneDrw2D;


namespace GALVENO.Graph2D
{

public partial class GraphPresenter10000 : 
    GraphPresenterBase
{
 

/// <summary>
/// Requires at least one point, since spp[0] is read before the loop. Heights are compared as Y
/// divided by _graph_height against _rytRAG_1 with strict comparisons, so a point exactly on the
/// threshold starts no new piece. Example: with height 100 and threshold 0.5, a step from Y 30
/// (0.3) to Y 70 (0.7) closes the current piece and starts another.
/// </summary>
private void DrawSegmentedArea(
    IList<Point> spp, Scene2D sceneOutput, SingleDataGraph2D10000 a_graph,
    Scene2D.Brush brushMinus, Scene2D.Brush brushPlus) {
Path2D path = new Path2D();

// Each piece starts on the axis below its first X, so the closed outline encloses the area down to
// Y 0.
Point sp = spp[0];
sp = new Point(sp.X, 0);
Path2D.Polyline polyline = path.AddPolyline(sp);
Point pPrev = sp, pLast = sp;
// y_max tracks the highest Y within the current piece and decides that piece's brush when it is
// emitted.
double y_max = spp[0].Y;
bool isFirst = true;

for (int i = 0; i < spp.Count; ++i) {
    var spp_i = spp[i];

    // The first point has no predecessor, so crossing tests begin with the second point.
    if (!isFirst) {
        if (_inside(a_graph.Graph2D)) {
            if (pPrev.Y / _graph_height(a_graph.Graph2D) < _rytRAG_1(a_graph.Graph2D))
                if (spp_i.Y / _graph_height(a_graph.Graph2D) > _rytRAG_1(a_graph.Graph2D)) {
                    // Skipped when the previous Y is zero, so no duplicate drop to the axis is
                    // added.
                    if (!AuxFTypes10000.isZero(pPrev.Y, 1e-9))
                        polyline.AddSegment(new Point(pPrev.X, 0));

                    // A null segment closes the polyline before the piece is added to the scene.
                    Path2D.Segment ss = polyline.AddSegment(null);
                    if (y_max / _graph_height(a_graph.Graph2D) > _rytRAG_1(a_graph.Graph2D))
                        sceneOutput.AddItem(path, brushPlus);
                    else
                        sceneOutput.AddItem(path, brushMinus);
                    // The new piece starts under the last point below the threshold and climbs
                    // through it to the current point.
                    path = new Path2D();
                    sp = new Point(pPrev.X, 0);
                    y_max = spp_i.Y;
                    polyline = path.AddPolyline(sp);

                    if (!AuxFTypes10000.isZero(pPrev.Y, 1e-9))
                        polyline.AddSegment(new Point(pPrev.X, pPrev.Y));

                    if (y_max < spp_i.Y)
                        y_max = spp_i.Y;

                    if (!AuxFTypes10000.equals(pPrev, spp_i, 1e-10))
                        polyline.AddSegment(new Point(spp_i.X, spp_i.Y));
                    // Setting pPrev to the current point makes the downward test below fail in
                    // this iteration and makes the common step at the loop end skip re-adding the
                    // point.
                    pPrev = spp_i;
                    pLast = spp_i;
                }

            if (pPrev.Y / _graph_height(a_graph.Graph2D) > _rytRAG_1(a_graph.Graph2D))
                if (spp_i.Y / _graph_height(a_graph.Graph2D) < _rytRAG_1(a_graph.Graph2D)) {
                    // On a downward crossing the current point ends the old piece and also begins
                    // the new one, so both pieces meet at the same X.
                    if (!AuxFTypes10000.equals(pPrev, spp_i, 1e-10))
                        polyline.AddSegment(new Point(spp_i.X, spp_i.Y));

                    if (!AuxFTypes10000.isZero(spp_i.Y, 1e-9))
                        polyline.AddSegment(new Point(spp_i.X, 0));

                    Path2D.Segment ss = polyline.AddSegment(null);
                    if (y_max / _graph_height(a_graph.Graph2D) > _rytRAG_1(a_graph.Graph2D))
                        sceneOutput.AddItem(path, brushPlus);
                    else
                        sceneOutput.AddItem(path, brushMinus);
                    path = new Path2D();
                    sp = new Point(spp_i.X, 0);
                    y_max = spp_i.Y;
                    polyline = path.AddPolyline(sp);
                    if (y_max < spp_i.Y)
                        y_max = spp_i.Y;
                    if (!AuxFTypes10000.equals(pPrev, spp_i, 1e-10))
                        polyline.AddSegment(new Point(spp_i.X, spp_i.Y));
                    pPrev = spp_i;
                    pLast = spp_i;
                }
        }
    }

    isFirst = false;

    if (!AuxFTypes10000.equals(pPrev, spp_i, 1e-10)) {
        if (y_max < spp_i.Y)
            y_max = spp_i.Y;
        polyline.AddSegment(new Point(spp_i.X, spp_i.Y));
    }
    pPrev = spp_i;
    pLast = spp_i;
}

// The last piece drops back to the axis unless it already ends there.
if (!AuxFTypes10000.isZero(pLast.Y, 1e-9))
    polyline.AddSegment(new Point(pLast.X, 0));

Path2D.Segment s = polyline.AddSegment(null);

// When _inside is false no splitting happened, so the whole area is one path drawn with
// brushMinus.
if (_inside(a_graph.Graph2D))
    if (y_max / _graph_height(a_graph.Graph2D) > _rytRAG_1(a_graph.Graph2D))
        sceneOutput.AddItem(path, brushPlus);
    else
        sceneOutput.AddItem(path, brushMinus);
else
    sceneOutput.AddItem(path, brushMinus);
}

/// <summary>
/// Fills the outline from the axis below pc, up to pc, across to sp and down to the axis below sp;
/// corners already at Y 0 are not repeated.
/// </summary>
private void DrawColumnSegment(
    Point pc, Point sp, Scene2D sceneOutput, Scene2D.Brush brush) {
Path2D path = new Path2D();
CI.GiCL2D.Path2D.Polyline polyline = path.AddPolyline(
    new Point(pc.X, 0));
if (!AuxFTypes10000.isZero(pc.Y, 1e-9))
    polyline.AddSegment(new Point(pc.X, pc.Y));
polyline.AddSegment(new Point(sp.X, sp.Y));
if (!AuxFTypes10000.isZero(sp.Y, 1e-9))
    polyline.AddSegment(new Point(sp.X, 0));
Path2D.Segment s = polyline.AddSegment(null);
sceneOutput.AddItem(path, brush);
}

/// <summary>
/// Returns the _psoMIC() coefficient matching the graph's AdviceMode key, or 1 when the mode
/// matches none of the six keys.
/// </summary>
private double GetCoefficient(
    SingleDataGraph2D10000 a_graph) {
double result = 1.0000;
if (a_graph.Graph2D.AdviceMode == KeyNames.Get(42))
    result = _psoMIC().MxCoefficient;
else if (a_graph.Graph2D.AdviceMode == KeyNames.Get(47))
    result = _psoMIC().MyCoefficient;
else if (a_graph.Graph2D.AdviceMode == KeyNames.Get(52))
    result = _psoMIC().MzCoefficient;
else if (a_graph.Graph2D.AdviceMode == KeyNames.Get(57))
    result = _psoMIC().VyCoefficient;
else if (a_graph.Graph2D.AdviceMode == KeyNames.Get(62))
    result = _psoMIC().VzCoefficient;
else if (a_graph.Graph2D.AdviceMode == KeyNames.Get(67))
    result = _psoMIC().NCoefficient;
return result;
}

private void ComputeBrushes(
    SingleDataGraph2D10000 a_graph, 
    Scene2D.Brush brushMinus, ref Scene2D.Brush brushMinus_1,
    ref Scene2D.Brush brushMinus_2) {
// A supplied brushMinus is used for both outputs unchanged; colours are derived only when it is
// null.
brushMinus_1 = brushMinus;
brushMinus_2 = brushMinus;

// Casting to object forces a reference null test, bypassing any overloaded equality on the brush
// type.
if ((object)brushMinus == null) {
    double aux0 = GetCoefficient(a_graph);
    Color c_plus_1 = Mloc92000001.Interior(
        a_graph.Graph2D);
    Color c_plus_2 = Mloc11000001.PenBrush(
        a_graph.Graph2D);
    // With exactly one of a negative coefficient or a negative mean value, the interior and pen
    // colours are swapped between the two brushes.
    if (aux0 < 0) {
        if (AuxFTypes10000.getMeanValue(a_graph.Graph2D) >= 0) {
            c_plus_1 = Mloc11000001.PenBrush(
                a_graph.Graph2D);
            c_plus_2 = Mloc92000001.Interior(
                a_graph.Graph2D);
        }
        else {
            // A negative coefficient with a negative mean keeps the usual interior-then-pen order,
            // since the two sign flips cancel.
            c_plus_1 = Mloc92000001.Interior(
                a_graph.Graph2D);
            c_plus_2 = Mloc11000001.PenBrush(
                a_graph.Graph2D);
        }
    }
    else if (AuxFTypes10000.getMeanValue(a_graph.Graph2D) < 0) {
        c_plus_1 = Mloc11000001.PenBrush(
            a_graph.Graph2D);
        c_plus_2 = Mloc92000001.Interior(
            a_graph.Graph2D);
    }
    else {
        // With neither sign negative, the first colour becomes black for graphs where _inside
        // holds.
        if (_inside(a_graph.Graph2D)) {
            c_plus_1 = Colors.Black;
        }
        else {
            c_plus_1 = Mloc92000001.Interior(
                a_graph.Graph2D);
        }
        c_plus_2 = Mloc11000001.PenBrush(
            a_graph.Graph2D);
    }

    // Both colours are attenuated by the same factor 0.5 before the brushes are built.
    double pp_0 = 0.5;
    brushMinus_1 = _brush(
        _brush_color_attenuate(c_plus_1, pp_0));
    brushMinus_2 = _brush(
        _brush_color_attenuate(c_plus_2, pp_0));
}
}

}


}
