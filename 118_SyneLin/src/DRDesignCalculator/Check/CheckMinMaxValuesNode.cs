/*
 * Finds and caches, per load, result name and member part, the smallest and largest design values
 * of the internal forces at the nodes of a 2D member. CollectMinMaxNodes reads a load on first
 * request: the nested Calculate overload pulls node and point results from the calculation result,
 * FillNodeValues turns each result node into a design value, and the per-value CalculateMinMax
 * keeps running extremes per part. The extremes are stored in nodeValues, and CollectMinMaxNodes
 * or the static MergeMinMaxNodes then reduce them to at most two nodes per result name.
 * FindMinMaxNode re-reads one stored node. Refresh must be called with a result after
 * deserialization, because the result is not serialized.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using AnalysisModel;
using CI.Geometry3D;
using SyneLin.DRDesign;
using SyneLin.DRDesignCalculator.Result;

namespace SyneLin.DRDesignCalculator.Check
{
	/// <summary>
	/// Calculates and store min max values of internal forces for member
	/// </summary>
	[System.Serializable]
	class CheckMinMaxValuesNode
	{
		/// <summary>
		/// Not serialized, so after deserialization it is null until Refresh receives a new result;
		/// every read of results, parts and vertices goes through it.
		/// </summary>
		[System.NonSerialized]
		private DRDResult resultNode;

		/// <summary>
		/// Index of the node.
		/// </summary>
		private int index;

		/// <summary>
		/// Internal forces in all combinations.
		/// </summary>
		private IDictionary<CheckValueNode, IDictionary<string, IDictionary<int, IList<CheckMinMaxValueNode>>>> nodeValues;

		/// <summary>
		/// Lazy vertex cache built on first use by VerticesComplete. It is not serialized and is
		/// cleared when Refresh swaps the result, so it is rebuilt from the new result.
		/// </summary>
		[System.NonSerialized]
		private IDictionary<int, IVertex> m_vertexInformationComplete;

		/// <summary>
		/// Initializes a new instance of the <see cref="CheckMinMaxValuesNode"/> class.
		/// </summary>
		/// <param name="resultNode">The calculation result.</param>
		/// <param name="index">The node index.</param>
		public CheckMinMaxValuesNode(DRDResult resultNode, int index)
		{
			// Loads are matched as keys through CheckValueNodeEquality rather than by reference,
			// so an equal load object finds the values cached for another instance.
			this.nodeValues = new Dictionary<CheckValueNode, IDictionary<string, IDictionary<int, IList<CheckMinMaxValueNode>>>>(new CheckValueNodeEquality());
			this.resultNode = resultNode;
			this.index = index;
		}

		/// <summary>
		/// Nesting is load, then result name, then member part index, then the extreme nodes of
		/// that part (one node flagged MinMax, or a minimum followed by a maximum).
		/// </summary>
		internal IDictionary<CheckValueNode, IDictionary<string, IDictionary<int, IList<CheckMinMaxValueNode>>>> Values
		{
			get
			{
				return this.nodeValues;
			}
		}

		/// <summary>
		/// The index is also the result step: it is passed to the result readers and compared with
		/// the nonlinear limit subcase indices.
		/// </summary>
		internal int Index
		{
			get
			{
				return this.index;
			}
		}

		/// <summary>
		/// Gets the max min.
		/// </summary>
		/// <param name="load">The load.</param>
		/// <param name="partsList">The list of member parts.</param>
		/// <returns></returns>
		public IDictionary<string, IEnumerable<CheckMinMaxValueNode>> CollectMinMaxNodes(CheckValueNode load, IEnumerable<MemberPart2D> partsList)
		{
			// The extremes of a load are read and stored by CalculateLoad the first time that load
			// is requested; later calls reuse the stored values.
			return this.CollectMinMaxNodes(this.nodeValues, new ValueFilter(this.CalculateLoad), load, partsList);
		}

		/// <summary>
		/// Gets only one max min.
		/// </summary>
		/// <param name="value">What is the value that we searching for.</param>
		/// <param name="key">What is the type of search value.</param> 
		/// <returns>It returns searched node</returns>
		public CheckMinMaxValueNode FindMinMaxNode(CheckValueNode value, CheckMinMaxValueNode key)
		{
			return this.GetOnlyOneMaxMin(value, key);
		}

		/// <summary>
		/// After removal, the next CollectMinMaxNodes call for this load reads the results again.
		/// </summary>
		public void RemoveNodeValues(CheckValueNode load)
		{
			this.nodeValues.Remove(load);
		}

		/// <summary>
		/// Refreshes the member parts of the stored values.
		/// </summary>
		/// <param name="resultNode">The new calculation result, if any.</param>
		public void Refresh(DRDResult resultNode = null)
		{
			// With no new result only the parts are re-linked; with one, the vertex cache is
			// dropped because it was built from the old result's vertices.
			if (resultNode != null)
			{
				this.resultNode = resultNode;
				this.m_vertexInformationComplete = null;
			}

			// Starts empty on each refresh, so parts are looked up in the current model rather
			// than reused from an earlier refresh.
			IDictionary<int, MemberPart2D> parts = new Dictionary<int, MemberPart2D>();
			this.Calculate(this.nodeValues, parts);
		}

		/// <summary>
		/// Assigns the member parts to the stored values.
		/// </summary>
		/// <param name="nodeValues">The stored values.</param>
		/// <param name="parts">Already found member parts by their index.</param>
		private void Calculate(IDictionary<CheckValueNode, IDictionary<string, IDictionary<int, IList<CheckMinMaxValueNode>>>> nodeValues, IDictionary<int, MemberPart2D> parts)
		{
			// Walks every stored node of every load, result name and part and hands it the model
			// part with the same index.
			foreach (var comb in nodeValues.Values)
			{
				foreach (var mat in comb.Values)
				{
					foreach (var node in mat.Values)
					{
						foreach (var value in node)
						{
							MemberPart2D searchedPart;
							// The lookup cache means each distinct part index costs one search of
							// the member parts, however many nodes share it.
							if (!parts.TryGetValue(value.Index, out searchedPart))
							{
								searchedPart = this.resultNode.Model2D.Member.Parts.OfType<MemberPart2D>().FirstOrDefault(mp => mp.Index == value.Index);
								if (searchedPart != null)
								{
									parts.Add(value.Index, searchedPart);
								}
							}

							// When no part with that index exists any more, the node keeps
							// whatever part it had before.
							if (searchedPart != null)
							{
								value.SetPart(searchedPart);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Gets the max min base on specific rule.
		/// </summary>
		/// <param name="nodeValues">The node values.</param>
		/// <param name="filter">Calculates the values of a load which is not in the list.</param>
		/// <param name="load">The load.</param>
		/// <param name="partsList">The member part list.</param>
		/// <returns></returns>
		private IDictionary<string, IEnumerable<CheckMinMaxValueNode>> CollectMinMaxNodes(IDictionary<CheckValueNode, IDictionary<string, IDictionary<int, IList<CheckMinMaxValueNode>>>> nodeValues, ValueFilter filter, CheckValueNode load, IEnumerable<MemberPart2D> partsList)
		{
			// Without load mapping, null is returned rather than an empty dictionary, and nothing
			// is calculated or cached.
			if (!this.resultNode.LoadMapping)
			{
				return null;
			}

			// If load case is not in the list, calculate it.
			if (!nodeValues.ContainsKey(load))
			{
				// The bool returned by the filter is not checked; when calculation stores nothing,
				// TryGetValue below fails and an empty dictionary is returned.
				filter(load);
			}

			// Create output list.
			IDictionary<string, IEnumerable<CheckMinMaxValueNode>> maxMin = new Dictionary<string, IEnumerable<CheckMinMaxValueNode>>();

			IDictionary<string, IDictionary<int, IList<CheckMinMaxValueNode>>> loadAll;
			if (nodeValues.TryGetValue(load, out loadAll))
			{
				// A null parts list means no filter, so every stored part takes part in the
				// search.
				var ids = partsList == null ? (IList<int>)null : partsList.Select(p => p.Index).ToList();
				// Cycle all thrusts.
				foreach (var result in loadAll)
				{
					var values = new List<CheckMinMaxValueNode>();
					// Despite the names, negMax collects the largest value among nodes flagged as
					// maximum and posMax the smallest among nodes flagged as minimum.
					CheckMinMaxValueNode negMax = null; 
					CheckMinMaxValueNode posMax = null;

					// Cycle all extreme values based on selected thrust.
					foreach (var dep in result.Value.Where(pair => { return ids == null || ids.Contains(pair.Key); }))
					{
						// Only a strictly greater value (by more than 1e-10) replaces the current
						// candidate, so among equal values the first one met is kept.
						foreach (var item in dep.Value.Where(node => { return node.IsMaximum; })) // Max value search
						{
							if (negMax == null)
							{
								negMax = item;
							}
							else if (IsValueGreater(item.Value, negMax.Value, 1e-10))
							{
								negMax = item;
							}
						}

						// For example, minima 2.0, 1.0 and 1.0 + 5e-11 leave the node with 1.0,
						// because the last one is not lower by more than 1e-10.
						foreach (var item in dep.Value.Where(node => { return node.IsMinimum; })) // Min value search
						{
							if (posMax == null)
							{
								posMax = item;
							}
							else if (IsValueLower(item.Value, posMax.Value, 1e-10))
							{
								posMax = item;
							}
						}
					}

					// When both searches end on the same MinMax node, it is returned once;
					// otherwise a winner that carries both flags is replaced by a new node built
					// from it, which leaves the stored node untouched.
					if (posMax != negMax)
					{
						if (posMax != null)
						{
							if (posMax.IsMaximum)
							{
								posMax = new CheckMinMaxValueNode(posMax);
							}
						}

						if (negMax != null && negMax.IsMinimum)
						{
							negMax = new CheckMinMaxValueNode(negMax);
						}
					}

					if (posMax != null)
					{
						values.Add(posMax);
					}

					// The minimum always comes first in the list and the maximum second; a shared
					// node appears only once.
					if (posMax != negMax && negMax != null)
					{
						values.Add(negMax);
					}

					// Every result name of the load gets an entry, even an empty list when no part
					// passed the filter.
					maxMin.Add(result.Key, values);
				}
			}

			return maxMin;
		}

		// If there are several extreme values of the load (e.g. moments My), take the one with the largest value
		public static IEnumerable<CheckMinMaxValueNode> MergeMinMaxNodes(IList<IEnumerable<CheckMinMaxValueNode>> nodeValues)
		{
			CheckMinMaxValueNode negMax = null; 
			CheckMinMaxValueNode posMax = null;

			foreach (var item in nodeValues)
			{
				// Max value search
				var positiveItems = item.Where(node => { return node.IsMaximum; });
				var negativeItems = item.Where(node => { return node.IsMinimum; });

				foreach (var posItem in positiveItems)
				{
					if (negMax == null)
					{
						negMax = posItem;
					}
					else if (IsValueGreater(posItem.Value, negMax.Value, 1e-10))
					{
						negMax = posItem;
					}
				}

				foreach (var negItem in negativeItems) // Min value search
				{
					if (posMax == null)
					{
						posMax = negItem;
					}
					else if (IsValueLower(negItem.Value, posMax.Value, 1e-10))
					{
						posMax = negItem;
					}
				}
			}

			// As in CollectMinMaxNodes, a winner that carries both flags is replaced by a new node
			// built from it only when the two winners differ.
			if (posMax != negMax)
			{
				if (posMax != null && posMax.IsMaximum)
				{
					posMax = new CheckMinMaxValueNode(posMax);
				}

				if (negMax != null)
				{
					if (negMax.IsMinimum)
					{
						negMax = new CheckMinMaxValueNode(negMax);
					}
				}
			}

			var values = new List<CheckMinMaxValueNode>();
			if (posMax != null)
			{
				values.Add(posMax);
			}

			if (posMax != negMax && negMax != null)
			{
				values.Add(negMax);
			}

			// An empty input or input without flagged nodes gives an empty list.
			return values;
		}

		private bool CalculateLoad(CheckValueNode load)
		{
			return this.CalculateForWalls(load);
		}

		private bool CalculateForWalls(CheckValueNode load)
		{
			IEnumerable<MemberPart2D> walls = this.GetWallParts();
			// Wall parts that are openings are left out; since GetWallParts returns only Wall2D
			// parts, the first half of the condition never admits a non-wall part.
			return this.CalculateMaxMin(load, walls.Where(part => !(part is Wall2D) || !(part as Wall2D).IsOpening));
		}

		private IEnumerable<MemberPart2D> GetWallParts()
		{
			// ToList makes the part list a snapshot, so it is enumerated several times without
			// querying the model again.
			return this.resultNode.Model2D.Member.Parts.OfType<Wall2D>().ToList();
		}

		/// <summary>
		/// Reads the results of the load for the given member parts or part entries.
		/// </summary>
		private void Calculate(CheckValueNode load, IEnumerable<MemberPart2D> partsList, IEnumerable<PartEntry> partEntries,
			out IDictionary<ResultNodeReader.ResultType, List<ResultNode>> memDispl,
			out IDictionary<ResultNodeReader.ResultType, List<ResultNode>> memDisplLimit,
			out IDictionary<ResultPointReader.ResultType, List<ResultNode>> pointDispl,
			out IDictionary<ResultPointReader.ResultType, List<ResultNode>> pointDisplLimit)
		{
			// Each result name maps to a reader result type and an int; names with a null entry
			// are skipped, and the results are read once per distinct result type.
			IDictionary<string, Tuple<ResultNodeReader.ResultType, int>> nodeResults = load.NodeResults;
			var nodeTypes = new List<Tuple<ResultNodeReader.ResultType, IList<Tuple<string, int>>>>();
			IDictionary<string, Tuple<ResultPointReader.ResultType, int>> pointResults = load.PointResults;
			var pointTypes = new List<Tuple<ResultPointReader.ResultType, IList<Tuple<string, int>>>>();

			foreach (var group in nodeResults.Where(pair => pair.Value != null).GroupBy(pair => pair.Value.Item1))
			{
				IList<Tuple<string, int>> items = new List<Tuple<string, int>>();
				foreach (var pair in group)
				{
					items.Add(Tuple.Create(pair.Key, pair.Value.Item2));
				}

				nodeTypes.Add(Tuple.Create(group.Key, items));
			}

			foreach (var group in pointResults.Where(pair => pair.Value != null).GroupBy(pair => pair.Value.Item1))
			{
				IList<Tuple<string, int>> items = new List<Tuple<string, int>>();
				foreach (var pair in group)
				{
					items.Add(Tuple.Create(pair.Key, pair.Value.Item2));
				}

				pointTypes.Add(Tuple.Create(group.Key, items));
			}

			// The limit dictionaries stay null unless a limit subcase exists before this step, or
			// they alias the current results when the limit is this step.
			memDispl = new Dictionary<ResultNodeReader.ResultType, List<ResultNode>>();
			memDisplLimit = null;
			pointDispl = new Dictionary<ResultPointReader.ResultType, List<ResultNode>>();
			pointDisplLimit = null;

			int limitIndex = -1;
			// For example, limit subcases {3, 7}: at index 5 the limit is 3 and is read
			// separately; at index 3 the limit is this step itself; at index 2 there is no limit
			// at all.
			if (load.IsNonlinear)
			{
				// The result is cast to the nonlinear interface for every nonlinear load, so such
				// loads expect a result that implements IDRDResultNonLinear.
				IEnumerable<int> limitSubCases = (this.resultNode as IDRDResultNonLinear).GetSubCaseIndices(SubCaseType.Limit);
				if (limitSubCases.Any())
				{
					int firstLimit = limitSubCases.Min();
					if (firstLimit <= this.index)
					{
						limitIndex = firstLimit;
					}

					if (firstLimit < this.index)
					{
						memDisplLimit = new Dictionary<ResultNodeReader.ResultType, List<ResultNode>>();
						pointDisplLimit = new Dictionary<ResultPointReader.ResultType, List<ResultNode>>();
					}
				}
			}

			// Results at the limit step are read only when it lies strictly before this step; the
			// equal case is covered by aliasing at the end.
			bool readLimit = limitIndex > -1 && limitIndex < this.index;

			if (partEntries != null)
			{
				// With part entries, wall entries feed the node results and the other entries feed
				// the point results, and parts are not used.
				IEnumerable<int> wallIndices = partEntries.Where(entry => entry.IsWall).Select(entry => entry.PartIndex);
				IEnumerable<int> otherIndices = partEntries.Where(entry => !entry.IsWall).Select(entry => entry.PartIndex);

				foreach (var nodeType in nodeTypes)
				{
					AddResults(memDispl, nodeType.Item1, this.resultNode.ReadNodeResults(nodeType.Item1, wallIndices, this.index));
					if (readLimit)
					{
						AddResults(memDisplLimit, nodeType.Item1, this.resultNode.ReadNodeResults(nodeType.Item1, wallIndices, limitIndex));
					}
				}

				foreach (var pointType in pointTypes)
				{
					AddResults(pointDispl, pointType.Item1, this.resultNode.ReadPointResults(pointType.Item1, otherIndices, this.index));
					if (readLimit)
					{
						AddResults(pointDisplLimit, pointType.Item1, this.resultNode.ReadPointResults(pointType.Item1, otherIndices, limitIndex));
					}
				}
			}
			else
			{
				// Without part entries, both node and point results are read for every part, and
				// each part's results are appended to the same per-type lists.
				foreach (MemberPart2D part in partsList)
				{
					foreach (var nodeType in nodeTypes)
					{
						AddResults(memDispl, nodeType.Item1, this.resultNode.ReadNodeResults(nodeType.Item1, part, this.index));
						if (readLimit)
						{
							AddResults(memDisplLimit, nodeType.Item1, this.resultNode.ReadNodeResults(nodeType.Item1, part, limitIndex));
						}
					}

					foreach (var pointType in pointTypes)
					{
						AddResults(pointDispl, pointType.Item1, this.resultNode.ReadPointResults(pointType.Item1, part, this.index));
						if (readLimit)
						{
							AddResults(pointDisplLimit, pointType.Item1, this.resultNode.ReadPointResults(pointType.Item1, part, limitIndex));
						}
					}
				}
			}

			// Aliasing makes the limit values of each node the same objects as its current values
			// when the first limit subcase is this step.
			if (limitIndex == this.index)
			{
				memDisplLimit = memDispl;
				pointDisplLimit = pointDispl;
			}

			// Appends to one list per result type, so the lists of all types must stay in the same
			// node order for index-based pairing downstream.
			void AddResults<TResultType>(IDictionary<TResultType, List<ResultNode>> target, TResultType resultType, IEnumerable<ResultNode> nodes)
			{
				// A reader returning null adds nothing and creates no list for that type.
				if (nodes == null)
				{
					return;
				}

				List<ResultNode> list;
				if (!target.TryGetValue(resultType, out list))
				{
					list = new List<ResultNode>();
					target.Add(resultType, list);
				}

				list.AddRange(nodes);
			}
		}

		private bool CalculateMaxMin(CheckValueNode load, IEnumerable<MemberPart2D> partsList)
		{
			IDictionary<ResultNodeReader.ResultType, List<ResultNode>> memDispl;
			IDictionary<ResultNodeReader.ResultType, List<ResultNode>> memDisplLimit;
			IDictionary<ResultPointReader.ResultType, List<ResultNode>> pointDispl;
			IDictionary<ResultPointReader.ResultType, List<ResultNode>> pointDisplLimit;

			this.Calculate(load, partsList, null, out memDispl, out memDisplLimit, out pointDispl, out pointDisplLimit);
			// The design value needs the calculation case from the nonlinear interface, so the
			// result is expected to implement it here too.
			DRCalcCase calcCase = (this.resultNode as IDRDResultNonLinear).CalcCase;
			return this.FillNodeValues(partsList, memDispl, memDisplLimit, pointDispl, pointDisplLimit, load, calcCase);
		}

		private bool FillNodeValues(IEnumerable<MemberPart2D> partsList, IDictionary<ResultNodeReader.ResultType, List<ResultNode>> memDispl, IDictionary<ResultNodeReader.ResultType, List<ResultNode>> memDisplLimit, IDictionary<ResultPointReader.ResultType, List<ResultNode>> pointDispl, IDictionary<ResultPointReader.ResultType, List<ResultNode>> pointDisplLimit, CheckValueNode loadValue, DRCalcCase calcCase)
		{
			// No node results means nothing is stored for the load, so a later request reads it
			// again.
			if (memDispl == null || memDispl.Count == 0)
			{
				return false;
			}

			IDRModel2D model = this.resultNode.Model2D;
			// Both maps go from vertex id to the keys of the element groups that contain it; these
			// keys are compared with part indices, so the groups are keyed by part index.
			IDictionary<int, HashSet<int>> vertexElements = this.GetVertexElements();
			IDictionary<int, HashSet<int>> polyVertexElements = this.GetPolyVertexElements();
			IEnumerable<string> keys = loadValue.ResultNames;
			var memberNodeValues = new Dictionary<string, IDictionary<int, CheckMinMaxValueNode>>();
			var memberLimitNodeValues = new Dictionary<string, IDictionary<int, CheckMinMaxValueNode>>();

			// The first result type drives the loop, and index i picks the same node from every
			// other type, which relies on all types listing the nodes in the same order.
			var type = memDispl.Keys.First();
			for (int i = 0; i < memDispl[type].Count; i++)
			{
				ResultNode node = memDispl[type][i];
				// Each node number has to be in the map and to belong to a part, because the entry
				// and the found part are used without a check.
				MemberPart2D member = model.Member.Parts.OfType<MemberPart2D>().FirstOrDefault(part => vertexElements[node.NodeNo].Contains(part.Index));
				int partIndex = member.Index;
				IDictionary<ResultNodeReader.ResultType, ResultNode> values = new Dictionary<ResultNodeReader.ResultType, ResultNode>();
				IDictionary<ResultNodeReader.ResultType, ResultNode> limitValues = null;
				foreach (var resultType in memDispl.Keys)
				{
					values.Add(resultType, memDispl[resultType][i]);
				}

				if (loadValue.IsNonlinear && memDisplLimit != null)
				{
					limitValues = new Dictionary<ResultNodeReader.ResultType, ResultNode>();
					foreach (var resultType in memDisplLimit.Keys)
					{
						limitValues.Add(resultType, memDisplLimit[resultType][i]);
					}
				}

				Point position = this.GetNodeCoord(node.NodeNo, node.IsWall);
				// One design value per node is computed from all result types together, with the
				// limit values added for nonlinear loads.
				double value = loadValue.GetDesignValue(values, limitValues, member, model, calcCase);
				foreach (string key in keys)
				{
					// Every result name receives the same design value, but CalculateMinMax
					// replaces it by the load's named deformation value when the name is not
					// empty.
					this.CalculateMinMax(memberNodeValues, memberLimitNodeValues, key, value, loadValue, partIndex, position, member, node);
				}
			}

			if (pointDispl != null)
			{
				if (pointDispl.Count > 0)
				{
					var pointType = pointDispl.Keys.First();
					for (int i = 0; i < pointDispl[pointType].Count; i++)
					{
						ResultNode node = pointDispl[pointType][i];
						// Point results are matched to parts through every vertex of the polygon
						// elements, not only their first vertex.
						MemberPart2D member = model.Member.Parts.OfType<MemberPart2D>().FirstOrDefault(part => polyVertexElements[node.NodeNo].Contains(part.Index));
						int partIndex = member.Index;
						IDictionary<ResultPointReader.ResultType, ResultNode> values = new Dictionary<ResultPointReader.ResultType, ResultNode>();
						IDictionary<ResultPointReader.ResultType, ResultNode> limitValues = null;
						foreach (var resultType in pointDispl.Keys)
						{
							values.Add(resultType, pointDispl[resultType][i]);
						}

						if (loadValue.IsNonlinear && pointDisplLimit != null)
						{
							limitValues = new Dictionary<ResultPointReader.ResultType, ResultNode>();
							foreach (var resultType in pointDisplLimit.Keys)
							{
								limitValues.Add(resultType, pointDisplLimit[resultType][i]);
							}
						}

						Point position = this.GetNodeCoord(node.NodeNo, node.IsWall);
						double value = loadValue.GetDesignValue(values, limitValues, member, model, calcCase);
						foreach (string key in keys)
						{
							this.CalculateMinMax(memberNodeValues, memberLimitNodeValues, key, value, loadValue, partIndex, position, member, node);
						}
					}
				}
			}

			IDictionary<string, IDictionary<int, IList<CheckMinMaxValueNode>>> loadValues;
			// Any values stored earlier for this load are replaced, not merged with the new ones.
			if (this.nodeValues.TryGetValue(loadValue, out loadValues))
			{
				loadValues.Clear();
			}
			else
			{
				loadValues = new Dictionary<string, IDictionary<int, IList<CheckMinMaxValueNode>>>();
				this.nodeValues.Add(loadValue, loadValues);
			}

			foreach (string key in keys)
			{
				IDictionary<int, IList<CheckMinMaxValueNode>> partValues;
				if (loadValues.TryGetValue(key, out partValues))
				{
					partValues.Clear();
				}
				else
				{
					partValues = new Dictionary<int, IList<CheckMinMaxValueNode>>();
					loadValues.Add(key, partValues);
				}

				// A result name whose values were all NaN gets an empty part dictionary.
				if (memberNodeValues.ContainsKey(key))
				{
					if (memberLimitNodeValues.ContainsKey(key))
					{
						IDictionary<int, CheckMinMaxValueNode> minValues = memberNodeValues[key];
						IDictionary<int, CheckMinMaxValueNode> maxValues = memberLimitNodeValues[key];
						foreach (MemberPart2D part in partsList)
						{
							int partIndex = part.Index;
							// Only parts of partsList with both a minimum and a maximum are
							// stored; parts without results are left out.
							if (minValues.ContainsKey(partIndex) && maxValues.ContainsKey(partIndex))
							{
								// A node that is both minimum and maximum, for example the only
								// value of a part, is stored once with the MinMax flag.
								if (minValues[partIndex] == maxValues[partIndex])
								{
									minValues[partIndex].SetMinMax(MinMax.MinMax);
									partValues.Add(partIndex, new List<CheckMinMaxValueNode>() { minValues[partIndex] });
								}
								else
								{
									partValues.Add(partIndex, new List<CheckMinMaxValueNode>() { minValues[partIndex], maxValues[partIndex] });
								}
							}
						}
					}
				}
			}

			// The result is saved each time a load is filled, so the stored extremes are written
			// with it.
			this.resultNode.SaveResult();
			return true;
		}

		private static bool IsValueLower(double value1, double value2, double dEps)
		{
			// Strict test with tolerance: value1 counts as lower only if it is below value2 by
			// more than dEps, so 1.0 against 1.0 + 5e-11 with dEps 1e-10 is not lower.
			double dDif = value1 - value2;

			bool isSmaller = false;
			if (dDif < -dEps)
			{
				isSmaller = true;
			}

			return isSmaller;
		}

		private static bool IsValueGreater(double value1, double value2, double dEps)
		{
			// Mirror of IsValueLower: value1 counts as greater only if it exceeds value2 by more
			// than dEps.
			double dDif = value1 - value2;

			bool isGreater = false;
			if (dDif > dEps)
			{
				isGreater = true;
			}

			return isGreater;
		}

		/// <summary>
		/// Recomputes the design value of the single node described by key, for the given load at
		/// this step, without touching the stored values.
		/// </summary>
		private CheckMinMaxValueNode GetOnlyOneMaxMin(CheckValueNode loadValue, CheckMinMaxValueNode key)
		{
			int index = key.Index;
			MemberPart2D searchedPart = this.resultNode.Model2D.Member.Parts.FirstOrDefault(m => m.Index == index) as MemberPart2D;

			CheckValueNode loadCaseForCut = loadValue;
			List<MemberPart2D> memPOfLC = new List<MemberPart2D>();
			memPOfLC.Add(searchedPart);
			List<PartEntry> minmaxForSearch = new List<PartEntry>();
			// The entry's PartIndex receives the key's node number, so the readers are asked for
			// that one node; the part list passed along is ignored because entries are given.
			minmaxForSearch.Add(new PartEntry(key.NodeNo, key.IsWall));

			IDictionary<ResultNodeReader.ResultType, List<ResultNode>> memDispl;
			IDictionary<ResultNodeReader.ResultType, List<ResultNode>> memDisplLimit;

			IDictionary<ResultPointReader.ResultType, List<ResultNode>> pointDispl;
			IDictionary<ResultPointReader.ResultType, List<ResultNode>> pointDisplLimit;

			this.Calculate(loadCaseForCut, memPOfLC, minmaxForSearch, out memDispl, out memDisplLimit, out pointDispl, out pointDisplLimit);
			DRCalcCase calcCase = (this.resultNode as IDRDResultNonLinear).CalcCase;

			// Returns null when neither node nor point results contain the key's node.
			return this.CalculateMinMax(memDispl, memDisplLimit, pointDispl, pointDisplLimit, loadValue, key, calcCase);
		}

		private CheckMinMaxValueNode CalculateMinMax(IDictionary<ResultNodeReader.ResultType, List<ResultNode>> memDispl, IDictionary<ResultNodeReader.ResultType, List<ResultNode>> memDisplLimit, IDictionary<ResultPointReader.ResultType, List<ResultNode>> pointDispl, IDictionary<ResultPointReader.ResultType, List<ResultNode>> pointDisplLimit, CheckValueNode loadValue, CheckMinMaxValueNode newKey, DRCalcCase calcCase)
		{
			IDRModel2D model = this.resultNode.Model2D;
			if (memDispl != null)
			{
				if (memDispl.Count > 0)
				{
					var type = memDispl.Keys.First();

					// The node is found in the first result type by node number and wall flag, and
					// its position is then used to take the same node from every type.
					var displIndex = memDispl[type].FindIndex(resultNodeTemp =>
					{
						return resultNodeTemp.NodeNo == newKey.NodeNo && resultNodeTemp.IsWall == newKey.IsWall;
					});
					if (displIndex >= 0)
					{
						int partIndex = newKey.Index;
						Point position = newKey.Position;
						MemberPart2D member = model.Member.Parts.FirstOrDefault(m => m.Index == partIndex) as MemberPart2D;
						IDictionary<ResultNodeReader.ResultType, ResultNode> values = new Dictionary<ResultNodeReader.ResultType, ResultNode>();
						IDictionary<ResultNodeReader.ResultType, ResultNode> limitValues = null;
						foreach (var resultType in memDispl.Keys)
						{
							// The limit values are taken at the same position, so the limit lists
							// must be in the same order as the current ones.
							values.Add(resultType, memDispl[resultType][displIndex]);
						}

						if (loadValue.IsNonlinear && memDisplLimit != null)
						{
							limitValues = new Dictionary<ResultNodeReader.ResultType, ResultNode>();
							foreach (var resultType in memDisplLimit.Keys)
							{
								limitValues.Add(resultType, memDisplLimit[resultType][displIndex]);
							}
						}

						double value = loadValue.GetDesignValue(values, limitValues, member, model, calcCase);
						// The new node always carries the MinMax flag and an empty result name and
						// keeps the key's position and part.
						return new CheckMinMaxValueNode(member, MinMax.MinMax, position, value, string.Empty, loadValue.DeforEnum, newKey.NodeNo, newKey.IsWall, this.index);
					}
				}
			}

			if (pointDispl != null)
			{
				if (pointDispl.Count > 0)
				{
					// Checked only when the node results did not contain the node, so a node
					// present in both is taken from the node results.
					var type = pointDispl.Keys.First();

					var displIndex = pointDispl[type].FindIndex(resultNodeTemp =>
					{
						return resultNodeTemp.NodeNo == newKey.NodeNo && resultNodeTemp.IsWall == newKey.IsWall;
					});

					if (displIndex >= 0)
					{
						int partIndex = newKey.Index;
						Point position = newKey.Position;
						MemberPart2D member = model.Member.Parts.FirstOrDefault(m => m.Index == partIndex) as MemberPart2D;
						IDictionary<ResultPointReader.ResultType, ResultNode> values = new Dictionary<ResultPointReader.ResultType, ResultNode>();
						IDictionary<ResultPointReader.ResultType, ResultNode> limitValues = null;
						foreach (var resultType in pointDispl.Keys)
						{
							values.Add(resultType, pointDispl[resultType][displIndex]);
						}

						if (loadValue.IsNonlinear && pointDisplLimit != null)
						{
							limitValues = new Dictionary<ResultPointReader.ResultType, ResultNode>();
							foreach (var resultType in pointDisplLimit.Keys)
							{
								limitValues.Add(resultType, pointDisplLimit[resultType][displIndex]);
							}
						}

						double value = loadValue.GetDesignValue(values, limitValues, member, model, calcCase);
						return new CheckMinMaxValueNode(member, MinMax.MinMax, position, value, string.Empty, loadValue.DeforEnum, newKey.NodeNo, newKey.IsWall, this.index);
					}
				}
			}

			// Returned when the node is missing from both result sets or both are null or empty.
			return null;
		}

		/// <summary>
		/// Calculates the minimum and maximum interaction internal forces for the specific load.
		/// </summary>
		/// <param name="memberNodeValues">The minimum values by key and part index.</param>
		/// <param name="memberLimitNodeValues">The maximum values by key and part index.</param>
		/// <param name="key">The nodeValues sorting key.</param>
		/// <param name="val">The calculated value.</param>
		/// <param name="loadValue">The load which should be calculated.</param>
		private void CalculateMinMax(IDictionary<string, IDictionary<int, CheckMinMaxValueNode>> memberNodeValues,
											IDictionary<string, IDictionary<int, CheckMinMaxValueNode>> memberLimitNodeValues,
											string key, 
											double val, 
											CheckValueNode loadValue, 
											int id, 
											Point position, 
											MemberPart2D member, 
											ResultNode node)
		{
			// For a non-empty result name the passed value is thrown away and the load's named
			// deformation value is used instead, or NaN when the name is missing.
			if (!string.IsNullOrEmpty(key))
			{
				if (!loadValue.DeforEnum.TryGetValue(key, out val))
				{
					val = double.NaN;
				}
			}

			// fill min and max in members
			if (double.IsNaN(val))
			{
				return;
			}

			IDictionary<int, CheckMinMaxValueNode> memberLoadValues;
			if (!memberNodeValues.TryGetValue(key, out memberLoadValues))
			{
				memberLoadValues = new Dictionary<int, CheckMinMaxValueNode>();
				memberNodeValues.Add(key, memberLoadValues);
			}

			// Minimum tracking: a new value wins only if it is lower by more than 1e-10; the node
			// it displaces is flagged Max because it may still be held as the maximum.
			bool replace = !memberLoadValues.ContainsKey(id);
			if (!replace && IsValueGreater(memberLoadValues[id].Value, val, 1e-10))
			{
				memberLoadValues[id].SetMinMax(MinMax.Max);
				replace = true;
			}

			bool isMinimum = false;
			if (replace)
			{
				// For example, values 5 then 3 for one part: 5 becomes a shared MinMax node; 3
				// then replaces the minimum, and the 5 node, still the maximum, is flagged Max.
				memberLoadValues[id] = new CheckMinMaxValueNode(member, MinMax.Min, position, val, key, loadValue.DeforEnum, node.NodeNo, node.IsWall, this.index);
				isMinimum = true;
			}

			IDictionary<int, CheckMinMaxValueNode> memberLimitValues;
			if (!memberLimitNodeValues.TryGetValue(key, out memberLimitValues))
			{
				memberLimitValues = new Dictionary<int, CheckMinMaxValueNode>();
				memberLimitNodeValues.Add(key, memberLimitValues);
			}

			// Maximum tracking mirrors the minimum: the displaced node is flagged Min, which keeps
			// a shared MinMax node correct when it is still the minimum.
			replace = !memberLimitValues.ContainsKey(id);
			if (!replace && IsValueLower(memberLimitValues[id].Value, val, 1e-10))
			{
				memberLimitValues[id].SetMinMax(MinMax.Min);
				replace = true;
			}

			// When the same value has just become both minimum and maximum, one node flagged
			// MinMax is shared by both dictionaries, and FillNodeValues then stores it once.
			if (replace)
			{
				if (isMinimum)
				{
					memberLoadValues[id].SetMinMax(MinMax.MinMax);
					memberLimitValues[id] = memberLoadValues[id];
					return;
				}

				memberLimitValues[id] = new CheckMinMaxValueNode(member, MinMax.Max, position, val, key, loadValue.DeforEnum, node.NodeNo, node.IsWall, this.index);
			}
		}

		private System.Windows.Point GetNodeCoord(int nodeNo, bool ismemberForInter)
		{
			// The wall flag chooses the source of coordinates: wall nodes come from the model
			// nodes, all others from the vertex cache.
			if (ismemberForInter)
			{
				if (this.resultNode.ModelData.Nodes.ContainsKey(nodeNo))
				{
					IPoint3D node3d = this.resultNode.ModelData.Nodes[nodeNo];
					return new Point(node3d.X, node3d.Y);
				}
			}
			else
			{
				IVertex vertex;
				if (this.VerticesComplete.TryGetValue(nodeNo, out vertex))
				{
					return new Point(vertex.X, vertex.Y);
				}
			}

			// An unknown node number gives the origin point rather than an error.
			return new Point();
		}

		/// <summary>
		/// Gets the vertices of the model by their id.
		/// </summary>
		private IDictionary<int, IVertex> VerticesComplete => m_vertexInformationComplete ?? (m_vertexInformationComplete = this.resultNode.ModelData.Vertices.ToDictionary(vertex => vertex.Id, vertex => vertex));

		private IDictionary<int, HashSet<int>> GetVertexElements()
		{
			var vertexToMemberMap = new Dictionary<int, HashSet<int>>();

			if (this.resultNode.ModelData.Elements2D != null)
			{
				foreach (var elements in this.resultNode.ModelData.Elements2D)
				{
					foreach (var member in elements.Value)
					{
						// Element vertices are mapped by position: indices 0 to 2 use V0 to V2 and
						// every later index uses V3.
						for (int i = 0; i < member.NumVertices; i++)
						{
							int vertex;
							switch (i)
							{
								case 0:
									vertex = member.V0;
									break;
								case 1:
									vertex = member.V1;
									break;
								case 2:
									vertex = member.V2;
									break;
								default:
									vertex = member.V3;
									break;
							}

							HashSet<int> nestedHashSet;
							if (!vertexToMemberMap.TryGetValue(vertex, out nestedHashSet))
							{
								nestedHashSet = new HashSet<int>();
								vertexToMemberMap.Add(vertex, nestedHashSet);
							}

							nestedHashSet.Add(elements.Key);
						}
					}
				}
			}

			// Polygon elements contribute only their first vertex here; GetPolyVertexElements maps
			// all of their vertices.
			if (this.resultNode.ModelData.Elements2DPoly != null)
			{
				foreach (var elements in this.resultNode.ModelData.Elements2DPoly)
				{
					foreach (var member in elements.Value)
					{
						HashSet<int> nestedHashSet;
						if (!vertexToMemberMap.TryGetValue(member.V0, out nestedHashSet))
						{
							nestedHashSet = new HashSet<int>();
							vertexToMemberMap.Add(member.V0, nestedHashSet);
						}

						nestedHashSet.Add(elements.Key);
					}
				}
			}

			return vertexToMemberMap;
		}

		private IDictionary<int, HashSet<int>> GetPolyVertexElements()
		{
			var vertexToMemberMap = new Dictionary<int, HashSet<int>>();

			if (this.resultNode.ModelData.Elements2DPoly != null)
			{
				foreach (var elements in this.resultNode.ModelData.Elements2DPoly)
				{
					foreach (var member in elements.Value)
					{
						// Maps every vertex of every polygon element to its group key, used to
						// match point results to parts.
						foreach (var vertex in member.Vertices)
						{
							HashSet<int> nestedHashSet;
							if (!vertexToMemberMap.TryGetValue(vertex, out nestedHashSet))
							{
								nestedHashSet = new HashSet<int>();
								vertexToMemberMap.Add(vertex, nestedHashSet);
							}

							nestedHashSet.Add(elements.Key);
						}
					}
				}
			}

			return vertexToMemberMap;
		}

		/// <summary>
		/// One entry per requested result, with a wall flag that chooses between node results for
		/// walls and point results for the rest.
		/// </summary>
		internal class PartEntry
		{
			public int PartIndex;
			public bool IsWall;

			public PartEntry(int partIndex, bool isWall)
			{
				this.PartIndex = partIndex;
				this.IsWall = isWall;
			}
		}

		/// <summary>
		/// Signature of the calculation run for a load that is not yet stored.
		/// </summary>
		private delegate bool ValueFilter(CheckValueNode value);
	}
}
