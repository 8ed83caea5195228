using System;
using System.Collections.Generic;
using System.Linq;
using CI.Geometry3D;
using PrideZa.ConnectionCheck.GeometryCalculations.ConeBreakoutAreas;
using SyneLin.Connections.Model;

/// <summary>
/// Contains wrapper for <see cref="AnchorBatch"/> calculations.
/// </summary>
namespace PrideZa.ConnectionCheck.GeometryCalculations
{
	/// <summary>
	/// Builds batches from tensioned anchors only, so anchors without tension never shape a cone.
	/// </summary>
	public class AnchorBatchesWrapper
	{
		#region Properties

		/// <summary>
		/// Gets or sets the anchor geoms that are subjected to tension. 
		/// </summary>
		private IList<AnchorGeometry> tensionedAnchorGeoms { get; set; }

		/// <summary>
		/// Gets the list of anchor batches.
		/// </summary>
		public IList<AnchorBatch> ListOfAnchorBatches { get; set; }

		#endregion

		#region Ctor

		/// <summary>
		/// Initializes a new instance of the
		/// <see cref="AnchorBatchesWrapper"/> class.
		/// </summary>
		/// <param name="tensionedAnchorGeoms"> Anchor geoms that are subjected to tension. </param>
		public AnchorBatchesWrapper(IList<AnchorGeometry> tensionedAnchorGeoms)
		{
			this.tensionedAnchorGeoms = tensionedAnchorGeoms;
			ListOfAnchorBatches = new List<AnchorBatch>();
		}
		#endregion

		#region Public methods

		/// <summary>
		/// Calculates the Heff for a specific anchor batch.
		/// </summary>
		public static void CalculateHeff(AnchorBatch currentAnchorBatch, IList<AnchorBatch> anchorBatches)
		{
			double distance = 0.0;
			double Heff = 0.0;
			// Batches are compared by anchor properties, not identity, so batches of the same
			// anchor type are skipped entirely. Heff takes the largest reduction of the overlapping
			// batches. Example: Ca1 = Ca2 = 100 and distance 240 give (300 - 240) /
			// 3 = 20.
			foreach (var anchroBatch in anchorBatches)
			{
				if (!CalcHelper.AreAnchorBatchesEqual(currentAnchorBatch, anchroBatch))
				{
					distance = CalcHelper.GetDistanceBetweenAnchorBatches(currentAnchorBatch, anchroBatch);
					var Ca1 = currentAnchorBatch.GetDefaultAnchorBatchLength();
					var Ca2 = anchroBatch.GetDefaultAnchorBatchLength();
					if (distance < 1.5 * (Ca1 + Ca2))
					{
						Heff = Math.Max(Heff, (1.5 * (Ca1 + Ca2) - distance) / 3.0);
					}
				}
			}
			currentAnchorBatch.SetHeff(Heff, false);
		}

		/// <summary>
		/// Calculates only internal (tensioned) anchors batches.
		/// </summary>
		public void GetListOfInternalAnchorsBatches(int loadCaseId = 0)
		{
			foreach (var currentAnchorGeom in tensionedAnchorGeoms)
			{
				if (!CalcHelper.IsAnchorGeomInExistingAnchorBatch(currentAnchorGeom, ListOfAnchorBatches))
				{
					AnchorBatch anchorBatch = new AnchorBatch();
					anchorBatch.AddAnchorGeom(currentAnchorGeom);
					// The reference list is a snapshot holding only the seed anchor. Every
					// candidate is tested against the seed alone, not against anchors added later,
					// so chained neighbours are left for the merge pass below.
					var listOfAnchorGeoms = new List<AnchorGeometry>(anchorBatch.ListOfAnchorGeoms);
					foreach (var anchorGeom in tensionedAnchorGeoms)
					{
						foreach (var anchorGeom2 in listOfAnchorGeoms)
						{
							// The threshold is three times the default batch length, tested per
							// axis. An anchor can be added to more than one batch, which the merge
							// below resolves.
							if (DoAnchorsFormCommonTensionBreakoutCone(anchorGeom2, anchorGeom, 3 * anchorBatch.GetDefaultAnchorBatchLength()))
							{
								anchorBatch.AddAnchorGeom(anchorGeom);
								break;
							}
						}
					}
					anchorBatch.LoadCaseId = loadCaseId;
					this.ListOfAnchorBatches.Add(anchorBatch);
				}
			}
			for (int i = 0; i < ListOfAnchorBatches.Count; i++)
			{
				var firstListBatch = ListOfAnchorBatches[i];
				var anchorGeomsFirstBatch = new List<AnchorGeometry>(firstListBatch.ListOfAnchorGeoms);
				// Walking j downward keeps RemoveAt(j) from shifting batches not yet visited. A
				// shared UniqueId shows up as a count larger than the distinct count.
				for (int j = ListOfAnchorBatches.Count - 1; j > i; j--)
				{
					var lastListBatch = ListOfAnchorBatches[j];
					// The first batch as it stands now, with this batch: a shared anchor merges them.
					anchorGeomsFirstBatch = firstListBatch.ListOfAnchorGeoms.Concat(lastListBatch.ListOfAnchorGeoms).ToList();
					var distinctIds = anchorGeomsFirstBatch.Select(anchorGeom => anchorGeom.Anchor.UniqueId).Distinct();
					if (anchorGeomsFirstBatch.Count != distinctIds.Count())
					{
						(firstListBatch.ListOfAnchorGeoms as List<AnchorGeometry>).AddRange(lastListBatch.ListOfAnchorGeoms);
						firstListBatch.ListOfAnchorGeoms = firstListBatch.ListOfAnchorGeoms.Distinct().ToList();
						ListOfAnchorBatches.RemoveAt(j);
						// The grown batch may now share an anchor with a later batch already passed.
						j = ListOfAnchorBatches.Count;
					}
				}
			}
		}

		/// <summary>
		/// Determines whether specified anchors form a common tension breakout cone.
		/// </summary>
		private bool DoAnchorsFormCommonTensionBreakoutCone(AnchorGeometry anchor1, AnchorGeometry anchor2, double distance)
		{
			if (anchor1.Anchor.UniqueId == anchor2.Anchor.UniqueId)
			{
				return false;
			}
			// The small tolerance lets anchors exactly at the threshold spacing still share a
			// cone, despite the strict less-than below.
			distance += 0.0001;
			var pointGCS1 = anchor1.AnchorGrid.LCS.TransformToGCS(new Point3D(anchor1.Anchor.PositionInGrid.X, anchor1.Anchor.PositionInGrid.Y, 0));
			var pointGCS2 = anchor2.AnchorGrid.LCS.TransformToGCS(new Point3D(anchor2.Anchor.PositionInGrid.X, anchor2.Anchor.PositionInGrid.Y, 0));

			// Both points are expressed in the first anchor's grid LCS, so the square test is
			// aligned with that grid's axes.
			var pointLCS1 = anchor1.AnchorGrid.LCS.TransformToLCS(pointGCS1);
			var pointLCS2 = anchor1.AnchorGrid.LCS.TransformToLCS(pointGCS2);

			var distanceX = Math.Abs(pointLCS1.X - pointLCS2.X);
			var distanceY = Math.Abs(pointLCS1.Y - pointLCS2.Y);
			return distanceX < distance && distanceY < distance;
		}

		/// <summary>
		/// Executes <see cref="AnchorBatch"/> calculations regarding internal forces.
		/// </summary>
		public void ExecuteAnchorBatchForceSpecificCalculations(int loadCaseId)
		{
			foreach (var currentAnchorBatch in ListOfAnchorBatches)
			{
				currentAnchorBatch.CalculateIntegralAxialForces(loadCaseId);
				currentAnchorBatch.CalculateTensionForceEccentricity(loadCaseId);
			}
		}

		/// <summary>
		/// Executes <see cref="AnchorBatch"/> calculations regarding geometrical aspects.
		/// </summary>
		public void ExecuteAnchorBatchGeometrySpecificCalculations(bool defaultCalculation = false)
		{
			foreach (var currentAnchorBatch in ListOfAnchorBatches)
			{
				if (defaultCalculation)
				{
					// calculate default Ca values (Ca,cr and Ca,cr,max)
					currentAnchorBatch.CalculateDefaultCaValues();
				}
				// calculates anchors min, max length
				currentAnchorBatch.CalculateAnchorsSpacing();
				// calculates Ca values (Ca,cr, Ca,cr,max and Ca,cr,min)
				currentAnchorBatch.CalculateCaValues();
			}
		}

		#endregion
	}
}
