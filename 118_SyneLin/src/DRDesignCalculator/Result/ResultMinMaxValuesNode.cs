using AnalysisModel;
using CI.Geometry3D;
using SyneLin.DRDesign;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace SyneLin.DRDesignCalculator.Result
{
	[Serializable]
	internal class ResultMinMaxValuesNode
	{
		private IDictionary<NodeValue, IDictionary<int, IList<MinMaxValueNode>>> nodeValues;

		/// <summary>
		/// Not serialised; Update reattaches the current result.
		/// </summary>
		[NonSerialized]
		private DRDResult result;

		private int index;

		/// <summary>
		/// Not serialised; rebuilt on demand by GetVertices.
		/// </summary>
		[NonSerialized]
		private IDictionary<int, IVertex> vertices;

		internal IDictionary<NodeValue, IDictionary<int, IList<MinMaxValueNode>>> Values => nodeValues;

		internal int Index
		{
			get
			{
				return index;
			}
			set
			{
				index = value;
			}
		}

		public ResultMinMaxValuesNode(DRDResult result, int index)
		{
			vertices = null;
			this.result = result;
			this.index = index;
			nodeValues = new Dictionary<NodeValue, IDictionary<int, IList<MinMaxValueNode>>>();
		}

		public IEnumerable<MinMaxValueNode> GetMinMaxValueNodes(NodeValue value, IEnumerable<MemberPart2D> members)
		{
			return GetMinMaxValueNodes(nodeValues, CalculateValues, value, members);
		}

		public void Update(DRDResult result = null)
		{
			if (result != null)
			{
				this.result = result;
			}
			// A fresh cache per update, so each part id is searched in the result only once.
			IDictionary<int, MemberPart2D> members = new Dictionary<int, MemberPart2D>();
			UpdateMembers(nodeValues, members);
		}

		private void UpdateMembers(IDictionary<NodeValue, IDictionary<int, IList<MinMaxValueNode>>> values, IDictionary<int, MemberPart2D> allMembers)
		{
			foreach (IDictionary<int, IList<MinMaxValueNode>> value2 in values.Values)
			{
				foreach (IList<MinMaxValueNode> item in value2.Values)
				{
					foreach (MinMaxValueNode item2 in item)
					{
						MemberPart2D value;
						if (!allMembers.TryGetValue(item2.TSMember.Id, out value))
						{
							value = result.GetElements().OfType<MemberPart2D>().FirstOrDefault((MemberPart2D x) => x.Id == item2.TSMember.Id);
							if (value != null)
							{
								allMembers[item2.TSMember.Id] = value;
							}
						}
						if (value != null)
						{
							// Rebinds stored nodes to the part objects of the current result, for
							// example after deserialisation.
							item2.SetPart(value);
						}
					}
				}
			}
		}

		private IEnumerable<MinMaxValueNode> GetMinMaxValueNodes(IDictionary<NodeValue, IDictionary<int, IList<MinMaxValueNode>>> storage, NodeValuePredicate calculateValues, NodeValue value, IEnumerable<MemberPart2D> members)
		{
			// result is not serialised, so after deserialisation this returns null until Update
			// supplies a result.
			if (result == null)
			{
				return null;
			}
			List<MinMaxValueNode> list = new List<MinMaxValueNode>();
			// Values are built lazily on first request. Only U is calculated, so for any other
			// value no entry is stored and an empty list is returned.
			if (!storage.ContainsKey(value))
			{
				calculateValues(value);
			}
			IDictionary<int, IList<MinMaxValueNode>> value2;
			if (storage.TryGetValue(value, out value2))
			{
				List<int> n = null;
				if (members != null)
				{
					n = members.Select((MemberPart2D m) => m.Id).ToList();
				}
				MinMaxValueNode minMaxValueNode = null;
				MinMaxValueNode minMaxValueNode2 = null;
				// A null members argument means every stored part is included.
				foreach (KeyValuePair<int, IList<MinMaxValueNode>> item in value2.Where((KeyValuePair<int, IList<MinMaxValueNode>> kvp) => n?.Contains(kvp.Key) ?? true))
				{
					IEnumerable<MinMaxValueNode> enumerable = item.Value.Where((MinMaxValueNode node) => node.Maximum);
					IEnumerable<MinMaxValueNode> enumerable2 = item.Value.Where((MinMaxValueNode node) => node.Minimum);
					foreach (MinMaxValueNode item2 in enumerable)
					{
						if (minMaxValueNode == null)
						{
							minMaxValueNode = item2;
						}
						else if (item2.Value > minMaxValueNode.Value + 1E-10)
						{
							minMaxValueNode = item2;
						}
					}
					foreach (MinMaxValueNode item3 in enumerable2)
					{
						if (minMaxValueNode2 == null)
						{
							minMaxValueNode2 = item3;
						}
						else if (item3.Value < minMaxValueNode2.Value - 1E-10)
						{
							minMaxValueNode2 = item3;
						}
					}
				}
				if (minMaxValueNode2 != minMaxValueNode)
				{
					if (minMaxValueNode2 != null && minMaxValueNode2.IsExtreme)
					{
						// Clone before relabelling so the node kept in nodeValues keeps its own
						// flag.
						minMaxValueNode2 = minMaxValueNode2.Clone();
						minMaxValueNode2.SetMinMax(MinMax.Min);
					}
					if (minMaxValueNode != null && minMaxValueNode.IsExtreme)
					{
						minMaxValueNode = minMaxValueNode.Clone();
						minMaxValueNode.SetMinMax(MinMax.Max);
					}
				}
				if (minMaxValueNode2 != null)
				{
					list.Add(minMaxValueNode2);
				}
				// A node that is both minimum and maximum is returned only once.
				if (minMaxValueNode2 != minMaxValueNode && minMaxValueNode != null)
				{
					list.Add(minMaxValueNode);
				}
			}
			return list;
		}

		private bool CalculateValues(NodeValue value)
		{
			return CalculateNodeValue(value);
		}

		private bool CalculateNodeValue(NodeValue value)
		{
			if (value == NodeValue.U)
			{
				// Wall2D parts with IsWall set are left out.
				return FillMinMaxNodalValues(GetMembers().Where((MemberPart2D m) => !(m is Wall2D) || !((Wall2D)m).IsWall));
			}
			return false;
		}

		private IEnumerable<MemberPart2D> GetMembers()
		{
			return result.GetElements().OfType<MemberPart2D>().ToList();
		}

		private bool FillMinMaxNodalValues(IEnumerable<MemberPart2D> members)
		{
			Dictionary<MemberPart2D, List<ResultNode>> dictionary = new Dictionary<MemberPart2D, List<ResultNode>>();
			foreach (MemberPart2D item2 in members)
			{
				IEnumerable<ResultNode> enumerable = result.GetMemberNodes(item2, index);
				IEnumerable<ResultNode> enumerable2 = result.GetMemberInterpolNodes(item2, index);
				IEnumerable<ResultNode> enumerable3 = null;
				if (enumerable != null)
				{
					enumerable3 = enumerable;
					if (enumerable2 != null)
					{
						enumerable3 = enumerable3.Concat(enumerable2);
					}
				}
				else
				{
					enumerable3 = enumerable2;
				}
				if (enumerable3 != null)
				{
					dictionary.Add(item2, enumerable3.ToList());
				}
			}
			List<NodeValueSelector> list = new List<NodeValueSelector>();
			list.Add(new NodeValueSelector
			{
				Value = NodeValue.U,
				Selector = (ResultNode rn) => (float)new Vector(rn[0], rn[1]).Length
			});
			return FillMinMaxValues(members, dictionary, list);
		}

		private bool FillMinMaxValues(IEnumerable<MemberPart2D> members, IDictionary<MemberPart2D, List<ResultNode>> membersWithNodes, List<NodeValueSelector> valueNodes)
		{
			Dictionary<NodeValue, IDictionary<int, MinMaxValueNode>> newGlobalMinimums = new Dictionary<NodeValue, IDictionary<int, MinMaxValueNode>>();
			Dictionary<NodeValue, IDictionary<int, MinMaxValueNode>> newGlobalMaximums = new Dictionary<NodeValue, IDictionary<int, MinMaxValueNode>>();
			foreach (KeyValuePair<MemberPart2D, List<ResultNode>> item in membersWithNodes)
			{
				MemberPart2D key = item.Key;
				int id = key.Id;
				List<ResultNode> value = item.Value;
				foreach (ResultNode item2 in value)
				{
					Point point3D = default(Point);
					bool locationFound = false;
					foreach (NodeValueSelector valueNode in valueNodes)
					{
						float nodeValue = valueNode.Selector(item2);
						if (!newGlobalMinimums.TryGetValue(valueNode.Value, out var minimums))
						{
							minimums = new Dictionary<int, MinMaxValueNode>();
							newGlobalMinimums.Add(valueNode.Value, minimums);
						}
						// A part with no entry yet takes this node as its minimum. The 1e-10
						// tolerance means an equal value keeps the node found first.
						bool isNewMin = !minimums.ContainsKey(id);
						if (!isNewMin && minimums[id].Value > nodeValue + 1E-10)
						{
							// The old minimum may be the same object as the part's maximum,
							// flagged MinMax. Relabelling it Max leaves it valid only as the
							// maximum.
							minimums[id].SetMinMax(MinMax.Max);
							isNewMin = true;
						}
						bool minCreated = false;
						if (isNewMin)
						{
							// The location is looked up at most once per node and shared by all
							// selectors.
							if (!locationFound)
							{
								point3D = GetLocationPointFor(item2.PositionX, item2.PositionY);
								locationFound = true;
							}
							minimums[id] = new MinMaxValueNode(key, MinMax.Min, point3D, nodeValue, valueNode.Value, item2.PositionX, item2.PositionY, index);
							minCreated = true;
						}
						if (!newGlobalMaximums.TryGetValue(valueNode.Value, out var maximums))
						{
							maximums = new Dictionary<int, MinMaxValueNode>();
							newGlobalMaximums.Add(valueNode.Value, maximums);
						}
						bool isNewMax = !maximums.ContainsKey(id);
						if (!isNewMax && maximums[id].Value < nodeValue - 1E-10)
						{
							// Mirror of the minimum case: a shared MinMax node that stops being
							// the maximum stays only as the minimum.
							maximums[id].SetMinMax(MinMax.Min);
							isNewMax = true;
						}
						if (isNewMax)
						{
							// The first node of a part is both its minimum and maximum, so one
							// object flagged MinMax is stored in both dictionaries.
							if (minCreated)
							{
								minimums[id].SetMinMax(MinMax.MinMax);
								maximums[id] = minimums[id];
							}
							else
							{
								if (!locationFound)
								{
									point3D = GetLocationPointFor(item2.PositionX, item2.PositionY);
									locationFound = true;
								}
								maximums[id] = new MinMaxValueNode(key, MinMax.Max, point3D, nodeValue, valueNode.Value, item2.PositionX, item2.PositionY, index);
							}
						}
					}
				}
			}
			foreach (NodeValueSelector valueNode2 in valueNodes)
			{
				if (!nodeValues.TryGetValue(valueNode2.Value, out var value4))
				{
					value4 = new Dictionary<int, IList<MinMaxValueNode>>();
					nodeValues.Add(valueNode2.Value, value4);
				}
				else
				{
					// Recalculating replaces every earlier entry for this value.
					value4.Clear();
				}
				if (newGlobalMinimums.ContainsKey(valueNode2.Value) && newGlobalMaximums.ContainsKey(valueNode2.Value))
				{
					IDictionary<int, MinMaxValueNode> dictionary = newGlobalMinimums[valueNode2.Value];
					IDictionary<int, MinMaxValueNode> dictionary2 = newGlobalMaximums[valueNode2.Value];
					foreach (MemberPart2D item3 in members)
					{
						int id2 = item3.Id;
						if (!dictionary.ContainsKey(id2) || !dictionary2.ContainsKey(id2))
						{
							continue;
						}
						// Reference equality: the same object means one node is both the minimum
						// and the maximum, so it is stored alone.
						if (dictionary[id2] == dictionary2[id2])
						{
							dictionary[id2].SetMinMax(MinMax.MinMax);
							value4[id2] = new List<MinMaxValueNode> { dictionary[id2] };
						}
						else
						{
							value4[id2] = new List<MinMaxValueNode>
							{
								dictionary[id2],
								dictionary2[id2]
							};
						}
					}
				}
			}
			// The filled values are saved with the results so they need not be rebuilt.
			result.SaveResult();
			return true;
		}

		private Point GetLocationPointFor(int pointId, bool vertex)
		{
			if (vertex)
			{
				if (result.StructModel.Mesh.NodeExists(pointId))
				{
					IPoint3D iPoint3D = result.StructModel.Mesh.Node(pointId);
					return new Point(iPoint3D.X, iPoint3D.Y);
				}
			}
			else if (GetVertices().TryGetValue(pointId, out var value))
			{
				return new Point(value.X, value.Y);
			}
			return default(Point);
		}

		private IDictionary<int, IVertex> GetVertices()
		{
			if (vertices == null)
			{
				// Built once and cached, since each node location lookup that is not a mesh vertex
				// searches by id.
				vertices = result.StructModel.Vertices.ToDictionary((IVertex v) => v.ID, (IVertex v) => v);
			}
			return vertices;
		}

		private class NodeValueSelector
		{
			public NodeValue Value;

			public ValueSelector Selector;

			public delegate float ValueSelector(ResultNode rn);
		}

		private delegate bool NodeValuePredicate(NodeValue value);
	}
}
