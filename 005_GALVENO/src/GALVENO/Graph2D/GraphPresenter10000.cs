/*
 * Lays out a multi-series 2D graph as nested scenes. Prezent renders each data set and its
 * optional title into separate scenes, builds the axis scene with or without a graph title, places
 * the legend title, and stacks all of them into one block. When BuildSummaryScene produces a
 * legend scene, that scene is stacked in front of the block. Horizontal positions of the legend
 * title and legend entries come from the largest key in labelEntries multiplied by labelStep.
 * Because of that, both values must be set before these methods read them. ShouldSkipLabel decides
 * from grid size, tick-text mode and label kind whether an axis label is left out.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using CI.BasicTypes;

using CI.SceneDrw2D;
using CI.DataModel;
using System.Windows;
using App.Instances;


namespace GALVENO.Graph2D
{
    public partial class GraphPresenter10000 : GraphPresenterBase
    {
        /// <summary>
        /// Set by Prezent; BuildSummaryScene reads it, so it is only valid after Prezent has
        /// assigned it.
        /// </summary>
        MultipleDataGraph2D graph;
        double pageHeight;
        double pageWidth;
        double aspectRatio;
        double labelStep;
        double axisOffset;

        // Pen 
        Scene2D.Pen axisPen2;
        Scene2D.Pen gridPen;
        Scene2D.Pen dashPen;
        Scene2D.Pen axisPen;

        /// <summary>
        /// Sorted ascending by key, so the last key is the largest; only that key and the entry
        /// count are read here, never the tuple values.
        /// </summary>
        SortedList<double, Tuple<bool, bool, IModelItem, LabelKind>> labelEntries = new SortedList<double, Tuple<bool, bool, IModelItem, LabelKind>>();


        public GraphPresenter10000(double height, double width)
        {
            this.pageHeight = height;
            this.pageWidth = width;
            // Height divided by width, so a zero width yields an infinite or NaN ratio.
            this.aspectRatio = pageHeight / pageWidth;
        }
        /// <summary>
        /// draws the graph
        /// </summary>
        /// <param name="locDataGraph2D">the multi data graph2D</param> 
        /// <param name="scene">the output-scene</param> 
        public void Prezent(MultipleDataGraph2D locDataGraph2D, Scene2D scene)
        {
            var customBlock = Scene2D.Scene2DFactory.Scene2D();
            this.graph = locDataGraph2D;
            System.Windows.Rect outputRect = new System.Windows.Rect(0, 0, pageWidth, pageHeight);

            // With no data sets the method returns before anything is rendered, leaving scene
            // unchanged.
            int cntFunctionSets = graph.SingleDataGraph2D10000().Count();

            if (cntFunctionSets < 1)
            {
                return;
            }

            ///holds the composition- forms other then the axis
            List<Scene2D> composition = new List<Scene2D>();

            PlotPoints(outputRect);

            for (int j = 0; j < cntFunctionSets; j++)
            {
                Scene2D tk = Scene2D.Scene2DFactory.Scene2D();
                // Each data set gets its own scene, so its drawing can be stacked independently of
                // the axis.
                RenderGraph(tk, graph.SingleDataGraph2D10000().ElementAt(j));
                composition.Add(tk);
                Scene2D hlp = Scene2D.Scene2DFactory.Scene2D();
                // The title scene is kept only when DrawTitle reports that it drew something.
                if (DrawTitle(hlp, graph.SingleDataGraph2D10000().ElementAt(j)))
                {
                    composition.Add(hlp);
                }
            }

            Scene2D axis;
            // A null graph title selects the axis layout without title space.
            if (graph.Title() != null)
            {
                CreateScene(out axis);
            }
            else
            {
                CreateSceneWithoutTitle(out axis);
            }

            Point textGradientDrawPosition = new Point(0, 0);
            int z = labelEntries.Count();
            // With no label entries, the rendered data sets and axis are discarded and scene gets
            // nothing.
            if (z < 1)
            {
                return;
            }

            IList<double> sd = labelEntries.Keys;
            // The legend title is centred on half the span of the largest label key; e.g. largest
            // key 10 and labelStep 0.5 give X = 2.5, with Y left at 0.
            textGradientDrawPosition.X = sd[z - 1] * labelStep / 2;

            Scene2D textGradient = Scene2D.Scene2DFactory.Scene2D();
            var aln = Scene2D.TextAlign.MiddleLeft;
            if (!string.IsNullOrEmpty(graph.Legend().Title()))
            {
                this.DrawText(textGradient, graph.Legend().Title(), -0.005, textGradientDrawPosition, 0.0, aln);
            }

            // Insertion order sets stacking: axis first, then data sets and their titles in order,
            // legend title last.
            List<Scene2D> blockParts = new List<Scene2D>();
            blockParts.Add(axis);
            for (int i = 0; i < composition.Count; i++)
            {
                blockParts.Add(composition[i]);
            }
            blockParts.Add(textGradient);
            customBlock.Add(blockParts, 0.0, default(Point), 1.0, Scene2D.BlockInsertStack.Orientation.NoOrientation, null);

            Scene2D summary;
            // When a summary exists, it is added ahead of the graph block in one combined block,
            // and the method returns.
            BuildSummaryScene(out summary);
            if (summary != null)
            {
                IList<Scene2D> parts = new List<Scene2D>();
                parts.Add(summary);
                parts.Add(customBlock);
                scene.Add(parts, 0.0, default(Point), 1.0, Scene2D.BlockInsertStack.Orientation.NoOrientation, null);
                return;
            }
            // Without a summary, the graph block is added to scene on its own.
            scene.Add(customBlock, 1.0, 0.0, default(Point), "", null, "");
        }
        private void BuildSummaryScene(out Scene2D axis)
        {
            // The scene stays null when the legend is hidden, there are no label entries, or there
            // are no data sets; Prezent checks for that.
            axis = null;
            if (!graph.Legend().Visible())
            {
                return;
            }
            int c = labelEntries.Count();
            if (c < 1)
            {
                return;
            }

            if (graph.SingleDataGraph2D10000().Count() < 1)
            {
                return;
            }

            // Full label span here, twice the span used for the legend title position in Prezent.
            double idxO = labelEntries.Keys[c - 1] * labelStep;

            axis = Scene2D.Scene2DFactory.Scene2D();
            // Entries come only from the first data set.
            var sdg = graph.SingleDataGraph2D10000().ElementAt(0);
            Point axisPen = new Point(0, 0);
            Point axisTickLength = new Point(0, 0);
            Point tickPos = new Point(0, 0);

            // Number of functions shown in the legend; it divides the span in the evenly
            // distributed style.
            int key = sdg.FunctionGraph2D10000().Where(
                               fgroup => fgroup.Value.ShowInLegend
                           ).Count();
            double idx;
            Scene2D.TextAlign alnTxt;
            if (Convert.ToInt32(graph.Legend().HorizontalLineStyle()) == 0)
            {
                ///evenly distributed ticks tick length for diagrams with a high number x-values
                idx = idxO / key / 4;
                double halfIdx = idx / 4;
                alnTxt = Scene2D.TextAlign.MiddleCenter;

                foreach (var item in sdg.FunctionGraph2D10000())
                {
                    if (item.Value.ShowInLegend)
                    {
                        axisPen.X = halfIdx;
                        tickPos.X = halfIdx + idx / 20.0;
                        tickPos.Y = 1;
                        halfIdx = halfIdx + idx;
                        axisTickLength.X = halfIdx;
                        DrawLine(axis, axisPen, axisTickLength, item.Value.Pen);
                        DrawText(axis, item.Value.Title, graph.Legend().TextHeight(), tickPos, 0.0, alnTxt);
                        halfIdx = halfIdx + idx / 2;
                    }
                }
            }
            else
            {
                idx = idxO / 6;
                axisTickLength.X = idx;
                tickPos.X = idx + idx / 20.0;

                IList<Scene2D> axisctr = new List<Scene2D>();
                Scene2D.TextAlign alnX = Scene2D.TextAlign.MiddleBottom;

                foreach (var item in sdg.FunctionGraph2D10000())
                {
                    if (item.Value.ShowInLegend)
                    {
                        // Functions without any Y values get no legend entry in this style.
                        if (item.Value.FunctionY2D().Count >= 1)
                        {
                            Scene2D text = Scene2D.Scene2DFactory.Scene2D();
                            DrawLine(text, axisPen, axisTickLength, item.Value.Pen);
                            DrawText(text, item.Value.Title, graph.Legend().TextHeight(), tickPos, 0.0, alnX);
                            axisctr.Add(text);
                        }
                    }
                }

                // Each entry scene goes in as a separate part of one block inserted into the
                // legend scene.
                axis.Add(axisctr, 0.0, default(Point), 1.0, Scene2D.BlockInsertStack.Orientation.NoOrientation, null);
            }
        }
        /// <summary>
        /// Returns true to skip the label. The first condition, under a tenth of the axis length or
        /// tick-text mode 2, is checked before the fifth/mode 1 condition. Discrete, gradient and
        /// value-scale labels are always skipped.
        /// </summary>
        private bool ShouldSkipLabel(double axisYStepSize, double gridWidthUnit, double yAxisDrawLength, LabelKind ttNodeType, int showTickText, double? splitCount, double gridUnit)
        {
            #region Check for the correct textpositioning due to ticknumber and size scaling
            ///	check for grips against to small width
            if (gridWidthUnit < yAxisDrawLength / 10 || showTickText == 2)
            {
                if (ttNodeType == LabelKind.DiscreteValues)
                {
                    return true;
                }

                if (ttNodeType == LabelKind.Gradient)
                {
                    return true;
                }

                if (ttNodeType == LabelKind.ValuesScale)
                {
                    return true;
                }

                double gridUnits = gridUnit;
                double? splitCounts = splitCount;
                // difference is null when splitCount is missing. A null comparison is false, so
                // such labels are skipped. E.g. gridUnit 5, splitCount 3 and step 2.5 give 2 <
                // 2.5, so the label is kept.
                double? difference = (splitCounts.HasValue ? new double?(gridUnits - splitCounts.GetValueOrDefault()) : null);
                if (difference < axisYStepSize)
                {
                    return false;
                }
                return true;
            }
            if (gridWidthUnit < yAxisDrawLength / 5 || showTickText == 1)
            {
                if (ttNodeType == LabelKind.DiscreteValues)
                {
                    return true;
                }

                if (ttNodeType == LabelKind.Gradient)
                {
                    return true;
                }

                if (ttNodeType == LabelKind.ValuesScale)
                {
                    return true;
                }

                double gridUnits = gridUnit;
                double? splitCounts = splitCount;
                double? difference = (splitCounts.HasValue ? new double?(gridUnits - splitCounts.GetValueOrDefault()) : null);
                // In this branch any present splitCount keeps the label, because a non-null
                // difference implies one. E.g. step 1.5 with difference 2 is kept here but skipped
                // by the first branch.
                if (splitCount.HasValue || difference < axisYStepSize)
                {
                    return false;
                }
                return true;
            }
            // Grids wide enough and not forced by showTickText always skip the label.
            return true;

            #endregion // Check for the correct textpositioning due to ticknumber and size scaling
        }
    }

}
