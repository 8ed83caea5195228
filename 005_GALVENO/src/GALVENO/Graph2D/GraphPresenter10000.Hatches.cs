/*
 * Draws the hatch marks for one side of a 2D graph into a Scene2D. For each point in the sorted
 * list it may draw a solid orange line from the scaled curve value down to the axis, then dashed
 * vertical markers with a value label at the configured COLORS_HATCH X positions. A hatch position
 * is matched either to a point whose X is within 0.01 of it, or, when it falls between two
 * neighbouring points, to a linearly interpolated Y. X values are multiplied by labelStep, and Y
 * values are offset by ClosestXValue and scaled by InterpolationHatch and Scale. The positive flag
 * selects the hatch height and which sign of value gets a label.
 */
using CI.Geometry2D;
using CI.Geometry3D;
using CI.SceneDrw2D;
using CI.Common;
using CI.BasicTypes;
using App.Instances;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace GALVENO.Graph2D
{
    public partial class GraphPresenter10000 : GraphPresenterBase
    {

        /// <summary>
        /// Points are read by index in key order. When positive is true, markers use
        /// PositiveHatchSize and only values of at least 0.00001 are labelled; otherwise markers
        /// use the negated NegativeHatchSize and only values of at most -0.00001 are labelled.
        /// </summary>
        private void DrawHatches(Scene2D scene, SingleDataGraph2D10000 data, SortedList<Tdouble, IPointGraph2D> points, bool positive)
        {
            IList<Tdouble> keys = labelEntries.Keys;
            // Minimum horizontal gap between solid lines is the last label key times labelStep
            // over 200, so a last key of 10 and a labelStep of 2 give 0.1. labelEntries needs at
            // least one entry here.
            double minDistMax = (double)keys[keys.Count - 1] * labelStep / 200;

            // Holds the scaled X of the last solid line drawn. It stays null until the first line,
            // so the first drawn point skips the gap check.
            double? oldx = null;
            for (int i = 0; i < points.Count(); i++)
            {
                // With neither AllHatch nor ExtremeHatch set, only the first and last points get a
                // solid line.
                if (graph.Settings.TypeHatch == TypeHatch.AllHatch || graph.Settings.TypeHatch == TypeHatch.ExtremeHatch || i == 0 || i == points.Count() - 1)
                {
                    bool bDoIt = true;
                    // ExtremeHatch further limits solid lines to points whose X maps to true in
                    // labelEntries.
                    if (graph.Settings.TypeHatch == TypeHatch.ExtremeHatch)
                    {
                        Point punto = points.Values[i].Coordinates1;
                        Tdouble dx = punto.X;
                        if (!(bool)labelEntries[dx])
                        {
                            bDoIt = false;
                        }
                    }
                    if (bDoIt)
                    {
                        Point actual = points.Values[i].Coordinates1;
                        actual.X *= labelStep;
                        Point m = actual;
                        Point n;
                        Scene2D.Pen l;
                        if (oldx.HasValue)
                        {
                            double distx = m.X - oldx.Value;
                            double minDist = minDistMax;
                            // With a minDist of 0.1, a point at scaled X 10 that follows a line at
                            // 9.95 is dropped, unless its X is within 0.01 of a COLORS_HATCH
                            // value.
                            if (distx < minDist)
                            {
                                bool doesit = false;
                                for (int c = 0; c <= graph.Settings.COLORS_HATCH.Length - 1; c++)
                                {
                                    var HATCH_VALUE = graph.Settings.COLORS_HATCH[c];
                                    var punto = points.Values[i].Coordinates1;
                                    if (Funciones.AreEqual(HATCH_VALUE, punto.X, 0.01))
                                    {
                                        doesit = true;
                                        break;
                                    }
                                }
                                if (!doesit)
                                {
                                    // This continue ends the whole iteration for the point, so its
                                    // dashed markers and labels below are skipped too.
                                    continue;
                                }
                            }
                        }
                        // Uses the same Y transform as the labels below. n keeps the point's
                        // scaled X at Y 0, so the line drops straight to the axis.
                        m.Y -= data.Settings.ClosestXValue;
                        m.Y *= data.Settings.InterpolationHatch * data.Settings.Scale;
                        n = points.Values[i].Coordinates1;
                        n.X *= labelStep;
                        n.Y = 0;
                        l = Scene2D.Pen.FromArgb(Scene2D.Colors.Orange, -0.0002);
                        // oldx equals m.X, since both come from the same X multiplied by
                        // labelStep.
                        oldx = n.X;
                        this.DrawLine(scene, m, n, l);
                    }
                }
                Point posn = default;
                Point posm = default;
                double sign;
                if (positive)
                {
                    sign = data.Settings.PositiveHatchSize;
                }
                else
                {
                    sign = -data.Settings.NegativeHatchSize;
                }
                // HideHatch suppresses every dashed marker and label, but not the solid lines
                // drawn above.
                if (!graph.Settings.HideHatch)
                {
                    for (int j = 0; j <= graph.Settings.COLORS_HATCH.Length - 1; j++)
                    {
                        double HATCH = graph.Settings.COLORS_HATCH[j];
                        double localHATCH = HATCH;
                        Point punto = points.Values[i].Coordinates1;
                        // In the exact-match case, the marker is placed at the hatch value's X
                        // rather than at the point's own X.
                        if (Funciones.AreEqual(localHATCH, punto.X, 0.01))
                        {
                            posm.X = HATCH * labelStep;
                            posm.Y = sign;
                            posn.X = HATCH * labelStep;
                            posn.Y = 0;
                            // The dashed marker runs from height sign to 0 without the Y scaling
                            // used for lines and labels. It is drawn even when the label is then
                            // skipped.
                            this.DrawLine(scene, posm, posn, DashPen);
                            // These continue statements move on to the next hatch value, so the
                            // interpolation test below is not tried for this one.
                            if (positive)
                            {
                                punto = points.Values[i].Coordinates1;
                                if (punto.Y < 0.00001)
                                {
                                    continue;
                                }
                            }
                            if (!positive)
                            {
                                punto = points.Values[i].Coordinates1;
                                if (punto.Y > -0.00001)
                                {
                                    continue;
                                }
                            }
                            Scene2D.TextAlign alignment;
                            if (points.Values[i].HasAlign)
                            {
                                alignment = points.Values[i].Align;
                            }
                            else
                            {
                                alignment = GetTextAlign(data.Settings, points, positive, i);
                            }
                            punto = points.Values[i].Coordinates1;
                            posm.Y = punto.Y - data.Settings.ClosestXValue;
                            posm.Y = posm.Y * data.Settings.InterpolationHatch * data.Settings.Scale;
                            // Draw is forced to true only around the GetLabel call and is then
                            // restored, so labelling leaves the point's flag as it was.
                            bool drew = points.Values[i].Draw;
                            points.Values[i].Draw = true;
                            string lblmNameText = points.Values[i].GetLabel(data.Settings.Converter, data.Settings.ConverterParameter);
                            DrawText(scene, lblmNameText, graph.Settings.TextSize, posm, graph.Settings.TextAngle, alignment);
                            points.Values[i].Draw = drew;
                            // At most one label is written per point, because the loop stops at
                            // the first one.
                            break;
                        }
                        // In the interpolated case the hatch value lies strictly between the
                        // previous and current point's X, so span can never be zero.
                        if (i > 0)
                        {
                            double dx2 = HATCH;
                            punto = points.Values[i].Coordinates1;
                            double f1x = punto.X;
                            if (dx2 < f1x)
                            {
                                punto = points.Values[i - 1].Coordinates1;
                                double f2x = punto.X;
                                if (dx2 > f2x)
                                {
                                    double span = f1x - f2x;
                                    // Y is linearly interpolated: a previous point (2, 10), a
                                    // current point (4, 20) and a HATCH of 3 give a ratio of 0.5
                                    // and a Y of 15. dx2 is reused to hold that Y, rounded through
                                    // float.
                                    double ratio = (HATCH - f2x) / span;
                                    double rest = 1 - ratio;
                                    punto = points.Values[i].Coordinates1;
                                    double f1y = punto.Y;
                                    punto = points.Values[i - 1].Coordinates1;
                                    dx2 = (float)(ratio * f1y + rest * punto.Y);
                                    posm.X = HATCH * labelStep;
                                    posm.Y = sign;
                                    posn.X = HATCH * labelStep;
                                    posn.Y = 0;
                                    this.DrawLine(scene, posm, posn, DashPen);
                                    if (positive && dx2 < 0.00001)
                                    {
                                        continue;
                                    }

                                    if (!positive && dx2 > -0.00001)
                                    {
                                        continue;
                                    }

                                    Scene2D.TextAlign alignment;
                                    if (points.Values[i].HasAlign)
                                    {
                                        alignment = points.Values[i].Align;
                                    }
                                    else
                                    {
                                        alignment = GetTextAlign(data.Settings, points, positive, i);
                                    }
                                    // Without a converter the interpolated value is printed as is;
                                    // otherwise the converter's result is cast to string.
                                    string lblmNameText = string.Empty;
                                    if (data.Settings.Converter is null)
                                    {
                                        lblmNameText = Convert.ToString(dx2);
                                    }
                                    else
                                    {
                                        lblmNameText = (string)data.Settings.Converter.Convert(dx2, typeof(double), data.Settings.ConverterParameter, null);
                                    }
                                    // The label sits at the interpolated Y after the same offset
                                    // and scaling as the solid lines, while the dashed marker
                                    // keeps its unscaled height.
                                    posm.Y = dx2 - data.Settings.ClosestXValue;
                                    posm.Y = posm.Y * data.Settings.InterpolationHatch * data.Settings.Scale;
                                    DrawText(scene, lblmNameText, graph.Settings.TextSize, posm, graph.Settings.TextAngle, alignment);
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }

    }
}
