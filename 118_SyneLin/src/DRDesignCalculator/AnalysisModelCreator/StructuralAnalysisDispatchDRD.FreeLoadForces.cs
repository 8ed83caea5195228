/*
 * Spreads a unit line load around each stress point (a node plus a vector), integrates it into
 * nodal forces on the analysis mesh, and then either applies those forces at the nearest element
 * node or turns them into a reinforcement bush element. Half the vector's length sets how far the
 * load reaches on each side of the node. Interior points also use the next point's vector, and
 * both halves are clipped to the shorter one. Each pass adds loads under group 2 and deletes group
 * 2 afterwards, so every point starts from an empty group. ComputeNodalForces repeats the same
 * construction for a single index and returns the forces without applying them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AnalysisModel;
using GALVENO;
using CI.Geometry3D;
using IdeaMesher;

namespace SyneLin.DRDesignCalculator.AnalysisModelCreator
{
	public partial class StructuralAnalysisDispatchDRD
	{
		private void AssignLoadsToMembers(AnalysisFreeLoad freeLoad, IList<System.Tuple<Node, Vector3D>> stressPoints)
		{
			// Iterating over a copy keeps indices stable while handled tuples are removed from
			// stressPoints inside the loop.
			List<System.Tuple<Node, Vector3D>> points = stressPoints.ToList();
			for (int i = 0; i < points.Count; i++)
			{
				Tuple<Node, Vector3D> tuple = points[i];
				Vector3D pointVector = tuple.Item2;
				double t = pointVector.Magnitude;
				double nextHalf = 0.0;
				// Only interior points use the next point's vector. For the first and last points
				// nextHalf stays 0.
				if (i != 0)
				{
					if (i != points.Count - 1)
					{
						pointVector = points[i + 1].Item2;
						nextHalf = pointVector.Magnitude;
					}
				}
				// The magnitudes become half-lengths. With vector lengths 4 and 6, t is 2 and
				// nextHalf is 3.
				t /= 2.0;
				nextHalf /= 2.0;
				// When this test holds, both sides reach t. Otherwise both are clipped to the
				// shorter half, so the 2 and 3 above both become 2.
				if (nextHalf.AlmostEqual(1E-06))
				{
					nextHalf = t;
				}
				else
				{
					t = nextHalf = Math.Min(t, nextHalf);
				}
				double lineWeight = 1.0;
				double nextLineWeight = 1.0;
				// The weight is 1/(t+nextHalf), so intensity times the loaded length is 1. With both
				// halves at 2 the weight is 0.25 over a length of 4.
				lineWeight = (nextLineWeight = 1.0 / (t + nextHalf));
				pointVector = tuple.Item2;
				Vector3D direction = pointVector.Normalize;
				if (i == 0)
				{
					// The first point gets one segment centred on the node along its own
					// direction, from node - t to node + t.
					freeLoad.AddIMLs(tuple.Item1 + (-direction) * t, tuple.Item1 + direction * t, lineWeight, lineWeight, 2);
				}
				else if (i == points.Count - 1)
				{
					// The last point is treated exactly like the first: one segment along its own
					// direction.
					freeLoad.AddIMLs(tuple.Item1 + (-direction) * t, tuple.Item1 + direction * t, lineWeight, lineWeight, 2);
				}
				else
				{
					// This branch runs only for i < Count - 1, so points[i + 1] is in range.
					pointVector = points[i + 1].Item2;
					Vector3D nextDirection = pointVector.Normalize;
					// An interior point gets two segments: one back along its own direction into
					// the node, and one forward along the next point's direction.
					freeLoad.AddIMLs(tuple.Item1 + (-direction) * t, tuple.Item1, lineWeight, lineWeight, 2);
					freeLoad.AddIMLs(tuple.Item1, tuple.Item1 + nextDirection * nextHalf, nextLineWeight, nextLineWeight, 2);
				}
				// Only the group-2 segments just added are integrated into forces at mesh nodes.
				IList<ForceInNode> nodeForces = freeLoad.IntegrateDV(2, 1E-05);
				if (nodeForces.Count > 0)
				{
					LoadAccumulator accumulator = new LoadAccumulator();
					nodeForces.Any(DelegateCache.ForceSelectors.IsForceNegligible);
					// TotalForce must be set before ScaleForce runs on each nodal force below.
					accumulator.TotalForce = nodeForces.Sum(DelegateCache.ForceSelectors.GetForceOrZero);
					// If the total is zero or negligible, no forces are applied and the point
					// stays in stressPoints.
					if (!accumulator.TotalForce.IsZero() && !accumulator.TotalForce.AlmostEqual(1E-09))
					{
						nodeForces.ForEach(accumulator.ScaleForce);
						bool nodeFound = tuple.Item1.FindClosestAnimElementNode(tuple.Item1, nodeForces, analysisModel, null, true);
						// Removing the tuple marks the point as handled, and the copied list keeps
						// the loop unaffected.
						bool pointRemoved = stressPoints.Remove(tuple);
					}
				}
				// Group 2 is cleared whether or not forces were applied, so the next point's
				// integration sees only its own segments.
				freeLoad.DeleteDVs(2);
			}
		}

		/// <summary>
		/// Builds and integrates the load in the same way as AssignLoadsToMembers, but each point
		/// with a significant total force becomes a new bush element. Every element created in one
		/// call is given the same id, maxS_id.
		/// </summary>
		private void AssignLoadsWithBushReinforcement(AnalysisFreeLoad freeLoad, IList<System.Tuple<Node, Vector3D>> stressPoints, int maxS_id)
		{
			List<System.Tuple<Node, Vector3D>> points = stressPoints.ToList();
			for (int i = 0; i < points.Count; i++)
			{
				Tuple<Node, Vector3D> tuple = points[i];
				Vector3D pointVector = tuple.Item2;
				double t = pointVector.Magnitude;
				double nextHalf = 0.0;
				if (i != 0)
				{
					if (i != points.Count - 1)
					{
						pointVector = points[i + 1].Item2;
						nextHalf = pointVector.Magnitude;
					}
				}
				t /= 2.0;
				nextHalf /= 2.0;
				if (nextHalf.AlmostEqual(1E-06))
				{
					nextHalf = t;
				}
				else
				{
					t = nextHalf = Math.Min(t, nextHalf);
				}
				double lineWeight = 1.0;
				double nextLineWeight = 1.0;
				lineWeight = (nextLineWeight = 1.0 / (t + nextHalf));
				pointVector = tuple.Item2;
				Vector3D direction = pointVector.Normalize;
				if (i == 0)
				{
					freeLoad.AddIMLs(tuple.Item1 + (-direction) * t, tuple.Item1 + direction * t, lineWeight, lineWeight, 2);
				}
				else if (i == points.Count - 1)
				{
					freeLoad.AddIMLs(tuple.Item1 + (-direction) * t, tuple.Item1 + direction * t, lineWeight, lineWeight, 2);
				}
				else
				{
					pointVector = points[i + 1].Item2;
					Vector3D nextDirection = pointVector.Normalize;
					freeLoad.AddIMLs(tuple.Item1 + (-direction) * t, tuple.Item1, lineWeight, lineWeight, 2);
					freeLoad.AddIMLs(tuple.Item1, tuple.Item1 + nextDirection * nextHalf, nextLineWeight, nextLineWeight, 2);
				}
				IList<ForceInNode> nodeForces = freeLoad.IntegrateDV(2, 1E-05);
				if (nodeForces.Count > 0)
				{
					ReinforcedLoadAccumulator accumulator = new ReinforcedLoadAccumulator();
					bool hasForce = nodeForces.Any(DelegateCache.ForceSelectors.IsForceSignificant);
					accumulator.TotalForce = nodeForces.Sum(DelegateCache.ForceSelectors.GetSignificantForce);
					if (!accumulator.TotalForce.IsZero())
					{
						if (!accumulator.TotalForce.AlmostEqual(1E-09))
						{
							nodeForces.ForEach(accumulator.ScaleForce);
							ConcreteReinforcementBushElement bushElement = new ConcreteReinforcementBushElement();
							// Order matters here: deactivate the point's element node, record
							// every scaled nodal force as result data, set the id, then compute
							// the amount and the area through bondCalculator before storing the
							// element.
							bushElement.DepactivateNodes(tuple.Item1.GetElementNode());
							for (int j = 0; j < nodeForces.Count; j++)
							{
								bushElement.AddResData(nodeForces[j].Node, nodeForces[j].Force);
							}
							bushElement.SetId(maxS_id);
							bushElement.ComputeAmountOfReinforcement(bondCalculator.GetReinforcementLocation());
							bool areaComputed = bondCalculator.ComputeAreaReinforcement(bushElement, bushElement.GetAnalysisMesh());
							analysisModel.BushElements.Add(bushElement);
							bool pointRemoved = stressPoints.Remove(tuple);
						}
					}
				}
				freeLoad.DeleteDVs(2);
			}
		}

		/// <summary>
		/// stressPointId must be a valid index. For an interior index the next entry is also read.
		/// Unlike the loops, this method neither applies the forces nor removes the point.
		/// </summary>
		private IList<ForceInNode> ComputeNodalForces(AnalysisFreeLoad freeLoad, IList<System.Tuple<Node, Vector3D>> stressPoints, int stressPointId)
		{
			Node node = stressPoints[stressPointId].Item1;
			Vector3D pointVector = stressPoints[stressPointId].Item2;
			double halfLength = pointVector.Magnitude;
			pointVector = stressPoints[stressPointId].Item2;
			Vector3D direction = pointVector.Normalize;
			double nextHalf = 0.0;
			if (stressPointId != 0 && stressPointId != stressPoints.Count - 1)
			{
				Node node2 = stressPoints[stressPointId + 1].Item1;
				pointVector = stressPoints[stressPointId + 1].Item2;
				nextHalf = pointVector.Magnitude;
			}
			halfLength /= 2.0;
			nextHalf /= 2.0;
			if (nextHalf.AlmostEqual(1E-06))
			{
				nextHalf = halfLength;
			}
			else
			{
				halfLength = nextHalf = Math.Min(halfLength, nextHalf);
			}
			// A single weight serves both segments, so the integrated load over the full length
			// halfLength + nextHalf totals 1.
			double lineWeight = 1.0 / (halfLength + nextHalf);
			if (stressPointId == 0)
			{
				freeLoad.AddIMLs(node + (-direction) * halfLength, node + direction * halfLength, lineWeight, lineWeight, 2);
			}
			else if (stressPointId == stressPoints.Count - 1)
			{
				freeLoad.AddIMLs(node + (-direction) * halfLength, node + direction * halfLength, lineWeight, lineWeight, 2);
			}
			else
			{
				pointVector = stressPoints[stressPointId + 1].Item2;
				Vector3D nextDirection = pointVector.Normalize;
				freeLoad.AddIMLs(node + (-direction) * halfLength, node, lineWeight, lineWeight, 2);
				freeLoad.AddIMLs(node, node + nextDirection * nextHalf, lineWeight, lineWeight, 2);
			}
			IList<ForceInNode> result = freeLoad.IntegrateDV(2, 1E-05);
			// The group-2 loads are deleted before returning, so repeated calls do not accumulate
			// segments.
			freeLoad.DeleteDVs(2);
			return result;
		}
	}
}
