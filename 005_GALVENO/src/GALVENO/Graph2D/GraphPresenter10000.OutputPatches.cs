/*
 * Collects, for every function of a data graph, one highest and one lowest point per X into the
 * two caller-supplied sorted lists, then labels them on the scene. In the collecting pass, points
 * at selected X values are labelled at once when only selected points are labelled. Next, the
 * highest flagged maximum and lowest flagged minimum are found, and either every stored extremum
 * or only those main ones, depending on ResultsExtreme, is labelled. Each handled extremum also
 * rewrites its labelEntries tuple with the MarkY and MarkX flags, keeping the third and fourth
 * items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CI.Common;
using GALVENO.Results;
using CI.SceneDrw2D;

namespace GALVENO.Graph2D
{
	public partial class GraphPresenter10000
	{
		/// <summary>
		/// Отрисовка максимумов и минимумов
		/// </summary>
		/// <param name="scene2D">Целевая сцена</param>
		/// <param name="dataGraph">График</param>
		/// <param name="maximums">максимумы</param>
		/// <param name="minimums">минимумы</param>
		void BuildExtremaLabels(Scene2D scene2D, SingleDataGraph2D10000 dataGraph, ref SortedList<double, IPointGraph2D> maximums, ref SortedList<double, IPointGraph2D> minimums)
		{
			// get maximums and minimums
			foreach (var feature in dataGraph.funcs)
			{
				// lastX is reset per function, so only consecutive samples of one function are
				// nudged apart: X values 2.0 then 2.0 give keys 2.0 and 2.00005, and the second
				// point gets its own key instead of competing with the first.
				double? lastX = null;

				for (int j = 0; j < feature.Value.Functions.Count(); j++)
				{
					IPointGraph2D graphPoint = feature.Value.Functions.ElementAt(j);
					double sampleX = graphPoint.Point.X;

					if (lastX.HasValue)
					{
						if (sampleX.IsLike(lastX.Value, 1e-06))
						{
							sampleX = sampleX + 5e-05;
						}
					}

					lastX = sampleX;

					// && binds tighter than ||, so with both settings All every sample is
					// collected; otherwise only points already flagged as extrema are.
					if (graph.Settings.ResultsExtreme == ResultsExtreme.All && graph.Settings.SectionExtreme == SectionExtreme.All || graphPoint.IsExtremum)
					{
						// A new key always stores the point; on an existing key it replaces the
						// stored one only if it is flagged and higher. Because both lists get a
						// key on the same points, they hold the same keys in the same order.
						if (!maximums.ContainsKey(sampleX))
							maximums.Add(sampleX, graphPoint);
						else
						{
							maximums.TryGetValue(sampleX, out var existsMaxPoint);
							if (feature.Value.Functions.ElementAt(j).IsExtremum)
							{
								if (existsMaxPoint.Point.Y < graphPoint.Point.Y)
									maximums[sampleX] = graphPoint;
							}
						}

						if (!minimums.ContainsKey(sampleX))
							minimums.Add(sampleX, graphPoint);
						else
						{
							minimums.TryGetValue(sampleX, out var existsMinPoint);
							if (graphPoint.IsExtremum)
							{
								if (existsMinPoint.Point.Y > graphPoint.Point.Y)
									minimums[sampleX] = graphPoint;
							}
						}

						// Clearing the flag after the point is stored keeps it in the lists but
						// makes the later drawing loops skip it, so with both settings All only
						// points at selected X values get extremum labels.
						if (graph.Settings.ResultsExtreme == ResultsExtreme.All)
						{
							if (graph.Settings.SectionExtreme == SectionExtreme.All)
							{
								// Selected X values are compared by exact equality with the
								// point's own X, not the possibly shifted key.
								if (!graph.Settings.SelectedXValues.Where(x => x == graphPoint.Point.X).Any())
									graphPoint.IsExtremum = false;
							}
						}

						if (graph.Settings.LabelSelectedOnly)
						{
							if (graph.Settings.SelectedXValues.Where(x => x == graphPoint.Point.X).Any())
							{
								// Points without their own alignment default to Top here, while
								// the later loops ask GetTextAlign instead.
								Scene2D.TextAlign textAlign;
								if (graphPoint.HasTextAlign)
									textAlign = graphPoint.TextAlign;
								else
									textAlign = Scene2D.TextAlign.Top;

								var txt = graphPoint.FormatLabel(dataGraph.Settings.XDecimals, dataGraph.Settings.YDecimals);
								var pos = graphPoint.Point;
								// Label position follows the plot transform: with Y=10, YOffset=2,
								// YScale=0.5 and Zoom=2 the label sits at (10-2)*1 = 8.
								pos.X = pos.X * labelStep;
								pos.Y = pos.Y - dataGraph.Settings.YOffset;
								pos.Y = pos.Y * (dataGraph.Settings.YScale * dataGraph.Settings.Zoom);
								DrawText(scene2D, txt, graph.Settings.LabelFontSize, pos, graph.Settings.LabelAngle, textAlign);
							}
						}
					}
				}
			}

			// draw extremums
			int maxIndex = 0;
			int minIndex = 0;
			double absMax = 0;
			double absMin = 0;

			if (maximums.Count > 0)
			{
				// The start value comes from index 0 whether or not it is flagged; later indices
				// count only if flagged and strictly beyond it, so maxIndex stays 0 when none is.
				absMax = maximums.Values[0].Point.Y;
			}
			if (minimums.Count > 0)
			{
				absMin = minimums.Values[0].Point.Y;
			}

			for (int i = 1; i < maximums.Values.Count(); i++)
			{
				if (maximums.Values[i].IsExtremum)
				{
					if (maximums.Values[i].Point.Y > absMax)
					{
						absMax = maximums.Values[i].Point.Y;
						maxIndex = i;
					}
				}
			}

			for (int i = 1; i < minimums.Values.Count(); i++)
			{
				if (minimums.Values[i].IsExtremum)
				{
					if (minimums.Values[i].Point.Y < absMin)
					{
						absMin = minimums.Values[i].Point.Y;
						minIndex = i;
					}
				}
			}

			int firstIndex = 0;
			// In the main modes the range shrinks to the single index maxIndex; with an empty list
			// Math.Min(1, 0) gives 0 and nothing is drawn.
			int endIndex = maximums.Count();
			if (graph.Settings.ResultsExtreme == ResultsExtreme.MainWithX ||
				graph.Settings.ResultsExtreme == ResultsExtreme.MainWithY ||
				graph.Settings.ResultsExtreme == ResultsExtreme.MainWithXY ||
				graph.Settings.ResultsExtreme == ResultsExtreme.Main)
			{
				firstIndex = maxIndex;
				endIndex = Math.Min(maxIndex + 1, maximums.Count());
			}

			bool markX = true;
			if (graph.Settings.MarkX == 0)
			{
				markX = false;
			}
			bool markY = true;
			if (graph.Settings.MarkY == 0)
			{
				markY = false;
			}

			for (int i = firstIndex; i < endIndex; i++)
			{
				if (i > 0)
				{
					// Points whose keys were nudged keep their real X, so an entry matching the
					// previous one in both X and Y within 1e-10 is skipped as a duplicate label.
					var current = maximums.Values[i].Point;
					var previous = maximums.Values[i - 1].Point;
					if (current.Y.IsLike(previous.Y, 1e-10))
					{
						if (current.X.IsLike(previous.X, 1e-10))
							continue;
					}
				}

				// Peaks must exceed 1e-06 to be labelled unless ShowAllExtrema is set.
				if (!(maximums.Values[i].Point.Y > 1e-06))
				{
					if (!graph.Settings.ShowAllExtrema)
						continue;
				}

				if (maximums.Values[i].IsExtremum)
				{
					// When only selected points are labelled, their text was drawn in the first
					// pass, so here only labelEntries is updated.
					if (!graph.Settings.LabelSelectedOnly)
					{
						Scene2D.TextAlign textAlign;
						if (maximums.Values[i].HasTextAlign)
							textAlign = maximums.Values[i].TextAlign;
						else
							textAlign = GetTextAlign(dataGraph.Settings, maximums, true, i);

						var txt = maximums.Values[i].FormatLabel(dataGraph.Settings.XDecimals, dataGraph.Settings.YDecimals);
						var pos = maximums.Values[i].Point;
						pos.X = pos.X * labelStep;
						pos.Y = pos.Y - dataGraph.Settings.YOffset;
						pos.Y = pos.Y * (dataGraph.Settings.YScale * dataGraph.Settings.Zoom);
						DrawText(scene2D, txt, graph.Settings.LabelFontSize, pos, graph.Settings.LabelAngle, textAlign);
					}

					double key = maximums.Values[i].Point.X;
					// labelEntries is looked up by the point's own X, not the nudged key; the new
					// tuple holds markY first, then markX.
					var entry = labelEntries[key];
					labelEntries[key] = Tuple.Create(markY, markX, entry.Item3, entry.Item4);
				}
			}

			endIndex = minimums.Count();
			if (graph.Settings.ResultsExtreme == ResultsExtreme.MainWithX ||
				graph.Settings.ResultsExtreme == ResultsExtreme.MainWithY ||
				graph.Settings.ResultsExtreme == ResultsExtreme.MainWithXY ||
				graph.Settings.ResultsExtreme == ResultsExtreme.Main)
			{
				firstIndex = minIndex;
				endIndex = Math.Min(minIndex + 1, minimums.Count());
			}

			for (int i = firstIndex; i < endIndex; i++)
			{
				if (graph.Settings.ShowAllExtrema)
				{
					// Index i names the same key in both lists, so a lone point at that X is the
					// same maximum and minimum; skipping it avoids a second label there.
					if (maximums.Values[i].Point.Y.IsLike(minimums.Values[i].Point.Y, 1e-10))
						continue;
				}

				if (i > 0)
				{
					var current = minimums.Values[i].Point;
					var previous = minimums.Values[i - 1].Point;
					if (current.Y.IsLike(previous.Y, 1e-10))
					{
						if (current.X.IsLike(previous.X, 1e-10))
							continue;
					}
				}

				// Troughs must be below -1e-07 to be labelled unless all extrema are shown. As with
				// maxima, only flagged minima are handled, and none is drawn when only selected
				// points are labelled.
				if (!(minimums.Values[i].Point.Y < -1e-07))
				{
					if (!graph.Settings.ShowAllExtrema)
						continue;
				}

				if (!minimums.Values[i].IsExtremum)
					continue;

				Scene2D.TextAlign textAlign;
				if (minimums.Values[i].HasTextAlign)
					textAlign = minimums.Values[i].TextAlign;
				else
					textAlign = GetTextAlign(dataGraph.Settings, minimums, false, i);

				var txt = minimums.Values[i].FormatLabel(dataGraph.Settings.XDecimals, dataGraph.Settings.YDecimals);
				var pos = minimums.Values[i].Point;
				pos.X = pos.X * labelStep;
				pos.Y = pos.Y - dataGraph.Settings.YOffset;
				pos.Y = pos.Y * (dataGraph.Settings.YScale * dataGraph.Settings.Zoom);
				// The minimum's labelEntries tuple is still updated even when its text is not
				// drawn.
				if (!graph.Settings.LabelSelectedOnly)
					DrawText(scene2D, txt, graph.Settings.LabelFontSize, pos, graph.Settings.LabelAngle, textAlign);

				double key = minimums.Values[i].Point.X;
				var entry = labelEntries[key];
				labelEntries[key] = Tuple.Create(markY, markX, entry.Item3, entry.Item4);
			}
		}
	}
}
