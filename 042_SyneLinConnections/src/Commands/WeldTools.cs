/*
 * Moves two caller-supplied five-point weld profiles so they sit on an edge of the plate,
 * rewriting pointsFy and pointsHy in place. Nothing changes unless skip is false, a part type
 * matches the listed kinds, the check on InstanceHolder0045's result does not stop it, and neither
 * first profile point lies inside the plate region. It then picks the plate edge parallel and
 * nearest to the weld's first path segment, offsets the projected ends, and rotates and shifts
 * both point sets.
 */
using CI.Geometry2D;
using CI.Geometry3D;
using SyneLin.Connections.Model;
using Singletons;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SyneLin.Connections.Commands
{
	public static partial class WeldTools
	{
		private static void CreateWeldPolylineForWideFlange(
			IWeld w,
			bool skip,
			IPlate plate,
			IPlate otherPlate,
			Matrix44 transMat,
			System.Windows.Media.Media3D.Vector3D up,
			IList<IPoint3D> pointsFy,
			IList<IPoint3D> pointsHy,
			double upDist,
			double cosAlpha)
		{
			if (skip)
			{
				return;
			}

			ConnectionPartType plateType = PartTypeQuery.Invoke(plate);
			ConnectionPartType otherPlateType = PartTypeQuery.Invoke(otherPlate);
			// Only the listed plate kinds, or any plate whose partner is an end or base plate, get
			// their profiles adjusted; every other pairing returns with the points as given.
			if (!(plateType == ConnectionPartType.Stiffener
				|| plateType == ConnectionPartType.Rib
				|| plateType == ConnectionPartType.Widener
				|| plateType == ConnectionPartType.BasePlate
				|| plateType == ConnectionPartType.Haunch
				|| plateType == ConnectionPartType.EndPlate
				|| otherPlateType == ConnectionPartType.EndPlate
				|| otherPlateType == ConnectionPartType.BasePlate))
			{
				return;
			}

			if (InstanceHolder0045.Invoke(plate) != null)
			{
				if (Sentinel106.Invoke(InstanceHolder0045.Invoke(plate)))
				{
					return;
				}
			}

			IPoint3D aux;
			aux = InstanceHolder0113.Invoke(PlateGeometry.Invoke(plate), pointsFy[0]);
			System.Windows.Point flangeBottom = new System.Windows.Point(aux.X, aux.Y);
			aux = InstanceHolder0113.Invoke(PlateGeometry.Invoke(plate), pointsHy[0]);
			System.Windows.Point webTop = new System.Windows.Point(aux.X, aux.Y);

			IRegion2D region = RegionFactory.Invoke(InstanceHolder088.Invoke(PlateGeometry.Invoke(plate), SingletonHolder1228.Invoke(StaticHolder382.Invoke(plate))));
			// Each first point is mapped into the plate's 2D frame and tested against the region
			// with a tolerance of one fifth of Sentinel044 for otherPlate; if either point is
			// inside, the lists stay unchanged.
			if (!RegionContainment.Invoke(region, ref flangeBottom, false, (Sentinel044.Invoke(otherPlate) * 0.2)))
			{
				if (!RegionContainment.Invoke(region, ref webTop, false, (Sentinel044.Invoke(otherPlate) * 0.2)))
				{
					// lineLength starts at 9E+99 so the first qualifying segment always wins; the
					// two parameters keep the best segment's intersection positions.
					ISegment3D lineTemp = null;
					double lineInitString = -1.0;
					double lineFinalString = -1.0;
					double lineLength = 9E+99;
					// First throws if the weld path yields no segments.
					ISegment3D line = Enumerable.First(Sentinel0532.Invoke(SubmitButton.Invoke(WeldPath.Invoke(w))));
					StraightLine lineTempAxis = new StraightLine(Sentinel117.Invoke(line), SingletonHolder1025.Invoke(line));
					foreach (ISegment3D seg1 in Sentinel0532.Invoke(SingletonHolder1228.Invoke(StaticHolder382.Invoke(plate))))
					{
						StraightLine line2TempAxis = new StraightLine(Sentinel117.Invoke(seg1), SingletonHolder1025.Invoke(seg1));
						if (SingletonHolder26.Invoke(lineTempAxis.Direction, line2TempAxis.Direction, ParallelTolerance))
						{
							System.Windows.Media.Media3D.Point3D flangeBottomVector = VectorProjector.Invoke(VectorScaler.Invoke(SingletonHolder233.Invoke(Sentinel117.Invoke(line)), line2TempAxis.Direction), ref line2TempAxis);
							System.Windows.Media.Media3D.Point3D webTopVector = VectorProjector.Invoke(VectorScaler.Invoke(SingletonHolder233.Invoke(SingletonHolder1025.Invoke(line)), line2TempAxis.Direction), ref line2TempAxis);
							double flangeBottomString = -1;
							double webTopString = -1;
							// The weld line's end points are projected onto the candidate edge's
							// axis and intersected with the edge; the segment counts only if both
							// hits succeed.
							bool res1 = LineIntersector.Invoke(seg1, InstanceHolder1056.Invoke(flangeBottomVector), ref flangeBottomString, IntersectionTolerance, 0.005, true);
							bool res2 = LineIntersector.Invoke(seg1, InstanceHolder1056.Invoke(webTopVector), ref webTopString, IntersectionTolerance, 0.005, true);
							if (res1 && res2)
							{
								System.Windows.Media.Media3D.Point3D linePoint = SingletonHolder233.Invoke(Sentinel117.Invoke(seg1));
								double tmpLen = DistanceCalculator.Invoke(ref lineTempAxis, ref linePoint);
								// Strict less-than keeps the earlier segment on a tie; distances 3
								// then 1.5 leave the 1.5 segment chosen.
								if (tmpLen < lineLength)
								{
									lineLength = tmpLen;
									lineInitString = flangeBottomString;
									lineFinalString = webTopString;
									lineTemp = seg1;
								}
							}
						}
					}
					if (lineTemp != null)
					{
						IPoint3D lineInit = null, lineFinal = null;
						StaticHolder122.Invoke(lineTemp, lineInitString, ref lineInit);
						StaticHolder122.Invoke(lineTemp, lineFinalString, ref lineFinal);

						System.Windows.Media.Media3D.Vector3D upLocal = InstanceHolder0317.Invoke(transMat, up);
						// The offset is half of Sentinel044 for plate, with the opposite sign to
						// the up test; a value of 10 gives -5 when the test is positive and +5
						// otherwise.
						Double distBefore = InstanceHolder202.Invoke(ref upLocal) > 0 ? -Sentinel044.Invoke(plate) * 0.5 : Sentinel044.Invoke(plate) * 0.5;
						aux = MatrixPointTransform.Invoke(transMat, lineInit);
						aux.Z = aux.Z + distBefore;
						lineInit = InstanceHolder0056.Invoke(transMat, aux);

						aux = MatrixPointTransform.Invoke(transMat, lineFinal);
						aux.Z = aux.Z + distBefore;
						lineFinal = InstanceHolder0056.Invoke(transMat, aux);

						// Local copies are taken before the loops below overwrite the caller's
						// lists, so each list needs at least five entries.
						IPoint3D[] localFy = new IPoint3D[5];
						IPoint3D[] localHy = new IPoint3D[5];
						for (int pointIndex = 0; pointIndex < 5; pointIndex++)
						{
							localFy[pointIndex] = MatrixPointTransform.Invoke(transMat, pointsFy[pointIndex]);
							localHy[pointIndex] = MatrixPointTransform.Invoke(transMat, pointsHy[pointIndex]);
						}

						Matrix44 matRot = InstanceHolder1164.Invoke(transMat);
						// A quarter turn scaled by upDist: upDist 1 gives -π/2, or +π/2 when the
						// cosAlpha test holds.
						double angleFW = -1.5707963267948966 * upDist;
						if (cosAlpha < 0 && cosAlpha > -Math.PI || cosAlpha > 0 && cosAlpha > Math.PI)
							angleFW = 1.5707963267948966 * upDist;

						CI.Geometry3D.Vector3D axisX = Sentinel071.Invoke(transMat, new CI.Geometry3D.Vector3D(1d, 0d, 0d));
						ScopeHolder131.Invoke(matRot, angleFW, axisX);

						// Computed from pointsFy[0] before the loop overwrites it, so both point
						// sets are passed the same vector from that original point to lineInit.
						System.Windows.Media.Media3D.Vector3D translateVector = new System.Windows.Media.Media3D.Vector3D(
							lineInit.X - pointsFy[0].X,
							lineInit.Y - pointsFy[0].Y,
							lineInit.Z - pointsFy[0].Z);

						for (int pointIndex = 0; pointIndex < 5; pointIndex++)
						{
							pointsFy[pointIndex] = InstanceHolder0056.Invoke(matRot, localFy[pointIndex]);
							VectorNormalizer.Invoke(pointsFy[pointIndex], ref translateVector);
						}
						for (int pointIndex = 0; pointIndex < 5; pointIndex++)
						{
							pointsHy[pointIndex] = InstanceHolder0056.Invoke(matRot, localHy[pointIndex]);
							VectorNormalizer.Invoke(pointsHy[pointIndex], ref translateVector);
						}
					}
				}
			}
		}
	}
}
