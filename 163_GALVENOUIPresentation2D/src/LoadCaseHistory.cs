/*
 * Draws a schematic construction-stage loading history into a Scene2D. Stages are spaced evenly
 * along a time axis, and permanent, rheological and variable load cases are stacked as levels that
 * climb from stage to stage. CalculateScales derives the step sizes from the scene bounds.
 * GetLoadCaseScene then walks the stages in dictionary order and builds segment objects through
 * SortLcStage and AddPermanentLCSegment, while the Get* helpers build the time, stage-name,
 * axis-label and legend scenes. The public methods clear the target scene and lay these pieces out
 * in block grids, and the deflection variant overlays a chosen combination at a check time, with
 * dimension lines, on a gray history.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using CI.Mathematics;
using GALVENO.StructModel.Loading;
using CI.Geometry2D;
using Point = System.Windows.Point;
using CI.SceneDrw2D;
using static CI.SceneDrw2D.Scene2D;
using Pen = CI.SceneDrw2D.Scene2D.Pen;
using FontStyle = CI.SceneDrw2D.Scene2D.FontStyle;
using GALVENO.UI.Presentation2D.CrossSection;
using CI.DataModel;


namespace GALVENO.UI.Presentation2D
{
  /// <summary>
  /// Holds no state: every method works only on its arguments and the scene passed in, so nothing
  /// is shared between calls.
  /// </summary>
  public static class LoadCaseHistory
	{
		#region fronted methods

		/// <summary>
		/// Draws the plain history with no combination overlay by forwarding to the private
		/// overload with deflectionPicture set to false. It returns false when the scales or the
		/// history scene cannot be built, and in that case sceneRet is not cleared.
		/// </summary>
		public static bool PresentLoadCaseHistory(
			Scene2D sceneRet,
			IDictionary<int, double> stageTimes,
			IDictionary<int, IList<int>> stageLoadCases,
			IDictionary<int, int> stageIndexes,
			IList<ILoadCase> allLoadCases,
			bool showLegend,
			string strDays,
			string strStructuralResponse,
			string strSchematically,
			string strExplanations,
			string strPermLcExplanation,
			string strRheoLcExplanation,
			string strPrestressLcExplanation)
		{
			bool deflectionPicture = false;
			return PresentLoadCaseHistory(sceneRet, stageTimes, stageLoadCases, stageIndexes,allLoadCases,
				showLegend, strDays, strStructuralResponse, strSchematically, strExplanations, strPermLcExplanation,
				strRheoLcExplanation, strPrestressLcExplanation, deflectionPicture);
		}

		/// <summary>
		/// Provides the ability to draw the history of the loading cases forces
		/// </summary>
		/// <param name="sceneRet">Graphical scene</param>
		/// <param name="stageTimes">List of times for everz construction stage</param>
		/// <param name="stageLoadCases">List of list of loadcases for evey construction stage</param>
		/// <param name="stageIndexes">List of indexes of construction stages</param>
		/// <param name="allLoadCases">Within LC are stored their permanent state</param>
		/// <param name="showLegend">Figure with drawing of loads</param>
		/// <param name="strDays">Text for days</param>
		/// <param name="strStructuralResponse">Speciffic text of load force</param>
		public static bool PresentDeflectionLoadCaseHistory(
			Scene2D sceneRet,
			IDictionary<int, double> stageTimes,
			IDictionary<int, IList<int>> stageLoadCases,
			IDictionary<int, int> stageIndexes,
			IList<ILoadCase> allLoadCases,
			IDictionary<int, IList<ILoadCase>> stageVariableLc,
			IList<ILoadCase> loadCasesInCombination,
			double deflCheckTime,
			bool showLegend,
			string strDays,
			string strStructuralResponse,
			string strSchematically,
			string strExplanations,
			string strPermLcExplanation,
			string strRheoLcExplanation,
			string strPrestressLcExplanation,
			IDictionary<string, string> dimLinesExplanations,
			string deflectionAnalysis,
			string structureAnalysis)
		{
			// deflectionPicture set to true makes the history, stage names, times and axis label
			// use the background color. It also changes how CalculateScales counts levels when no
			// case is rheological. The constant is the text height of the dimension lines added
			// further down.
			const bool deflectionPicture = true;
			const double forcesBracketsHistoryDim = 0.004;

			double sizeX, sizeZ, deltaLC;
			Point minPoint, maxPoint, minPointAxis;
			// These scales match those GetLoadCaseScene computes internally from the same inputs,
			// so sizeX and deltaLC here line up with the history segments. The method returns
			// false before sceneRet is touched when the largest stage time is below the 1e-3
			// threshold.
			if (!CalculateScales(sceneRet, stageTimes, stageLoadCases, allLoadCases, deflectionPicture, out sizeX, out sizeZ, out deltaLC, out minPoint, out maxPoint, out minPointAxis))
			{
				return false;
			}

			bool stageLineV = false;

			Point maxPointZ;
			IList<ConstructionStageLCSegment> segments = null;
			// The background history carries the per-stage variable cases. maxPointZ comes back
			// one level above the top of the history, and segments is kept for the legend.
			var sceneCases = GetLoadCaseScene(sceneRet, stageTimes, stageLoadCases, stageIndexes, allLoadCases, stageVariableLc, deflectionPicture, out maxPointZ, out segments);
			if (sceneCases == null)
			{
				return false;
			}

			var sceneStageName = GetSceneStageName(stageTimes, stageIndexes, sizeX, stageLineV, deflectionPicture);
			var sceneStageTime = GetSceneStageTime(stageTimes, maxPoint, strDays, sizeX, stageLineV, deflectionPicture);
			var sceneAxisVertical = GetScenesLabelAxisY(maxPointZ, strStructuralResponse, strSchematically, deflectionPicture);
			var dimLinesExplanation = new Dictionary<string, string>();
			
			// The overlay block runs only for a non-empty combination; otherwise only the gray
			// history and a legend without dimension texts are drawn.
			if (loadCasesInCombination != null && loadCasesInCombination.Count > 0)
			{
				List<ILoadCase> permLCInCombination = new List<ILoadCase>();
				List<ILoadCase> rheoLCInCombination = new List<ILoadCase>();
				List<ILoadCase> varLCInCombination;

				// First pass: combination cases found in the stage lists are split, in stage
				// order, into rheological and other non-variable ones. An id listed in two stages
				// is added twice, and variable cases are left for the second pass.
				foreach (var stageLC in stageLoadCases)
				{
					if (stageLC.Value != null)
					{
						foreach (int lc in stageLC.Value)
						{
							if (loadCasesInCombination.Any(c => c.Id == lc))
							{
								ILoadCase loadCase = loadCasesInCombination.FirstOrDefault(c => c.Id == lc);

								if (loadCase.IsPermanentRheoligical)
								{
									rheoLCInCombination.Add(loadCase);
								}
								else if (loadCase.LoadType != LoadCaseType.Variable)
								{
									permLCInCombination.Add(loadCase);
								}
							}
						}
					}
				}

				varLCInCombination = new List<ILoadCase>();

				// Second pass: combination cases that no stage lists are classified by their own
				// data. Variable and AccidentalSeismic go to the variable list, rheological ones
				// to the rheological list, and all others are treated as permanent.
				if (loadCasesInCombination.Any(c => !rheoLCInCombination.Any(r => r.Id == c.Id) && !permLCInCombination.Any(p => p.Id == c.Id)))
				{
					foreach (ILoadCase lc in loadCasesInCombination.Where(c => !rheoLCInCombination.Any(r => r.Id == c.Id) && !permLCInCombination.Any(p => p.Id == c.Id)))
					{
						if (lc.LoadType == LoadCaseType.Variable || lc.LoadType == LoadCaseType.AccidentalSeismic)
						{
							varLCInCombination.Add(lc);
						}
						else if (lc.IsPermanentRheoligical)
						{
							rheoLCInCombination.Add(lc);
						}
						else
						{
							permLCInCombination.Add(lc);
						}
					}
				}

				//Time of deflection is in the interval between two construction stages. Interpolation to the time 
				double indexI = 0;
				// Finds a fractional stage index for deflCheckTime by linear interpolation in the
				// first interval whose end time reaches it, using a 1e-3 tolerance. For example,
				// times 0, 28 and 100 with check time 46 give (46-28)/(100-28)+1 = 1.25. A time
				// past the last stage ends the loop at Count-1+0.5 (for example 2.5), and a single
				// stage leaves 0. The result relies on the order the dictionary yields its values.
				int maxStageNumber = 1;
				while (maxStageNumber < stageTimes.Count)
				{
					double timeFrom = stageTimes.Values.ElementAt(maxStageNumber - 1);
					double timeTo = stageTimes.Values.ElementAt(maxStageNumber);

					if (timeTo.IsGreaterOrEqual(deflCheckTime, 1e-3))
					{
						indexI = timeFrom.IsEqual(timeTo, 1e-3) ? maxStageNumber :
							(deflCheckTime - timeFrom) / (timeTo - timeFrom) + (maxStageNumber - 1);
						break;
					}

					indexI = maxStageNumber + 0.5;
					maxStageNumber++;
				}

				// The stage axis is never logarithmic here, so this is sizeX times the fractional
				// index, for example 1.25 × 30 = 37.5.
				double timeLevX = GetStagePosX(deflCheckTime, sizeX, indexI, stageLineV);

				var permAndVarLCSegments = new List<ConstructionStageLCSegment>();
				int levelZ = 0;
				// Each permanent combination case becomes one deltaLC-high vertical block at the
				// check time, stacked from zero upward; levelZ ends as the number of blocks.
				foreach (ILoadCase permCase in permLCInCombination)
				{
					permAndVarLCSegments.Add(new ConstructionStageLCSegmentLineVCaseP
					{
						Beg = new Point(timeLevX, levelZ++ * deltaLC),
						End = new Point(timeLevX, levelZ * deltaLC),
						LoadCase = permCase
					});
				}

				var dimLinesStart = new Dictionary<string, Point>();
				var dimLinesEnd = new Dictionary<string, Point>();
				var dimLinesFull = new Dictionary<string, Point>();

				// "u sl" marks the top of the permanent stack at the check time, and "u" is the
				// same point used as the lower end of the full-increment dimension. Its legend
				// text is added only when the caller supplies the key "usl", and
				// dimLinesExplanations must not be null once a combination is given.
				dimLinesStart.Add("u sl", new Point(timeLevX, levelZ * deltaLC));
				dimLinesFull.Add("u", new Point(timeLevX, levelZ * deltaLC));

				if (dimLinesExplanations.TryGetValue("usl", out string nameDimLine))
				{
					dimLinesExplanation.Add("u sl", nameDimLine);
				}

				// Variable cases always take exactly one level, however many there are.
				double deltaLCPercent = 1;

				if (varLCInCombination.Any())
				{
					permAndVarLCSegments.Add(new ConstructionStageLCSegmentVariableLC { Beg = new Point(timeLevX, levelZ * deltaLC), End = new Point(timeLevX, (levelZ + deltaLCPercent) * deltaLC), LoadCases = varLCInCombination });
					dimLinesStart.Add("u st", new Point(timeLevX, (levelZ + deltaLCPercent) * deltaLC));

					if (dimLinesExplanations.TryGetValue("ust", out nameDimLine))
					{
						dimLinesExplanation.Add("u st", nameDimLine);
					}
				}

				//end of construction stage
				if (indexI.IsLesserOrEqual(stageTimes.Count - 1, 1e-3))
				{
					double numberConstructionStages = 0;

					foreach (var stage in stageLoadCases)
					{
						// This counts the stages holding any case of the combination. A stage with
						// a null list is skipped.
						if (stage.Value != null && stage.Value.Any(c => loadCasesInCombination.Any(l => l.Id == c)))
						{
							numberConstructionStages++;
						}
					}

					// isRheological becomes true at the first stage case that allLoadCases marks
					// as rheological and then stays true; ids missing from allLoadCases are
					// skipped.
					bool isRheological = false;
					foreach (var stage in stageLoadCases)
					{
						foreach (int lc in stage.Value ?? Enumerable.Empty<int>())
						{
							if (allLoadCases.Any(c => c.Id == lc))
							{
								ILoadCase loadCase = allLoadCases.FirstOrDefault(c => c.Id == lc);
								isRheological = !isRheological ? loadCase.IsPermanentRheoligical : isRheological;

							}
						}
					}

					// When the combination has no rheological case, the long-term rise is capped
					// at the history levels above the permanent stack, and it is zero unless some
					// stage is rheological. For example, a history top at level 6 makes
					// maxPointZ.Y/deltaLC equal 7, so with 2 stacked permanents countLC is 4.
					if (!loadCasesInCombination.Any(c => c.IsPermanentRheoligical))
					{
						double countLC = maxPointZ.Y / deltaLC - 1 - levelZ;
						numberConstructionStages = isRheological ? Math.Min(numberConstructionStages, countLC) : 0;
					}

					// If the first stage has cases, every stage counts as a step; otherwise the
					// first stage is left out of the divisor.
					bool stageLC = stageLoadCases.FirstOrDefault().Value?.Any() == true ? true : false;
					int countTxt = stageLC ? stageTimes.Count : stageTimes.Count - 1;

					// With one stage the growth is the full 1. For example, 3 stages, indexI 1.25
					// and a first stage with cases give min((3-1.25)/3, 1) ≈ 0.583, so 3 counted
					// stages rise 1.75 levels.
					double percentGrowthY = stageTimes.Count > 1 ? Math.Min((stageTimes.Count - indexI) / countTxt, 1) : 1;
					double numberConstructionStagesPercent = numberConstructionStages * percentGrowthY;

					// With rheology, the long-term rise is a parabola from the check time to the
					// last stage, with a red base line and a red closing vertical. Otherwise only
					// a flat red line at the permanent level is drawn.
					if (isRheological)
					{
						permAndVarLCSegments.Add(new ConstructionStageLCSegmentParabola
						{
							Beg = new Point(timeLevX, levelZ * deltaLC),
							End = new Point((stageTimes.Count - 1) * sizeX, (levelZ + numberConstructionStagesPercent) * deltaLC),
							LoadCase = null
						});

						permAndVarLCSegments.Add(new ConstructionStageLCSegmentLineBase
						{
							Beg = new Point(timeLevX, levelZ * deltaLC),
							End = new Point((stageTimes.Count - 1) * sizeX, levelZ * deltaLC),
							LoadCase = null,
							SegmentColor = Colors.Red
						});

						permAndVarLCSegments.Add(new ConstructionStageLCSegmentLineBase
						{
							Beg = new Point((stageTimes.Count - 1) * sizeX, levelZ * deltaLC),
							End = new Point((stageTimes.Count - 1) * sizeX, (levelZ + numberConstructionStagesPercent) * deltaLC),
							LoadCase = null,
							SegmentColor = Colors.Red
						});
					}
					else
					{
						permAndVarLCSegments.Add(new ConstructionStageLCSegmentLineVCaseP
						{
							Beg = new Point(timeLevX, levelZ * deltaLC),
							End = new Point((stageTimes.Count - 1) * sizeX, levelZ * deltaLC),
							LoadCase = null,
							SegmentColor = Colors.Red
						});
					}

					// "u ll" sits at the last stage, at the top of the long-term rise.
					dimLinesEnd.Add("u ll", new Point((stageTimes.Count - 1) * sizeX, (levelZ + numberConstructionStagesPercent) * deltaLC));

					if (dimLinesExplanations.TryGetValue("ull", out nameDimLine))
					{
						dimLinesExplanation.Add("u ll", nameDimLine);
					}

					if (varLCInCombination.Any())
					{
						// The variable block repeats at the last stage on top of the long-term
						// level, and "u incr" then reaches its top. Without variable cases, "u
						// incr" ends at the long-term level.
						permAndVarLCSegments.Add(new ConstructionStageLCSegmentVariableLC { Beg = new Point((stageTimes.Count - 1) * sizeX, (levelZ + numberConstructionStagesPercent) * deltaLC), End = new Point((stageTimes.Count - 1) * sizeX, (levelZ + numberConstructionStagesPercent + deltaLCPercent) * deltaLC), LoadCases = varLCInCombination });
						dimLinesEnd.Add("u lt", new Point((stageTimes.Count - 1) * sizeX, (levelZ + numberConstructionStagesPercent + deltaLCPercent) * deltaLC));

						if (dimLinesExplanations.TryGetValue("ult", out nameDimLine))
						{
							dimLinesExplanation.Add("u lt", nameDimLine);
						}

						dimLinesFull.Add("u incr", new Point((stageTimes.Count - 1) * sizeX, (levelZ + numberConstructionStagesPercent + deltaLCPercent) * deltaLC));
					}
					else
					{
						dimLinesFull.Add("u incr", new Point((stageTimes.Count - 1) * sizeX, (levelZ + numberConstructionStagesPercent) * deltaLC));
					}

					if (dimLinesExplanations.TryGetValue("uincr", out nameDimLine))
					{
						dimLinesExplanation.Add("u incr", nameDimLine);
					}
				}

				// Overlay segments are added after the history without OnBackGround being set, so
				// they come on top of the gray history in sceneCases.
				foreach (var segment in permAndVarLCSegments)
				{
					var scene = segment.Draw();

					if (scene != null)
					{
						sceneCases.AddBlockInsert(scene, 1, 0, new Point(), "");
					}
				}

				// The check time is written in red under its position, and a red cross marks it on
				// the time axis.
				var markPoint = new FontPattern(string.Empty, Colors.Red, FontStyle.Normal, Colors.White);
				Point coordX = new Point(timeLevX, 0);
				sceneStageTime.AddText($"{deflCheckTime}", -0.005, coordX, 0, TextAlign.TopBaseLine, markPoint);
				sceneCases.AddMark(coordX, MarkShape.mkShapeX, -0.005, Colors.Red);

				if ((dimLinesStart != null && dimLinesStart.Count > 0) || (dimLinesEnd != null && dimLinesEnd.Count > 0))
				{
					// Each start dimension is shifted left, and each end dimension right, by one
					// more quarter of a stage width per entry, so paired dimensions do not
					// overlap. Every one of them runs from the time axis up to its point.
					double offsetStart = sizeX / 4;
					var pen = new Pen(Colors.Black, 0);
					var setup = new DimensionPresenterSetup(false) { DimensionTextHeight = forcesBracketsHistoryDim };

					int lev = 0;
					foreach (var dim in dimLinesStart)
					{
						lev++;
						DimensionPresenterHelpers.AddDimV(new Point(dim.Value.X - lev * offsetStart, 0), new Point(dim.Value.X - lev * offsetStart, dim.Value.Y), true, dim.Key,
							sceneCases, setup, null, 0, pen);
					}

					lev = 0;
					foreach (var dim in dimLinesEnd)
					{
						lev++;
						DimensionPresenterHelpers.AddDimV(new Point(dim.Value.X + lev * offsetStart, 0), new Point(dim.Value.X + lev * offsetStart, dim.Value.Y), false, dim.Key,
							sceneCases, setup, null, 0, pen);
					}

					// dimLinesFull holds two entries only when the long-term part was drawn. The
					// full-increment dimension then sits one offset beyond the last end dimension
					// and spans between the two heights. When the heights are equal it is not
					// drawn, and its legend text is removed so the legend lists only drawn
					// dimensions.
					if (dimLinesFull != null && dimLinesFull.Count == 2)
					{
						lev++;
						KeyValuePair<string, Point> dimFull1 = dimLinesFull.ElementAt(0);
						KeyValuePair<string, Point> dimFull2 = dimLinesFull.ElementAt(1);

						if (!dimFull1.Value.Y.IsEqual(dimFull2.Value.Y))
						{
							DimensionPresenterHelpers.AddDimV(new Point(dimFull2.Value.X + lev * offsetStart, dimFull1.Value.Y), new Point(dimFull2.Value.X + lev * offsetStart, dimFull2.Value.Y),
								false, dimFull2.Key, sceneCases, setup, null, 0, pen);
						}
						else
						{
							if (dimLinesExplanation.TryGetValue("u incr", out nameDimLine))
							{
								dimLinesExplanation.Remove("u incr");
							}
						}
					}


				}
			}

			// The legend uses the history segments to decide whether R(i) and P(i) columns appear,
			// and it is drawn in black.
			var sceneExplanation = GetSceneExplanations(segments, strExplanations, strPermLcExplanation, strRheoLcExplanation, strPrestressLcExplanation, dimLinesExplanation, false);
			var sceneDeflAnalysis = new Scene2D();

			// The analysis captions are red and gray text scenes; an empty string leaves an empty
			// scene in its grid cell.
			if (!string.IsNullOrEmpty(deflectionAnalysis))
			{
				var markPointAnalysis = new FontPattern(string.Empty, Colors.Red, FontStyle.Normal, Colors.White);
                sceneDeflAnalysis.AddText(deflectionAnalysis, -0.0045, new Point(), 0, TextAlign.CenterBaseLine, markPointAnalysis);
            }

			var sceneStructAnalysis = new Scene2D();

			if (!string.IsNullOrEmpty(structureAnalysis))
			{
				var markPointAnalysis = new FontPattern(string.Empty, Colors.Gray, FontStyle.Normal, Colors.White);
				sceneStructAnalysis.AddText(structureAnalysis, -0.0045, new Point(), 0, TextAlign.CenterBaseLine, markPointAnalysis);
			}

			// Row 0 holds only the vertical axis label, in column 2 above the history scene. Row 1
			// holds the time labels, stage names, history and the two captions.
			var scenePictureGrid = new Scene2D[2, 5];
			scenePictureGrid[0, 2] = sceneAxisVertical;
			scenePictureGrid[1, 0] = sceneStageTime;
			scenePictureGrid[1, 1] = sceneStageName;
			scenePictureGrid[1, 2] = sceneCases;
			scenePictureGrid[1, 3] = sceneStructAnalysis;
			scenePictureGrid[1, 4] = sceneDeflAnalysis;

			var scenePicture = new Scene2D();
			scenePicture.AddBlockInsertGrid(scenePictureGrid, 0, new Point(), -0.001);

			var scenePictureLegend = new Scene2D[1, 2];
			// When showLegend is false, the legend cell stays null.
			scenePictureLegend[0, 0] = showLegend ? sceneExplanation : null;
			scenePictureLegend[0, 1] = scenePicture;

			// The top of the old content is read before ClearItems, so the new picture is inserted
			// there; with an unbounded width it goes at 0.
			double bottomY = !double.IsInfinity(sceneRet.Bounds.Width) ? sceneRet.Bounds.Top : 0;
			sceneRet.ClearItems();
			sceneRet.AddBlockInsertGrid(scenePictureLegend, 0, new Point(0, bottomY), -0.0025);

			return true;
		}

		#endregion
		#region private methods
		/// <summary>
		/// Uses the same layout as the deflection variant, but without the overlay, captions or
		/// dimension legend, in a 2 by 3 grid.
		/// </summary>
		private static bool PresentLoadCaseHistory(
			Scene2D sceneRet,
			IDictionary<int, double> stageTimes,
			IDictionary<int, IList<int>> stageLoadCases,
			IDictionary<int, int> stageIndexes,
			IList<ILoadCase> allLoadCases,
			bool showLegend,
			string strDays,
			string strStructuralResponse,
			string strSchematically,
			string strExplanations,
			string strPermLcExplanation,
			string strRheoLcExplanation,
			string strPrestressLcExplanation,
			bool deflectionPicture)
		{
			double sizeX, sizeZ, deltaLC;
			Point minPoint, maxPoint, minPointAxis;
			if (!CalculateScales(sceneRet, stageTimes, stageLoadCases, allLoadCases, deflectionPicture, out sizeX, out sizeZ, out deltaLC, out minPoint,
				out maxPoint, out minPointAxis))
			{
				return false;
			}

			bool stageLineV = false;

			Point maxPointZ;
			IList<ConstructionStageLCSegment> segments = null;
			// Passing null for the per-stage variable cases means the plain history draws no
			// variable blocks.
			var sceneCases = GetLoadCaseScene(sceneRet, stageTimes, stageLoadCases, stageIndexes, allLoadCases, null, deflectionPicture, out maxPointZ, out segments);
			if (sceneCases == null)
			{
				return false;
			}

			var sceneStageName = GetSceneStageName(stageTimes, stageIndexes, sizeX, stageLineV, deflectionPicture);
			var sceneStageTime = GetSceneStageTime(stageTimes, maxPoint, strDays, sizeX, stageLineV, deflectionPicture);
			var sceneAxisVertical = GetScenesLabelAxisY(maxPointZ, strStructuralResponse, strSchematically, deflectionPicture);
			var sceneExplanation = GetSceneExplanations(segments, strExplanations, strPermLcExplanation, strRheoLcExplanation, strPrestressLcExplanation, null, deflectionPicture);

			var scenePictureGrid = new Scene2D[2, 3];
			scenePictureGrid[0, 2] = sceneAxisVertical;
			scenePictureGrid[1, 0] = sceneStageTime;
			scenePictureGrid[1, 1] = sceneStageName;
			scenePictureGrid[1, 2] = sceneCases;

			var scenePicture = new Scene2D();
			scenePicture.AddBlockInsertGrid(scenePictureGrid, 0, new Point(), -0.001);

			var scenePictureLegend = new Scene2D[1, 2];
			scenePictureLegend[0, 0] = showLegend ? sceneExplanation : null;
			scenePictureLegend[0, 1] = scenePicture;

			double bottomY = !double.IsInfinity(sceneRet.Bounds.Width) ? sceneRet.Bounds.Top : 0;
			sceneRet.ClearItems();
			sceneRet.AddBlockInsertGrid(scenePictureLegend, 0, new Point(0, bottomY), -0.0025);

			return true;
		}

		/// <summary>
		/// Builds the stepped history. For each stage in dictionary order it computes the stage's X
		/// position, raises levelZ by one deltaLC per permanent case and per rheological case, and
		/// records segment objects. It returns null when the scales fail. Otherwise it returns the
		/// scene, with maxPointZ set one level above the final level and segments filled for the
		/// legend.
		/// </summary>
		private static Scene2D GetLoadCaseScene(
			Scene2D sceneRet,
			IDictionary<int, double> stageTimes,
			IDictionary<int, IList<int>> stageLoadCases,
			IDictionary<int, int> stageIndexes,
			IList<ILoadCase> allLoadCases,
			IDictionary<int, IList<ILoadCase>> stageVariableLc,
			bool deflectionPicture,
			out Point maxPointZ,
			out IList<ConstructionStageLCSegment> segments)
		{
			double sizeX, sizeZ, deltaLC;
			Point minPoint, maxPoint, minPointAxis;
			maxPointZ = new Point();
			segments = null;
			if (!CalculateScales(sceneRet, stageTimes, stageLoadCases, allLoadCases, deflectionPicture, out sizeX, out sizeZ, out deltaLC, out minPoint,
				out maxPoint, out minPointAxis))
			{
				return null;
			}

			var sceneCases = new Scene2D();

			bool stageLineV = false;

			segments = new List<ConstructionStageLCSegment>();
			// The history starts at the first stage's position, which is X = 0 on the linear axis.
			var stageLCFirst = stageTimes.FirstOrDefault();
			double levelXPre = GetStagePosX(stageLCFirst.Value, sizeX, 0, stageLineV);
			int levelZ = 0;
			// lineVPre stays false until the first stage with cases is drawn, so SortLcStage picks
			// no rheological case for that stage. isFirstSegment is never changed, so SortLcStage
			// returns false for empty stages and every "isFirstSegment ? null : rCase" yields
			// rCase.
			bool lineVPre = false;
			bool isFirstSegment = false;

			for (int i = 0; i < stageTimes.Count; i++)
			{
				var stageLC = stageTimes.ElementAt(i);
				IList<int> stageLc = null;
				stageLoadCases.TryGetValue(stageLC.Key, out stageLc);
				ILoadCase rCase;
				IList<ILoadCase> pCases;
				if (SortLcStage(stageLc, allLoadCases,
					lineVPre, isFirstSegment,
					out rCase, out pCases))
				{
					//history line
					double levelXAct = levelXPre;
					levelXPre = GetStagePosX(stageLC.Value, sizeX, i, stageLineV);

					if (rCase != null && (pCases == null || pCases.Count < 1)) // this stage doesn't contain variable and permanent load cases, there is a rheological LC in the segment only
					{
						// logarotmic transformation
						int firstLCStaetLevelZ = levelZ;
						// A run of rheological-only stages raises levelZ by exactly one, so
						// temporaryLevelZ below always equals deltaLC.
						levelZ++;
						int firstLCStage = i;

						// define the region of zero-length segment
						if (i + 1 < stageTimes.Count) // if it is the lastt stage, no zero-langth segment is considered, because there is nothing to draw
						{
							// Moves i forward over consecutive stages that hold only a rheological
							// case. It stops at a stage with a permanent case, at an empty stage
							// or at the last stage, and the outer loop continues after that stage.
							i++;
							bool noLCStage = true;
							while (i < stageTimes.Count & noLCStage)
							{
								noLCStage = false;
								stageLC = stageTimes.ElementAt(i);
								stageLc = null;
								stageLoadCases.TryGetValue(stageLC.Key, out stageLc);
								if (SortLcStage(stageLc, allLoadCases, lineVPre, isFirstSegment, out rCase, out pCases))
								{
									if (rCase != null) // next LC for logarothmic transformation is the last LC of the construction stage
									{
										if (pCases == null || pCases.Count < 1)
										{
											// this stage doesn't contain variable and permanent load cases, there is a rheological LC in the segment only
											if (i + 1 < stageTimes.Count)
											{
												// the function continues until last stage with at least one variable or permanent load
												i++;
												noLCStage = true;
											}
										}
									}
								}
							}

							levelXPre = GetStagePosX(stageLC.Value, sizeX, i, stageLineV); // time of the next stage with at least one variable or permanent load
						}

						double temporaryTime = levelXPre - levelXAct; // time history of zero-length segment
						double temporaryLevelZ = (levelZ * deltaLC) - (firstLCStaetLevelZ * deltaLC); // level Z history of zero-length segment
						if (Math.Abs(temporaryLevelZ) > 1e-5)
						{
							// load is draged only if the segment contains loading cases
							double levelXActSegment = levelXAct;
							double levelZActSegment = firstLCStaetLevelZ * deltaLC;
							for (int j = firstLCStage; j <= i; j++)
							{
								stageLC = stageTimes.ElementAt(j);
								stageLc = null;
								stageLoadCases.TryGetValue(stageLC.Key, out stageLc);
								if (SortLcStage(stageLc, allLoadCases, lineVPre, isFirstSegment, out rCase, out pCases))
								{
									if (rCase != null)
									{
										//logarithmic transformation
										var levelXStageX = GetStagePosX(stageLC.Value, sizeX, j, stageLineV);
										// Computes a quarter-ellipse rise: z = base + rise ×
										// sqrt(1 − ((Xend − Xj)/span)²), where span runs from the
										// previous drawn stage to the end stage. For example, span
										// 60 and a stage 30 before the end give sqrt(0.75) ≈ 0.87
										// of the rise, and the end stage gets the full rise. Each
										// stage then gets a vertical rheological segment from the
										// previous height to this one.
										var levelZStage = temporaryLevelZ * Math.Sqrt(1 - Math.Pow(((levelXPre - levelXStageX) / temporaryTime), 2)) + firstLCStaetLevelZ * deltaLC;

										if (levelZ > 0 && j > 0)
										{
											// the left line of history curve have to be vertical, especially when rheological lc is as first
											segments.Add(new ConstructionStageLCSegmentLineBase
											{
												Beg = new Point(levelXActSegment, levelZActSegment),
												End = new Point(levelXStageX, levelZActSegment),
												LoadCase = rCase,
												OnBackGround = deflectionPicture
											});
											segments.Add(new ConstructionStageLCSegmentLineBase
											{
												Beg = new Point(levelXStageX, 0),
												End = new Point(levelXStageX, levelZActSegment),
												LoadCase = rCase,
												OnBackGround = deflectionPicture
											});
										}

										segments.Add(new ConstructionStageLCSegmentLineVCaseR
										{
											Beg = new Point(levelXStageX, levelZActSegment),
											End = new Point(levelXStageX, levelZStage),
											LoadCase = rCase,
											OnBackGround = deflectionPicture
										});
										levelXActSegment = levelXStageX;
										levelZActSegment = levelZStage;
									}
								}
								else if (j + 1 == stageTimes.Count) // final segment in the loading history
								{
									// define the final segment of the history curve - vertical and with base color
									segments.Add(new ConstructionStageLCSegmentLineBase
									{
										Beg = new Point(levelXPre, 0),
										End = new Point(levelXPre, levelZ * deltaLC),
										LoadCase = rCase,
										OnBackGround = deflectionPicture
									});
								}
							}
						}

						// define the final horizontal segment in this loading stage in the loading history
						segments.Add(new ConstructionStageLCSegmentParabola
						{
							Beg = new Point(levelXAct, firstLCStaetLevelZ * deltaLC),
							End = new Point(levelXPre, levelZ * deltaLC),
							LoadCase = rCase,
							OnBackGround = deflectionPicture
						});

						// pCases belong to stage i, where the scan stopped, so that stage's
						// permanent cases stack on top at its position; addLineV set to false adds
						// no extra base line.
						AddPermanentLCSegment(segments, pCases, rCase, levelXPre, deltaLC, ref levelZ, false, lineVPre, deflectionPicture);
					}
					else
					{
						// standard history - create small horizontal line and vertical line after
						bool lineVFirst = true;
						if (rCase != null)
						{
							if (levelZ > 0 && i > 0)
							{
								// the left line of history curve have to be vertical, especially when rheological lc is as first
								segments.Add(new ConstructionStageLCSegmentLineBase
								{
									Beg = new Point(levelXAct, levelZ * deltaLC),
									End = new Point(levelXPre, levelZ * deltaLC),
									LoadCase = isFirstSegment? null: rCase,
									OnBackGround = deflectionPicture
								});
								segments.Add(new ConstructionStageLCSegmentLineBase
								{
									Beg = new Point(levelXPre, 0),
									End = new Point(levelXPre, levelZ * deltaLC),
									LoadCase = isFirstSegment ? null : rCase,
									OnBackGround = deflectionPicture
								});
								lineVFirst = false;
							}
							// A stage with a rheological case rises one level: a vertical
							// rheological segment at the stage, plus a parabola from the previous
							// stage's position and level.
							levelZ++;

							segments.Add(new ConstructionStageLCSegmentLineVCaseR
							{
								Beg = new Point(levelXPre, (levelZ - 1) * deltaLC),
								End = new Point(levelXPre, levelZ * deltaLC),
								LoadCase = isFirstSegment ? null : rCase,
								OnBackGround = deflectionPicture
							});

							// parabolic definition of the history line // if rheological lc is the first at the history we recommend to use this rought definition
							segments.Add(new ConstructionStageLCSegmentParabola
							{
								Beg = new Point(levelXAct, (levelZ - 1) * deltaLC),
								End = new Point(levelXPre, levelZ * deltaLC),
								LoadCase = isFirstSegment ? null : rCase,
								OnBackGround = deflectionPicture
							});
						}
						else if (pCases != null && pCases.Count > 0)
						{
							// A stage with only permanent cases first extends the current level
							// horizontally from the previous stage; at level 0 nothing is drawn.
							if (levelZ > 0)
							{
								segments.Add(new ConstructionStageLCSegmentLineVCaseP
								{
									Beg = new Point(levelXAct, levelZ * deltaLC),
									End = new Point(levelXPre, levelZ * deltaLC),
									LoadCase = null,
									OnBackGround = deflectionPicture
								});
							}
						}

						AddPermanentLCSegment(segments, pCases, rCase, levelXPre, deltaLC, ref levelZ, lineVFirst, lineVPre, deflectionPicture);
					}

					// After any drawn stage, later stages may pick a rheological case.
					lineVPre = true;
				}
				else if (i == 0 && i + 1 < stageTimes.Count)
				{
					// the logarithmic coefficient have to be reqested at the prgram, when subbequnet stage with Rh is included in the calculation
					var stageLC1 = stageTimes.ElementAt(i + 1);
					ILoadCase rCase1 = null;
					IList<ILoadCase> pCases1 = null;
					stageLoadCases.TryGetValue(stageLC1.Key, out stageLc);
					// Looks ahead with rheological sorting on. If the second stage has cases,
					// lineVPre is set so that stage can already contribute a rheological case,
					// although the empty first stage drew nothing.
					if (SortLcStage(stageLc, allLoadCases, true, isFirstSegment, out rCase1, out pCases1))
					{
						//loagorithmic transformation
						lineVPre = true;
					}
				}
				else if (i + 1 == stageTimes.Count)
				{
					// An empty last stage extends the current level to the last position and
					// closes the curve with a vertical base line; rCase is null here because
					// SortLcStage just returned false.
					double levelXSta = levelXPre;
					levelXPre = GetStagePosX(stageLC.Value, sizeX, i, stageLineV);
					segments.Add(new ConstructionStageLCSegmentLineVCaseP
					{
						Beg = new Point(levelXSta, levelZ * deltaLC),
						End = new Point(levelXPre, levelZ * deltaLC),
						LoadCase = null,
						OnBackGround = deflectionPicture
					});
					// final segment in the loading history
					segments.Add(new ConstructionStageLCSegmentLineBase
					{
						Beg = new Point(levelXPre, 0),
						End = new Point(levelXPre, levelZ * deltaLC),
						LoadCase = rCase,
						OnBackGround = deflectionPicture
					});
				}

				// A stage's variable cases add one level on top of the current height at the
				// stage's position without changing levelZ. After a rheological scan, stageLC is
				// the stage where the scan stopped.
				if (stageVariableLc != null && stageVariableLc.Any())
				{
					double deltaLCPercent = 1;
					IList<ILoadCase> variableLC = null;
					if (stageVariableLc.TryGetValue(stageLC.Key, out variableLC))
					{
						if (variableLC != null && variableLC.Any())
						{
							segments.Add(new ConstructionStageLCSegmentVariableLC { Beg = new Point(levelXPre, levelZ * deltaLC), End = new Point(levelXPre, (levelZ + deltaLCPercent) * deltaLC), LoadCases = variableLC, OnBackGround = deflectionPicture });
						}
					}
				}
			}

			// Base lines are added first, then the axes, then all other segments, so the colored
			// case segments come after both in the scene.
			foreach (var segment in segments.Where(s => s is ConstructionStageLCSegmentLineBase))
			{
				var scene = segment.Draw();

				if (scene != null)
				{
					sceneCases.AddBlockInsert(scene, 1, 0, new Point(), "");
				}
			}

			//axes
			var penAxis = new Pen(Colors.Black, -0.0005);

			sceneCases.AddLineMarked(minPointAxis, maxPoint, null, CommonShape.LineArrow15, -0.005, penAxis);
			// Set one level above the final height so the vertical axis clears the topmost block.
			// Callers use it to place the axis label and to count levels.
			maxPointZ = new Point(minPointAxis.X, (levelZ + 1) * deltaLC);
			sceneCases.AddLineMarked(minPointAxis, maxPointZ, null, CommonShape.LineArrow15, -0.005, penAxis);

			foreach (var segment in segments.Where(s => !(s is ConstructionStageLCSegmentLineBase)))
			{
				var scene = segment.Draw();

				if (scene != null)
				{
					sceneCases.AddBlockInsert(scene, 1, 0, new Point(), "");
				}
			}

			//time axis
			var colorMark = Colors.Black;
			int i0 = 0;
			var markPoint = new FontPattern(string.Empty, Colors.Black, FontStyle.Normal, Colors.White);
			// Only crosses are placed on the time axis here; the stage names and times come from
			// separate scenes.
			foreach (var lc in stageTimes)
			{
				Point coord = new Point(GetStagePosX(lc.Value, sizeX, i0++, stageLineV), 0);

				sceneCases.AddMark(coord, MarkShape.mkShapeX, -0.005, colorMark);

				int index = lc.Key;
				if (!stageIndexes.TryGetValue(lc.Key, out index))
				{
					index = lc.Key;
				}
			}

			return sceneCases;
		}

		/// <summary>
		/// Color for texts drawn behind an overlay.
		/// </summary>
		private static Color BackGroundColor()
		{
			return Colors.Gray;
		}

		/// <summary>
		/// Labels each stage "ST(n)" at the same X as its history position, with n taken from
		/// stageIndexes or, failing that, the stage key.
		/// </summary>
		private static Scene2D GetSceneStageName(IDictionary<int, double> stageTimes,
			IDictionary<int, int> stageIndexes, double sizeX, bool logAxis, bool onBackGround)
		{
			var markColor = Colors.Black;

			var sceneStageName = new Scene2D();

			int i = 0;
			var markPoint = new FontPattern(string.Empty, onBackGround ? BackGroundColor() : Colors.Black, FontStyle.Normal, Colors.White);
			foreach (var lc in stageTimes)
			{
				Point coord = new Point(GetStagePosX(lc.Value, sizeX, i++, logAxis), 0);

				int index = lc.Key;
				// TryGetValue sets index to 0 on a miss, so the key has to be restored for unknown
				// stages.
				if (!stageIndexes.TryGetValue(lc.Key, out index))
				{
					index = lc.Key;
				}
				sceneStageName.AddText(string.Format("ST({0})", index), -0.004, coord, 0, TextAlign.TopBaseLine, markPoint);
			}
			return sceneStageName;
		}

		/// <summary>
		/// Writes "t[strDays]" at the end of the time axis and each stage's raw time under its
		/// evenly spaced position, so the labels show real times while the spacing ignores them.
		/// </summary>
		private static Scene2D GetSceneStageTime(IDictionary<int, double> stageTimes, Point maxPoint,
			string strDays, double sizeX, bool logAxis, bool onBackGround)
		{
			var sceneStageTime = new Scene2D();

			var markPoint = new FontPattern(string.Empty, onBackGround ? BackGroundColor() : Colors.Black, FontStyle.Normal, Colors.White);

			sceneStageTime.AddText(string.Format("t[{0}]", strDays), -0.004,
				maxPoint, 0, TextAlign.CenterBaseLine, markPoint);
			int i = 0;
			foreach (var lc in stageTimes)
			{
				Point coord = new Point(GetStagePosX(lc.Value, sizeX, i++, logAxis), 0);

				sceneStageTime.AddText(string.Format("{0}", lc.Value), -0.004, coord, 0,
					TextAlign.TopBaseLine, markPoint);
			}

			return sceneStageTime;
		}

		/// <summary>
		/// Places two vertical texts at the top of the vertical axis: the response name and, below
		/// it, the parenthesized note, stacked in a two-row grid.
		/// </summary>
		private static Scene2D GetScenesLabelAxisY(Point maxPointZ, string strStructuralResponse, string strSchematically, bool onBackGround)
		{
			var markPoint = new FontPattern(string.Empty, onBackGround ? BackGroundColor() : Colors.Black, FontStyle.Normal, Colors.White);
			var sceneString = new Scene2D[2, 1];
			var sceneStructuralResponse = new Scene2D();
			sceneStructuralResponse.AddText(strStructuralResponse, -0.004, 
				maxPointZ, 90, TextAlign.CenterBottom, markPoint);
			var sceneSchematically = new Scene2D();
			sceneSchematically.AddText($"({strSchematically})", -0.004, 
				maxPointZ, 90, TextAlign.CenterBottom, markPoint);

			sceneString[0, 0] = sceneStructuralResponse;
			sceneString[1, 0] = sceneSchematically;

			var sceneResult = new Scene2D();
			sceneResult.AddBlockInsertGrid(sceneString, 0, new Point(), -0.001);
			return sceneResult;
		}

		/// <summary>
		/// Builds a legend of symbol columns G(i), R(i) and P(i), each over "..." and its text. The
		/// dimension explanations can follow in a grid below, with strExplanations beside the whole
		/// block. R(i) appears only if some segment's case is rheological, and P(i) only if some
		/// case is prestressing.
		/// </summary>
		private static Scene2D GetSceneExplanations(IList<ConstructionStageLCSegment> segments, string strExplanations, string strPermLcExplanation, string strRheoLcExplanation, string strPrestressLcExplanation,
			IDictionary<string, string> dimExplanations, bool onBackGround)
		{
			var markPoint = new FontPattern(string.Empty, onBackGround ? BackGroundColor() : Colors.Black, FontStyle.Normal, Colors.White);
			var sceneExplanations = new Scene2D();
			Scene2D sceneDim = null;
			// The symbol grid has 3 rows by max(3, number of dimension texts) columns: row 0 holds
			// the symbol, row 1 the shared "..." scene and row 2 the explanation.
			Scene2D[,] sceneSumAndKindOfLoad = dimExplanations != null && dimExplanations.Any() ? new Scene2D[3, (int)Math.Max(3, dimExplanations.Count)] : new Scene2D[3, (int)Math.Max(3, 3)];
			Scene2D[,] sceneDimWithType = dimExplanations != null && dimExplanations.Any() ? new Scene2D[3, (int)dimExplanations.Count] : null;

			const double deflectionAnalysisDim = 0.0035;
			var scenePermLc = new Scene2D();
			if (!string.IsNullOrEmpty(strExplanations))
			{
				scenePermLc.AddText(strExplanations, -deflectionAnalysisDim, new Point(), 0, TextAlign.CenterBaseLine, markPoint);
			}

			var scenePermLc1 = new Scene2D();
			scenePermLc1.AddText(strPermLcExplanation, -deflectionAnalysisDim, new Point(), 0, TextAlign.CenterBaseLine, markPoint);

			var sceneRheoLc = new Scene2D();
			sceneRheoLc.AddText(strRheoLcExplanation, -deflectionAnalysisDim, new Point(), 0, TextAlign.CenterBaseLine, markPoint);

			var scenePrestressLc = new Scene2D();
			scenePrestressLc.AddText(strPrestressLcExplanation, -deflectionAnalysisDim, new Point(), 0, TextAlign.CenterBaseLine, markPoint);

			var sceneSumOfLc = new Scene2D();
			sceneSumOfLc.AddText("...", -deflectionAnalysisDim, new Point(), 0, TextAlign.CenterBaseLine, markPoint);

			int colInSceneString = 0;
			if (dimExplanations != null && sceneDimWithType != null)
			{
				// Dimension entries go in reverse dictionary order, one column each for name,
				// "..." and text; the same "..." scene instance is placed in many cells.
				for (int i = dimExplanations.Count - 1; i >= 0; i--)
				{
					var sceneDimRow = new Scene2D();
					sceneDimRow.AddText(dimExplanations.Keys.ElementAt(i), -deflectionAnalysisDim, new Point(), 0, TextAlign.CenterBaseLine, markPoint);
					sceneDimWithType[0, colInSceneString] = sceneDimRow;
					sceneDimWithType[1, colInSceneString] = sceneSumOfLc;
					sceneDimRow = new Scene2D();
					sceneDimRow.AddText(dimExplanations.Values.ElementAt(i), -deflectionAnalysisDim, new Point(), 0, TextAlign.CenterBaseLine, markPoint);
					sceneDimWithType[2, colInSceneString] = sceneDimRow;
					colInSceneString++;
				}

				sceneDim = new Scene2D();
				sceneDim.AddBlockInsertGrid(sceneDimWithType, 0, new Point(), -0.001);
			}

			// Symbol columns fill from the rightmost leftward. For example, 4 dimension texts give
			// 4 columns: G in column 3, R in 2, P in 1, and the leftover column 0 gets a white
			// "A".
			colInSceneString = 2;
			if (dimExplanations != null && dimExplanations.Any())
			{
				colInSceneString = (int)Math.Max(3, dimExplanations.Count) - 1;
			}

			var sceneG = new Scene2D();
			sceneG.AddText("G(i)", -deflectionAnalysisDim, new Point(), 0, TextAlign.CenterBaseLine, markPoint);
			sceneSumAndKindOfLoad[0, colInSceneString] = sceneG;
			sceneSumAndKindOfLoad[1, colInSceneString] = sceneSumOfLc;
			sceneSumAndKindOfLoad[2, colInSceneString--] = scenePermLc1;

			if (segments.Any(s => s.LoadCase != null && s.LoadCase.IsPermanentRheoligical) && colInSceneString >= 0)
			{
				var sceneR = new Scene2D();
				sceneR.AddText("R(i)", -deflectionAnalysisDim, new Point(), 0, TextAlign.CenterBaseLine, markPoint);
				sceneSumAndKindOfLoad[0, colInSceneString] = sceneR;
				sceneSumAndKindOfLoad[1, colInSceneString] = sceneSumOfLc;
				sceneSumAndKindOfLoad[2, colInSceneString--] = sceneRheoLc;
			}

			if (segments.Any(s => s.LoadCase != null && s.LoadCase.IsPermanentPrestressing) && colInSceneString >= 0)
			{
				var scenePrestress = new Scene2D();
				scenePrestress.AddText("P(i)", -deflectionAnalysisDim, new Point(), 0, TextAlign.CenterBaseLine, markPoint);
				sceneSumAndKindOfLoad[0, colInSceneString] = scenePrestress;
				sceneSumAndKindOfLoad[1, colInSceneString] = sceneSumOfLc;
				sceneSumAndKindOfLoad[2, colInSceneString--] = scenePrestressLc;
			}

			// White "A" placeholders fill the unused left columns, but only when dimension texts
			// exist; otherwise unused cells stay null.
			if (dimExplanations != null && dimExplanations.Any())
			{
				var markPointDim = new FontPattern(string.Empty, Colors.White, FontStyle.Normal, Colors.White);
				while (colInSceneString >= 0)
				{
					var sceneA = new Scene2D();
					sceneA.AddText("A", -deflectionAnalysisDim, new Point(), 0, TextAlign.CenterBaseLine, markPointDim);
					sceneSumAndKindOfLoad[0, colInSceneString--] = sceneA;
				}
			}

			var scene = new Scene2D();
			scene.AddBlockInsertGrid(sceneSumAndKindOfLoad, 0, new Point(), -0.001);
			var sceneLegendGrid = new Scene2D[1, 2];
			// With dimension explanations, the symbol grid is stacked above the dimension grid;
			// either way, strExplanations goes in the second cell.
			if (sceneDim == null)
			{
				sceneLegendGrid[0, 0] = scene;
				sceneLegendGrid[0, 1] = scenePermLc;
			}
			else
			{
				var sceneLegendDimGrid = new Scene2D[2, 1];
				sceneLegendDimGrid[0, 0] = scene;
				sceneLegendDimGrid[1, 0] = sceneDim;
				var sceneLegendDim = new Scene2D();
				sceneLegendDim.AddBlockInsertGrid(sceneLegendDimGrid, 0, new Point(), -0.005);
				sceneLegendGrid[0, 0] = sceneLegendDim;
				sceneLegendGrid[0, 1] = scenePermLc;
			}

			var sceneLegend = new Scene2D();

			sceneLegend.AddBlockInsertGrid(sceneLegendGrid, 0, new Point(), -0.001);
			return sceneLegend;
		}

		/// <summary>
		/// Every caller passes logAxis as false, so a position is length times the possibly
		/// fractional stage index and does not depend on time.
		/// </summary>
		private static double GetStagePosX(double time, double length, double inx, bool logAxis)
		{
			if (logAxis)
			{
				return Conversions.ToLogAxis(time, 0);
			}
			return length * inx;
		}

		/// <summary>
		/// Splits a stage's case ids. rCase is the first rheological case in list order, looked up
		/// only when sortByRheologicLC is set; pCases are the other cases of LoadType Permanent,
		/// and ids missing from allLoadCases are ignored. The method returns true when either was
		/// found, and a null or empty list returns false with both outputs null when
		/// addDefaultRheologicalLc is false. Without rheological sorting, a rheological case of
		/// Permanent type goes into pCases.
		/// </summary>
		private static bool SortLcStage(IList<int> stageLoadCases,
			IList<ILoadCase> allLoadCases, bool sortByRheologicLC, bool addDefaultRheologicalLc, out ILoadCase rCase, out IList<ILoadCase> pCases)
		{
			rCase = null;
			pCases = null;
			if ((stageLoadCases == null || stageLoadCases.Count < 1))
			{
				if (!addDefaultRheologicalLc)
				{
					return false;
				}
			}

			if (sortByRheologicLC)
			{
				foreach (var lcId in stageLoadCases)
				{
					var lCase = allLoadCases.FirstOrDefault(l => l.Id == lcId);
					if (lCase != null && lCase.IsPermanentRheoligical)
					{
						rCase = lCase;
						break;
					}
				}
			}

			pCases = new List<ILoadCase>();
			foreach (var lcId in stageLoadCases)
			{
				if (rCase == null || lcId != rCase.Id)
				{
					var lCase = allLoadCases.FirstOrDefault(c => c.Id == lcId);
					if (lCase != null && lCase.LoadType == LoadCaseType.Permanent)
					{
						pCases.Add(lCase);
					}
				}
			}

			// With addDefaultRheologicalLc set, the first entry of allLoadCases stands in when no
			// rheological case was found.
			if (addDefaultRheologicalLc && rCase == null)
			{
				rCase = allLoadCases.FirstOrDefault();
			}

			return rCase != null || pCases.Count > 0;
		}

		/// <summary>
		/// Stacks each permanent case as a one-level vertical block at levelXAct, raising the
		/// caller's levelZ by the number of cases. When both addLineV and sortByRheologicLC are
		/// set, one base line from the ground to the starting level is added first.
		/// </summary>
		private static void AddPermanentLCSegment(IList<ConstructionStageLCSegment> segments,
			IList<ILoadCase> pCasesAct,
			ILoadCase rCaseAct,
			double levelXAct,
			double deltaLC,
			ref int levelZ,
			bool addLineV, 
			bool sortByRheologicLC,
			bool onBackGround)
		{
			if (pCasesAct != null && pCasesAct.Count > 0)
			{
				foreach (var lCase in pCasesAct)
				{
					if (addLineV & sortByRheologicLC)
					{
						segments.Add(new ConstructionStageLCSegmentLineBase
						{
							Beg = new Point(levelXAct, 0),
							End = new Point(levelXAct, levelZ * deltaLC),
							LoadCase = rCaseAct,
							OnBackGround = onBackGround
						});
						addLineV = false;
					}
					levelZ++;
					segments.Add(new ConstructionStageLCSegmentLineVCaseP
					{
						Beg = new Point(levelXAct, (levelZ - 1) * deltaLC),
						End = new Point(levelXAct, levelZ * deltaLC),
						LoadCase = lCase,
						OnBackGround = onBackGround
					});
				}
			}
		}

		/// <summary>
		/// Calculates the scaling limits for drawing the loading history
		/// </summary>
		private static bool CalculateScales(
			Scene2D sceneRet,
			IDictionary<int, double> stageTimes,
			IDictionary<int, IList<int>> stageLoadCases,
			IList<ILoadCase> allLoadCases,
			bool deflectionPicture,
			out double sizeX,
			out double sizeZ,
			out double deltaLC,
			out Point minPoint,
			out Point maxPoint,
			out Point minPointAxis)
		{
			// The history takes three quarters of the scene width, or of 100 when the width is
			// unbounded.
			const double historyWidthRatio = 0.75;

			double minTime = 0;
			// Max throws on an empty sequence, so stageTimes must hold at least one stage.
			double maxTime = stageTimes.Values.Max(c => c);

			double pictureWidth = !double.IsInfinity(sceneRet.Bounds.Width) ? sceneRet.Bounds.Width : 100;
			double pictureHeight = sceneRet.Bounds.Height;

			minPoint = new Point(Conversions.ToLogAxis(minTime, minTime), 0);
			maxPoint = new Point(pictureWidth * historyWidthRatio, 0);
			// For example, a width of 200 with minPoint at the origin gives an axis length of 150,
			// so 5 stages give sizeX 30 and sizeZ 50.
			sizeX = (maxPoint - minPoint).Length / stageTimes.Count;
			sizeZ = (maxPoint - minPoint).Length / 3;
			minPointAxis = new Point();

			int lcCount = 0;
			// lcCount sums the ids of all stage lists, counting repeats.
			foreach (var lcStage in stageLoadCases)
			{
				lcCount += lcStage.Value != null ? lcStage.Value.Count : 0;
			}
			// For a deflection picture without rheological cases, the stage count minus 2 is added
			// and the result is at least 1. For example, 10 ids in 5 stages give 13 levels, so
			// deltaLC = 50/13.
			if (deflectionPicture && !allLoadCases.Any(l => l.IsPermanentRheoligical))
			{
				lcCount = Math.Max(lcCount + stageLoadCases.Count - 2, 1);
			}
			deltaLC = sizeZ / lcCount;
			// Returns false when the largest stage time is below 1e-3, and callers then draw
			// nothing.
			return maxTime.IsGreaterOrEqual(1e-3, 1e-10);
		}
		
		#endregion
	}
}
