/*
 * Turns surface load impulses into nodal forces and moments of a solver load case. For each
 * surface impulse it finds the walls the impulse belongs to and merges their bounding rectangles.
 * It also gathers the walls' analysis points and FEM elements from memberPartValues. An
 * AnalysisFreeLoad is built from these points and elements and given a uniform load over a
 * triangle that encloses the walls. The nonzero nodal results are then copied into the load case,
 * with each direction read and cleared in turn. Impulses that resolve to no walls, points or
 * elements add nothing.
 */
using CI.BasicTypes;
using CI.Geometry2D;
using CI.Geometry3D;
using CI.MathTypes;
using CI.ServiceTypes.AnalysisModelCreator;
using GALVENO.StructModel.Loading;
using IdeaMesher;
using SyneLin.DRDesign;
using SyneLin.DRDesign.Nonconformity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace SyneLin.DRDesignCalculator.AnalysisModelCreator
{
	/// <summary>
	/// Class create analysis model for concrete section
	/// </summary>
	public partial class StructuralAnalysisDispatchDRD
	{
		/// <summary>
		/// Fill the model creator add load cases.
		/// </summary>
		/// <param name="solverLoadCase">Analysis model load case.</param>
		/// <param name="loadImpulses">List of all load imopulses.</param>
		private void ApplyLoadImpulses(AnalysisModel.SolverLoadCase solverLoadCase, IEnumerable<LoadImpulse2D> loadImpulses)
		{
			// Other kinds of impulse in the list are ignored here.
			foreach (SurfaceLoadImpulse2D surfaceLoadImpulse2D in loadImpulses.OfType<SurfaceLoadImpulse2D>())
			{
				List<Wall2D> wallsInWindow = new List<Wall2D>();
				var newGroup = this.model2D.GetModel2Ds().OfType<Model2DGroup>().FirstOrDefault(g => g.ModelId == surfaceLoadImpulse2D.Model2DGroupId);
				if (newGroup != null)
				{
					if (newGroup.HasAttribute<ISurfaceLoadParam>())
					{
						// When the group's surface-load attribute is not a Wall2D, every wall in
						// the 2D model is loaded.
						var wall = newGroup.GetAttribute<ISurfaceLoadParam>() as Wall2D;
						if (wall == null)
						{
							wallsInWindow = this.model2D.GetModel2Ds().OfType<Wall2D>().ToList();
						}
						else
						{
							wallsInWindow.Add(wall);
						}
					}
				}

				// The list stays empty when no group matches or the group lacks the attribute, so
				// the impulse is skipped.
				if (wallsInWindow != null && wallsInWindow.Count != 0)
				{
					List<IPoint3D> analysisPoint3Ds = new List<IPoint3D>();
					List<AnalysisModel.IFemElement2D> femElement2Ds = new List<AnalysisModel.IFemElement2D>();
					// The rectangle starts as the first wall's rectangle, and the Union calls
					// widen it to enclose all the walls.
					var wndZero = wallsInWindow[0].GetRectangle();
					foreach (Wall2D wall2D in wallsInWindow)
					{
						wndZero.Union(wall2D.GetRectangle());
						// Walls with no entry in memberPartValues add no points or elements.
						if (this.memberPartValues.TryGetValue(wall2D, out var ca))
						{
							// Except keeps points shared by neighbouring walls from being added
							// twice.
							analysisPoint3Ds.AddRange(ca.AnalysisPoint3Ds.Except(analysisPoint3Ds));
							femElement2Ds.AddRange(ca.FemElement2Ds);
						}
					}
					
					if (analysisPoint3Ds == null || analysisPoint3Ds.Count == 0 || femElement2Ds == null || femElement2Ds.Count == 0)
					{
						// no elements in the wall
						continue;
					}
					// create analysis free load
					AnalysisFreeLoad analysisFreeLoad = new AnalysisFreeLoad(analysisPoint3Ds, femElement2Ds, 2);

					var solveNonconf = surfaceLoadImpulse2D.NonConformitySwitch(this.nonConformities);

					// enlarge load area to load all wall and better convergence
					const double EXTENDFACTOR = 1.2;
					// Example: a 10 x 4 rectangle gives an origin shifted by (1, 0.4) and triangle
					// legs of 24 and 9.6. The rectangle's far corner lies at (11, 4.4) from that
					// origin, and 11/24 + 4.4/9.6 is about 0.92, which is below 1. So the whole
					// rectangle falls inside the triangle.
					var wndSizeX = wndZero.Width * EXTENDFACTOR;
					var wndSizeY = wndZero.Height * EXTENDFACTOR;
					var bottomLeft = wndZero.TopLeft - new Vector(wndZero.Width * 0.1, wndZero.Height * 0.1);
					Point rightBottom = bottomLeft + new Vector(2.0 * wndSizeX, 0);
					Point leftUp = bottomLeft + new Vector(0, 2.0 * wndSizeY);

					// The triangle lies in the Z = 0 plane.
					IPoint3D bottomLeftPoint = new Point3D(bottomLeft.X, bottomLeft.Y, 0.0);
					IPoint3D rightBottomPoint = new Point3D(rightBottom.X, rightBottom.Y, 0.0);
					IPoint3D leftUpPoint = new Point3D(leftUp.X, leftUp.Y, 0.0);

					// create loads
					var loadDirection = surfaceLoadImpulse2D.LoadDirection;
					if (surfaceLoadImpulse2D.Type == LoadType.Force)
					{
						// forces
						var impulseForce = surfaceLoadImpulse2D as LoadImpulse;
						// Pass 0 applies the X component and pass 1 the Y component, and each pass
						// uses its index as the load direction.
						for (int i = 0; i < 2; i++)
						{
							double force = 0;
							if (i == 0)
							{
								force = impulseForce.X;
							}
							else
							{
								force = impulseForce.Y;
							}

							// Near-zero components are skipped. Each applied direction is
							// collected and then cleared before the next pass.
							if (!MathF.AEqual(force, 0.0))
							{
								// set force
								analysisFreeLoad.SetElementNodalForce(bottomLeftPoint, rightBottomPoint, leftUpPoint, force, force, force, i);

								// add to solver load case
								var threshold = 0.00001;
								foreach (var item in analysisFreeLoad.GetNonzeroNodalForce(i, threshold))
								{
									// Only nodal forces whose squared length exceeds the threshold
									// are kept.
									if (item.LengthSqr() > threshold)
									{
										item.SetLoadCase(solverLoadCase.Number);
										solverLoadCase.ForcesInNode.Add(item);
									}
								}

								// remove it
								analysisFreeLoad.ClearNodalForce(i);
							}
						}
					}

					// Only the Z component is applied, on direction index 2.
					if (surfaceLoadImpulse2D.Type == LoadType.Moment)
					{
						// moments
						var impulseMoment = surfaceLoadImpulse2D as LoadImpulse;
						var mz = impulseMoment.Z;
						if (!MathF.AEqual(mz, 0.0))
						{
							var indexMom = analysisFreeLoad.SetElementNodalForce(bottomLeftPoint, rightBottomPoint, leftUpPoint, mz, mz, mz, 2);

							// add to solver load case
							var threshold = 0.00001;
							foreach (var item in analysisFreeLoad.GetNonzeroNodalForce(2, threshold))
							{
								if (item.LengthSqr() > threshold)
								{
									AnalysisModel.MomentInNode newMoment = new AnalysisModel.MomentInNode();
									newMoment.SetPoint(item.GetPoint());
									newMoment.SetLoadCase(solverLoadCase.Number);
									// The nodal result is read as force components and stored as
									// moment components.
									newMoment.Mx = item.Fx;
									newMoment.My = item.Fy;
									newMoment.Mz = item.Fz;

									solverLoadCase.MomentsInNode.Add(newMoment);
								}
							}

							// remove it
							analysisFreeLoad.ClearNodalForce(2);
						}
					}

					// The free load is disposed once per processed impulse.
					analysisFreeLoad?.Dispose();
				}
			}
		}
	}
}
