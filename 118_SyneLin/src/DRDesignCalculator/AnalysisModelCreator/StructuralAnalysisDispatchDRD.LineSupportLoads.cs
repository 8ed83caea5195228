/*
 * Turns each line support into discrete spring supports tied to the meshed member parts it
 * touches. For every connected member part that has mesh input, each connection segment gets a
 * sampling width and a support line, and is then walked at a fixed step. At each station a unit
 * load is spread onto nearby mesh nodes to obtain nodal forces. Where such forces exist, a support
 * node and a load node are created and joined by springs (optionally with a gap), a rigid link and
 * an RBE3 element that distributes the load node onto those mesh nodes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using AnalysisModel;
using CI.Geometry2D;
using CI.Geometry3D;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;
using IdeaMesher;
using SyneLin.DRDesign;
using Singletons;

namespace SyneLin.DRDesignCalculator.AnalysisModelCreator
{
    public partial class StructuralAnalysisDispatchDRD
    {
        /// <summary>
        /// The widths dictionary is read and filled as a cache, keyed by member part or by
        /// connection segment, so it can be shared across calls for different supports.
        /// </summary>
        private void ApplyLineSupportLoads(
		Support2D support,
		IList<int> supportGroupIds,
		IDictionary<object, double> widths,
		bool ignoreCompressionOnly,
		bool isFinalStep
	)
		{
			var supportScope = new LineSupportGroupFilter();
			// New node ids continue from the current maximum; this needs at least one existing
			// node, since Max throws on an empty sequence.
			int lastNodeId = analysisModel.Nodes.Max(node => node.Id);
			int segmentIndex = 0;
			double eccentricity = 0;
			// Only line supports produce anything; any other support type leaves the model
			// untouched.
			supportScope.lineSupport = support as LineSupport2D;
			if (supportScope.lineSupport == null) {
				return;
			}
			IDictionary
				<MemberPart2D, IList<ConnectionLineSegment>>
				connections =
					supportScope.lineSupport.Geometry.GetConnectedMemberParts(
						model2D.Model
					);
			if (connections == null) {
				return;
			}
			foreach (var connection in connections) {
				var memberScope = new MemberEntryFilter {
					memberPart = connection.Key
				};
				MeshInputModel meshInput;
				// Member parts without mesh input are skipped, so their connection segments add
				// nothing and do not advance segmentIndex.
				if (memberPartValues.TryGetValue(memberScope.memberPart, out meshInput)) {
					// One free-load helper per member part is reused for every station on its
					// segments; it is reset after each station and cleared after the part.
					var freeLoad = new AnalysisFreeLoad(meshInput.Nodes, meshInput.Elements, 2);
					foreach (ConnectionLineSegment segment in connection.Value) {
						double width = double.PositiveInfinity;
						// With no explicit segment, the width comes from the member part's own
						// line plus any eccentric connection lines, cached under the member part.
						if (segment.Segment == null) {
							if (!widths.TryGetValue(memberScope.memberPart, out width)) {
								width = double.PositiveInfinity;
								var lines = new List
									<IPolyLine2D>();
								lines.Add(memberScope.memberPart.GetGeometry().GetMemberPartLine());
								IList
								<IPolyLine2D>
								eccentricLines =
									memberScope.memberPart.GetGeometry().GetEccentricConnectionMemberPartLine();
								bool hasEccentricLines;
								if (eccentricLines == null) {
									hasEccentricLines = false;
								} else {
									hasEccentricLines = eccentricLines.Count > 0;
								}
								if (hasEccentricLines) {
									lines.AddRange(
										memberScope.memberPart.GetGeometry().
											GetEccentricConnectionMemberPartLine()
									);
								}
								// Width is the smallest spacing between consecutive mesh nodes
								// found on any of these lines, e.g. spacings 0.1 and 0.05 give
								// 0.05.
								foreach (IPolyLine2D line in lines) {
									foreach (ISegment2D lineSegment in line.Segments) {
										IList<Node> nodes = meshInput.Mesh.GetNodesOnSegment(lineSegment);
										if (nodes.Count > 0) {
											Node previous = nodes[0];
											for (int i = 1; i < nodes.Count; i++) {
												Node current = nodes[i];
												double distance = GeomOperation.Distance(previous, current);
												width = Math.Min(width, distance);
												previous = current;
											}
										}
									}
								}
								// If no line held two or more nodes, the width stays infinite and
								// falls back to the mean mesh size, e.g. a range of (0.02, 0.08)
								// gives 0.05.
								if (double.IsInfinity(width)) {
									Tuple<double, double> sizeRange = meshInput.Mesh.GetSizeRange();
									width = (sizeRange.Item1 +
									      sizeRange.Item2) / 2;
								}
								widths.Add(memberScope.memberPart, width);
							}
						} else
						if (!widths.TryGetValue(
							    segment.Segment, out width)) {
							width = double.PositiveInfinity;
							IList<Node> segmentNodes = meshInput.Mesh.GetNodesOnSegment(segment.Segment);
							if (segmentNodes.Count > 0) {
								Node previous = segmentNodes[0];
								for (int i = 1; i < segmentNodes.Count; i++) {
									Node current = segmentNodes[i];
									double distance = GeomOperation.Distance(previous, current);
									width = Math.Min(width, distance);
									previous = current;
								}
							}
							if (double.IsInfinity(width)) {
								Tuple<double, double> sizeRange = meshInput.Mesh.GetSizeRange();
								width = (sizeRange.Item1 + sizeRange.Item2) /
								     2;
							}
							// Same minimum-spacing rule as above, cached under the segment itself.
							widths[segment.Segment] = width;
						}
						IPolyLine2D
							supportLine =
								supportScope.lineSupport.Geometry.Line;
						// When the segment spans the whole support line in either direction, the
						// original polyline is walked, keeping any arcs; otherwise a straight line
						// from segment start to end is used.
						if ((supportScope.lineSupport.Geometry.Line.StartPoint.ToPoint2D().IsEqual(segment.StartPoint) &&
						     supportScope.lineSupport.Geometry.Line.Segments.Last().EndPoint.ToPoint2D().IsEqual(segment.EndPoint)) ||
						    (supportScope.lineSupport.Geometry.Line.StartPoint.ToPoint2D().IsEqual(segment.EndPoint) &&
						     supportScope.lineSupport.Geometry.Line.Segments.Last().EndPoint.ToPoint2D().IsEqual(segment.StartPoint))) {
							supportLine = supportScope.lineSupport.Geometry.Line;
						} else {
							supportLine = new PolyLine2D(1);
							supportLine.StartPoint = segment.StartPoint.ToPoint();
							supportLine.Segments.Add(new LineSegment2D(segment.EndPoint));
						}
						double length = supportLine.Length;
						// The station spacing is derived from the mesh width and support length;
						// the loop below relies on it being positive.
						double step = ComputeStepLength(
							2d / 3,
							width,
							length,
							0
						);
						// Default stiffness per unit length is E times thickness in all three
						// directions. Group parameters can override only X and Y, so Rz keeps this
						// value.
						double stiffnessX =
							memberScope.memberPart.Material.ElasticModulus *
							memberScope.memberPart.Thickness;
						double stiffnessY = stiffnessX;
						double stiffnessRz = stiffnessX;
						bool
							compressionOnly =
								false;
						Model2DGroup
							group =
								model2D.Model.Groups.FirstOrDefault(
									supportScope.MatchesLineSupportGroup);
						if (group != null) {
							if (group.HasAttribute<ILineSupportParam>()) {
								var supportParam =
									group.GetAttributesOfType<ILineSupportParam>()
										.FirstOrDefault();
								if (supportParam != null) {
									if (supportParam.IsStiffnessXDefined) {
										stiffnessX = supportParam.StiffnessX;
									}
									if (supportParam.IsStiffnessYDefined) {
										stiffnessY = supportParam.StiffnessY;
									}
									if (!ignoreCompressionOnly) {
										compressionOnly = supportParam.CompressionOnly;
									}
								}
							}
						}
						// Scaling by the step turns the per-length stiffness into the share
						// carried by one station.
						stiffnessX = stiffnessX * step;
						stiffnessY = stiffnessY * step;
						stiffnessRz = stiffnessRz * step;
						// Eccentricity is used only to offset support points for compression-only
						// supports in X.
						supportScope.lineSupport.GetEccentricityDirection(model2D, ref eccentricity);
						double position = 0;
						// The tolerance keeps the final station at the end of the line when
						// accumulated steps land slightly past or short of the length.
						while (position < length ||
						       Math.Abs(position - length) < 0.0001) {
							if (supportLine.FindSegmentAtLength(position, false, 0.0001, out ISegment2D foundSegment, out Point startPoint, out double lengthOnSegment) > -1
							   ) {
								var segmentLength = foundSegment.GetLength(ref startPoint);
								// A near-zero segment length is treated as position 0 to avoid
								// dividing by zero.
								var relativePosition = Math.Abs(segmentLength) < 0.0001
									? 0
									: lengthOnSegment /
									  segmentLength;
								var supportPoint = foundSegment.GetPointOnSegment(ref startPoint, relativePosition);
								var loadPoint = supportPoint;
								// For compression-only supports in X, the support node is moved a
								// tiny distance along the segment normal, scaled by eccentricity,
								// so it does not coincide with the load node it is gapped against.
								if (supportScope.lineSupport.Direction == LoadDirection.X &&
								    compressionOnly) {
									var tangent = foundSegment.GetTangentOnSegment(ref startPoint, relativePosition);
									Vector normal;
									normal = new Vector(tangent.Y, -tangent.X);
									normal.Normalize();
									normal = normal * (-1e-5 * eccentricity);
									supportPoint = supportPoint + normal;
								}
								var supportNode =
									new Node(
										supportPoint.X,
										supportPoint.Y, 0);
								var loadNode =
									new Node(
										loadPoint.X,
										loadPoint.Y, 0);
								freeLoad.ApplyUnitLoad(
									loadNode,
									1d,
									2);
								// Nodal forces give the weights of the mesh nodes that carry the
								// unit load; if there are none, the station creates no nodes or
								// elements.
								var forces = freeLoad.GetNodalForces(2, 1e-5);
								if (forces.Count > 0) {
									supportNode.Id = ++lastNodeId;
									analysisModel.Nodes.Add(supportNode);
									if (supportGroupIds == null) {
										RegisterNodeSupport(
											support,
											supportNode, -1, segmentIndex, null);
									} else {
										RegisterNodeSupport(
											support,
											supportNode,
											supportGroupIds, segmentIndex, null);
									}
									if (supportScope.lineSupport.Direction == LoadDirection.X) {
										supportNode.CoordinateSystem =
											ApplySegmentOffset(supportNode, foundSegment, ref startPoint, lengthOnSegment);
									}
									loadNode.Id = ++lastNodeId;
									analysisModel.Nodes.Add(loadNode);
									if (supportScope.lineSupport.Direction == LoadDirection.X) {
										loadNode.CoordinateSystem = supportNode.CoordinateSystem;
									}
									// End stations carry half stiffness, e.g. length 1.0 and step
									// 0.25 give stations 0, 0.25, 0.5, 0.75 and 1.0, with 0 and
									// 1.0 halved.
									double divisor = 1;
									if (Math.Abs(position) < 0.0001 ||
									    Math.Abs(position - length) <
									    0.0001) {
										divisor = 2;
									}
									var stiffnesses =
										new Dictionary
										<SupportDirrection, double
										>();
									// Every direction starts effectively rigid at 1e12; only Dx,
									// Dy and Rz get the computed values.
									foreach (
										SupportDirrection direction in
										Enum.GetValues(typeof(
												SupportDirrection
											)))
									{
										stiffnesses.Add(direction,
											1e12);
									}

									stiffnesses[SupportDirrection.Dx] = stiffnessX / divisor;
									stiffnesses[SupportDirrection.Dy] = stiffnessY / divisor;
									stiffnesses[SupportDirrection.Rz] = stiffnessRz / divisor;
									var restraints =
										new Dictionary
										<SupportDirrection, bool
										>();
									foreach (
										SupportDirrection direction in
										Enum.GetValues(typeof(
												SupportDirrection
											)))
									{
										restraints[direction] =
											support
												.IsRestrained(
													direction);
									}

									// Compression-only supports use a gap sized by the Dy
									// stiffness, and Dy is then unrestrained so the gap alone
									// carries that direction.
									int gapId = -1;
									if (compressionOnly) {
										gapId = GetOrCreatePGapId(
											stiffnesses[SupportDirrection.Dy]
										);
										CreateGap(loadNode.Id, supportNode.Id, gapId);
										restraints[SupportDirrection.Dy] = false;
									}

									CreateSupportSprings(
										restraints,
										loadNode.Id,
										supportNode.Id,
										stiffnesses);
									// The RBE3 has the load node as its reference node and the
									// mesh nodes, weighted by their nodal forces, as its
									// independent nodes.
									IRbe3Advanced rbe =
										new Rbe3Advanced();
									rbe.ReferenceNodeId = loadNode.Id;
									rbe.Name = ResourceStrings.GetText(11667);
									rbe.Group = bondCalculator.GetRigidElementGroup();
									bondCalculator.RegisterElement(
										rbe as AnalysisElemBase,
										rbe.Analysis_ModelID);
									analysisModel.Rbe3Elements.Add(rbe);
									analysisModel.RigidLinks.LineWithRigidLink(supportNode.Id, loadNode.Id);
									foreach (ForceInNode force in forces) {
										rbe.AddIndependentNode(
											force.NodeId,
											force.Value,
											ResourceStrings.GetText(11667));
									}
								}

								// Runs after every station, whether or not nodes were created, so
								// the next unit load starts from a reset state.
								freeLoad.prepareForSecondAttempt(2);
							}

							position = position + step;
						}
						// segmentIndex numbers connection segments across all member parts of this
						// support and is passed when each support node is registered.
						segmentIndex++;
					}

					// Clears the free-load helper before the next member part builds its own.
					freeLoad.Clear();
				}
			}
		}
    }
}
