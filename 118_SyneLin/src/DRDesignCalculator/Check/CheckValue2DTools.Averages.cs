/*
 * Turns per-node result values of 2D members into checked values and smooths them, either by
 * averaging each node over all elements of a group that share it, or by averaging over each
 * element's own nodes. Both methods walk the first result type's element list. For each node
 * index, they take the node at the same position from every result type and pass these, with the
 * matching MemberPart2D, to the checkValue delegate. Results go into slot 0 of the nodes of the
 * first type's elements, which are changed in place and returned. The min and max outputs are
 * clones of the first node seen; afterwards only their slot 0 is lowered or raised.
 */
using SyneLin.DRDesign;
using SyneLin.DRDesignCalculator.Result;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SyneLin.DRDesignCalculator.Check
{
	public static partial class CheckValue2DTools
	{
		/// <summary>
		/// Every list in values must hold the same elements in the same order with the same node
		/// counts, and elementMap needs an entry for every element id. Within one mapped group,
		/// nodes that NodeEqualityComparer treats as equal are averaged together.
		/// </summary>
		public static IEnumerable<ResultElement2D> AverageTheValuesInNodes(IDictionary<ResultElement2DReader.ResultType, List<ResultElement2D>> values, IDictionary<int, int> elementMap, CheckValue2D checkValue, string valueName, IDRDResultNonLinear result, DRCalcCase calcCase, out ResultElement2DNode min, out ResultElement2DNode max)
		{
			min = null;
			max = null;
			var model2D = result.GetDRDModel() as IDRModel2D;
			var key = result.GetPrimaryResultKey();
			var returnList = new List<ResultElement2D>();
			// Maps each group id to the checked values collected at each node; after averaging,
			// index 0 of each list holds that node's mean.
			var loaded = new Dictionary<int, Dictionary<ResultElement2DNode, List<double>>>();

			var firstType = values.Keys.First();
			var cnt = values[firstType].Count;
			for (int i = 0; i < cnt; i++)
			{
				var rrEl = values[firstType][i];
				var elId = elementMap[rrEl.Id];
				if (!loaded.TryGetValue(elId, out Dictionary<ResultElement2DNode, List<double>> storedStrains))
				{
					storedStrains = new Dictionary<ResultElement2DNode, List<double>>(new ResultElement2DTools.NodeEqualityComparer());
					loaded.Add(elId, storedStrains);
				}

				// Pass only 2D elements.
				var clsEl = model2D.GetMembersSelection(key).OfType<MemberPart2D>().FirstOrDefault(el => el.GetId() == rrEl.Id);

				int count = clsEl.Geometry.GetPlanarNodes().Count();

				for (int j = 0; j < rrEl.Nodes.Count; j++)
				{
					var clear = new Dictionary<ResultElement2DReader.ResultType, ResultElement2DNode>();
					foreach (var type in values.Keys)
					{
						clear.Add(type, values[type][i].Nodes[j]);
					}

					var value = checkValue(clear, clsEl, model2D, calcCase);

					if (!string.IsNullOrEmpty(valueName))
					{
						// A property named valueName that exists but cannot be read zeroes the
						// value; a missing property keeps it.
						if (checkValue.GetType().GetProperty(valueName)?.CanRead == false)
							value = 0;
					}

					if (!storedStrains.TryGetValue(rrEl.Nodes[j], out List<double> storedValues))
					{
						storedValues = new List<double>();
						storedStrains[rrEl.Nodes[j]] = storedValues;
					}

					// Holds the node's own checked value until the second pass overwrites it with
					// the group mean.
					rrEl.Nodes[j][0] = (float)value;

					//Remember suiting strain
					storedValues.Add(value);
				}
				returnList.Add(rrEl);
			}

			// Iterate over the dictionary containing averaged stress in elements
			foreach (var el in loaded)
			{
				#region Get the average from all stresses in loadcases
				foreach(var nd in el.Value)
				{
					double sum = 0;
					// Example: values 2, NaN and 4 give a count of 2 and a sum of 6, so the mean
					// is 3. If every value is NaN, the count reaches 0 and the mean is NaN.
					int cntStrains = nd.Value.Count;

					//Get the average value for the node from all loadcases
					foreach (var sX in nd.Value)
                    {
						// A NaN is left out of this node's sum and of the count used for the mean.
						if (double.IsNaN(sX))
						{
							cntStrains--;
							continue;
						}
						sum += sX;
					}
					// The sum can be NaN here only when infinities of opposite sign were added;
					// break then leaves this group's remaining nodes with their first raw value at
					// index 0.
					if (double.IsNaN(sum))
					{
						break;
					}

					sum /= cntStrains;
					// Writing the mean over the first entry lets the second pass read it as
					// nodeValues[0].
					nd.Value[0] = sum;
				}
				#endregion

				#region Recalculate strains and set them inside the element
				// Every returned element is scanned once per group, and only those whose id maps
				// to this group are updated.
				foreach (var rrEl in returnList)
				{
					if (elementMap[rrEl.Id] != el.Key)
						continue;
					
					foreach (var node in rrEl.Nodes)
					{
						if (!el.Value.TryGetValue(node, out List<double> nodeValues))
							continue;

						node[0] = (float)nodeValues[0];
						// The first node reached becomes min and max even if its mean is NaN.
						if (min == null)
							min = node.Clone() as ResultElement2DNode;
						else
						{
							// Because the continue below moves on to the next node, a NaN mean
							// also leaves max unchanged for this node.
							double p = nodeValues[0];
							if(double.IsNaN(p))
                            {
								// A NaN average is skipped; a NaN in min is replaced by the next
								// valid average.
								continue;
                            }
							float l = min[0];
							if(double.IsNaN(l))
                            {
								l = float.PositiveInfinity;
                            }
							if (p < l)
								min[0] = (float)p;
						}

						if (max == null)
							max = node.Clone() as ResultElement2DNode;
						else
						{
							double p = nodeValues[0];
							if(double.IsNaN(p))
                            {
								continue;
                            }
							float l = max[0];
							if(double.IsNaN(l))
                            {
								l = float.NegativeInfinity;
                            }
							if (p > l)
								max[0] = (float)p;
						}
					}
				}
				#endregion
			}
			return returnList;

		}

		/// <summary>
		/// Gives every node of an element the plain mean of its nodes' checked values, so a NaN at
		/// any one node makes the whole element NaN; no element map or node sharing is involved.
		/// </summary>
		public static IEnumerable<ResultElement2D> AverageTheValuesInElement(IDictionary<ResultElement2DReader.ResultType, List<ResultElement2D>> values, CheckValue2D checkValue, string valueName, IDRDResultNonLinear result, DRCalcCase calcCase, out ResultElement2DNode min, out ResultElement2DNode max)
		{
			min = null;
			max = null;
			var model2D = result.GetDRDModel() as IDRModel2D;
			var key = result.GetPrimaryResultKey();

			var returnList = new List<ResultElement2D>();

			var firstType = values.Keys.First();
			var cnt = values[firstType].Count;
			for (int i = 0; i < cnt; i++)
			{
				var rrEl = values[firstType][i];
				var clsEl = model2D.GetMembersSelection(key).OfType<MemberPart2D>().FirstOrDefault(el => el.GetId() == rrEl.Id);
				int count = clsEl.Geometry.GetPlanarNodes().Count();
				double sum = 0;

				for (int j = 0; j < rrEl.Nodes.Count; j++)
				{
					var clear = new Dictionary<ResultElement2DReader.ResultType, ResultElement2DNode>();
					foreach (var type in values.Keys)
					{
						clear.Add(type, values[type][i].Nodes[j]);
					}

					var value = checkValue(clear, clsEl, model2D, calcCase);

					if (!string.IsNullOrEmpty(valueName))
					{
						if (checkValue.GetType().GetProperty(valueName)?.CanRead == false)
							value = 0;
					}

					sum += value;
				}
				// Example: node values 1, 2 and 6 sum to 9, so all three nodes get 3. An element
				// with no nodes gives 0/0, which is NaN, and would then fail at Nodes[0] below.
				var avg = sum / rrEl.Nodes.Count;
				for (int j = 0; j < rrEl.Nodes.Count; j++)
				{
					rrEl.Nodes[j][0] = (float)avg;
				}
				returnList.Add(rrEl);
				// min and max start as clones of the first element's first node, so any data
				// besides slot 0 stays from that node.
				if (min == null)
					min = rrEl.Nodes[0].Clone() as ResultElement2DNode;
				else
				{
					float p = min[0];
					if (double.IsNaN(p))
					{
						// A NaN minimum is replaced by this element's average.
						p = float.PositiveInfinity;
					}
					// A NaN avg compares false, so it never replaces an existing min or max.
					if (avg < p)
						min[0] = (float)avg;
				}

				if (max == null)
					max = rrEl.Nodes[0].Clone() as ResultElement2DNode;
				else
				{
					float p = max[0];
					if (double.IsNaN(p))
					{
						p = float.NegativeInfinity;
					}
					if (avg > p)
						max[0] = (float)avg;
				}
			}
			return returnList;

		}

		public static IEnumerable<ResultElement2D> AverageTheValuesInElementCSA(IDictionary<ResultElement2DReader.ResultType, List<ResultElement2D>> values, CheckValue2D checkValue, string valueName, IDRDResultNonLinear result, DRCalcCase calcCase, IDictionary<int, CI.Geometry3D.IPoint3D> mappedNodes, out ResultElement2DNode min, out ResultElement2DNode max)
		{
			// Returns exactly what AverageTheValuesInElement returns for the same values,
			// delegate, name, result and case.
			var res = AverageTheValuesInElement(values, checkValue, valueName, result, calcCase, out min, out max);
			
			return res;
		}

		/// <summary>
		/// Search for the maximal value for each 2D member
		/// </summary>
		/// <param name="values">Dictionary containing values for every result type</param>
		/// <param name="checkValue">Check value</param>
		/// <param name="valueName">Name of value</param>
		/// <param name="result">Reference to the IDRDResult</param>
		/// <param name="calcCase">Reference to the DRCalcCase</param>
		/// <param name="min">Minimal value in the model</param>
		/// <param name="max">Maximal value in the model</param>
		/// <returns>Enumerable structure with results</returns>
		public static IEnumerable<ResultElement2D> MaxTheValuesInElement(IDictionary<ResultElement2DReader.ResultType, List<ResultElement2D>> values, CheckValue2D checkValue, string valueName, IDRDResultNonLinear result, DRCalcCase calcCase, out ResultElement2DNode min, out ResultElement2DNode max)
		{
			// Calls the overload that takes an extra boolean argument, passing true.
			return MaxTheValuesInElement(values, checkValue, valueName, result, calcCase, true, out min, out max);
		}
	}
}
