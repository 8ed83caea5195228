/*
 * Builds a 2D time-axis picture: an arrowed line from the earliest point time to a little past the
 * latest, with a marker, time value, name, optional running counters and an optional
 * reinforced-section drawing at each displayed point. Present picks and orders the points through
 * GetDisplayingTimePoints, fills separate sub-scenes for each kind of content, then places them in
 * a 2-by-6 matrix added to the caller's scene, where first index 0 holds captions and 1 holds
 * content. A point that is the selected object, compared by reference, is drawn in purple.
 * PresentTimePoint separately builds a small standalone scene for a single point.
 */
using CI.Geometry3D;
using CI.SceneDrw2D;
using GALVENO.Services.Common;
using GALVENO.Services.Concrete;
using GALVENO.Services.Concrete.SectionModel;
using GALVENO.State;
using GALVENO.UI.Services.Concrete.ReinfSectPresenter;
using GALVENO.UI.Services.Concrete.ReinforcedSection;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;


namespace GALVENO.UI.Services.Concrete.ReinfSectResultsPresenter
{
	/// <summary>
	/// Class for presenting Time Axis.
	/// </summary>
	public static class TimeAxisPresenter
	{
		/// <summary>
		/// Present time axis.
		/// </summary>
		/// <param name="timeAxis">Time axis.</param>
		/// <param name="scene">Scene where timeline will be crreated.</param>
		/// <param name="timeAxisSetup">Time axis setup.</param>
		/// <param name="reinfSectModels">Reinforceed sections models.</param>
		/// <param name="reinfSection">Reinforced section to be presented at selected timePoint.</param>
		/// <param name="lcsRotation">LCS rotation.</param>
		/// <param name="isStaged">Staged flag.</param>
		/// <param name="selObject">Selected object.</param>
		public static void Present(ITimeAxis timeAxis, Scene2D scene, TimeAxisSetupPresenter timeAxisSetup,
			IDictionary<ITimePoint, IReinforcedSectModel> reinfSectModels, IReinforcedSection reinfSection, double lcsRotation, bool isStaged,
			Object selObject = null)
		{
			// With no points nothing at all is added to the scene, so the caller gets no axis
			// rather than an empty one.
			if ((timeAxis == null) || (timeAxis.Points == null) || (timeAxis.Points.Count() < 1))
				return;

			double xAxisMin = timeAxis.Points.Min((timePoint) => (timePoint.Time));
			double xAxisMax = timeAxis.Points.Max((timePoint) => (timePoint.Time));

			Point pMin, pMax;
			pMin = new Point(xAxisMin, 0d);
			// The axis end is pushed past the last time by a tenth of the time span, or of the
			// minimum time when that is larger, leaving room for the arrowhead; for times 0 and
			// 100 it ends at 110, and for a single time 28 it ends at 28 + 28/10 = 30.8.
			pMax = new Point(Math.Max(xAxisMax, xAxisMin) + Math.Max(xAxisMax - xAxisMin, xAxisMin) / 10d, 0d);

			Vector axisVector = pMax - pMin;

			Color axisColor = Colors.DarkSlateGray;

			Scene2D scAxis = new Scene2D();
			scAxis.SetPenColor(Colors.DarkSlateGray);

			scAxis.AddLine(pMin, pMax, null, Scene2D.CommonShape.Arrowhead, -0.005,
				new Scene2D.Pen(axisColor, -0.0005), null);

			Scene2D scLabel, scTime, scTimeText, scTimeValues, scTimeSections;
			scLabel = new Scene2D();
			scTime = new Scene2D();
			scTimeText = new Scene2D();
			scTimeValues = new Scene2D();
			scTimeSections = new Scene2D();


			// The two counters number the growth-point kinds independently; because the displayed
			// points come sorted by time, each counter rises with time.
			int timeTextIndex = 0, timeValueIndex = 0;

			Color selTextClr = Colors.Purple;

			Scene2D.FontPattern textFtn = Scene2D.PatternFont(String.Empty, axisColor, Scene2D.FontStyle.Regular, null);
			Scene2D.FontPattern selTextFtn = Scene2D.PatternFont(String.Empty, selTextClr, Scene2D.FontStyle.Regular, null);

			double offsetY = -0.0035;

			// A null result skips the loop, so the matrix below is still built but with empty
			// content scenes.
			IList<ITimePoint> timePoints = GetDisplayingTimePoints(timeAxis.Points, timeAxisSetup, selObject, isStaged);

			if (timePoints != null)
			{
				SetupPresenter sectSetup = new SetupPresenter();

				foreach (ITimePoint timePoint in timePoints)
				{
					Color displayTextColor = (selObject != null) && (ReferenceEquals(selObject, timePoint)) ? selTextClr : axisColor;
					Scene2D.FontPattern displayTextFont = (selObject != null) && (ReferenceEquals(selObject, timePoint)) ? selTextFtn : textFtn;

					Point timePointLocation = new Point(Math.Max(timePoint.Time, xAxisMin), 0d);

					scAxis.AddMarker(timePointLocation, Scene2D.MarkShape.FillCircleX, -0.005, displayTextColor, timePoint);

					scTime.AddText(timePoint.Time.ToString(), offsetY, timePointLocation,
						0d, Scene2D.TextAlign.Center, displayTextFont, timePoint);

					string timePointName = timePoint.Name;

					scLabel.AddText(timePointName, offsetY, timePointLocation,
						0d, Scene2D.TextAlign.Center, displayTextFont, timePoint);

					// The two type tests are independent, so a point matching both interfaces gets
					// a number in both bands.
					if (timePoint is IConcGrowthPoint)
						scTimeText.AddText((++timeTextIndex).ToString(), offsetY, timePointLocation,
							0d, Scene2D.TextAlign.Center, displayTextFont, timePoint);

					if (timePoint is IRehCreepConcGrowthPoint)
						scTimeValues.AddText((++timeValueIndex).ToString(), offsetY, timePointLocation,
							0d, Scene2D.TextAlign.Center, displayTextFont, timePoint);

					// Section drawings need both the model map and the section; otherwise only the
					// axis, markers and texts are produced.
					if (reinfSectModels != null && reinfSection != null)
					{
						double sectionsScale = 1d;
						if (reinfSection != null)
						{
							if (reinfSection.Section != null)
							{
								Rect sectionsLimitsDef = reinfSection.Section.OverallBounds;

								// The larger of the section's height and width is scaled to a
								// tenth of the axis length; for an axis of length 110 and a 0.5 by
								// 0.3 section, scale is 110 / 10 / 0.5 = 22, so the section spans
								// 11 units before the setup's ScaleSections factor is applied. A
								// near-zero size keeps scale 1 to avoid dividing by it.
								double d = sectionsLimitsDef.Height >= sectionsLimitsDef.Width ? sectionsLimitsDef.Height : sectionsLimitsDef.Width;
								if (Math.Abs(d) > 1e-05)
								{
									axisVector = pMax - pMin;
									sectionsScale = Math.Abs(axisVector.Length) / 10d / d;
								}
							}
						}

						IReinforcedSectModel sectModel = null;
						// Points with no entry, or a null model, in the dictionary simply get no
						// section drawing.
						if (reinfSectModels.TryGetValue(timePoint, out sectModel) && sectModel != null)
						{
							Scene2D scSect = new Scene2D();
							sectModel.Present(reinfSection, scSect, sectSetup, lcsRotation);

							// The section scene is placed at the point's axis position and tagged
							// with the point, like the other items drawn for it.
							scTimeSections.AddTransform(scSect, timeAxisSetup.ScaleSections * sectionsScale, 0d, timePointLocation, String.Empty, timePoint, "");
						}
					}
				}
			}

			// Slots left null hide that band; index 2 of the second dimension orders the bands:
			// counters, summed values, times, axis, names, sections.
			Scene2D[,] displayScene = new Scene2D[2, 6];

			// The counter and summed-value bands appear only for staged axes, and each needs its
			// own setup flag.
			if (timeAxisSetup.TextVisible && isStaged)
			{
				Scene2D scT1 = new Scene2D();
				ISceneItem tg1 = scT1.AddText("t", offsetY, new Point(), 0d, Scene2D.TextAlign.Right, textFtn, null);

				displayScene[0, 0] = scT1;
				displayScene[1, 0] = scTimeText;
			}

			if (timeAxisSetup.ValuesVisible && isStaged)
			{
				Scene2D scT2 = new Scene2D();
				ISceneItem tg2 = scT2.AddText("\u2211Ti", offsetY, new Point(), 0d, Scene2D.TextAlign.Right, textFtn, null);

				displayScene[0, 1] = scT2;
				displayScene[1, 1] = scTimeValues;
			}

			if (timeAxisSetup.SymbolsVisible)
			{
				Scene2D scT3 = new Scene2D();
				ISceneItem tg3 = scT3.AddText("t3", offsetY, new Point(), 0d, Scene2D.TextAlign.Right, textFtn, null);

				displayScene[0, 2] = scT3;
				displayScene[1, 2] = scTime;
			}

			// The axis band is the only one always shown; the name band follows SectionsVisible
			// and the section drawings follow isStaged alone.
			displayScene[1, 3] = scAxis;

			displayScene[1, 4] = (timeAxisSetup.SectionsVisible) ? scLabel : null;

			displayScene[1, 5] = isStaged ? scTimeSections : null;

			ISceneItem mg = scene.AddMatrix(displayScene, 0d, new Point(), -2e-3);
		}

		/// <summary>
		/// Get displaying time points.
		/// </summary>
		/// <param name="timePoints">All time axis time points.</param>
		/// <param name="timeAxisSetup">Time axis setup.</param>
		/// <param name="selObject">Selected object.</param>
		/// <param name="isStaged">True if time axis is staged.</param>
		/// <returns>Displaying time points.</returns>
		private static IList<ITimePoint> GetDisplayingTimePoints(IList<ITimePoint> timePoints, TimeAxisSetupPresenter timeAxisSetup, Object selObject, bool isStaged)
		{
			// Returns null, not an empty list, for missing or empty input; Present checks for
			// null.
			if (timePoints == null || timePoints.Count() < 1)
				return null;

			List<ITimePoint> selTimePoints = new List<ITimePoint>();

			// For staged axes this mode keeps the earliest point, every IConcGrowthPoint and the
			// latest point, skipping any already added so a point listed twice in that role
			// appears once.
			if (timeAxisSetup.TimePointType == TimeAxisPointType.OnlyBoth && isStaged)
			{
				selTimePoints.Add(timePoints.OrderBy(timePoint => timePoint.Time).FirstOrDefault());

				IEnumerable<ITimePoint> sectionTimePoints = timePoints.Where(timePoint => timePoint is IConcGrowthPoint);
				foreach (var sectionTimePoint in sectionTimePoints)
				{
					if (!selTimePoints.Contains(sectionTimePoint))
						selTimePoints.Add(sectionTimePoint);
				}

				ITimePoint concTimePoint = timePoints.OrderBy(timePoint => timePoint.Time).LastOrDefault();
				if (!selTimePoints.Contains(concTimePoint))
					selTimePoints.Add(concTimePoint);
			}
			else if (timeAxisSetup.TimePointType == TimeAxisPointType.OnlyConcrete && isStaged)
			{
				selTimePoints.Add(timePoints.OrderBy(timePoint => timePoint.Time).FirstOrDefault());

				IEnumerable<ITimePoint> sectionTimePoints = timePoints.Where(timePoint => timePoint is IRehCreepConcGrowthPoint);
				foreach (var sectionTimePoint in sectionTimePoints)
				{
					if (!selTimePoints.Contains(sectionTimePoint))
						selTimePoints.Add(sectionTimePoint);
				}

				ITimePoint rehTimePoint = timePoints.OrderBy(timePoint => timePoint.Time).LastOrDefault();
				if (!selTimePoints.Contains(rehTimePoint))
					selTimePoints.Add(rehTimePoint);
			}
			else
			{
				// Any other mode, or an unstaged axis, shows every point.
				selTimePoints = new List<ITimePoint>(timePoints);
			}

			// The selected point is moved to the end before the stable sort below, so among points
			// with equal time it comes last and is drawn after the others at that position.
			if (selObject != null)
			{
				ITimePoint selTimePoint = selTimePoints.Find((timePoint) => (ReferenceEquals(timePoint, selObject)));
				if (selTimePoint != null)
				{
					selTimePoints.Remove(selTimePoint);
					selTimePoints.Add(selTimePoint);
				}
			}

			return selTimePoints.OrderBy(timePoint => timePoint.Time).ToList();
		}

		/// <summary>
		/// Present time point.
		/// </summary>
		/// <param name="timePoint">Time point.</param>
		/// <param name="color">Displaying color.</param>
		/// <param name="size">Text and marker size.</param>
		/// <param name="selObject">True if time point is seleced.</param>
		/// <param name="tagObject">True if time point is tagged.</param>
		/// <param name="sceneName">Created scene name.</param>
		/// <returns>Created scene.</returns>
		public static Scene2D PresentTimePoint(ITimePoint timePoint, Color color, double size, bool selObject, bool tagObject, out String sceneName)
		{
			// The scene name is always returned empty.
			sceneName = String.Empty;

			Scene2D sc = new Scene2D();
			sc.SetPenColor(color);

			// Items carry the point as their tag only when tagObject is true; otherwise they are
			// untagged.
			Object tag = null;
			if (tagObject)
				tag = timePoint;

			string text = timePoint.Time.ToString();
			Scene2D.FontPattern textFtn = Scene2D.PatternFont(TextGetter.Get(1845), color, Scene2D.FontStyle.Regular, null);

			// The marker sits at the origin with the time value one size unit below it and the
			// name one size unit above, all centred.
			ISceneItem mg = sc.AddMarker(new Point(), Scene2D.MarkShape.FillCircleX, size, color, tag);
			ISceneItem tg1 = sc.AddText(text, size, new Point(0d, -size), 0d, Scene2D.TextAlign.Center, textFtn, tag);
			ISceneItem tg2 = sc.AddText(timePoint.Name, size, new Point(0d, size), 0d, Scene2D.TextAlign.Center, textFtn, tag);

			return sc;
		}
	}
}
