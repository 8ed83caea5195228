using System;
using System.Collections.Generic;
using System.Linq;
using AnalysisModel;
using GALVENO;
using CI.BasicTypes;
using CI.DataModel;
using CI.Geometry3D;
using CI.StructuralElements;
using SyneLin.Connections.Model;
using PrideZa.ConnectionBasicTypes;

namespace AnalysisModelCreator
{
	/// <summary>
	/// Analysis model generator for a connection object
	/// </summary>
	public partial class ConnectionAnalysisDispatch : StructuralAnalysisDispatch
	{
		#region Methods

		/// <summary>
		/// Gets the nodes on line with equal spacing in line's support direction.
		/// </summary>
		/// <param name="analysisModel">Analysis model.</param>
		/// <param name="supportLine">Support line.</param>
		/// <param name="distanceBetweenNodes">Distance between nodes.</param>
		/// <returns></returns>
		public static IList<Node> GetNodesOnPolyLine(IAnalysisModel analysisModel, IPolyLine3D supportLine, double distanceBetweenNodes, int mcID)
		{
			double polyLineLegth = supportLine.Length();
			// The cast truncates, so the loop places floor(L/d)+1 points from the start. For L =
			// 1.0 and d = 0.3 it places them at 0, 0.3, 0.6 and 0.9, and the end point is reached
			// only when L is an exact multiple of d.
			int numberOfPointsOnSupport = (int) ((polyLineLegth / distanceBetweenNodes));
			IList<IPoint3D> pointList = new List<IPoint3D>();
			IList<Node> nodeList = new List<Node>();
			double pos;
			IPoint3D point;
			for (int i = 0; i <= numberOfPointsOnSupport; i++)
			{
				pos = distanceBetweenNodes * i / polyLineLegth;
				// Rounding in d*i/L can push the parameter slightly past 1, so it is clamped to
				// the end of the line.
				pos = pos > 1 ? 1 : pos;
				point = supportLine.Position(pos);
				if (point != null)
				{
					pointList.Add(point);
				}
			}
			// New IDs continue after the highest existing ID, so the model must already hold at
			// least one node.
			int nodeID = GetLastNodeIDFromAnalysisModel(analysisModel);
			foreach (IPoint3D pt3d in pointList)
			{
				Node node = new Node();
				node.ID = ++nodeID;
				node.X = pt3d.X;
				node.Y = pt3d.Y;
				node.Z = pt3d.Z;
				node.MemberID = mcID;
				nodeList.Add(node);
				analysisModel.GetNodes().Add(node);
			}
			return nodeList;
		}

		/// <summary>
		/// Creates the second node for external BC.
		/// </summary>
		/// <param name="analysisModel">Analysis model.</param>
		/// <param name="nodesOnLIne">Nodes on line.</param>
		/// <returns></returns>
		public static IList<Node> CreateSecondNodeForExternalBC(IAnalysisModel analysisModel, IList<Node> nodesOnLIne, int mcID)
		{
			int nodeID = GetLastNodeIDFromAnalysisModel(analysisModel);
			IList<Node> nodeList = new List<Node>();
			double normalOffSet = 0.02;
			foreach (var nodeC in nodesOnLIne)
			{
				Node node = new Node();
				node.ID = ++nodeID;
				node.X = nodeC.X;
				node.Y = nodeC.Y;
				// The twin is offset along global Z by 0.02 whatever the direction of the support
				// line.
				node.Z = nodeC.Z+normalOffSet;
				node.MemberID = mcID;
				nodeList.Add(node);
				analysisModel.GetNodes().Add(node);
			}
			return nodeList;
		}

		/// <summary>
		/// Gets the last node ID from analysis model.
		/// </summary>
		/// <param name="analysisModel">Analysis model.</param>
		/// <returns></returns>
		public static int GetLastNodeIDFromAnalysisModel(IAnalysisModel analysisModel)
		{
			var nodes = analysisModel.GetNodes();
			// ToDictionary throws on duplicate node IDs, and Last throws when the model has no
			// nodes.
			var dict = nodes.ToDictionary(n => n.ID, n => n);
			var keydict = dict.OrderBy(d => d.Key).Last();
			return keydict.Key;
		}

		/// <summary>
		/// Adds the element lists of the plates of the connected beams.
		/// </summary>
		/// <param name="connectionModel">The connection model.</param>
		/// <param name="analysisModel">The analysis model.</param>
		private void AddConnectedBeamElements(IConnectionModel connectionModel, IAnalysisModel analysisModel)
		{
			if (meshSetup != null)
			{
				foreach (var beam in connectionModel.GetCS().Beam)
				{
					// Beta beams and beams without plates get no element list.
					if (beam.Value.Type != BeamType.Beta && beam.Value.Plate != null && beam.Value.Plate.Count > 0)
					{
						ElementList csdefc = new ElementList();
						ElementList csdefc2 = csdefc;
						System.Windows.Rect bounds = beam.Value.GetBeamModel().Bounds;
						double width = bounds.Width;
						csdefc2.MinimalDimension = Math.Min(width, bounds.Height);
						double num = Math.Max(bounds.Width, bounds.Height);
						num /= meshSetup.NumberOfElements;
						// With bounds of 0.3 by 0.2 and NumberOfElements of 10, num is 0.03. The
						// area is twice the larger of 0.03 and MinimalElementSize.
						csdefc.PreferredSectionArea = 2d * Math.Max(num, meshSetup.MinimalElementSize);
						csdefc2.PreferredWidth = 0.03;
						csdefc2.MeshDensity = meshSetup.MeshDensity;
						IElementsList elementsList = new ElementsList();
						analysisModel.AddElementsList(elementsList);
						ElementList item = csdefc;
						// The list and its ElementList share the counter value before it is
						// incremented, which links the two.
						int elementListId = elementsList.Id = lastElementListId++;
						item.Id = elementListId;
						foreach (KeyValuePair<int, IPlate> item2 in beam.Value.Plate)
						{
							IList<IFemElement2D> elements = null;
							// Plates without elements add nothing, but the list is still
							// registered.
							if (analysisModel.GetElements().TryGetValue(item2.Value.ObjectLabel, out elements))
							{
								foreach (IFemElement2D item3 in elements)
								{
									elementsList.AddMember(item3.Id);
								}
							}
						}
						analysisModel.AddCsdefc(csdefc);
					}
				}
			}
		}

		/// <summary>
		/// Removes the distorted elements.
		/// </summary>
		/// <param name="analysisModel">The analysis model.</param>
		private void RemoveDistortedElements(IAnalysisModel analysisModel)
		{
			double num = 50.0;
			// The indexer below throws if an element refers to a node ID that is not in the model.
			IDictionary<int, IPoint3D> dictionary = analysisModel.GetNodes().ToDictionary((IPoint3D point) => point.ID, (IPoint3D point) => point);
			foreach (KeyValuePair<int, IList<IFemElement2D>> item in analysisModel.GetElements())
			{
				IList<IFemElement2D> list = new List<IFemElement2D>();
				IList<IFemElement2D> elements = item.Value;
				for (int i = 0; i < elements.Count; i++)
				{
					IFemElement2D element = elements[i];
					if (element.IsTriangle)
					{
						IPoint3D optP = dictionary[element.P1];
						IPoint3D optP2 = dictionary[element.P2];
						IPoint3D optP3 = dictionary[element.P3];
						double edge12 = optP.DistanceFrom(optP2);
						double edge23 = optP2.DistanceFrom(optP3);
						double edge31 = optP3.DistanceFrom(optP);
						// The threshold is the longest of the three edges divided by 50.
						// With a longest edge of 1.0 it is 0.02, and any edge shorter than that
						// marks the element as distorted. Only triangles are checked.
						double minEdge = Math.Max(Math.Max(edge12, edge23), edge31) / num;
						if (edge12 < minEdge || edge23 < minEdge || edge31 < minEdge)
						{
							list.Add(element);
						}
					}
				}
				// Elements are collected first and removed afterwards so that the indexed loop
				// above does not skip entries. Only the inner list changes, not the dictionary
				// being enumerated.
				foreach (IFemElement2D item2 in list)
				{
					bool collection = analysisModel.GetCsdefc().Remove(item2);
					elements.Remove(item2);
				}
			}
		}

		/// <summary>
		/// Gets the finite element ids of the beam's plates.
		/// </summary>
		/// <param name="cb">The connected beam.</param>
		/// <param name="analysisModel">The analysis model.</param>
		/// <returns></returns>
		private IList<int> GetBeamElementIds(IConnectedBeam cb, IAnalysisModel analysisModel)
		{
			IList<int> list = new List<int>();
			foreach (KeyValuePair<int, IPlate> item in cb.Plate)
			{
				IList<IFemElement2D> value = null;
				// Plates whose label has no elements are skipped, so the result may be empty.
				if (analysisModel.GetElements().TryGetValue(item.Value.ObjectLabel, out value))
				{
					IList<int> range = GetFiniteElements(value);
					list.AddRange(range);
				}
			}
			return list;
		}

		#endregion
	}
}
