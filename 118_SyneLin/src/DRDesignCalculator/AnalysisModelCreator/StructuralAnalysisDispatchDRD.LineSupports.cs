/*
 * Turns a 2D line support into point supports on the analysis model's mesh nodes. For each member
 * part and connection segment returned for the support geometry, it finds a spring length from the
 * mesh node spacing and caches it in springLengths. ComputeStepLength turns that into an even step
 * along the rail. At each step a point (shifted for X adhesion supports) is put into a temporary
 * free load as a unit node force, so the mesh nodes that the force lands on can be found.
 * CreateOrCompleteSupport then runs once per distinct node id.
 */
using AnalysisModel;
using CI.Geometry2D;
using CI.Geometry3D;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;
using IdeaMesher;
using SyneLin.DRDesign;
using SyneLin.DRDesign.Nonconformity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace SyneLin.DRDesignCalculator.AnalysisModelCreator
{
	public partial class StructuralAnalysisDispatchDRD
	{
		/// <summary>
		/// springLengths is read and written here, keyed by member part or by a segment's
		/// TopParent. An earlier call's value is reused, so callers that share the dictionary
		/// across supports skip the mesh scans.
		/// </summary>
		private void DispatchLineSupport(Support2D support, IList<int> ind, IDictionary<object, double> springLengths, bool basedOnAdjacentSegmentsAreaLineLoad, bool useLocalAxe)
		{
			LineSupportGroupChecker groupChecker = new LineSupportGroupChecker();
			IList<IPoint3D> nodes = analysisModel.GetNodes();
			// The key selector delegate is created once and stored in DelegateCache, so later
			// calls reuse the same instance.
			Func<IPoint3D, int> keySelector = DelegateCache.pointIdSelector;
			if (keySelector == null)
			{
				keySelector = DelegateCache.ForceSelectors.GetModelItemOrdinal;
				DelegateCache.pointIdSelector = keySelector;
			}

			int relationalMax = nodes.Max(keySelector);
			int supportIndex = 0;
			// The checker is given the support before its group filter is used to pick the support
			// group further down.
			groupChecker.lineSupport = support as LineSupport2D;
			LineSupport2D lineSupport = groupChecker.lineSupport;
			// Only LineSupport2D instances are handled; any other Support2D returns with no
			// supports created.
			if (lineSupport == null)
			{
				return;
			}

			bool hasLoad = lineSupport.HasLoadOnSupport(nonConformities);

			// Maps each member part under the support to the connection segments where the support
			// meets it; a null map means no supports are created.
			IDictionary<MemberPart2D, IList<ConnectionLineSegment>> rebarDict = lineSupport.Geometry.GetMapModel2DGroupToRebarRegion(model2D.Groups);
			if (rebarDict == null)
			{
				return;
			}

			HashSet<int> supportedNodeIds = new HashSet<int>();
			foreach (KeyValuePair<MemberPart2D, IList<ConnectionLineSegment>> rebarEntry in rebarDict)
			{
				KeyValuePair<MemberPart2D, IList<ConnectionLineSegment>> memberEntry = rebarEntry;
				MemberEntryChecker memberEntryChecker = new MemberEntryChecker();
				memberEntryChecker.memberPart = memberEntry.Key;
                // Member parts with no stored values (no model or mesh) are skipped entirely.
                if (!memberPartValues.TryGetValue(memberEntryChecker.memberPart, out var partValue))
                {
                    continue;
                }

                // One free load per member part serves all of its segments and is disposed only
                // after they are processed.
                AnalysisFreeLoad freeLoadModelComponent = new AnalysisFreeLoad(partValue.Model, partValue.MeshingLoldModelId, 2);
				IEnumerator<ConnectionLineSegment> segmentEnumerator = memberEntry.Value.GetEnumerator();

                try
                {
                    while (segmentEnumerator.MoveNext())
                    {
                        ConnectionLineSegment currentSegmentOfMembers = segmentEnumerator.Current;
                        // MaxValue means no node spacing has been found yet; if none is found,
                        // ComputeStepLength collapses to a single step over the rail.
                        double springLength = double.MaxValue;
                        // Segments with no TopParent take the smallest gap between consecutive
                        // mesh nodes over every outline and opening edge of the member part.
                        if (currentSegmentOfMembers.TopParent == null)
                        {
                            if (!springLengths.TryGetValue(memberEntry.Key, out springLength))
                            {
                                // A failed TryGetValue leaves springLength at 0, so it is reset here;
                                // otherwise Math.Min would keep 0 and the step length would
                                // collapse to zero.
                                springLength = double.MaxValue;
                                List<IPolyLine2D> edges = new List<IPolyLine2D>();
                                edges.Add(memberEntry.Key.Geometry.Outline);
                                IList<IPolyLine2D> intersectionsModel2DGroup = memberEntry.Key.Geometry.Openings;
                                bool hasOpenings;
                                if (intersectionsModel2DGroup == null)
                                {
                                    hasOpenings = false;
                                }
                                else
                                {
                                    hasOpenings = (intersectionsModel2DGroup.Count > 0);
                                }

                                if (hasOpenings)
                                {
                                    edges.AddRange(memberEntry.Key.Geometry.Openings);
                                }

                                List<IPolyLine2D>.Enumerator edgeEnumerator = edges.GetEnumerator();

                                try
                                {
                                    while (edgeEnumerator.MoveNext())
                                    {
                                        foreach (ISegment2D l in edgeEnumerator.Current.Segments)
                                        {
                                            // Distances are taken between neighbours in the
                                            // returned order, and the smallest one wins.
                                            IList<Node> edgeNodes = partValue.Mesh.GetNodesOnSegment(l);
                                            if (edgeNodes.Count > 0)
                                            {
                                                Node node = edgeNodes[0];
                                                for (int i = 1; i < edgeNodes.Count; i++)
                                                {
                                                    Node nextNode = edgeNodes[i];
                                                    double val = node.DistanceTo(nextNode);
                                                    springLength = Math.Min(springLength, val);
                                                    node = nextNode;
                                                }
                                            }
                                        }
                                    }
                                }
                                finally
                                {
                                    edgeEnumerator.Dispose();
                                }

                                // Cached under the member part, so later segments of the same part
                                // skip this scan.
                                springLengths[memberEntry.Key] = springLength;
                            }
                        }
                        else if (!springLengths.TryGetValue(currentSegmentOfMembers.TopParent, out springLength))
                        {
                            // Reset for the same reason: the failed lookup wrote 0 into springLength.
                            springLength = double.MaxValue;
                            // Segments with a TopParent measure node spacing only along that
                            // parent segment.
                            IList<Node> parentNodes = partValue.Mesh.GetNodesOnSegment(currentSegmentOfMembers.TopParent);
                            if (parentNodes.Count > 0)
                            {
                                Node parentNode = parentNodes[0];
                                for (int j = 1; j < parentNodes.Count; j++)
                                {
                                    Node nextParentNode = parentNodes[j];
                                    double val2 = parentNode.DistanceTo(nextParentNode);
                                    springLength = Math.Min(springLength, val2);
                                    parentNode = nextParentNode;
                                }
                            }

                            // The value is written under the member part only if no existing entry
                            // passes the member-entry check; it is never stored under TopParent.
                            if (!springLengths.Any(memberEntryChecker.entryFilter ?? (memberEntryChecker.entryFilter = memberEntryChecker.IsMemberEntryMatch)))
                            {
                                springLengths[memberEntry.Key] = springLength;
                            }
                        }

                        IPolyLine2D polyLine2D = lineSupport.Geometry.PolyLine;
                        // If the connection segment spans the whole support polyline (in either
                        // direction), the polyline itself is walked, keeping any curved segments.
                        // Otherwise a straight line from the segment's start to its end is used.
                        if ((polyLine2D.StartPoint.ToPoint2D().IsEqual(currentSegmentOfMembers.StartPoint) && polyLine2D.Segments.Last().EndPoint.ToPoint2D().IsEqual(currentSegmentOfMembers.EndPoint)) || (polyLine2D.StartPoint.ToPoint2D().IsEqual(currentSegmentOfMembers.EndPoint) && polyLine2D.Segments.Last().EndPoint.ToPoint2D().IsEqual(currentSegmentOfMembers.StartPoint)))
                        {
                            polyLine2D = lineSupport.Geometry.PolyLine;
                        }
                        else
                        {
                            polyLine2D = new PolyLine2D(1);
                            polyLine2D.StartPoint = currentSegmentOfMembers.StartPoint.ToPoint();
                            polyLine2D.Segments.Add(new LineSegment2D(currentSegmentOfMembers.EndPoint));
                        }

                        double lineLength = polyLine2D.Length();
                        // The step aims at two thirds of the spring length; nAden 0 means the step
                        // count gets no parity change.
                        double stepLength = ComputeStepLength((double)2 / (double)3, springLength, lineLength, 0);
                        double lineResistance = memberEntry.Key.Material.Strength * memberEntry.Key.Thickness;
                        double lineLoad = lineResistance;
                        double x = lineResistance;
                        bool adhesionDirection = false;
                        // The support's group is found among the top groups. Its ILineSupportParam
                        // can override width and pressure, and supplies the adhesion direction
                        // only when basedOnAdjacentSegmentsAreaLineLoad is false.
                        Model2DGroup supportGroup = model2D.Groups.GetTopGroups().FirstOrDefault(groupChecker.groupFilter ?? (groupChecker.groupFilter = groupChecker.HasLineSupportGroup));
                        if (supportGroup?.HasAttribute<ILineSupportParam>() == true)
                        {
                            ILineSupportParam lineSupportParam = supportGroup.GetAttributesOfType<ILineSupportParam>().FirstOrDefault();
                            if (lineSupportParam != null)
                            {
                                if (lineSupportParam.HasWidth)
                                {
                                    lineLoad = lineSupportParam.Width;
                                }

                                if (lineSupportParam.HasPressure)
                                {
                                    x = lineSupportParam.Pressure;
                                }

                                if (!basedOnAdjacentSegmentsAreaLineLoad)
                                {
                                    adhesionDirection = lineSupportParam.AdhesionDirection;
                                }
                            }
                        }

                        lineLoad *= stepLength;
                        x *= stepLength;
                        // Only dHMax is used below, to scale the adhesion offset.
                        Vector normal = lineSupport.GetNormal(model2D, out double dHMax);
                        // Points run from 0 upward in stepLength increments while still below
                        // lineLength (tolerance 0.0001), so the end point is excluded. Example:
                        // length 1.05, step 0.21 gives 0, 0.21, 0.42, 0.63, 0.84.
                        for (double railPosition = 0.0; MoreMath.IsLess(railPosition, lineLength, 0.0001); railPosition += stepLength)
                        {
                            // A result of -1 means no segment was found for this position, and the
                            // point is skipped.
                            int valAndNormSgementForNode = polyLine2D.GetValAndNormSgementForNode(railPosition, false, 0.0001, out ISegment2D sgm, out Point seCenter, out double dist);
                            if (valAndNormSgementForNode > -1)
                            {
                                double segmentLength = sgm.GetLength(ref seCenter);
                                // The distance into the found segment becomes a 0–1 fraction, e.g.
                                // dist 0.3 on a 1.2 segment gives 0.25. A zero-length segment uses
                                // 0 to avoid dividing by zero.
                                double relativePosition = MoreMath.IsZero(segmentLength, 0.0001) ? 0.0 : dist / segmentLength;
                                Point railPoint = sgm.GetPointOnNormalizedPosition(ref seCenter, relativePosition);
                                Point loadPoint = railPoint;
                                // For X-direction supports with adhesion set, the point is moved
                                // off the rail along the segment's perpendicular, by 1E-05 times
                                // dHMax.
                                if ((lineSupport.GetDirection() == LoadDirection.X) & adhesionDirection)
                                {
                                    Vector vector = sgm.GetVectorOnNormalizedPosition(ref seCenter, relativePosition);
                                    Vector offset = new Vector(vector.Y, -vector.X);
                                    offset.Normalize();
                                    offset = offset * (-1E-05 * dHMax);
                                    loadPoint = railPoint + offset;
                                }

                                Node nodeModelObject = new Node(loadPoint.X, loadPoint.Y, 0.0);
                                // A unit force in direction 2 at the point lets
                                // GetNodeForcesModelObject (tolerance 1E-05) report which mesh
                                // node ids the point maps to.
                                int forceIndex = freeLoadModelComponent.AddNodeForceToFreeLoad(nodeModelObject, 1.0, 2);
                                IList<ForceInNode> nodeForcesModelObject = freeLoadModelComponent.GetNodeForcesModelObject(2, 1E-05);
                                if (nodeForcesModelObject.Count > 0)
                                {
                                    IEnumerator<ForceInNode> forceEnumerator = nodeForcesModelObject.GetEnumerator();
                                    try
                                    {
                                        while (forceEnumerator.MoveNext())
                                        {
                                            ForceInNodeFilter forceFilter = new ForceInNodeFilter();
                                            forceFilter.forceInNode = forceEnumerator.Current;
                                            // supportedNodeIds spans all member parts and segments of this
                                            // support, so a node hit by several points or parts
                                            // gets only one support.
                                            if (!supportedNodeIds.Contains(forceFilter.forceInNode.NodeId))
                                            {
                                                // Each reported node id is matched back to its
                                                // analysis model node before the support is created
                                                // or completed.
                                                Node supportNode = analysisModel.GetNodes().FirstOrDefault(forceFilter.MatchesForceInNode) as Node;
                                                // supportIndex is the same for every node from one
                                                // connection segment and goes up by one per segment,
                                                // across all member parts.
                                                CreateOrCompleteSupport(support, supportNode, ind, supportIndex, null);
                                                supportedNodeIds.Add(forceFilter.forceInNode.NodeId);
                                            }
                                        }
                                    }
                                    finally
                                    {
                                        if (forceEnumerator != null)
                                        {
                                            forceEnumerator.Dispose();
                                        }
                                    }
                                }

                                // The temporary force is removed so the next rail point's query
                                // sees only its own force.
                                freeLoadModelComponent.RemoveNodeForceFromFreeLoad(2);
                            }
                        }

                        supportIndex++;
                    }
                }
                finally
                {
                    if (segmentEnumerator != null)
                    {
                        segmentEnumerator.Dispose();
                    }
                }

                freeLoadModelComponent.Dispose();
            }
        }

		/// <summary>
		/// Scales lenSpring by lenFract, then spreads a whole number of equal steps over lenRail.
		/// nAden 1 forces an odd step count, nAden 2 an even one, and any other value leaves the
		/// count alone.
		/// </summary>
		private double ComputeStepLength(double lenFract, double lenSpring, double lenRail, int nAden)
		{
			double stepLength = lenFract * lenSpring;
			// A rail of length 0.0001 or less, or a step that is zero within tolerance, returns
			// the scaled spring length unchanged.
			if (MoreMath.IsGreater(lenRail, 0.0, 0.0001))
			{
				if (!MoreMath.IsZero(stepLength, 0.0001))
				{
					// Math.Round uses banker's rounding here, so 2.5 becomes 2. Example: rail 1.05
					// and step 0.2 give 5.25, rounded to 5, so the step becomes 0.21. With a
					// MaxValue spring length the count rounds to 0, is raised to 1 below, and the
					// step equals the whole rail.
					double stepCount = Math.Round(lenRail / stepLength);
					switch (nAden)
					{
					case 1:
					{
						bool isEven = stepCount % 2.0 == 0.0;
						if (isEven)
						{
							stepCount += 1.0;
						}
						break;
					}
					case 2:
					{
						bool isOdd = stepCount % 2.0 != 0.0;
						if (isOdd)
						{
							stepCount += 1.0;
						}
						break;
					}
					}

					// At least one step is kept, so a rail shorter than half a step still gets one
					// step over its full length.
					stepCount = Math.Max(stepCount, 1.0);
                    stepLength = lenRail / stepCount;
				}
			}

			return stepLength;
		}
    }
}
