using System;
using System.Collections.Generic;
using System.Linq;
using CI.Geometry3D;
using CI.ServiceTypes.CalculationBase;
using SyneLin.Connections.Model;
using SyneLin.ConnectionCalculator;
using PrideZa.ConnectionCheck.GeometryCalculations.ConeBreakoutAreas;

/// <summary>
/// Contains calculation and comparison methods about general anchoring CBFEM geometry structure.
/// </summary>
namespace PrideZa.ConnectionCheck.GeometryCalculations
{
	/// <summary>
	/// Comparisons key on UniqueId or on anchor properties; the two are not interchangeable, since
	/// distinct anchors can share properties.
	/// </summary>
	public static class CalcHelper
	{
		#region Comparison

		/// <summary>
		/// Determines whether the specified anchors are equal.
		/// </summary>
		public static bool AreAnchorsEqual(IConnector anchor1, IConnector anchor2)
		{
			return anchor1.UniqueId == anchor2.UniqueId;
		}

		/// <summary>
		/// Determines whether the specified anchors have same properties.
		/// </summary>
		public static bool AreAnchorsWithSameProperties(IConnector anchor1, IConnector anchor2)
		{
			// Name is part of the match, so two anchors that differ only in name land in separate
			// batches. Grade is not compared here, unlike AreAnchorsInGridsEqual.
			return anchor1.Properties.Diameter == anchor2.Properties.Diameter &&
			anchor1.Length == anchor2.Length &&
			anchor1.Name == anchor2.Name &&
			anchor1.Properties.WasherDiameter == anchor2.Properties.WasherDiameter;
		}

		/// <summary>
		/// Determines whether the specified anchors grids are equal.
		/// </summary>
		public static bool AreGridsEqual(IOpenAnchorGrid anchorGrid1, IOpenAnchorGrid anchorGrid2)
		{
			// Grids count as the same grid when they share a base plate, whatever their anchors
			// are.
			return anchorGrid1.BasePlate.UniqueId == anchorGrid2.BasePlate.UniqueId;
		}

		/// <summary>
		/// Determines whether the specified grid geometries belong to the same grid.
		/// </summary>
		public static bool AreGridsEqual(GridGeometry anchorGridGeom1, GridGeometry anchorGridGeom2)
		{
			return anchorGridGeom1.anchorGrid.BasePlate.UniqueId == anchorGridGeom2.anchorGrid.BasePlate.UniqueId;
		}

		/// <summary>
		/// Determines whether the specified anchor batches are equal.
		/// </summary>
		public static bool AreAnchorBatchesEqual(AnchorBatch anchorBatch1, AnchorBatch anchorBatch2)
		{
			// Only the first anchor of each batch is compared, which relies on every anchor in a
			// batch having the same properties. An empty batch throws here, because FirstOrDefault
			// returns null.
			var anchor1 = anchorBatch1.ListOfAnchorGeoms.FirstOrDefault().Anchor;
			var anchor2 = anchorBatch2.ListOfAnchorGeoms.FirstOrDefault().Anchor;
			return CalcHelper.AreAnchorsWithSameProperties(anchor1, anchor2);
		}

		/// <summary>
		/// Determines whether a specified anchor geometry is in the existing anchor batch.
		/// </summary>
		public static bool IsAnchorGeomInExistingAnchorBatch(AnchorGeometry currentAnchorGeom, IList<AnchorBatch> listOfAnchorBatches)
		{
			foreach (var existingAnchorBatch in listOfAnchorBatches)
			{
				if (existingAnchorBatch.IsAnchorGeomInBatch(currentAnchorGeom))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Determines whether a specified anchor is in a specified anchor grid.
		/// </summary>
		/// <threadsafety static="true" instance="true"/>
		public static bool IsAnchorInGrid(IConnector anchor, IOpenAnchorGrid anchorGrid)
		{
			// Matching is by UniqueId, so a copy of an anchor object still counts as in the grid.
			return anchorGrid.Fasteners.ToList().Any(a => a.UniqueId == anchor.UniqueId);
		}

		/// <summary>
		/// Determines whether the specified anchor geometry is in anchor batches.
		/// </summary>
		public static bool IsAnchorGeomInAnchorBatches(AnchorGeometry anchorGeom, IList<AnchorBatch> anchorBatches)
		{
			foreach (var anchorBatch in anchorBatches)
			{
				if (anchorBatch.IsAnchorGeomInBatch(anchorGeom))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Groups anchor grids whose anchors have the same properties.
		/// </summary>
		public static IDictionary<int, IList<IOpenAnchorGrid>> GroupEqualAnchorGrids(List<IOpenAnchorGrid> anchorGrids)
		{
			// Groups are keyed from 1 in the order their first grid appears in the input. Each
			// grid belongs to at most one group.
			IList<IOpenAnchorGrid> groupedGrids;
			IDictionary<int, IList<IOpenAnchorGrid>> gridGroups = new Dictionary<int, IList<IOpenAnchorGrid>>();
			int groupIndex = 0;
			foreach (var anchorGrid in anchorGrids)
			{
				// A grid whose anchors match any grid already grouped is skipped. This includes
				// grids added as members of an earlier group, so each grid is visited once as a
				// leader.
				if (!CalcHelper.IsGridInGridList(anchorGrid, gridGroups))
				{
					groupedGrids = new List<IOpenAnchorGrid>();
					groupedGrids.Add(anchorGrid);
					foreach (var otherAnchorGrid in anchorGrids)
					{
						// The leader itself is excluded by base plate identity, so it is not added
						// twice.
						if (!CalcHelper.AreGridsEqual(anchorGrid, otherAnchorGrid) && CalcHelper.AreAnchorsInGridsEqual(anchorGrid, otherAnchorGrid))
						{
							groupedGrids.Add(otherAnchorGrid);
						}
					}
					groupIndex++;
					gridGroups.Add(groupIndex, groupedGrids);
				}
			}
			return gridGroups;
		}

		/// <summary>
		/// Groups anchors of the specified grids with the same properties into anchor batches.
		/// </summary>
		public static IList<AnchorBatch> GroupAnchorsWithSameProperties(List<IOpenAnchorGrid> anchorGrids)
		{
			// Every anchor of every grid is wrapped first, so batches can span grids.
			IList<AnchorBatch> anchorBatches = new List<AnchorBatch>();
			IList<AnchorGeometry> anchorGeoms = new List<AnchorGeometry>();
			foreach (var anchorGrid in anchorGrids)
			{
				foreach (var anchor in anchorGrid.Fasteners)
				{
					anchorGeoms.Add(new AnchorGeometry(anchor, anchorGrid));
				}
			}
			foreach (var anchorGeom in anchorGeoms)
			{
				// An anchor already placed in a batch cannot start a new one. Each anchor ends up
				// in exactly one batch.
				if (!CalcHelper.IsAnchorGeomInAnchorBatches(anchorGeom, anchorBatches))
				{
					AnchorBatch anchorBatch = new AnchorBatch();
					anchorBatch.AddAnchorGeom(anchorGeom);
					foreach (var otherAnchorGeom in anchorGeoms)
					{
						// Identity is excluded so the leading anchor is not added a second time.
						if (CalcHelper.AreAnchorsWithSameProperties(anchorGeom.Anchor, otherAnchorGeom.Anchor) && !CalcHelper.AreAnchorsEqual(anchorGeom.Anchor, otherAnchorGeom.Anchor))
						{
							anchorBatch.AddAnchorGeom(otherAnchorGeom);
						}
					}
					anchorBatches.Add(anchorBatch);
				}
			}
			return anchorBatches;
		}

		/// <summary>
		/// Converts each specified anchor grid into one anchor batch.
		/// </summary>
		public static IList<AnchorBatch> ConvertAnchorGrids2AnchorBatches(List<IOpenAnchorGrid> anchorGrids)
		{
			IList<AnchorBatch> anchorBatches = new List<AnchorBatch>();
			foreach (var anchorGrid in anchorGrids)
			{
				AnchorBatch anchorBatch = new AnchorBatch();
				foreach (var anchor in anchorGrid.Fasteners)
				{
					anchorBatch.AddAnchorGeom(new AnchorGeometry(anchor, anchorGrid));
				}
				anchorBatches.Add(anchorBatch);
			}
			return anchorBatches;
		}

		/// <summary>
		/// Determines whether the specified grid is in grid list.
		/// </summary>
		public static bool IsGridInGridList(IOpenAnchorGrid currentAnchorGrid, IDictionary<int, IList<IOpenAnchorGrid>> existingAnchorGrids)
		{
			foreach (var existingAnchorGrid in existingAnchorGrids.SelectMany(g => g.Value).ToList())
			{
				if (CalcHelper.AreAnchorsInGridsEqual(existingAnchorGrid, currentAnchorGrid))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Determines whether the specified anchor grids have the same anchors.
		/// </summary>
		public static bool AreAnchorsInGridsEqual(IOpenAnchorGrid anchorGrid1, IOpenAnchorGrid anchorGrid2)
		{
			// Only the first fastener of each grid is compared, so all anchors in a grid are taken
			// to be alike. A grid with no fasteners throws a null reference here.
			var anchor1 = anchorGrid1.Fasteners.FirstOrDefault();
			var anchor2 = anchorGrid2.Fasteners.FirstOrDefault();
			// Grade and the grid anchor type data are compared here, but anchor name and washer
			// diameter are not.
			if (anchor1.Properties.Diameter != anchor2.Properties.Diameter ||
				anchor1.Length != anchor2.Length ||
				anchor1.Properties.GradeName != anchor2.Properties.GradeName ||
				anchorGrid1.AnchorTypeData != anchorGrid2.AnchorTypeData ||
				anchorGrid1.AnchorTypeDataSize != anchorGrid2.AnchorTypeDataSize)
				{
					return false;
				}
				return true;
		}
		#endregion

		#region Calculate

		/// <summary>
		/// Calculates a distance between the specified anchors as a vector's magnitude.
		/// </summary>
		/// <returns> Distance in 2D. </returns>
		public static double GetDistanceBetweenAnchors(IConnector anchor1, IConnector anchor2)
		{
			// PositionInGrid is local to each grid, so this distance only means something for
			// anchors of the same grid.
			var pointAnchor1 = AnalyticGeometryCalculator.ConvertPointToIPoint3D(anchor1.PositionInGrid);
			var pointAnchor2 = AnalyticGeometryCalculator.ConvertPointToIPoint3D(anchor2.PositionInGrid);
			return AnalyticGeometryCalculator.Point2PointDistanceIn2D(pointAnchor1, pointAnchor2);
		}

		/// <summary>
		/// Calculates a distance between the specified anchor geometries as a vector's magnitude.
		/// </summary>
		public static double GetDistanceBetweenAnchors(AnchorGeometry anchorGeom0, AnchorGeometry anchorGeom1)
		{
			// Global positions are used, so anchors from different grids can be compared.
			var pointAnchor1 = AnalyticGeometryCalculator.ConvertPointToIPoint3D(anchorGeom0.PositionInGCS);
			var pointAnchor2 = AnalyticGeometryCalculator.ConvertPointToIPoint3D(anchorGeom1.PositionInGCS);
			return AnalyticGeometryCalculator.Point2PointDistanceIn2D(pointAnchor1, pointAnchor2);
		}

		/// <summary>
		/// Checks whether a specified anchor grid contain more than two anchors positioned polar.
		/// </summary>
		public static bool IsGridPolar(IList<AnchorGeometry> anchorGeoms)
		{
			// Two or fewer anchors never count as polar.
			if (anchorGeoms.Count <= 2)
			{
				return false;
			}
			// Consecutive list neighbours, the closing pair (last to first) too, are compared
			// against the first spacing, within 0.01. For example, spacings of 100, 100.005 and 100
			// pass. The result depends on list order; anchors in a row are no ring.
			var lengthBase = GetDistanceBetweenAnchors(anchorGeoms[0], anchorGeoms[1]);
			for (int i = 1; i < anchorGeoms.Count; i++)
			{
				var currentLength = GetDistanceBetweenAnchors(anchorGeoms[i], anchorGeoms[(i + 1) % anchorGeoms.Count]);
				if (Math.Abs(lengthBase - currentLength) > 0.01)
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Calculates distance between the nearest anchors of two specified grids as a vectors' magnitude.
		/// If a segment is specified, the distance return value is a segment's normal vector magnitude.
		/// </summary>
		public static double GetDistanceBetweenGrids(IList<AnchorGeometry> listOfAnchorGeoms1, IList<AnchorGeometry> listOfAnchorGeoms2, ISegment3D segment = null)
		{
			// An empty list on either side leaves min at Double.MaxValue and vectorMin at zero.
			// With a segment that returns 0; without one it returns Double.MaxValue.
			var min = Double.MaxValue;
			Vector3D vectorMin = new Vector3D();
			foreach (var geom in listOfAnchorGeoms1)
			{
				foreach (var geom2 in listOfAnchorGeoms2)
				{
					var vector = AnalyticGeometryCalculator.GetVectorFromPoints(geom.PositionInGCS, geom2.PositionInGCS);
					if (vector.Magnitude < min)
					{
						min = vector.Magnitude;
						vectorMin = vector;
					}
				}
			}
			if (segment != null)
			{
				var normalVector = AnalyticGeometryCalculator.GetVectorFromSegment(segment).Normalize;
				// The vector of the closest pair is projected onto the segment's direction vector
				// through the dot-product operator. The closest pair is chosen by full distance,
				// not by the projected value.
				return Math.Abs(vectorMin | normalVector);
			}
			return Math.Abs(min);
		}

		/// <summary>
		/// Calculates distance between the nearest anchors of two specified anchor grids as a vectors' magnitude.
		/// </summary>
		public static double GetDistanceBetweenAnchorBatches(AnchorBatch anchorBatch1, AnchorBatch anchorBatch2)
		{
			// Returns Double.MaxValue when either batch is empty.
			var min = Double.MaxValue;
			foreach (var geom in anchorBatch1.ListOfAnchorGeoms)
			{
				foreach (var geom2 in anchorBatch2.ListOfAnchorGeoms)
				{
					var distance = AnalyticGeometryCalculator.Point2PointDistanceIn2D(geom.PositionInGCS, geom2.PositionInGCS);
					min = Math.Min(min, distance);
				}
			}
			return min;
		}

		/// <summary>
		/// Determines whether the specified rotation matrix is right handed.
		/// </summary>
		public static bool IsCoordinateSystemRightHanded(IMatrix44 matrix)
		{
			var axisX = matrix.AxisX;
			var axisY = matrix.AxisY;
			// The vector product X × Y gives the right-handed Z. The whole Z axis is compared
			// with it through the dot product, so a Z axis in any direction is handled.
			var axisZ = axisX * axisY;
			if ((matrix.AxisZ | axisZ) > 0.0)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Gets the adjacent indexes for a specified index.
		/// </summary>
		public static Tuple<int, int> GetAdjacentIndexes(int i, int length)
		{
			int prevIndex;
			int nextIndex;
			// The ends wrap around, so index 0 and length-1 are neighbours, as on a closed
			// polygon. With length 1, both neighbours of index 0 come out as 1 and 0, which is not
			// a valid pair.
			if (i == 0)
			{
				prevIndex = length - 1;
				nextIndex = i + 1;
			}
			else if (i == length - 1)
			{
				prevIndex = i - 1;
				nextIndex = 0;
			}
			else
			{
				prevIndex = i - 1;
				nextIndex = i + 1;
			}
			return new Tuple<int, int>(prevIndex, nextIndex);
		}
		#endregion
	}
}
