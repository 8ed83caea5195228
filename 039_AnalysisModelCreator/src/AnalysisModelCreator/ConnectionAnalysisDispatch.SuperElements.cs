/*
 * For each connected beam that has supported edges, one node is created per supported beam end and
 * a predefined boundary-condition record (CBcond) is built whose edges follow the mesh weld line
 * on each plate supporting that end. While the edges are built, intersection points of the beam's
 * active welds with that line are gathered by node id. AssignEdgePoints then turns those point
 * pairs into one-based edge references through FindEdgeIndex. A record is added to the model only
 * if it received at least one edge, and each record takes its id from the shared lastElemen1DId
 * counter.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using SyneLin.Connections.Model;
using AnalysisModel;
using CI.Geometry3D;
using CI.Material;
using CI.DataModel;
using System.Linq;
using CI.StructuralElements;
using PrideZa.Diagnostics;

namespace AnalysisModelCreator
{
	/// <summary>
	/// ConnectionAnalysisDispatch class
	/// </summary>
	public partial class ConnectionAnalysisDispatch: StructuralAnalysisDispatch
	{
		/// <summary>
		/// Add super elements into analysis model
		/// </summary>
		/// <param name="analysisModel">Analysis model</param>
		/// <param name="connectionModel">Connection model</param>
		public void AddSupperElements(IAnalysisModel analysisModel, IConnectionModel connectionModel)
		{
			AnalysisModelK2 analysisModelK2 = analysisModel as AnalysisModelK2;
			foreach (var beamPair in connectionModel.ConnectedBeams) {
				if (beamPair.Value == null) { continue; }
				if (beamPair.Value.SupportedEdges == null) { continue; }
				IPoint3D beamTemp = convertConnComPoint(beamPair.Value, connectionModel);
				// A fresh map is made per beam; if BeamNodes already holds an entry for this beam
				// id, that entry is kept and the nodes below go only into this local map.
				IDictionary<int, Node> mapOfNodes = new Dictionary<int, Node>();
				if (!analysisModelK2.BeamNodes.ContainsKey(beamPair.Value.ObjectId)) {
					analysisModelK2.BeamNodes[beamPair.Value.ObjectId] = mapOfNodes;
				}
				IList<int> supportedEnds = GetSupportedEnds(beamPair.Value.SupportedEdges);
				foreach (int supportedEnd in supportedEnds) {
					// Every supported end gets its own node, all created at the same point
					// returned by convertConnComPoint.
					Node node = CreateNode(beamTemp, analysisModel);
					mapOfNodes[supportedEnd] = node;
					// Nodes is keyed by beam object id, so only the first end's node is registered
					// there.
					if (!analysisModel.Nodes.ContainsKey(beamPair.Value.ObjectId)) {
						analysisModel.Nodes[beamPair.Value.ObjectId] = node;
					}
					IMatrix44 beamLCS = BeamTransform(beamPair.Value, supportedEnd);
					CBcond predef_cb = new CBcond();
					// Post-increment hands out the current counter value, so records created in
					// sequence get consecutive ids.
					predef_cb.Id = lastElemen1DId++;
					Rect crossSectRect = beamPair.Value.Geometry.CrossSectionRect;
					// The larger side of the cross-section rectangle is used, e.g. a 0.2 by 0.3
					// rectangle gives 0.3.
					predef_cb.GeometricCharacteristic = Math.Max(crossSectRect.Width, crossSectRect.Height);
					predef_cb.Coefficient = 1.0;
					predef_cb.LoadingType = 10;
					predef_cb.Element1D = node.Id;
					predef_cb.Coordinationsystem = ConvertMatrix(analysisModel, beamLCS);
					predef_cb.Typefortheloading = NodalSupportDispatch.BasicVCS();
					Dictionary<int, Tuple<IPoint3D, IPoint3D>> ptsMapP2PForPlates = new Dictionary<int, Tuple<IPoint3D, IPoint3D>>();
					// A missing plate is logged and ends the scan of this end's remaining edges.
					foreach (SupportedEdge supported_edge in beamPair.Value.SupportedEdges) {
						if (supported_edge.Plate == null) {
							logger.Error(IdeaLogger.Kernel.Loc.Id(388), null);
							break;
						}
						int supportedEndTemp = GetSupportedEnd(supported_edge.SupportedPart);
						// Only edges belonging to the end currently being processed contribute to
						// this record.
						if (supportedEnd != supportedEndTemp) {
							continue;
						}
						// The last argument is true only when the beam has two supported ends, the
						// model holds exactly two beams and this is end 1.
						RegisterBeamEndNodes(
							beamPair.Value,
							supported_edge,
							mapOfNodes[supportedEnd],
							analysisModel,
							supportedEnds.Count == 2 &&
							analysisModel.Beams.Count == 2 &&
							supportedEnd == 1);
						ISegment3D edgeLine = supported_edge.Segment;
						IList<IPoint3D> points = null;
						// If the mesh yields no weld line for the segment, this edge adds nothing
						// to the record.
						if (analysisModel.Mesh.GetWeldEdgeLine(edgeLine, out points))
						{
							List<int> positions = points.Select(p => (p as Node).Id).ToList();
							IPshell shell;
							GetAndConvertExecuter(analysisModel, supported_edge.Plate.ObjectId, out shell);
							// Consecutive point pairs become edges on the plate's shell, so 4
							// points give 3 edges and a single point gives none.
							for (int i = 0; i < positions.Count - 1; i++)
							{
								IList<Edge> edges = predef_cb.Edges;
								Edge supEdgeTemp = new Edge();
								supEdgeTemp.StartNode = positions[i];
								supEdgeTemp.EndNode = positions[i + 1];
								supEdgeTemp.Shell = shell.Id;
								edges.Add(supEdgeTemp);
							}

							foreach (KeyValuePair<int, IWeld> weld in beamPair.Value.Welds)
							{
								if (!weld.Value.IsActive)
								{
									continue;
								}
								Tuple<IPoint3D, IPoint3D, int> tuple = GetPointsIntersection(weld.Value, points, supported_edge.Plate, analysisModel);
								if (tuple == null)
								{
									continue;
								}
								// Item3 is matched later against edge start and end node ids; only
								// the first weld reporting a given key is kept.
								if (!ptsMapP2PForPlates.ContainsKey(tuple.Item3))
								{
									ptsMapP2PForPlates[tuple.Item3] = (new Tuple<IPoint3D, IPoint3D>(tuple.Item1, tuple.Item2));
								}
							}
						}
					}
					if (predef_cb.Edges.Count > 0)
					{
						AssignEdgePoints(predef_cb.Edges, ptsMapP2PForPlates);
						// The record is stored only when the model is an AnalysisModelK2.
						AnalysisModelK2 analysisModelK2_tmp = analysisModel as AnalysisModel.AnalysisModelK2;
						if (analysisModel is AnalysisModel.AnalysisModelK2) {
							analysisModelK2_tmp.PredefinedBolts.Add(predef_cb);
						}
					}
				}
			}
		}

		/// <summary>
		///  Collect cross-section widths of the connected beams by their plates
		/// </summary>
		/// <param name="connectedBeams">Connected beams</param>
		/// <returns></returns>
		private IDictionary<int, double> CollectPlateWidths(IDictionary<int, IConnectedBeam> connectedBeams)
		{
			// Keyed by plate object id; a plate listed under several beams keeps the width of the
			// last beam visited.
			IDictionary<int, double> platesPosition = new Dictionary<int, double>();
			foreach (KeyValuePair<int, IConnectedBeam> beamPair in connectedBeams)
			{
				if (beamPair.Value == null)
				{
					continue;
				}

				foreach (KeyValuePair<int, IPlate> plate in beamPair.Value.SlavePlates)
				{
					platesPosition[plate.Value.ObjectId] = beamPair.Value.Geometry.CrossSectionRect.Width;
				}
			}

			return platesPosition;
		}

		private IMatrix44 BeamTransform(IConnectedBeam beam, int supportedEnd)
		{
			Matrix44 matrix44 = new Matrix44(beam.CoordinateSystem);
			// A length within 1E-3 of 0.5 rotates the system by π only for end 0, a length within
			// 1E-10 of 1.0 rotates it for either end, and any other length leaves the copied
			// system unchanged.
			if (MathF.IsEqual(beam.Length, 0.5, 1E-3))
			{
				if (supportedEnd == 0)
				{
					matrix44.RotateXAroundOrigin(Math.PI, beam.CoordinateSystem.Origin);
				}
			}
			else if (MathF.IsEqual(beam.Length, 1.0, 1E-10))
			{
				matrix44.RotateXAroundOrigin(Math.PI, beam.CoordinateSystem.Origin);
			}

			return matrix44;
		}

		/// <summary>
		/// Assign the indexes of the matching edges to the edges whose end nodes lie on plate intersections
		/// </summary>
		/// <param name="edges">edges</param>
		/// <param name="ptsMapP2PForPlates">ptsMapP2PForPlates</param>
		private void AssignEdgePoints(IList<Edge> edges, IDictionary<int, Tuple<IPoint3D, IPoint3D>> ptsMapP2PForPlates)
		{
			// Both ends are looked up in the pair map, and a stored pair with no matching edge
			// yields 0.
			foreach (Edge edge in edges)
			{
				if (ptsMapP2PForPlates.TryGetValue(edge.StartNode, out var tuple))
				{
					edge.SubordinateStart = FindEdgeIndex(edges, tuple.Item1, tuple.Item2);
				}

				if (ptsMapP2PForPlates.TryGetValue(edge.EndNode, out var tuple2))
				{
					edge.SubordinateEnd = FindEdgeIndex(edges, tuple2.Item1, tuple2.Item2);
				}
			}
		}

		/// <summary>
		/// Find the one-based index of the edge running between two nodes, 0 if there is none.
		/// </summary>
		/// <param name="edges">Edges</param>
		/// <param name="startPoint">Start node</param>
		/// <param name="endPoint">End node</param>
		private int FindEdgeIndex(IList<Edge> edges, IPoint3D startPoint, IPoint3D endPoint)
		{
			// Only an edge with the same orientation matches, so an edge running from endPoint to
			// startPoint is not found; the first match at position 2 returns 3.
			for (int i = 0; i < edges.Count; i++)
			{
				if ((startPoint as Node).Id == edges[i].StartNode)
				{
					if ((endPoint as Node).Id == edges[i].EndNode)
					{
						return i + 1;
					}
				}
			}

			return 0;
		}
	}
}
