using SyneLin.Connections.Model;
using GALVENO.Analysis;
using CI.Geometry3D;
using ConModeler.ConnectionPlugIn;
using CI.Geometry2D;
using SyneLin.ConnectionCalculator;
using PrideZa.ConnectionBasicTypes;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrideZa.ConnectionCheck.CodeSpecificCalculations.EN.BearingGeometryCalculation
{
	[Obsolete]
	public class BearingGeometryCalculatorEN_Obsolete
	{
		/// <summary>
		/// BearingGeometryCalculatorEN_Obsolete
		/// </summary>
		public BearingGeometryCalculatorEN_Obsolete()
		{
		}

		/// <summary>
		///
		/// </summary>
		/// <param name="connectorGrids"></param>
		/// <param name="allBoltForces"></param>
		/// <param name="boltLCS"></param>
		/// <returns>Returns edge distances and internal distances for each plate and each bolt</returns>
		public IDictionary<int, IList<BearingGeometryDataEN>> ExecuteCalculations(IEnumerable<IOpenGrid> connectorGrids, BoltInternalForces allBoltForces, IDictionary<int, IMatrix44> boltLCS)
		{
			// Result maps each bolt's UniqueId to one geometry entry per connected part, in the
			// same order as the grid's ConnectedParts. Bolts with no entry in allBoltForces get no
			// key at all.
			Dictionary<int, IList<BearingGeometryDataEN>> boltActualPlateBearingGeometries = new Dictionary<int, IList<BearingGeometryDataEN>>(); //bearing
			// Locations are gathered once for all grids, because plate connector locations are
			// resolved against the whole set and not only the current grid.
			var connectionLocations = CheckBoltHelper.ConnectionLocations(connectorGrids);

			foreach (IOpenGrid actualGrid in connectorGrids)
			{
				foreach (IConnector bolt in actualGrid.Fasteners) //foreach bolt
				{
					int boltUniqueId = bolt.UniqueId;
					// A bolt missing from the force results is skipped silently, so callers must
					// expect fewer keys than there are fasteners.
					if (allBoltForces.BoltsForces.TryGetValue(boltUniqueId, out var boltInternalForces))
					{
						List<BearingGeometryDataEN> currentBoltAllPlatesGeometry = new List<BearingGeometryDataEN>(); // bearing
																													   //bearing start
						for (int i = 0; i < actualGrid.ConnectedParts.Count; i++)
						{
							IOpenPlate actualPlate = actualGrid.ConnectedParts[i].Plate;
							var plateConnectionLocations = CheckBoltHelper.PlateConnectorLocations(actualPlate, connectorGrids, connectionLocations);

							float sign = 1;
							// Forces are indexed by part, but a bolt through n parts has n-1 force
							// entries. The last part reuses the force of the part before it with
							// the sign reversed. For example, with 3 parts, part 2 uses force[1]
							// multiplied by -1.
							int index = i;
							//last plate Fx is in opposite direction
							if (i == (actualGrid.ConnectedParts.Count - 1) && actualGrid.ConnectedParts.Count > 1)
							{
								index--;
								sign = -1;
							}

							// For a grid with a single part, index 0 is used with sign +1, so
							// boltInternalForces must hold at least one entry.
							IInternalForce internalForces = boltInternalForces[index];
							double [] force = {internalForces.N, internalForces.Qy, internalForces.Qz};
							force[0] = force[0] * sign;
							force[1] = force[1] * sign;
							force[2] = force[2] * sign;
							// Only the shear components Qy and Qz build the bearing vector. N is
							// negated together with them but is used only by BoltShearSystem.
							Vector3D shearForceVec = new Vector3D(0, force[1], force[2]);
							IMatrix44 boltShearLCS = CheckBoltHelper.BoltShearSystem(force, boltLCS[boltUniqueId]);


							BearingGeometryDataEN bearingGeometryDataEN = new BearingGeometryDataEN(actualPlate);
							// Inter-bolt distances are computed only when an edge in the bearing
							// direction is found. Otherwise the entry is still added, with all
							// four distances left at 0.
							if (GetEdgeDistances(connectionLocations[boltUniqueId], actualPlate, boltShearLCS, ref bearingGeometryDataEN))
							{
								GetInterDistances(
									bolt,
									boltLCS[boltUniqueId],
									plateConnectionLocations,
									boltShearLCS,
									shearForceVec,
									ref bearingGeometryDataEN);
							}

							currentBoltAllPlatesGeometry.Add(bearingGeometryDataEN);
						} //bearing end
						//bearing part end
						boltActualPlateBearingGeometries.Add(boltUniqueId, currentBoltAllPlatesGeometry);
					}
				}
			} //bearing
			return boltActualPlateBearingGeometries;
		}

		/// <summary>
		/// Method gets distance from bolt to edges in direction of shear force vector (local x axis) in plane of plate
		/// </summary>
		/// <param name="boltLocation">Bolt location in 3D</param>
		/// <param name="actualPlate">Plate containing edges</param>
		/// <param name="boltShearLCS">System defined by shear forces vector (local x axis)</param>
		/// <param name="bearingGeometryDataEN">Edge distances(out)</param>
		/// <returns>True if calculations were successful. otherwise false</returns>
		private bool GetEdgeDistances(IPoint3D boltLocation, IOpenPlate actualPlate, IMatrix44 boltShearLCS, ref BearingGeometryDataEN bearingGeometryDataEN)
		{
			// Finds the plate edge hit by the local shear x axis and the segments of the half
			// plane. When nothing is found, false is returned and the distances stay at their
			// defaults.
			if (CheckBoltHelper.GetEdgeInBearingDirectionX(actualPlate.Geometry.Outline, boltShearLCS, out double actualPlateDistA, out var actualPlateSegmentA, out var halfPlaneSegments))
			{
				IDictionary<ISegment3D, double> distToBounds = AnalyticGeometryCalculator.Point2SegmentsDistances(boltLocation, halfPlaneSegments);

				//edge distances calculation:
				if (actualPlateSegmentA != null && distToBounds.TryGetValue(actualPlateSegmentA, out double actualPlateDistance))
				{
					BearingEllipse bearingEllipse = new BearingEllipse();
					// The distance to the edge in the force direction becomes the minor semi-axis.
					// The major semi-axis is the nearest other edge lying in the shear half plane.
					bearingEllipse.MinorSemiAxisLength = actualPlateDistance;

					var shearForceHalfPlaneSegments = FilterShearForceHalfPlaneSegments(boltShearLCS, halfPlaneSegments);

					// When no segment lies ahead of the shear direction, MayorSemiAxisLength keeps
					// its default value.
					if (shearForceHalfPlaneSegments.Count > 0)
					{
						bearingEllipse.MayorSemiAxisLength = distToBounds.Where(
							seg => seg.Key != actualPlateSegmentA && shearForceHalfPlaneSegments.Contains(seg.Key)).Select(x => x.Value).Min();
					}
					//vector of shortest plate1 edge
					Vector3D actPlateVec = AnalyticGeometryCalculator.GetVectorFromSegment(actualPlateSegmentA);
					// The ellipse is sampled relative to the edge direction, so e1 and e2 are
					// measured at this angle and at the angle plus 90 degrees.
					double angle = AnalyticGeometryCalculator.GetAngleBetweenVectors(boltShearLCS.AxisX, actPlateVec);

					//distance from bolt in actPlate in angle of local y
					bearingGeometryDataEN.BoltEdgeDist_e1 = bearingEllipse.GetDistanceToPointOnEllipse(angle);
					//distance from bolt in actPlate in angle of perpendicular to local y
					bearingGeometryDataEN.BoltEdgeDist_e2 = bearingEllipse.GetDistanceToPointOnEllipse(angle + (Math.PI / 2));

					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Creates polyline as discretization of ellipse in lcsMatrix with one focus axis length radiusA and other radiusB
		/// </summary>
		/// <param name="lcsMatrix">Ellipse smi</param>
		/// <param name="radiusA">Semi axis length along X axis of lcsMatrix</param>
		/// <param name="radiusB">Semi axis length along Y axis of lcsMatrix</param>
		/// <param name="discretizationAngleInDeg">Discretization angle in degrees</param>
		/// <returns>Polyline3D that forms ellipse with semi axis radiusA and radius B</returns>
		public static IPolyLine3D GetDiscreteEllipsePolyline(IMatrix44 lcsMatrix, double radiusA, double radiusB, double discretizationAngleInDeg = 10)
		{
			double discretizationAngleInRad = (discretizationAngleInDeg * Math.PI) / 180;
			// Ceiling ensures the full 360 degrees is covered when the step does not divide it
			// evenly. For example, a 7 degree step gives 52 points. The first point is not
			// repeated, because the closing segment below joins the last point back to it.
			int countOfPoints = (int)Math.Ceiling(360 / discretizationAngleInDeg);
			IList<IPoint3D> points = new List<IPoint3D>();

			for (int i = 0; i < countOfPoints; i++)
			{
				double x = radiusA * (Math.Cos(i * discretizationAngleInRad));
				double y = radiusB * (Math.Sin(i * discretizationAngleInRad));

				Point3D actualPoint = new Point3D(x, y, 0);
				// Points are built in the ellipse's own XY plane and then mapped through
				// lcsMatrix, so radiusA lies along the matrix X axis.
				points.Add(lcsMatrix.TransformToGCS(actualPoint));
			}

			IList<ISegment3D> polyLineSegments = new List<ISegment3D>();

			for (int i = 0; i < points.Count; i++)
			{
				// Joins the last point back to the first so the polyline is closed.
				int sIndex = i == points.Count - 1 ? 0 : i + 1; //if i is last point use starting point, otherwise next point
				polyLineSegments.Add(new LineSegment3D(points[i], points[sIndex]));
			}

			return new PolyLine3D(polyLineSegments);
		}

		/// <summary>
		/// Method converts polyline with line and arc segments to polyline with only line segments (zjednodusi je)
		/// </summary>
		/// <param name="outline">outline polyline that should be simplified</param>
		/// <param name="matrix44">Matrix that defines axis for newly created points</param>
		/// <returns></returns>
		private IPolyLine3D SimplifyPlateArcSegments(IPolyLine3D outline, IMatrix44 matrix44)
		{
			bool arcExist = false;
			IList<ILineSegment3D> newSegmentCollection = new List<ILineSegment3D>();
			foreach (var segment in outline.Segments)
			{
				if (segment is IArcSegment3D arcSegment)
				{
					// The vector from the chord midpoint to the arc's intermediate point gives the
					// bulge. Each arc is replaced by its chord shifted outward by half that bulge.
					var vectorInMidArc = AnalyticGeometryCalculator.GetVectorFromSegment(new LineSegment3D(
						CI.Geometry3D.GeomOperation.GetLinearPoint(arcSegment.StartPoint, arcSegment.EndPoint, 0.5),
						arcSegment.IntermedPoint));

					const double MIDPOINT_FACTOR = 0.5;
					Vector3D midPointMoveVector = vectorInMidArc * MIDPOINT_FACTOR;

					IPoint3D newStartPoint = CI.Geometry3D.GeomOperation.Add(arcSegment.StartPoint, midPointMoveVector);
					IPoint3D newEndPoint = CI.Geometry3D.GeomOperation.Add(arcSegment.EndPoint, midPointMoveVector);

					ILineSegment3D newLineSegment = new LineSegment3D(newStartPoint, newEndPoint);
					newSegmentCollection.Add(newLineSegment);
					arcExist = true;
				}
				else
				{
					newSegmentCollection.Add(segment as ILineSegment3D);
				}
			}

			//find intersecting point
			IList<IPoint3D> intersectingPoints = new List<IPoint3D>();
			for (int i = 0; i < newSegmentCollection.Count(); i++)
			{
				var segment1 = newSegmentCollection[i];
				// Adjacent lines are intersected cyclically, and the last line is paired with the
				// first, so that the straightened segments meet again at shared corners.
				int secIndex = i == newSegmentCollection.Count() - 1 ? 0 : i + 1;
				var segment2 = newSegmentCollection[secIndex];

				double startParam = 0, endParam = 0;
				const double EPS = 0.00000000000001;
				bool isParallel = false;
				CI.Geometry3D.GeomOperation.GetIntersectionOfLines(segment1, segment2, ref startParam, ref endParam, ref isParallel, EPS);

				// The corner is placed on segment1 at the parameter returned by the intersection,
				// so it may fall outside that segment's own endpoints.
				IPoint3D intPoint = CI.Geometry3D.GeomOperation.GetLinearPoint(segment1.StartPoint, segment1.EndPoint, startParam);
				intersectingPoints.Add(intPoint);
			}

			//create new collection
			IList<ISegment3D> newpointCollection = new List<ISegment3D>();
			for (int i = 0; i < intersectingPoints.Count; i++)
			{
				// Closing wraps on the outline segment count, which is the same as the
				// intersection point count because every segment produces one point.
				int secIndex = i == outline.Segments.Count() - 1 ? 0 : i + 1;
				newpointCollection.Add(new LineSegment3D(intersectingPoints[i], intersectingPoints[secIndex]));
			}

			return new PolyLine3D(newpointCollection);
		}

		/// <summary>
		/// Perfoms intersection of half plane in direction of local y to segments
		/// </summary>
		/// <param name="boltShearLCS">Coordinate system defined by shear forces (local y is created by intersecting plane defined by normalVector and XYPlane)</param>
		/// <param name="segments">Segments that should be intersected</param>
		/// <returns>Segments intersected by half plane</returns>
		private IList<ISegment3D> FilterShearForceHalfPlaneSegments(IMatrix44 boltShearLCS, IList<ISegment3D> segments)
		{
			IList<ISegment3D> segs = new List<ISegment3D>();
			IPoint3D origin = boltShearLCS.Origin;

			foreach (ISegment3D seg in segments)
			{
				double angle1 = AnalyticGeometryCalculator.GetAngleBetweenVectors(AnalyticGeometryCalculator.GetVectorFromPoints(origin, seg.StartPoint), boltShearLCS.AxisX);
				// A segment is kept when either endpoint lies less than 90 degrees from the shear
				// x axis, so that it is ahead of the bolt. When both endpoints qualify, the
				// segment is added twice.
				if (angle1 < (Math.PI / 2))
				{
					segs.Add(seg);
				}

				double angle2 = AnalyticGeometryCalculator.GetAngleBetweenVectors(AnalyticGeometryCalculator.GetVectorFromPoints(origin, seg.EndPoint), boltShearLCS.AxisX);
				if (angle2 < (Math.PI / 2))
				{
					segs.Add(seg);
				}
			}

			return segs;
		}

		/// <summary>
		/// Get minimal distance between bolt and the nearest hole-edge in plate in direction of shearforce
		/// </summary>
		/// <param name="bolt">Current bolt</param>
		/// <param name="boltLCS">Local coordinate system matrix of bolt</param>
		/// <param name="plateBoltLocations">Location of all bolts attached to plate</param>
		/// <param name="boltShearLCS">Local coordinate system matrix defined by shear forces</param>
		/// <param name="shearForceVec">Shear forces vector</param>
		/// <returns></returns>
		private void GetInterDistances(IConnector bolt, IMatrix44 boltLCS, Dictionary<int, IPoint3D> plateBoltLocations, IMatrix44 boltShearLCS, Vector3D shearForceVec, ref BearingGeometryDataEN bearingGeometryDataEN)
		{
			// BoreHole is doubled to form the hole diameter passed to the spacing search.
			double holeDiameter = 2 * bolt.Properties.BoreHole;
			//shear forces vector
			CheckBoltHelper.GetBoltDistanceInBearingDirectionX(bolt.UniqueId, holeDiameter, boltShearLCS, plateBoltLocations, out double boltDist1);
			bearingGeometryDataEN.BoltInterDist_p1 = boltDist1;

			Vector3D dir = new Vector3D(1, 0, 0);
			// p2 is searched along two opposite directions derived from the shear vector, and the
			// smaller of the two spacings is kept.
			Vector3D v1 = shearForceVec * dir; //transform direction from global to local coordinates of boltLCS
			IMatrix44 boltShearLCS_v1 = CheckBoltHelper.BoltShearSystem(new double [] { v1.DirectionX, v1.DirectionY, v1.DirectionZ }, boltLCS);

			//direction vector in  local coordinates of boltLCS
			CheckBoltHelper.GetBoltDistanceInBearingDirectionX(bolt.UniqueId, holeDiameter, boltShearLCS_v1, plateBoltLocations, out double boltDist2);

			//negatived shear forces vector
			Vector3D dir2 = new Vector3D(-1, 0, 0);
			Vector3D v = shearForceVec * dir2; //transform direction from global to local coordinates of boltLCS
			IMatrix44 boltShearLCS_v = CheckBoltHelper.BoltShearSystem(new double [] { v.DirectionX, v.DirectionY, v.DirectionZ }, boltLCS);

			//direction vector in  local coordinates of boltLCS
			CheckBoltHelper.GetBoltDistanceInBearingDirectionX(bolt.UniqueId, holeDiameter, boltShearLCS_v, plateBoltLocations, out double boltDist4);

			bearingGeometryDataEN.BoltInterDist_p2 = Math.Min(boltDist2, boltDist4);
		}
	}

	#region helpers
	/// <summary>
	/// One record holds the bearing geometry of one bolt in one plate. The e values are edge
	/// distances and the p values are bolt spacings, in the plate plane.
	/// </summary>
	public class BearingGeometryDataEN
	{
		public IOpenPlate RelatedPlate { get; set; }

		public double BoltEdgeDist_e1 { get; set; }
		public double BoltEdgeDist_e2 { get; set; }

		public double BoltInterDist_p1 { get; set; }
		public double BoltInterDist_p2 { get; set; }

		public BearingGeometryDataEN(IOpenPlate relatedPlate)
		{
			this.RelatedPlate = relatedPlate;
		}
	}
	#endregion
}
