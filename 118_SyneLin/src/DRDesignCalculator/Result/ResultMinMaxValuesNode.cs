/*
 * Finds and caches, per result quantity and per 2D member part, the nodes holding the smallest and
 * largest value, then picks the overall extremes across a chosen set of members.
 * GetMinMaxValueNodes computes a quantity the first time it is asked for: it collects each
 * member's result nodes for the current index, keeps per-member minimum and maximum nodes, stores
 * them in nodeValues and saves the result. Later calls read only the cache. The result and vertex
 * lookup are not serialized, so after deserialization Update must be given a result before
 * anything is queried.
 */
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
		/// <summary>
		/// Cache keyed by quantity, then member Id; each list holds either one node tagged MinMax
		/// or a minimum node followed by a maximum node.
		/// </summary>
		private IDictionary<NodeValue, IDictionary<int, IList<MinMaxValueNode>>> nodeValues;

		[NonSerialized]
		private DRDResult result;

		/// <summary>
		/// Passed to the result's node queries and stored in each new node; changing it does not
		/// clear the cache.
		/// </summary>
		private int index;

		/// <summary>
		/// Lazily built by GetVertices and rebuilt after deserialization, since it is not
		/// serialized.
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

		/// <summary>
		/// A null members argument means every cached member; an unsupported quantity yields an
		/// empty list.
		/// </summary>
		public IEnumerable<MinMaxValueNode> GetMinMaxValueNodes(NodeValue value, IEnumerable<MemberPart2D> members)
		{
			return GetMinMaxValueNodes(nodeValues, CalculateValues, value, members);
		}

		/// <summary>
		/// Passing null keeps the current result, so call it with a result after deserialization.
		/// </summary>
		public void Update(DRDResult result = null)
		{
			if (result != null)
			{
				this.result = result;
			}
			IDictionary<int, MemberPart2D> members = new Dictionary<int, MemberPart2D>();
			UpdateMembers(nodeValues, members);
		}

		/// <summary>
		/// allMembers memoizes lookups by Id, so each member is searched for in the result at most
		/// once. A node whose Id is no longer in the result keeps its old part.
		/// </summary>
		private void UpdateMembers(IDictionary<NodeValue, IDictionary<int, IList<MinMaxValueNode>>> values, IDictionary<int, MemberPart2D> allMembers)
		{
			foreach (IDictionary<int, IList<MinMaxValueNode>> nodesByMember in values.Values)
			{
				foreach (IList<MinMaxValueNode> memberNodes in nodesByMember.Values)
				{
					foreach (MinMaxValueNode node in memberNodes)
					{
						MemberPart2D member;
						if (!allMembers.TryGetValue(node.TSMember.Id, out member))
						{
							member = result.GetElements().OfType<MemberPart2D>().FirstOrDefault((MemberPart2D x) => x.Id == node.TSMember.Id);
							if (member != null)
							{
								allMembers[node.TSMember.Id] = member;
							}
						}
						if (member != null)
						{
							node.SetPart(member);
						}
					}
				}
			}
		}

		/// <summary>
		/// Returns null while no result is attached; otherwise a list of at most two nodes.
		/// </summary>
		private IEnumerable<MinMaxValueNode> GetMinMaxValueNodes(IDictionary<NodeValue, IDictionary<int, IList<MinMaxValueNode>>> storage, NodeValuePredicate calculateValues, NodeValue value, IEnumerable<MemberPart2D> members)
		{
			if (result == null)
			{
				return null;
			}
			List<MinMaxValueNode> extremes = new List<MinMaxValueNode>();
			// Only missing quantities are computed. A quantity the predicate does not handle stays
			// absent, so it is retried on every call.
			if (!storage.ContainsKey(value))
			{
				calculateValues(value);
			}
			IDictionary<int, IList<MinMaxValueNode>> nodesByMember;
			if (storage.TryGetValue(value, out nodesByMember))
			{
				List<int> memberIds = null;
				if (members != null)
				{
					memberIds = members.Select((MemberPart2D m) => m.Id).ToList();
				}
				MinMaxValueNode maxNode = null;
				MinMaxValueNode minNode = null;
				// memberIds is null when no filter was given, and the null-coalescing true then
				// keeps every member.
				foreach (KeyValuePair<int, IList<MinMaxValueNode>> memberEntry in nodesByMember.Where((KeyValuePair<int, IList<MinMaxValueNode>> kvp) => memberIds?.Contains(kvp.Key) ?? true))
				{
					IEnumerable<MinMaxValueNode> maximumNodes = memberEntry.Value.Where((MinMaxValueNode node) => node.Maximum);
					IEnumerable<MinMaxValueNode> minimumNodes = memberEntry.Value.Where((MinMaxValueNode node) => node.Minimum);
					// The 1E-10 tolerance keeps the first node found on near ties: with a current
					// maximum of 5.0, a candidate of 5.00000000005 does not replace it.
					foreach (MinMaxValueNode maximumNode in maximumNodes)
					{
						if (maxNode == null)
						{
							maxNode = maximumNode;
						}
						else if (maximumNode.Value > maxNode.Value + 1E-10)
						{
							maxNode = maximumNode;
						}
					}
					foreach (MinMaxValueNode minimumNode in minimumNodes)
					{
						if (minNode == null)
						{
							minNode = minimumNode;
						}
						else if (minimumNode.Value < minNode.Value - 1E-10)
						{
							minNode = minimumNode;
						}
					}
				}
				// The chosen nodes come from the cache, so copies are retagged here and the cached
				// entries keep their own flags.
				if (minNode != maxNode)
				{
					if (minNode != null && minNode.IsExtreme)
					{
						minNode = minNode.Clone();
						minNode.SetMinMax(MinMax.Min);
					}
					if (maxNode != null && maxNode.IsExtreme)
					{
						maxNode = maxNode.Clone();
						maxNode.SetMinMax(MinMax.Max);
					}
				}
				if (minNode != null)
				{
					extremes.Add(minNode);
				}
				// When one node is both minimum and maximum, as when a single member has one node,
				// it is returned once.
				if (minNode != maxNode && maxNode != null)
				{
					extremes.Add(maxNode);
				}
			}
			return extremes;
		}

		private bool CalculateValues(NodeValue value)
		{
			return CalculateNodeValue(value);
		}

		/// <summary>
		/// Only NodeValue.U is computed. It skips Wall2D parts whose IsWall is true; other parts,
		/// including Wall2D with IsWall false, are kept.
		/// </summary>
		private bool CalculateNodeValue(NodeValue value)
		{
			if (value == NodeValue.U)
			{
				return FillMinMaxNodalValues(GetMembers().Where((MemberPart2D m) => !(m is Wall2D) || !((Wall2D)m).IsWall));
			}
			return false;
		}

		private IEnumerable<MemberPart2D> GetMembers()
		{
			return result.GetElements().OfType<MemberPart2D>().ToList();
		}

		/// <summary>
		/// Member nodes and interpolated nodes are concatenated when both exist. A member with
		/// neither gets no entry and ends up with no cached extremes.
		/// </summary>
		private bool FillMinMaxNodalValues(IEnumerable<MemberPart2D> members)
		{
			Dictionary<MemberPart2D, List<ResultNode>> nodesByMember = new Dictionary<MemberPart2D, List<ResultNode>>();
			foreach (MemberPart2D member in members)
			{
				IEnumerable<ResultNode> memberNodes = result.GetMemberNodes(member, index);
				IEnumerable<ResultNode> interpolNodes = result.GetMemberInterpolNodes(member, index);
				IEnumerable<ResultNode> allNodes = null;
				if (memberNodes != null)
				{
					allNodes = memberNodes;
					if (interpolNodes != null)
					{
						allNodes = allNodes.Concat(interpolNodes);
					}
				}
				else
				{
					allNodes = interpolNodes;
				}
				if (allNodes != null)
				{
					nodesByMember.Add(member, allNodes.ToList());
				}
			}
			// U is the length of the vector built from the node's first two components: components
			// 3 and 4 give 5.
			List<NodeValueSelector> selectors = new List<NodeValueSelector>();
			selectors.Add(new NodeValueSelector
			{
				Value = NodeValue.U,
				Selector = (ResultNode rn) => (float)new Vector(rn[0], rn[1]).Length
			});
			return FillMinMaxValues(members, nodesByMember, selectors);
		}

		/// <summary>
		/// Works in two passes. First it finds per-member minimum and maximum nodes for every
		/// selector, then it copies them into nodeValues for each member of members that has both.
		/// </summary>
		private bool FillMinMaxValues(IEnumerable<MemberPart2D> members, IDictionary<MemberPart2D, List<ResultNode>> membersWithNodes, List<NodeValueSelector> valueNodes)
		{
			Dictionary<NodeValue, IDictionary<int, MinMaxValueNode>> newGlobalMinimums = new Dictionary<NodeValue, IDictionary<int, MinMaxValueNode>>();
			Dictionary<NodeValue, IDictionary<int, MinMaxValueNode>> newGlobalMaximums = new Dictionary<NodeValue, IDictionary<int, MinMaxValueNode>>();
			foreach (KeyValuePair<MemberPart2D, List<ResultNode>> memberEntry in membersWithNodes)
			{
				MemberPart2D member = memberEntry.Key;
				int id = member.Id;
				List<ResultNode> nodes = memberEntry.Value;
				foreach (ResultNode node in nodes)
				{
					// The location is resolved at most once per node and shared by the minimum and
					// maximum nodes created from it.
					Point location = default(Point);
					bool locationFound = false;
					foreach (NodeValueSelector valueNode in valueNodes)
					{
						float nodeValue = valueNode.Selector(node);
						if (!newGlobalMinimums.TryGetValue(valueNode.Value, out var minimums))
						{
							minimums = new Dictionary<int, MinMaxValueNode>();
							newGlobalMinimums.Add(valueNode.Value, minimums);
						}
						bool isNewMin = !minimums.ContainsKey(id);
						// A value lower by more than 1E-10 replaces the stored minimum; equal
						// values keep the earlier node.
						if (!isNewMin && minimums[id].Value > nodeValue + 1E-10)
						{
							minimums[id].SetMinMax(MinMax.Max);
							isNewMin = true;
						}
						bool minCreated = false;
						if (isNewMin)
						{
							if (!locationFound)
							{
								location = GetLocationPointFor(node.PositionX, node.PositionY);
								locationFound = true;
							}
							minimums[id] = new MinMaxValueNode(member, MinMax.Min, location, nodeValue, valueNode.Value, node.PositionX, node.PositionY, index);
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
							maximums[id].SetMinMax(MinMax.Min);
							isNewMax = true;
						}
						// The first node of a member creates both entries at once. One object
						// tagged MinMax then serves as minimum and maximum until a later value
						// separates them.
						if (isNewMax)
						{
							if (minCreated)
							{
								minimums[id].SetMinMax(MinMax.MinMax);
								maximums[id] = minimums[id];
							}
							else
							{
								if (!locationFound)
								{
									location = GetLocationPointFor(node.PositionX, node.PositionY);
									locationFound = true;
								}
								maximums[id] = new MinMaxValueNode(member, MinMax.Max, location, nodeValue, valueNode.Value, node.PositionX, node.PositionY, index);
							}
						}
					}
				}
			}
			foreach (NodeValueSelector valueSelector in valueNodes)
			{
				if (!nodeValues.TryGetValue(valueSelector.Value, out var storedNodes))
				{
					storedNodes = new Dictionary<int, IList<MinMaxValueNode>>();
					nodeValues.Add(valueSelector.Value, storedNodes);
				}
				else
				{
					// Entries are cleared rather than replaced, so the dictionary object stays the
					// same and members absent from this run drop out.
					storedNodes.Clear();
				}
				if (newGlobalMinimums.ContainsKey(valueSelector.Value) && newGlobalMaximums.ContainsKey(valueSelector.Value))
				{
					IDictionary<int, MinMaxValueNode> partMinimums = newGlobalMinimums[valueSelector.Value];
					IDictionary<int, MinMaxValueNode> partMaximums = newGlobalMaximums[valueSelector.Value];
					foreach (MemberPart2D part in members)
					{
						int partId = part.Id;
						if (!partMinimums.ContainsKey(partId) || !partMaximums.ContainsKey(partId))
						{
							continue;
						}
						// Reference equality means no node ever beat the first one in either
						// direction, so the member stores a single MinMax node.
						if (partMinimums[partId] == partMaximums[partId])
						{
							partMinimums[partId].SetMinMax(MinMax.MinMax);
							storedNodes[partId] = new List<MinMaxValueNode> { partMinimums[partId] };
						}
						else
						{
							storedNodes[partId] = new List<MinMaxValueNode>
							{
								partMinimums[partId],
								partMaximums[partId]
							};
						}
					}
				}
			}
			// Persists the result after the cache is filled; the method reports true even when no
			// member had nodes.
			result.SaveResult();
			return true;
		}

		/// <summary>
		/// When vertex is true the Id is looked up among mesh nodes, otherwise among model
		/// vertices. An unknown Id in either case gives default(Point), the origin.
		/// </summary>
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

		/// <summary>
		/// ToDictionary throws if two vertices share an ID.
		/// </summary>
		private IDictionary<int, IVertex> GetVertices()
		{
			if (vertices == null)
			{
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

		/// <summary>
		/// Used as the compute step by GetMinMaxValueNodes; its boolean return value is ignored
		/// there, and the cache is checked again afterwards.
		/// </summary>
		private delegate bool NodeValuePredicate(NodeValue value);
	}
}
