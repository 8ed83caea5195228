/*
 * Draws a stress diagram for a cut through one polygonal section component onto a 2D scene. Points
 * are sampled along each polygon edge, SigmaMax.SectionStresses gives the stress at each one, and
 * each sample becomes a point whose X is the stress and whose Y is its height in a frame rotated
 * by posRotAngle. An interpolated zero-stress point is added, the points are sorted by height, and
 * DrawHatchedCurve draws the zero-stress points plus one or two stress curves. The curve is split
 * in two only when the optimized resistance search yields a neutral-axis height.
 */
using CI.Common;
using GALVENO.Services.Concrete.CrossSection;
using GALVENO.Services.Concrete.SectionModel;
using GALVENO.UI.Services.Concrete.ReinforcedSection;
using GALVENO.Concrete.Results;
using CI.ServicesPresentTypes;
using GALVENO.ServiceTypes;
using CI.ServicesPresentTypes.GeomItemPresentation2D;
using CI.ServicesPresentTypes.ReinfSectPresentation2D;
using GALVENO.ServicesCommon.GeomItemPresentation;
using CI.ServicesPresentTypes.GeomItemPresentation2D.Geom2D;
using Pen = CI.SceneDrw2D.Scene2D.Pen;
using Brush = CI.SceneDrw2D.Scene2D.Brush;
using System;
using System.Collections.Generic;
using System.Linq;
using GALVENO.ReinforcedSection;
using CI.BasicTypes.Reinforcement;
using GALVENO.Services.Concrete.ConcreteModel;
using CI.Math.Vector;
using GALVENO.Services.Concrete.ReinforcementModel;
using CI.SceneDrw2D;
using GALVENO.ConcreteResults;
using GALVENO.ConcCalculations.BasicTypes;
using GALVENO.Services.Concrete.StressStrain;

namespace GALVENO.UI.Services.Concrete.ReinfSectResultsPresenter
{
	public static partial class StressStrainCutPresenter
	{
		/// <summary>
		/// sectComp must be a ModelPolygonComponent, because the as-cast gives null for any other
		/// type and reading Corners then throws a NullReferenceException.
		/// </summary>
		private static void DrawStressStrainCut(IReinforcedSectModel modelReinforcedSectWithoutNormalForce, IReinforcedSectModel modelReinforcedSectWithNormalForce, ISectCompModel sectComp, PlaneDeformation actualDef, IList<IResultComponentBase> positionsToAnalyze, PlaneDeformationType deformationType, double posRotAngle, SetupPresenter graphEdit, double transX, double transY, Scene2D scene, System.Windows.Media.Color strainLinesColor, bool ulsResistSearchOptimized)
		{
			// When no deformation can be selected, nothing is drawn.
			PlaneDeformation selectedActualDef = ActualResults.PlaneDeformationSelectors.SelectActualDef(deformationType, actualDef, sectComp, positionsToAnalyze);

			if(selectedActualDef == null)
				return;

			var limit1StressPen = Scene2D.Pen.FromColorAndThickness(strainLinesColor, 0);
			// Hatch size is 5% of the scene height; a 400-unit-high scene gives 20.
			double stressHeight = 0.05;
			stressHeight *= (scene.Bounds().Height);

			// A non-envelope section that has any hatch chosen always gets LeftUp; otherwise
			// graphEdit.hatchType is used as is, including NoHatch.
			var hType = HatchType.LeftUp;
			if (!graphEdit.isReinforcedSectEnvelope && graphEdit.hatchType != HatchType.NoHatch)
				hType = HatchType.LeftUp;
			else
				hType = graphEdit.hatchType;
			var fTopLine = Scene2D.HatchingBrush.FromColors(0, stressHeight, Scene2D.Brush.Fixed, limit1StressPen);
			var fTopLine1 = Scene2D.Brush.FromColor((System.Windows.Media.Color)strainLinesColor);

			// The second pen and brush take colours derived from the first ones and are used only
			// for the lower curve.
			var limit2StressPen = Scene2D.Pen.FromColorAndThickness(PickColor(graphEdit, limit1StressPen.Color), 0);
			var fBottomLine = Scene2D.HatchingBrush.FromColors(0, stressHeight, Scene2D.Brush.Fixed, limit2StressPen);
			var fBottomLine1 = Scene2D.Brush.FromColor(PickAlternateColor(graphEdit, fTopLine1.Color));

			System.Windows.Media.Matrix posRotationMatrix = new System.Windows.Media.Matrix();
			// RotateAt expects degrees, so the radian angle is converted and negated; the heights
			// of the samples are read from Y in this rotated frame.
			posRotationMatrix.RotateAt(-posRotAngle * 180 / System.Math.PI, 0, 0);

			System.Windows.Point posStart, posEnd;
			ComputePolygonExtremes(sectComp, selectedActualDef, posRotAngle, out posStart, out posEnd);

			System.Windows.Media.Matrix stressRotationMatrix = new System.Windows.Media.Matrix();
			// transX is converted as though it were radians; this matrix only rescales the heights
			// of the result points before drawing.
			stressRotationMatrix.RotateAt(transX * 180 / System.Math.PI, 0, 0);

			int stressGroupIndex = 1;

			// The sampling step is one hundredth of the rotated depth; posStart.Y = -0.25 and
			// posEnd.Y = 0.25 give a step of 0.005.
			double actualDistance = System.Math.Abs(posEnd.Y - posStart.Y) / 100;

			// A zero depth would make the step zero and the stepCount division below infinite.
			if (System.Math.Abs(actualDistance) < 1e-9)
				return;

			List<System.Windows.Point> resultPoints = new List<System.Windows.Point>();

			// not only corners need to checked but some intermediate points as well
			while (stressGroupIndex < (sectComp as ModelPolygonComponent).Corners.Count)
			{
				// Edges are formed only between consecutive entries of Corners, starting with the
				// pair at indices 0 and 1.
				System.Windows.Point corner1 = (sectComp as ModelPolygonComponent).Corners.ElementAt(stressGroupIndex - 1);
				System.Windows.Point corner2 = (sectComp as ModelPolygonComponent).Corners.ElementAt(stressGroupIndex);

				var pnt1Aux = posRotationMatrix.Transform(corner1);
				var Xa = pnt1Aux.Y;

				var pnt2Aux = posRotationMatrix.Transform(corner2);

				// The height span over the step is rounded to the nearest integer: a span of 0.12
				// with a step of 0.005 gives 24.5, which truncates to 24. The minimum of 1 still
				// samples both ends of a horizontal edge.
				int stepCount = System.Math.Max((int)(System.Math.Abs(pnt2Aux.Y - Xa) / actualDistance + 0.5), 1);

				// Both ends are included, so each shared corner is sampled twice; Distinct later
				// removes such repeats only when they are exactly equal.
				for (int i = 0; i <= stepCount; i++)
				{
					// The sample is interpolated linearly in unrotated section coordinates: X is
					// the x coordinate and localX is the y coordinate.
					double X = ((corner2.X - corner1.X) / stepCount) * i + corner1.X;
					double localX = ((corner2.Y - corner1.Y) / stepCount) * i + corner1.Y;

					double len;
					double stress = 0;
					SigmaMax.SectionStresses(modelReinforcedSectWithoutNormalForce, modelReinforcedSectWithNormalForce, positionsToAnalyze, sectComp, actualDef, deformationType, new System.Windows.Point(X, localX), out len, out stress);

					var outAux = posRotationMatrix.Transform(new System.Windows.Point(X, localX));// searching point in length is taken to vertical direction

					resultPoints.Add(new System.Windows.Point(stress, outAux.Y));
				}

				stressGroupIndex++;
			}

			// These are the weakest stress below height zero and the strongest stress above it. On
			// an empty set FirstOrDefault returns (0,0), which fails the sign tests that follow,
			// so no point is added.
			var crossPointLower = resultPoints.Where(i => i.Y > 0).OrderBy(i => i.X).FirstOrDefault();
			var crossPointUpper = resultPoints.Where(i => i.Y < 0).OrderBy(i => i.X).LastOrDefault();

			if (crossPointLower.X > 1e-10)
			{
				if (crossPointUpper.X < -1e-10)
				{
					if (!(System.Math.Abs(crossPointLower.X - crossPointUpper.X) < 1e-9))
					{
						// Linear interpolation to zero stress: upper (-2,-0.2) and lower (6,0.2)
						// give 2/8·0.4 - 0.2 = -0.1.
						double yvalue = (System.Math.Abs(crossPointUpper.X / (crossPointLower.X - crossPointUpper.X)) * (crossPointLower.Y - crossPointUpper.Y)) + crossPointUpper.Y;

						resultPoints.Add(new System.Windows.Point(0, yvalue));
					}
				}
			}

			// Ascending height is the drawing order for every curve below.
			var resultPointsOrdered = resultPoints.Distinct().OrderBy(p => p.Y).ToList();

			if (resultPointsOrdered.Count() > 0)
			{
				// ToList never returns null, so the following block always runs, even when the
				// list is empty.
				var zeroPointsLine = resultPointsOrdered.Where(i => System.Math.Abs(i.X) < 1e-10).ToList();

				if (zeroPointsLine != null)
				{
					List<System.Windows.Point> zeroPoints = new List<System.Windows.Point>();

					foreach (System.Windows.Point item in zeroPointsLine)
					{
						// Only Y is kept from rotating (0,Y), so the height becomes Y·cos(transX)
						// while the stress stays in X.
						var rotatedPoint = stressRotationMatrix.Transform(new System.Windows.Point(0, item.Y));

						zeroPoints.Add(new System.Windows.Point(item.X, rotatedPoint.Y));
					}

					DrawHatchedCurve(zeroPoints, transY, scene, limit1StressPen, fTopLine, fTopLine1, hType);
				}

				double? localStressResult = null;
				System.Windows.Point localRes = new System.Windows.Point();

				// A split height exists only when the optimized search is on, the neutral axis is
				// shown and a cross point is found.
				if (ulsResistSearchOptimized)
				{
					if (!graphEdit.isNeutralAxisHidden && TryComputeCrossPoint(posStart, posEnd, sectComp, out localRes))
					{
						localStressResult = localRes.Y;
					}
				}

				if (localStressResult.HasValue && deformationType == PlaneDeformationType.Ultimate)
				{
					// For ultimate deformation, a skipped resistance search removes the split
					// again.
					if (modelReinforcedSectWithoutNormalForce.IsResistanceSearchSkipped(positionsToAnalyze))
					{
						localStressResult = null;
					}
				}

				List<System.Windows.Point> lowerPointsLine = null;
				List<System.Windows.Point> upperPointsLine = null;

				// Without a split, all nonzero-stress points form a single curve in the top style.
				if (!localStressResult.HasValue)
				{
					upperPointsLine = resultPointsOrdered.Where(i => System.Math.Abs(i.X) >= 1e-10).ToList();
				}
				else
				{
					// The side counted as upper depends on whether the cross point lies at
					// posStart.X. Points exactly at the split height fall into neither list.
					if (System.Math.Abs(posStart.X - localRes.X) < 1e-10)
					{
						upperPointsLine = resultPointsOrdered.Where(i => i.Y > localStressResult.Value).ToList();
						lowerPointsLine = resultPointsOrdered.Where(i => i.Y < localStressResult.Value).ToList();
					}
					else
					{
						upperPointsLine = resultPointsOrdered.Where(i => i.Y < localStressResult.Value).ToList();
						lowerPointsLine = resultPointsOrdered.Where(i => i.Y > localStressResult.Value).ToList();
					}

					if (upperPointsLine != null && lowerPointsLine != null && upperPointsLine.Count > 0)
					{
						if (lowerPointsLine.Count > 0)
						{
							var upperLine = upperPointsLine.OrderBy(p => System.Math.Abs(p.Y - localStressResult.Value)).FirstOrDefault();
							var lowerLine = lowerPointsLine.OrderBy(p => System.Math.Abs(p.Y - localStressResult.Value)).FirstOrDefault();

							// A shared joint is added only when neither nearest point lies within
							// 1e-6 of the split and the two are not within 1e-6 of each other. The
							// joint uses the lower side's stress, so both curves meet at one
							// point, and it goes at the start or end that keeps each list in
							// ascending height.
							if (!(System.Math.Abs(upperLine.Y - localStressResult.Value) < 1e-6))
							{
								if (!(System.Math.Abs(lowerLine.Y - localStressResult.Value) < 1e-6))
								{
									if (!(System.Math.Abs(upperLine.Y - lowerLine.Y) < 1e-6))
									{
										if (System.Math.Abs(posStart.X - localRes.X) < 1e-10)
										{
											upperPointsLine.Insert(0, new System.Windows.Point(lowerLine.X, localStressResult.Value));
											lowerPointsLine.Add(new System.Windows.Point(lowerLine.X, localStressResult.Value));
										}
										else
										{
											upperPointsLine.Add(new System.Windows.Point(lowerLine.X, localStressResult.Value));
											lowerPointsLine.Insert(0, new System.Windows.Point(lowerLine.X, localStressResult.Value));
										}
									}
								}
							}
						}
					}
				}

				if (upperPointsLine != null)
				{
					List<System.Windows.Point> upperPoints = new List<System.Windows.Point>();

					foreach (System.Windows.Point item in upperPointsLine)
					{
						var rotatedPoint = stressRotationMatrix.Transform(new System.Windows.Point(0, item.Y));

						upperPoints.Add(new System.Windows.Point(item.X, rotatedPoint.Y));
					}

					// The upper curve uses the first pen and brushes.
					DrawHatchedCurve(upperPoints, transY, scene, limit1StressPen, fTopLine, fTopLine1, hType);
				}

				if (lowerPointsLine != null)
				{
					List<System.Windows.Point> lowerPoints = new List<System.Windows.Point>();

					foreach (System.Windows.Point item in lowerPointsLine)
					{
						var rotatedPoint = stressRotationMatrix.Transform(new System.Windows.Point(0, item.Y));

						lowerPoints.Add(new System.Windows.Point(item.X, rotatedPoint.Y));
					}

					// The lower curve uses the second pen and the alternate colour.
					DrawHatchedCurve(lowerPoints, transY, scene, limit2StressPen, fBottomLine, fBottomLine1, hType);
				}
			}
		}
	}
}
