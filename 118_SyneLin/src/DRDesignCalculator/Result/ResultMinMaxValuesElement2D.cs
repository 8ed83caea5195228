/*
 * Computes and caches, for one load case, the extreme values of 2D wall results, grouped by result
 * kind and member part, and reduces them on request to one extreme pair over a chosen set of
 * parts. GetValues picks one of three caches by evaluation type: integration points, nodal
 * averages or element averages. On a cache miss it runs a filter, which routes the result kind to
 * one of four result families, collects raw element results through the DRDResult getters and lets
 * CalculateMinMax fill the cache for every kind in that family at once. The DRDResult and the
 * vertex lookup are not serialized, so after deserialization Update must be given a result before
 * values are requested. Update also relinks cached values to the model's member parts, and
 * MergeMinMax applies the same reduction to lists supplied by the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AM = AnalysisModel;
using SyneLin.DRDesign;
using CI.Math;
using System.Windows;
using System.Windows.Media.Media3D;

namespace SyneLin.DRDesignCalculator.Result
{
	/// <summary>
	/// Instances are serialized together with their caches. Each cache maps a result kind to a
	/// dictionary keyed by member part id, whose list holds either one value serving as both
	/// extremes or a max entry followed by a min entry.
	/// </summary>
	[Serializable]
	class ResultMinMaxValuesElement2D
	{
		/// <summary>
		/// The three caches start empty and are filled lazily by GetValues; the vertex lookup is
		/// built on first use.
		/// </summary>
		public ResultMinMaxValuesElement2D(DRDResult dRDResult, int iLoadCase)
		{
			vertices = null;
			this.dRDResult = dRDResult;
			this.index = iLoadCase;
			this.integrationPointValues = new Dictionary<Element2DValue, IDictionary<int, IList<MinMaxValue2D>>>();
			this.averageNodeValues = new Dictionary<Element2DValue, IDictionary<int, IList<MinMaxValue2D>>>();
			this.averageElementValues = new Dictionary<Element2DValue, IDictionary<int, IList<MinMaxValue2D>>>();
		}

		/// <summary>
		/// Returns a collection of min/max values for a particular result type and array of member parts
		/// </summary>
		/// <param name="value">Kind of result</param>
		/// <param name="valueType">In items points/in nodes/average</param>
		/// <param name="member2Ds">Array of member parts for the requested values</param>
		public IEnumerable<MinMaxValue2D> GetValues(Element2DValue value, Element2DValueType valueType, IEnumerable<MemberPart2D> member2Ds)
		{
			// Returns null for any evaluation type not listed here. Otherwise the matching cache
			// and the filter that fills it are passed on, so a later call for the same kind and
			// type reuses the stored values.
			switch (valueType)
			{
				case Element2DValueType.InItegrationPoints:
					return GetValues(this.integrationPointValues, Filter, value, member2Ds);
				case Element2DValueType.AverageInNodes:
					return GetValues(this.averageNodeValues, FilterNodes, value, member2Ds);
				case Element2DValueType.AverageInElement:
					return GetValues(this.averageElementValues, FilterElements, value, member2Ds);
			}
			return null;
		}

		/// <summary>
		/// Passing null keeps the current result. The caches are not cleared, so values already
		/// computed stay as they were and only their member-part references are re-resolved against
		/// the current model. One lookup dictionary is shared by all three caches, so each member
		/// part id is searched in the model only once.
		/// </summary>
		public void Update(DRDResult dRDResult = null)
		{
			if (dRDResult != null)
			{
				this.dRDResult = dRDResult;
			}

			IDictionary<int, MemberPart2D> memberParts = new Dictionary<int, MemberPart2D>();
			UpdateMemberParts(this.integrationPointValues, memberParts);
			UpdateMemberParts(this.averageNodeValues, memberParts);
			UpdateMemberParts(this.averageElementValues, memberParts);
		}

		private void UpdateMemberParts(IDictionary<Element2DValue, IDictionary<int, IList<MinMaxValue2D>>> dict, IDictionary<int, MemberPart2D> memberParts)
		{
			foreach (IDictionary<int, IList<MinMaxValue2D>> partValues in dict.Values)
			{
				foreach (IList<MinMaxValue2D> list in partValues.Values)
				{
					foreach (MinMaxValue2D candidate in list)
					{
						MemberPart2D memberPart;
						// Ids absent from the model are not added to the lookup, so each such
						// value searches the model again and keeps its previous part.
						if (!memberParts.TryGetValue(candidate.MemberPartId, out memberPart))
						{
							memberPart = this.dRDResult.Model.Member2Ds.OfType<MemberPart2D>().FirstOrDefault(m => m.IdMemberPart == candidate.MemberPartId);
							if (memberPart != null)
							{
								memberParts.Add(candidate.MemberPartId, memberPart);
							}
						}
						if (memberPart != null)
						{
							candidate.SetPart(memberPart);
						}
					}
				}
			}
		}

		/// <summary>
		/// Calculates min/max values
		/// </summary>
		private IEnumerable<MinMaxValue2D> GetValues(IDictionary<Element2DValue, IDictionary<int, IList<MinMaxValue2D>>> dict, ValueFilter filter, Element2DValue value, IEnumerable<MemberPart2D> member2Ds)
		{
			// Without a result, for example after deserialization and before Update, nothing can
			// be computed and null is returned rather than an empty list.
			if (this.dRDResult == null)
			{
				return null;
			}

			List<MinMaxValue2D> items = new List<MinMaxValue2D>();

			// The filter fills the cache for the whole family of the requested kind, and its
			// return value is ignored. A kind it does not handle leaves the key absent, so an
			// empty list is returned.
			if (!dict.ContainsKey(value))
			{
				filter(value);
			}
			IDictionary<int, IList<MinMaxValue2D>> dictInternal;
			if(dict.TryGetValue(value, out dictInternal))
			{
				// A null part collection means no restriction: every member part in the cache
				// takes part.
				var members2DId = member2Ds?.Select(m => m.IdMemberPart).ToList();
				MinMaxValue2D minValue = null;
				MinMaxValue2D maxValue = null;
				foreach (var minMaxValue2D in dictInternal.Where(cf => members2DId == null || members2DId.Contains(cf.Key)))
				{
					// Only entries flagged as min compete here. A later entry replaces the current
					// one only when it is smaller by more than 1e-10, so for 2.0 followed by 2.0
					// minus 1e-12 the first entry is kept.
					foreach (MinMaxValue2D mmv in minMaxValue2D.Value.Where(n => n.IsMin))
					{
						if (minValue == null)
						{
							minValue = mmv;
						}
						else if (MathHelper.IsLess(mmv.Value, minValue.Value, 1e-10))
						{
							minValue = mmv;
						}
					}
					foreach (MinMaxValue2D mmv in minMaxValue2D.Value.Where(n => n.IsMax))
					{
						if (maxValue == null)
						{
							maxValue = mmv;
						}
						else if (MathHelper.IsGreater(mmv.Value, maxValue.Value, 1e-10))
						{
							maxValue = mmv;
						}
					}
				}
				// When the chosen extremes are different objects, an entry carrying the other role
				// flag is cloned before its flag is changed, so the object stored in the cache
				// keeps its flag.
				if (!object.ReferenceEquals(maxValue, minValue))
				{
					if (maxValue != null && maxValue.IsMin)
					{
						maxValue = (MinMaxValue2D)maxValue.Clone();
						maxValue.SetMinMax(MinMax.Min);
					}
					if (minValue != null)
					{
						if (minValue.IsMax)
						{
							minValue = (MinMaxValue2D)minValue.Clone();
							minValue.SetMinMax(MinMax.Max);
						}
					}
				}
				// The result holds at most two items, with the max entry first; when one object is
				// both extremes, it is returned only once.
				if (maxValue != null)
				{
					items.Add(maxValue);
				}
				if (!object.ReferenceEquals(maxValue, minValue) && minValue != null)
				{
					items.Add(minValue);
				}
			}
			return items;
		}

		/// <summary>
		/// Reduces several lists of min/max entries to one extreme pair, using the same rules as
		/// the cached lookup: a 1e-10 tolerance, the first entry winning ties, cloning before
		/// re-flagging, the max entry first and a single item when one object is both. Empty input
		/// yields an empty list.
		/// </summary>
		public static IEnumerable<MinMaxValue2D> MergeMinMax(IList<IEnumerable<MinMaxValue2D>> lists)
		{
			bool IsMax(MinMaxValue2D n) => n.IsMax;
			bool IsMin(MinMaxValue2D n) => n.IsMin;

			MinMaxValue2D minValue = null;
			MinMaxValue2D maxValue = null;
			foreach (IEnumerable<MinMaxValue2D> list in lists)
			{
				foreach (MinMaxValue2D mmv in list.Where(IsMin))
				{
					if (minValue == null)
					{
						minValue = mmv;
					}
					else if (MathHelper.IsLess(mmv.Value, minValue.Value, 1e-10))
					{
						minValue = mmv;
					}
				}
				foreach (MinMaxValue2D mmv in list.Where(IsMax))
				{
					if (maxValue == null)
					{
						maxValue = mmv;
					}
					else if (MathHelper.IsGreater(mmv.Value, maxValue.Value, 1e-10))
					{
						maxValue = mmv;
					}
				}
			}

			if (!object.ReferenceEquals(maxValue, minValue))
			{
				if (maxValue != null)
				{
					if (maxValue.IsMin)
					{
						maxValue = (MinMaxValue2D)maxValue.Clone();
						maxValue.SetMinMax(MinMax.Min);
					}
				}
				if (minValue != null)
				{
					if (minValue.IsMax)
					{
						minValue = (MinMaxValue2D)minValue.Clone();
						minValue.SetMinMax(MinMax.Max);
					}
				}
			}

			List<MinMaxValue2D> items = new List<MinMaxValue2D>();
			if (maxValue != null)
			{
				items.Add(maxValue);
			}
			if (!object.ReferenceEquals(maxValue, minValue) && minValue != null)
			{
				items.Add(minValue);
			}
			return items;
		}

		private bool Filter(Element2DValue value)
		{
			return Filter(value, Element2DValueType.InItegrationPoints);
		}
		private bool FilterNodes(Element2DValue value)
		{
			return Filter(value, Element2DValueType.AverageInNodes);
		}
		private bool FilterElements(Element2DValue value)
		{
			return Filter(value, Element2DValueType.AverageInElement);
		}


		/// <summary>
		/// Maps a result kind to its family. All kinds of a family are computed together, so asking
		/// for NX also fills NY, NXWood and NYWood. Kinds not listed return false and compute
		/// nothing, and every family excludes walls whose IsInterstory is set.
		/// </summary>
		private bool Filter(Element2DValue value, Element2DValueType type)
		{
			switch (value)
			{
			case Element2DValue.NY:
			case Element2DValue.NXWood:
			case Element2DValue.NYWood:
			case Element2DValue.NX:
				IEnumerable<MemberPart2D> m = Get2DMemberParts();
				return CalculateIntegrationMinMax(m.Where(n => !(n is Wall2D) || !((Wall2D)n).IsInterstory), type);
			case Element2DValue.VX:
			case Element2DValue.VY:
				return CalculateSurfaceMinMax(Get2DMemberParts().Where(n => !(n is Wall2D) || !((Wall2D)n).IsInterstory), type);
			case Element2DValue.TotalUX:
			case Element2DValue.TotalUY:
			case Element2DValue.TotalUZ:
			case Element2DValue.WAngle:
			case Element2DValue.WAnglePsi:
				return CalculateNodalMinMax(Get2DMemberParts().Where(n => !(n is Wall2D) || !((Wall2D)n).IsInterstory), type);
			case Element2DValue.PsiX:
			case Element2DValue.PsiY:
			case Element2DValue.PsiZ:
			case Element2DValue.PsiNorm:
			case Element2DValue.Mvm:
				return CalculateStressMinMax(Get2DMemberParts().Where(n => !(n is Wall2D) || !((Wall2D)n).IsInterstory), type);
			}
			return false;
		}

		/// <summary>
		/// Only Wall2D members of the model are returned, materialized as a list.
		/// </summary>
		private IEnumerable<MemberPart2D> Get2DMemberParts()
		{
			return this.dRDResult.Model.Member2Ds.OfType<Wall2D>().ToList();
		}

		/// <summary>
		/// Queries one part at a time using this object's load case index. Parts for which the
		/// getter returns null are skipped, so the list may be empty.
		/// </summary>
		private List<ResultElement2D> CollectResults(IEnumerable<MemberPart2D> mp2Ds, Func<MemberPart2D, int, IEnumerable<ResultElement2D>> getResults)
		{
			List<ResultElement2D> re2D = new List<ResultElement2D>();
			foreach (MemberPart2D mp2D in mp2Ds)
			{
				IEnumerable<ResultElement2D> res2D = getResults(mp2D, index);
				if (res2D == null)
				{
					continue;
				}
				re2D.AddRange(res2D);
			}
			return re2D;
		}

		/// <summary>
		/// The four axial kinds read the first four entries of each node's value array.
		/// </summary>
		private bool CalculateIntegrationMinMax(IEnumerable<MemberPart2D> mp2Ds, Element2DValueType type)
		{
			List<ResultElement2D> re2D = CollectResults(mp2Ds, dRDResult.GetIntegrationPointResults2D);
			List<ValueSelector> values = new List<ValueSelector>
			{
				new ValueSelector { Value = Element2DValue.NX, Getter = xx => xx.Values[0] },
				new ValueSelector { Value = Element2DValue.NY, Getter = xx => xx.Values[1] },
				new ValueSelector { Value = Element2DValue.NXWood, Getter = xx => xx.Values[2] },
				new ValueSelector { Value = Element2DValue.NYWood, Getter = xx => xx.Values[3] },
			};
			return CalculateMinMax(mp2Ds, re2D, type, values);
		}

		private bool CalculateSurfaceMinMax(IEnumerable<MemberPart2D> mp2Ds, Element2DValueType type)
		{
			List<ResultElement2D> re2D = CollectResults(mp2Ds, dRDResult.GetSurfaceResults2D);
			List<ValueSelector> values = new List<ValueSelector>
			{
				new ValueSelector { Value = Element2DValue.VX, Getter = xx => xx.Values[0] },
				new ValueSelector { Value = Element2DValue.VY, Getter = xx => xx.Values[1] },
			};
			return CalculateMinMax(mp2Ds, re2D, type, values);
		}

		/// <summary>
		/// Besides the three components, WAngle is the vector length of the first three values and
		/// WAnglePsi is its square; for values 3, 4 and 0 they are 5 and 25.
		/// </summary>
		private bool CalculateNodalMinMax(IEnumerable<MemberPart2D> mp2Ds, Element2DValueType type)
		{
			List<ResultElement2D> re2D = CollectResults(mp2Ds, dRDResult.GetNodalResults2D);
			List<ValueSelector> values = new List<ValueSelector>
			{
				new ValueSelector { Value = Element2DValue.TotalUX, Getter = xx => xx.Values[0] },
				new ValueSelector { Value = Element2DValue.TotalUY, Getter = xx => xx.Values[1] },
				new ValueSelector { Value = Element2DValue.TotalUZ, Getter = xx => xx.Values[2] },
				new ValueSelector { Value = Element2DValue.WAngle, Getter = xx => (float)new Vector3D(xx.Values[0], xx.Values[1], xx.Values[2]).Length },
				new ValueSelector { Value = Element2DValue.WAnglePsi, Getter = xx => (float)new Vector3D(xx.Values[0], xx.Values[1], xx.Values[2]).LengthSquared },
			};
			return CalculateMinMax(mp2Ds, re2D, type, values);
		}

		/// <summary>
		/// Reads entries 5 to 7 of each node's value array. PsiNorm is their vector length and Mvm
		/// is its square, so values 1, 2 and 2 give 3 and 9.
		/// </summary>
		private bool CalculateStressMinMax(IEnumerable<MemberPart2D> mp2Ds, Element2DValueType type)
		{
			List<ResultElement2D> re2D = CollectResults(mp2Ds, dRDResult.GetStressResults2D);
			List<ValueSelector> values = new List<ValueSelector>
			{
				new ValueSelector { Value = Element2DValue.PsiX, Getter = xx => xx.Values[5] },
				new ValueSelector { Value = Element2DValue.PsiY, Getter = xx => xx.Values[6] },
				new ValueSelector { Value = Element2DValue.PsiZ, Getter = xx => xx.Values[7] },
				new ValueSelector { Value = Element2DValue.PsiNorm, Getter = xx => (float)new Vector3D(xx.Values[5], xx.Values[6], xx.Values[7]).Length },
				new ValueSelector { Value = Element2DValue.Mvm, Getter = xx => (float)new Vector3D(xx.Values[5], xx.Values[6], xx.Values[7]).LengthSquared },
			};
			return CalculateMinMax(mp2Ds, re2D, type, values);
		}

		/// <summary>
		/// Tracks, per result kind and member part, the entry holding the largest value and the one
		/// holding the smallest. It then writes them into the cache for the evaluation type,
		/// replacing previous entries for those kinds, and returns true in every case.
		/// </summary>
		private bool CalculateMinMax(IEnumerable<MemberPart2D> mp2Ds, List<ResultElement2D> re2D, Element2DValueType type, List<ValueSelector> values)
		{
			Dictionary<int, List<ResultElement2DNode>> nodeResults = null;
			// For nodal averaging, every occurrence of a node id across all collected elements is
			// grouped first, so a node shared by neighbouring elements is averaged over all of
			// them.
			if (type == Element2DValueType.AverageInNodes)
			{
				nodeResults = new Dictionary<int, List<ResultElement2DNode>>(values.Count * 4);
				foreach (ResultElement2D elNode in re2D)
				{
					foreach (ResultElement2DNode node in elNode.Nodes)
					{
						List<ResultElement2DNode> list;
						if (!nodeResults.TryGetValue(node.Id, out list))
						{
							list = new List<ResultElement2DNode>();
							nodeResults.Add(node.Id, list);
						}

						list.Add(node);
					}
				}
			}

			// Each result element must map to a member part through this index and the model; if
			// no part is found, reading IdMemberPart on the next lines fails with a null
			// reference.
			IDictionary<AM.IAnalysisElemBase, int> memberIndexes = ResultHelper.GetElementMemberIndexes(dRDResult as IDRDResult);

			Dictionary<Element2DValue, IDictionary<int, MinMaxValue2D>> maxDict = new Dictionary<Element2DValue, IDictionary<int, MinMaxValue2D>>();
			Dictionary<Element2DValue, IDictionary<int, MinMaxValue2D>> minDict = new Dictionary<Element2DValue, IDictionary<int, MinMaxValue2D>>();

			foreach (ResultElement2D element in re2D)
			{
				MemberPart2D memberPart = this.dRDResult.Model.Member2Ds.OfType<MemberPart2D>().FirstOrDefault(mp => mp.IdMemberPart == memberIndexes[element.AnalysisElement]);
				int element2DId = memberPart.IdMemberPart;
				foreach (ResultElement2DNode node in element.Nodes)
				{
					// The position is computed at most once per node and shared by all kinds of
					// the family, and only when some kind records a new extreme there.
					Point point = default(Point);
					bool hasPoint = false;
					foreach (ValueSelector selector in values)
					{
						float value = 0f;
						// With nodal averaging, a node with id 7 that occurs in two elements with
						// values 2 and 4 gets 3 in both elements. Element averaging instead takes
						// the mean over this element's nodes.
						if (type == Element2DValueType.AverageInNodes)
						{
							List<ResultElement2DNode> nodes;
							if (nodeResults.TryGetValue(node.Id, out nodes))
							{
								float count = 0f;
								foreach (ResultElement2DNode sameNode in nodes)
								{
									value += selector.Getter(sameNode);
									count++;
								}
								value /= count;
							}
							else
							{
								value = selector.Getter(node);
							}
						}
						else if (type == Element2DValueType.AverageInElement)
						{
							float count = 0f;
							foreach (ResultElement2DNode elementNode in element.Nodes)
							{
								value += selector.Getter(elementNode);
								count++;
							}
							value /= count;
						}
						else
						{
							value = selector.Getter(node);
						}

						IDictionary<int, MinMaxValue2D> max;
						if (!maxDict.TryGetValue(selector.Value, out max))
						{
							max = new Dictionary<int, MinMaxValue2D>();
							maxDict.Add(selector.Value, max);
						}
						// A candidate becomes the new max when the part has none yet or when it
						// exceeds the stored value by more than 1e-10. The replaced entry is
						// re-flagged first, since the same object may still be held as the part's
						// min.
						bool replaceMax = !max.ContainsKey(element2DId);
						if (!replaceMax && MathHelper.IsLess(max[element2DId].Value, value, 1e-10))
						{
							max[element2DId].SetMinMax(MinMax.Max);
							replaceMax = true;
						}
						if (replaceMax)
						{
							if (!hasPoint)
							{
								point = type != Element2DValueType.AverageInElement ? ValueAsPoint(node.Id, node.IsMidPoint) : ValueAsPoint(element.AnalysisElement);
								hasPoint = true;
							}
							max[element2DId] = new MinMaxValue2D(memberPart, MinMax.Min, point, value, selector.Value, element.AnalysisElement.Id, node.Id, node.IsMidPoint, index);
						}

						IDictionary<int, MinMaxValue2D> min;
						if (!minDict.TryGetValue(selector.Value, out min))
						{
							min = new Dictionary<int, MinMaxValue2D>();
							minDict.Add(selector.Value, min);
						}
						bool replaceMin = !min.ContainsKey(element2DId);
						// The min side mirrors the max side with the opposite comparison. When the
						// same candidate also became the new max, both dictionaries share one
						// object flagged MinMax instead of getting two; this always happens for
						// the first node of each part.
						if (!replaceMin && MathHelper.IsGreater(min[element2DId].Value, value, 1e-10))
						{
							min[element2DId].SetMinMax(MinMax.Min);
							replaceMin = true;
						}
						if (replaceMin)
						{
							if (replaceMax)
							{
								max[element2DId].SetMinMax(MinMax.MinMax);
								min[element2DId] = max[element2DId];
							}
							else
							{
								if (!hasPoint)
								{
									point = type != Element2DValueType.AverageInElement ? ValueAsPoint(node.Id, node.IsMidPoint) : ValueAsPoint(element.AnalysisElement);
									hasPoint = true;
								}
								min[element2DId] = new MinMaxValue2D(memberPart, MinMax.Max, point, value, selector.Value, element.AnalysisElement.Id, node.Id, node.IsMidPoint, index);
							}
						}
					}

					// With element averaging every node would give the same mean, so only the
					// first node of each element is evaluated and the element centre is used as
					// its position.
					if (type == Element2DValueType.AverageInElement)
					{
						break;
					}
				}
			}

			IDictionary<Element2DValue, IDictionary<int, IList<MinMaxValue2D>>> internalDict = null;
			switch (type)
			{
				case Element2DValueType.InItegrationPoints:
					internalDict = this.integrationPointValues;
					break;
				case Element2DValueType.AverageInNodes:
					internalDict = this.averageNodeValues;
					break;
				case Element2DValueType.AverageInElement:
					internalDict = this.averageElementValues;
					break;
			}

			// Every kind of the family gets a cleared or new per-part dictionary, so parts that
			// had values before but now have no results lose them.
			foreach (ValueSelector value in values)
			{
				IDictionary<int, IList<MinMaxValue2D>> dict;
				if (internalDict.TryGetValue(value.Value, out dict))
				{
					dict.Clear();
				}
				else
				{
					dict = new Dictionary<int, IList<MinMaxValue2D>>();
					internalDict.Add(value.Value, dict);
				}

				if (maxDict.ContainsKey(value.Value) && minDict.ContainsKey(value.Value))
				{
					IDictionary<int, MinMaxValue2D> max = maxDict[value.Value];
					IDictionary<int, MinMaxValue2D> min = minDict[value.Value];
					// Parts in mp2Ds that produced no result are skipped.
					foreach (var member in mp2Ds)
					{
						int element2DId = member.IdMemberPart;
						if (!max.ContainsKey(element2DId) || !min.ContainsKey(element2DId))
						{
							continue;
						}
						// A part whose extremes stayed one shared object, such as a single node or
						// all values equal within tolerance, is stored as a single MinMax entry.
						// Otherwise its list holds the max entry first and the min entry second.
						if (ReferenceEquals(max[element2DId], min[element2DId]))
						{
							max[element2DId].SetMinMax(MinMax.MinMax);
							dict[element2DId] = new List<MinMaxValue2D>() { max[element2DId] };
						}
						else
						{
							dict[element2DId] = new List<MinMaxValue2D>() { max[element2DId], min[element2DId] };
						}
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Mid-side nodes are looked up among the analysis model's mid points and corner nodes
		/// among its vertices, using only X and Y. An id found in neither gives the default point
		/// (0, 0).
		/// </summary>
		private Point ValueAsPoint(int id, bool isMidPoint)
		{
			if (isMidPoint)
			{
				IDictionary<int, CI.Geometry3D.IPoint3D> points = this.dRDResult.AnalysisModel.MidPoints;
				if (points.ContainsKey(id))
				{
					CI.Geometry3D.IPoint3D p = points[id];
					return new Point(p.X, p.Y);
				}
			}
			else
			{
				AM.IVertex v;
				if (GetVertices().TryGetValue(id, out v))
				{
					return new Point(v.X, v.Y);
				}
			}
			return default(Point);
		}

		/// <summary>
		/// The vertex dictionary is built once from the analysis model of the current result and is
		/// not reset by Update. Because it is not serialized, it is rebuilt on first use after
		/// deserialization.
		/// </summary>
		private IDictionary<int, AM.IVertex> GetVertices()
		{
			if (vertices == null)
			{
				vertices = this.dRDResult.AnalysisModel.Vertices.ToDictionary(v => v.Id, v => v);
			}
			return vertices;
		}

		/// <summary>
		/// GeometryHelper computes the centre from the element's mid points and vertices; the
		/// vertex dictionary is rebuilt on every call rather than taken from the cached one.
		/// </summary>
		private Point ValueAsPoint(AM.IAnalysisElemBase analysisElemBase)
		{
			AM.IAnalysisElemBase el = analysisElemBase;
			IDictionary<int, CI.Geometry3D.IPoint3D> points = this.dRDResult.AnalysisModel.MidPoints;
			var vertexPoints = this.dRDResult.AnalysisModel.Vertices.ToDictionary(n => n.Id, n => (CI.Geometry3D.IPoint3D)n);
			return GeometryHelper.GetCenter(el, points, vertexPoints);
		}

		/// <summary>
		/// Pairs a result kind with the function that extracts its float value from one result
		/// node.
		/// </summary>
		private class ValueSelector
		{
			public Element2DValue Value;
			public ValueGetter Getter;

			public delegate float ValueGetter(ResultElement2DNode rn);
		}

		/// <summary>
		/// Signature of the per-type fill methods chosen in GetValues.
		/// </summary>
		private delegate bool ValueFilter(Element2DValue value);

		/// <summary>
		/// The result is not serialized and must be supplied again through Update after
		/// deserialization.
		/// </summary>
		[NonSerialized]
		private DRDResult dRDResult;
		/// <summary>
		/// Load case index passed to the result getters and stored in each created value.
		/// </summary>
		private int index;
		/// <summary>
		/// Each of these caches is keyed by result kind and then by member part id, and holds
		/// values for one evaluation type.
		/// </summary>
		private IDictionary<Element2DValue, IDictionary<int, IList<MinMaxValue2D>>> integrationPointValues;
		private IDictionary<Element2DValue, IDictionary<int, IList<MinMaxValue2D>>> averageNodeValues;
		private IDictionary<Element2DValue, IDictionary<int, IList<MinMaxValue2D>>> averageElementValues;
		[NonSerialized]
		private IDictionary<int, AM.IVertex> vertices;
	}
}
