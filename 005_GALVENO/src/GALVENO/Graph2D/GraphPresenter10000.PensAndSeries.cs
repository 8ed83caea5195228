/*
 * Builds the drawing pieces for one graph presenter: pens made once from the graph settings, a
 * double wrapper that orders values with a tolerance, a rule for placing station labels, and two
 * guide lines for a series. The pens are created on first access and cached in fields, so later
 * changes to graph.Settings do not reach them until those fields are cleared. GetTextAlign reads
 * the shared labelEntries collection for the last station value and the caller's point list for
 * the local slope. It combines a horizontal side with one Alt flag. MultipleDataGraph2D only holds
 * settings, a series list and stationing values for several graphs.
 */
using App.Instances;
using CI.Common;
using CI.DataModel;
using CI.Geometry2D;
using CI.SceneDrw2D;
using System.Windows;
using System.Windows.Media;
using System.Collections.Generic;
using System;
using System.Linq;
using Pen = CI.SceneDrw2D.Scene2D.Pen;
using TextAlign = CI.SceneDrw2D.Scene2D.TextAlign;

namespace GALVENO.Graph2D
{

    public partial class GraphPresenter10000 : GraphPresenterBase
    {
        #region Pens-Brushes
        /// <summary>
        /// Takes colour and width from the first entry of graph.Settings.Lines, so Lines must hold
        /// at least one entry or First throws. The pen is cached in axisPen2, not in axisPen, so it
        /// stays separate from AxisPen.
        /// </summary>
        private Pen OutlinePen
        {
            get
            {
                if (axisPen2 == null)
                {
                    Color color = (graph.Settings.Lines.First().Value.Color);
                    axisPen2 = new Pen(graph.Settings.Lines.First().Value.Color, graph.Settings.Lines.First().Value.Width);
                }
                return axisPen2;
            }
        }

        /// <summary>
        /// Always black. Only the width follows the common grid settings.
        /// </summary>
        private Pen GridPen
        {
            get
            {
                if (gridPen == null)
                {
                    gridPen = new Pen(Colors.Black, graph.Settings.Grid.Common.Width);
                }
                return gridPen;
            }
        }

        /// <summary>
        /// The colour comes from graph.Settings.Settings rather than from the axis settings, while
        /// the width comes from Axis.Common.
        /// </summary>
        private Pen AxisPen
        {
            get
            {
                if (axisPen == null)
                {
                    Color color = (graph.Settings.Settings.Color);
                    axisPen = new Pen(color, graph.Settings.Axis.Common.Width);
                }
                return axisPen;
            }
        }

        /// <summary>
        /// Same as GridPen but sized from the minor grid width.
        /// </summary>
        private Pen DashPen
        {
            get
            {
                if (dashPen == null)
                {
                    dashPen = new Pen(Colors.Black, graph.Settings.Grid.Minor.Width);
                }
                return dashPen;
            }
        }
        #endregion
        #region LocalClasses
        /// <summary>
        /// Point lists use this as a sorted key, with Tag carrying extra data alongside the number.
        /// </summary>
        public class Tdouble : IComparable<Tdouble>
        {
            private object tag;

            public Tdouble(double x)
            {
                this.Value = x;
            }
            public double Value { get; set; }

            public object Tag { get => tag; set => tag = value; }

            /// <summary>
            /// Values that ECompare.EqualValues accepts within 5E-06 compare as 0. In a SortedList,
            /// two such keys count as duplicates, and Add throws ArgumentException. A null other
            /// throws when its Value is read.
            /// </summary>
            public int CompareTo(Tdouble other)
            {
                if (ECompare.EqualValues(this.Value, other.Value, 5E-06))
                    return (0);
                if (this.Value < other.Value)
                    return -1;
                else
                    return 1;
            }
        }
        #endregion
        /// <summary>
        /// labelEntries must not be empty, or ElementAt(-1) throws. Its last key's Value is
        /// lastStation, and one tenth of it is the cut-off for labels near the start. For example,
        /// with lastStation 200 a point at X 15 is below 20 and gets AltKern. The result ORs a Left
        /// or Right side with either AltKern or AltUp.
        /// </summary>
        private TextAlign GetTextAlign(SettingsSingleGraph2D settings, SortedList<Tdouble, IPointGraph2D> pointsLst, bool isStationingAllowed, int iStationID)
        {
            TextAlign textAlignCommon;
            int iStationCount = labelEntries.Count();
            double lastStation = labelEntries.Keys.ElementAt(iStationCount - 1).Value;

            // With stationing allowed, positive X1 puts text Left. Without stationing, the sides
            // are swapped.
            if (isStationingAllowed)
            {
                if (settings.X1 > 0)
                {
                    textAlignCommon = TextAlign.Left;
                }
                else
                {
                    textAlignCommon = TextAlign.Right;
                }

                // Picks the station and the next point to measure the slope. For the last station
                // it uses the previous point instead: with 4 points and iStationID 3 this gives i1
                // 2 and i2 3.
                int i1; int i2;
                i1 = iStationID;
                i2 = iStationID + 1;
                if (i2 == pointsLst.Count())
                {
                    i1 = iStationID - 1;
                    i2 = iStationID;
                }

                // For a single point the swap sets i1 to -1, but this branch never reads i1 or i2.
                if (pointsLst.Count() == 1)
                {
                    if (ECompare.EqualValues(graph.Settings.Offset, 0, 1E-10))
                    {
                        Point altText = pointsLst.ElementAt(iStationID).Value.X;
                        if (altText.X < lastStation / 10.0)
                        {
                            textAlignCommon |= TextAlign.AltKern;
                        }
                        else
                        {
                            textAlignCommon |= TextAlign.AltUp;
                        }
                    }
                    else
                    {
                        textAlignCommon |= TextAlign.AltKern;
                    }
                }
                else
                {
                    Point altText1 = pointsLst.ElementAt(i1).Value.X;

                    double deltaF1 = altText1.Y;

                    Point altText2 = pointsLst.ElementAt(i2).Value.X;
                    // A strict drop in Y between the pair, beyond 1E-10, decides by offset alone.
                    // Zero offset gives AltKern, any other offset gives AltUp.
                    if (deltaF1 > altText2.Y && !ECompare.EqualValues(deltaF1, altText2.Y, 1E-10))
                    {
                        if (ECompare.EqualValues(graph.Settings.Offset, 0, 1E-10))
                        {
                            textAlignCommon |= TextAlign.AltKern;
                        }
                        else
                        {
                            textAlignCommon |= TextAlign.AltUp;
                        }
                    }
                    else if (ECompare.EqualValues(graph.Settings.Offset, 0, 1E-10))
                    {
                        altText1 = pointsLst.ElementAt(iStationID).Value.X;
                        if (altText1.X < lastStation / 10.0)
                        {
                            textAlignCommon |= TextAlign.AltKern;
                        }
                        else
                        {
                            textAlignCommon |= TextAlign.AltUp;
                        }
                    }
                    else if (settings.X1 > 0)
                    {
                        textAlignCommon |= TextAlign.AltKern;
                    }
                    else
                    {
                        textAlignCommon |= TextAlign.AltUp;
                    }
                }
            }
            else
            {
                if (settings.X1 > 0)
                {
                    textAlignCommon = TextAlign.Right;
                }
                else
                {
                    textAlignCommon = TextAlign.Left;
                }

                int i1 = iStationID;
                int i2 = iStationID + 1;
                if (i2 == pointsLst.Count())
                {
                    i1 = iStationID - 1;
                    i2 = iStationID;
                }

                // Without stationing, a single point always gets AltKern whatever the offset.
                if (pointsLst.Count() == 1)
                {
                    textAlignCommon |= TextAlign.AltKern;
                }
                else
                {
                    Point altText1 = pointsLst.ElementAt(i1).Value.X;

                    double dest = altText1.Y;

                    Point altText2 = pointsLst.ElementAt(i2).Value.X;

                    // This comparison uses no tolerance, unlike the stationing branch, so any drop
                    // in Y at all selects the distance test.
                    if (dest > altText2.Y)
                    {
                        altText1 = pointsLst.ElementAt(iStationID).Value.X;
                        if (altText1.X < lastStation / 10.0)
                        {
                            textAlignCommon |= TextAlign.AltKern;
                        }
                        else
                        {
                            textAlignCommon |= TextAlign.AltUp;
                        }
                    }
                    else if (ECompare.EqualValues(graph.Settings.Offset, 0, 1E-10))
                    {
                        textAlignCommon |= TextAlign.AltKern;
                    }
                    else if (settings.X1 > 0)
                    {
                        textAlignCommon |= TextAlign.AltUp;
                    }
                    else
                    {
                        textAlignCommon |= TextAlign.AltKern;
                    }
                }
            }

            return (textAlignCommon);

        }

        /// <summary>
        /// Draws two guide lines for the series. The first runs from the last point of the first
        /// function in FunctionsToPaint back to the origin. The second is a vertical line at X 0
        /// spanning the client bounds from y1 to y2. FunctionsToPaint and that function's points
        /// must be non-empty, or First or ElementAt(-1) throws.
        /// </summary>
        private void DrawSeries(Scene2D scene2D, SingleDataGraph2D10000 singleGraph)
        {
            Point point1 = new Point(0, 0);

            Point point2;
            point2 = new Point();

            KeyValuePair<int, FunctionGraph2D> tmpGraph1 = singleGraph.FunctionsToPaint.First();
            // The index of the last point is taken from the count, and that point gives both
            // coordinates of point2.
            int iMaxIndex = tmpGraph1.Value.PointsOfFunction.Count() - 1;
            tmpGraph1 = singleGraph.FunctionsToPaint.First();
            Point lastPoint = tmpGraph1.Value.PointsOfFunction.ElementAt(iMaxIndex).X;
            point2.X = lastPoint.X;
            tmpGraph1 = singleGraph.FunctionsToPaint.First();
            lastPoint = tmpGraph1.Value.PointsOfFunction.ElementAt(iMaxIndex).X;
            point2.Y = lastPoint.Y;
            DrawLine(scene2D, point2, point1, null);
            Point pLine1 = new Point(0, singleGraph.mClient.Bounds.y1);
            Point pLine2 = new Point(0, singleGraph.mClient.Bounds.y2);
            DrawLine(scene2D, pLine1, pLine2, null);
        }

        public partial class Calc
        {
            public Calc()
            {

            }
        }

        /// <summary>
        /// Groups several single graphs under one shared settings object with optional stationing
        /// values.
        /// </summary>
        public class MultipleDataGraph2D
            {
                private SettingsMultipleGraph2D settings;
                private List<SingleDataGraph2D10000> series;
                private List<double> stationingValues;


                /// <summary>
                /// Starts with an empty series list and default settings. ClientStationing stays
                /// null until it is assigned.
                /// </summary>
                public MultipleDataGraph2D()
                {
                    this.Series = new List<SingleDataGraph2D10000>();
                    this.Settings = new SettingsMultipleGraph2D();
                }
                public MultipleDataGraph2D(SettingsMultipleGraph2D setting)
                {
                    this.Series = new List<SingleDataGraph2D10000>();
                    // A null setting is replaced by a default instance. The property setters,
                    // however, accept null without any check.
                    this.Settings = setting != null ? setting : new SettingsMultipleGraph2D();
                }

                public SettingsMultipleGraph2D Settings { get => settings; set => settings = value; }
                public List<SingleDataGraph2D10000> Series { get => series; set => series = value; }
                public List<double> ClientStationing { get => stationingValues; set => stationingValues = value; }
            }

    }
}
