/*
 * Computes and caches, for each check value, the lowest and highest result per 2D member part, in
 * three stores: one per evaluation mode (integration points, averages in nodes, averages in
 * element). Each store maps check value, then value name, then part index, to a list of one or two
 * extremes. GetValues computes a missing entry through the mode's selector: CheckFromResults reads
 * results of non-excluded walls, CalculateFromValues optionally averages them and evaluates the
 * value per node, and SaveMinMaxTo tracks the extremes. Refresh rebinds stored extremes to the
 * parts of a possibly new result. The result and vertex cache are not serialized, so a
 * deserialized instance needs Refresh with a result before it can compute.
 */
using System;
using System.Windows;
using System.Collections.Generic;
using System.Linq;
using SyneLin.DRDesign;
using SyneLin.DRDesignCalculator.Result;
using AnalysisModel;
using CI.Geometry3D;

namespace SyneLin.DRDesignCalculator.Check
{
	[Serializable]
	class CheckMinMaxValuesElement2D
	{
		/// <summary>
		/// Source of the 2D model, the FE model and the results read per result type, part and
		/// index.
		/// </summary>
		[NonSerialized]
		DRDResult drdResult;
		/// <summary>
		/// Passed to the result indexer when reading results and stamped into every generated
		/// extreme.
		/// </summary>
		int index;
		/// <summary>
		/// All three stores use CheckValue2DEquality as key comparer, so lookups by an equal but
		/// distinct check value still hit.
		/// </summary>
		IDictionary<CheckValue2D, IDictionary<string, IDictionary<int, IList<CheckMinMaxValue2D>>>> integrationPointValues;
		IDictionary<CheckValue2D, IDictionary<string, IDictionary<int, IList<CheckMinMaxValue2D>>>> averageNodeValues;
		IDictionary<CheckValue2D, IDictionary<string, IDictionary<int, IList<CheckMinMaxValue2D>>>> averageElementValues;
		/// <summary>
		/// Lazy lookup from vertex index to vertex of the current FE model, built by
		/// GetVertexDictionary.
		/// </summary>
		[NonSerialized]
		IDictionary<int, IVertex> vertices = null;

		/// <summary>
		/// Signature of the per-mode computing functions; true means results were found and stored.
		/// </summary>
		private delegate bool ValueSelector(CheckValue2D value);
		
		public CheckMinMaxValuesElement2D(DRDResult drdResult, int index)
		{
			this.drdResult = drdResult;
			this.index = index;
			this.integrationPointValues = new Dictionary<CheckValue2D, IDictionary<string, IDictionary<int, IList<CheckMinMaxValue2D>>>>(new CheckValue2DEquality());
			this.averageNodeValues = new Dictionary<CheckValue2D, IDictionary<string, IDictionary<int, IList<CheckMinMaxValue2D>>>>(new CheckValue2DEquality());
			this.averageElementValues = new Dictionary<CheckValue2D, IDictionary<string, IDictionary<int, IList<CheckMinMaxValue2D>>>>(new CheckValue2DEquality());
		}
		/// <summary>
		/// Returns the live store, not a copy, so changes made by callers affect later GetValues
		/// calls.
		/// </summary>
		internal IDictionary<CheckValue2D, IDictionary<string, IDictionary<int, IList<CheckMinMaxValue2D>>>> IntegrationPointValues
		{
			get { return this.integrationPointValues; }
		}

		internal IDictionary<CheckValue2D, IDictionary<string, IDictionary<int, IList<CheckMinMaxValue2D>>>> AverageNodeValues
		{
			get { return this.averageNodeValues; }
		}

		internal IDictionary<CheckValue2D, IDictionary<string, IDictionary<int, IList<CheckMinMaxValue2D>>>> AverageElementValues
		{
			get { return this.averageElementValues; }
		}

		internal int Index
		{
			get { return this.index; }
		}

		/// <summary>
		/// Dispatches to the store and selector of the requested mode; an unknown mode yields null.
		/// </summary>
		public IDictionary<string, IEnumerable<CheckMinMaxValue2D>> GetValues(CheckValue2D target, Element2DValueType valueType, IEnumerable<MemberPart2D> parts)
		{
			switch (valueType)
			{
				case Element2DValueType.InItegrationPoints:
					return this.GetValues(this.integrationPointValues, CHECK_VALUE_DELEGATE_INTEGRATION_POINT, target, parts);

				case Element2DValueType.AverageInNodes:
					return this.GetValues(this.averageNodeValues, CHECK_VALUE_DELEGATE_AVERAGE_IN_NODE, target, parts);

				case Element2DValueType.AverageInElement:
					return this.GetValues(this.averageElementValues, CHECK_VALUE_DELEGATE_AVERAGE_IN_ELEMENT, target, parts);
			}
			return null;
		}
		
		/// <summary>
		/// Drops the target from all three stores, so the next GetValues for it recomputes from
		/// results.
		/// </summary>
		public void RemoveValues(CheckValue2D target)
		{
			bool removed1 = this.integrationPointValues.Remove(target);
			bool removed2 = this.averageNodeValues.Remove(target);
			bool removed3 = this.averageElementValues.Remove(target);
		}

		public void Refresh(DRDResult newDrdResult = null)
		{
			//nastaveni noveho modelu
			if (newDrdResult != null)
			{
				this.drdResult = newDrdResult;
				// The vertex lookup belongs to the old FE model, so it is rebuilt on next use.
				this.vertices = null;
			}
			
			// Shared by the three stores so each part index is searched in the model at most once
			// per refresh.
			IDictionary<int, MemberPart2D> wallsDict = new Dictionary<int, MemberPart2D>();
			this.RefreshMinMaxWith(this.integrationPointValues, wallsDict);
			this.RefreshMinMaxWith(this.averageNodeValues, wallsDict);
			this.RefreshMinMaxWith(this.averageElementValues, wallsDict);
		}

		/// <summary>
		/// Walks every stored extreme and rebinds it to the part with the same index; extremes
		/// whose index has no such part are left unchanged.
		/// </summary>
		private void RefreshMinMaxWith(IDictionary<CheckValue2D, IDictionary<string, IDictionary<int, IList<CheckMinMaxValue2D>>>> imvs, IDictionary<int, MemberPart2D> wallsDict)
		{
			foreach (var d1 in imvs.Values)
			{
				foreach (var d2 in d1.Values)
				{
					foreach (var imv in d2.Values.SelectMany(cimv => cimv))
					{
						//naplneni odkazu na dilek
						MemberPart2D mpart;
						// A part not found is not cached, so a later extreme with the same index
						// searches the model again.
						if (!wallsDict.TryGetValue(imv.Index, out mpart))
						{
							mpart = this.drdResult.Model2D.Structure.MemberParts.OfType<MemberPart2D>().FirstOrDefault(w => w.Index == imv.Index);
							if (mpart != null)
								wallsDict.Add(imv.Index, mpart);
						}
						if (mpart != null)
							imv.RefreshWith(mpart);
					}
				}
			}
		}

		/// <summary>
		/// Returns null when the result has no results; otherwise one entry per value name, which
		/// is empty when no stored extreme passes the filter, and an empty dictionary when nothing
		/// could be computed. A null parts means all parts. Across the selected parts, the max
		/// keeps the first item beaten by more than 1e-10: for maxima 5.0 and 5.0+1e-12 the first
		/// 5.0 stays.
		/// </summary>
		private IDictionary<string, IEnumerable<CheckMinMaxValue2D>> GetValues(IDictionary<CheckValue2D, IDictionary<string, IDictionary<int, IList<CheckMinMaxValue2D>>>> values, ValueSelector selector, CheckValue2D target, IEnumerable<MemberPart2D> parts)
		{
			if (!this.drdResult.HasResults)
				return null;

			// The selector's return is ignored; the TryGetValue below decides whether anything was
			// stored.
			if (!values.ContainsKey(target))
				selector(target);

			var retVal = new Dictionary<string, IEnumerable<CheckMinMaxValue2D>>();
			IDictionary<string, IDictionary<int, IList<CheckMinMaxValue2D>>> valuesByName;
			if (values.TryGetValue(target, out valuesByName))
			{
				IList<int> indexes = null;
				if (parts != null)
					indexes = parts.Select(p => p.Index).ToList();

				foreach (var pair in valuesByName)
				{
					var items = new List<CheckMinMaxValue2D>();
					CheckMinMaxValue2D maxValue = null;
					CheckMinMaxValue2D minValue = null;
					foreach (var item in pair.Value.Where(i => indexes == null || indexes.Contains(i.Key)))
					{
						foreach (var imvi1 in item.Value.Where(i => i.IsMax))
						{
							if (maxValue == null || imvi1.AbsoluteValue - maxValue.AbsoluteValue > 1e-10)
								maxValue = imvi1;
						}
						foreach (var imvi2 in item.Value.Where(i => i.IsMin))
						{
							if (minValue == null || minValue.AbsoluteValue - imvi2.AbsoluteValue > 1e-10)
								minValue = imvi2;
						}
					}

					// An item taken as min that is also IsMax carries both flags (a per-part
					// MinMax); when paired with a different max it is returned as a clone, so the
					// returned item is a separate object from the stored one, and likewise for the
					// max.
					if (minValue != maxValue)
					{
						if (minValue != null && minValue.IsMax)
							minValue = minValue.Clone();
						if (maxValue != null && maxValue.IsMin)
							maxValue = maxValue.Clone();
					}
					if (minValue != null)
						items.Add(minValue);
					// When the min and the max are the same object it is added only once.
					if (minValue != maxValue && maxValue != null)
						items.Add(maxValue);
					retVal.Add(pair.Key, items);
				}
			}
			return retVal;
		}

		/// <summary>
		/// Applies the same reduction across several lists of extremes: the lowest IsMin item and
		/// the highest IsMax item, with the same 1e-10 tolerance and cloning. Returns min first,
		/// then max, and an empty list when no item is flagged.
		/// </summary>
		public static IEnumerable<CheckMinMaxValue2D> CombineExtremes(IList<IEnumerable<CheckMinMaxValue2D>> maximumValues)
		{
			CheckMinMaxValue2D val1 = null;
			CheckMinMaxValue2D val2 = null;
			foreach (var imv in maximumValues)
			{
				foreach (var imvi1 in imv.Where(i => i.IsMax))
				{
					if (val1 == null || imvi1.AbsoluteValue - val1.AbsoluteValue > 1e-10)
						val1 = imvi1;
				}
				foreach (var imvi2 in imv.Where(i => i.IsMin))
				{
					if (val2 == null || val2.AbsoluteValue - imvi2.AbsoluteValue > 1e-10)
						val2 = imvi2;
				}
			}

			if (val2 != val1)
			{
				if (val2 != null)
				if (val2.IsMax)
				{
						val2 = val2.Clone();
				}
				if (val1 != null)
				if (val1.IsMin)
				{
					val1 = val1.Clone();
				}
			}
			var retVal = new List<CheckMinMaxValue2D>();
			if (val2 != null)
				retVal.Add(val2);
			if (val2 != val1 && val1 != null)
				retVal.Add(val1);
			return retVal;
		}
		#region private methods
		/// <summary>
		/// These three wrappers bind a mode to the generic calculation so they match ValueSelector.
		/// </summary>
		private bool CHECK_VALUE_DELEGATE_INTEGRATION_POINT(CheckValue2D value)
		{
			return this.CHECK_VALUE_DELEGATE_GENERIC(value, Element2DValueType.InItegrationPoints);
		}
		private bool CHECK_VALUE_DELEGATE_AVERAGE_IN_NODE(CheckValue2D value)
		{
			return this.CHECK_VALUE_DELEGATE_GENERIC(value, Element2DValueType.AverageInNodes);
		}
		private bool CHECK_VALUE_DELEGATE_AVERAGE_IN_ELEMENT(CheckValue2D value)
		{
			return this.CHECK_VALUE_DELEGATE_GENERIC(value, Element2DValueType.AverageInElement);
		}

		private bool CHECK_VALUE_DELEGATE_GENERIC(CheckValue2D value, Element2DValueType target)
		{
			// Walls flagged IsExcluded are left out of the calculation.
			var selected = this.GetWallsFromModel().Where(w => !(w is Wall2D) || !((Wall2D)w).IsExcluded);

			return CheckFromResults(value, selected, target);
		}

		/// <summary>
		/// Materialized list of the model's Wall2D parts.
		/// </summary>
		private IEnumerable<MemberPart2D> GetWallsFromModel()
		{
			return this.drdResult.Model2D.Structure.MemberParts.OfType<Wall2D>().ToList();
		}

		/// <summary>
		/// Groups the value's named result types by reader result type, so each type is read once
		/// per wall even when several names use it. For every wall and type it appends the read
		/// elements to one list per type, in wall order, so lists of different types line up by
		/// position. It also maps each element id to its wall's member number, for node averaging.
		/// </summary>
		private bool CheckFromResults(CheckValue2D value, IEnumerable<MemberPart2D> parts, Element2DValueType ev)
		{
			IDictionary<string, Tuple<ResultElement2DReader.ResultType, int>> valueResultTypes = value.ResultTypes;
			//vyber analytickych typu
			List<Tuple<ResultElement2DReader.ResultType, IList<Tuple<string, int>>>> items = new List<Tuple<ResultElement2DReader.ResultType, IList<Tuple<string, int>>>>();
			// Names whose result type is null take no part in reading.
			foreach (var group in valueResultTypes.Where(p => p.Value != null).GroupBy(p => p.Value.Item1))
			{

				var item = new List<Tuple<string, int>>();
				foreach (var i in group)
				{
					item.Add(Tuple.Create(i.Key, i.Value.Item2));
				}
				var outItem = Tuple.Create(group.Key, item as IList<Tuple<string, int>>);
				items.Add(outItem);
			}
			Dictionary<ResultElement2DReader.ResultType, List<ResultElement2D>> retResultElements = new Dictionary<ResultElement2DReader.ResultType, List<ResultElement2D>>();

			//iterace pres prvky, pro kazdy prvek hledani prislusnych hodnot vysledku a naplneni slovniku
			IDictionary<int, int> dicCounts = new Dictionary<int, int>();
			IDictionary<MemberPart2D, int> memberNumbers = parts.GetMemberNumbers();
			foreach (MemberPart2D wall in parts)
			{
				foreach (Tuple<ResultElement2DReader.ResultType, IList<Tuple<string, int>>> atyp in items)
				{
					var resResult = this.drdResult[atyp.Item1, wall, index];
					if (resResult != null)
					{
						int memberNumber = memberNumbers[wall];
						foreach (var newElement in resResult)
						{
							// An element read for several types just gets the same number written
							// again.
							dicCounts[newElement.Element.Id] = memberNumber;
						}
						List<ResultElement2D> items1;
						if (!retResultElements.TryGetValue(atyp.Item1, out items1))
						{
							items1 = new List<ResultElement2D>();
							retResultElements[atyp.Item1] = items1;
						}
						items1.AddRange(resResult);
					}
				}
			}
			//konec naplneni slovniku
			//vypocet z nactenych vysledku
			DRCalcCase calcCase = (this.drdResult as IDRDResultNonLinear).CalcCase;
			return this.CalculateFromValues(parts, retResultElements, dicCounts, ev, value, calcCase);
		}

		/// <summary>
		/// Returns false when no results were read. After optional averaging of each list, it walks
		/// the elements of the first type by position and their nodes by index, taking the node at
		/// the same position from every other type; this relies on the lists being aligned as
		/// CheckFromResults builds them. The stored entry for the value is then rebuilt from the
		/// per-part extremes and the result is saved.
		/// </summary>
		private bool CalculateFromValues(IEnumerable<MemberPart2D> parts, IDictionary<ResultElement2DReader.ResultType, List<ResultElement2D>> vals, IDictionary<int, int> dicCounts, Element2DValueType ev, CheckValue2D value, DRCalcCase calcCase)
		{
			if (vals == null || vals.Count == 0)
			{
				return false;
			}
			IDRModel2D model = this.drdResult.Model2D;
			ResultElement2DNode firstNode;
			ResultElement2DNode lastNode;
			if (ev == Element2DValueType.AverageInNodes)
			{
				foreach (List<ResultElement2D> resultElements in vals.Values)
				{
					// The first and last node outputs of the averaging are not used here.
					resultElements.AverageInNodes(dicCounts, out firstNode, out lastNode);
				}
			}
			else if (ev == Element2DValueType.AverageInElement)
			{
				foreach (List<ResultElement2D> resultElements in vals.Values)
				{
					resultElements.AverageInElement(out firstNode, out lastNode);
				}
			}
			IDictionary<IAnalysisElemBase, int> elementIndexes = (this.drdResult as IDRDResult).GetElementIndexes();

			IEnumerable<string> valueNames = value.ValueNames;
			Dictionary<string, IDictionary<int, CheckMinMaxValue2D>> minVal = new Dictionary<string, IDictionary<int, CheckMinMaxValue2D>>();
			Dictionary<string, IDictionary<int, CheckMinMaxValue2D>> maxVal = new Dictionary<string, IDictionary<int, CheckMinMaxValue2D>>();
			// The first type's list sets the element order and node count for all types.
			ResultElement2DReader.ResultType firstKey = vals.Keys.First();

			for (int valPCout = 0; valPCout < vals[firstKey].Count; valPCout++)
			{
				ResultElement2D resultElement = vals[firstKey][valPCout];
				// The owning part is found through the element-to-index map of the result.
				MemberPart2D wall = this.drdResult.Model2D.Structure.MemberParts.OfType<MemberPart2D>().FirstOrDefault(w => w.Index == elementIndexes[resultElement.Element]);
				int wallIndex = wall.Index;
				for (int count2 = 0; count2 < resultElement.Nodes.Count; count2++)
				{
					// Gathers the same node from every result type, as input for GetTotal.
					IDictionary<ResultElement2DReader.ResultType, ResultElement2DNode> dicRes = new Dictionary<ResultElement2DReader.ResultType, ResultElement2DNode>();
					foreach (ResultElement2DReader.ResultType type in vals.Keys)
					{
						dicRes.Add(type, vals[type][valPCout].Nodes[count2]);
					}

					ResultElement2DNode node = resultElement.Nodes[count2];
					// Node modes locate the extreme at the node; element averaging locates it at
					// the element middle.
					System.Windows.Point maximumValuePoint = (ev != Element2DValueType.AverageInElement) ? this.GetLocalPointFromResultNode(node.Index, node.IsAdditionalPoint) : this.GetLocalPointFromResultNode(resultElement.Element);
					double total = value.GetTotal(dicRes, wall, model, calcCase);
					foreach (string key in valueNames)
					{
						this.SaveMinMaxTo(minVal, maxVal, key, total, value, wallIndex, maximumValuePoint, wall, resultElement.Element.Id, node.Index, node.IsAdditionalPoint);
					}
					// With element averaging one evaluation per element is enough, so only its
					// first node is taken.
					if (ev == Element2DValueType.AverageInElement)
					{
						break;
					}
				}
			}
			IDictionary<CheckValue2D, IDictionary<string, IDictionary<int, IList<CheckMinMaxValue2D>>>> valueStore;
			switch (ev)
			{

				case Element2DValueType.InItegrationPoints:
					valueStore = this.integrationPointValues;
					break;
				case Element2DValueType.AverageInNodes:
					valueStore = this.averageNodeValues;
					break;
				case Element2DValueType.AverageInElement:
					valueStore = this.averageElementValues;
					break;
				default:
					valueStore = null;
					break;
			}
			IDictionary<string, IDictionary<int, IList<CheckMinMaxValue2D>>> componentValues;
			// An existing entry is cleared in place rather than replaced, so dictionaries obtained
			// earlier see the new content.
			if (valueStore.TryGetValue(value, out componentValues))
			{
				componentValues.Clear();
			}
			else
			{
				componentValues = new Dictionary<string, IDictionary<int, IList<CheckMinMaxValue2D>>>();
				valueStore[value] = componentValues;
			}
			foreach (string valueName in valueNames)
			{
				IDictionary<int, IList<CheckMinMaxValue2D>> wallValues;
				if (componentValues.TryGetValue(valueName, out wallValues))
				{
					wallValues.Clear();
				}
				else
				{
					wallValues = new Dictionary<int, IList<CheckMinMaxValue2D>>();
					componentValues.Add(valueName, wallValues);
				}
				if (minVal.ContainsKey(valueName))
				{
					if (maxVal.ContainsKey(valueName))
					{
						IDictionary<int, CheckMinMaxValue2D> minByWall = minVal[valueName];
						IDictionary<int, CheckMinMaxValue2D> maxByWall = maxVal[valueName];
						foreach (MemberPart2D part in parts)
						{
							int partIndex = part.Index;
							// A part gets an entry only when both a min and a max were recorded
							// for it.
							if (minByWall.ContainsKey(partIndex) && maxByWall.ContainsKey(partIndex))
							{
								// The same object in both maps means a single extreme for the
								// part; it is flagged MinMax and listed once.
								if (minByWall[partIndex] == maxByWall[partIndex])
								{
									minByWall[partIndex].SetMinMaxType(MinMax.MinMax);

									List<CheckMinMaxValue2D> t1 = new List<CheckMinMaxValue2D>();
									t1.Add(minByWall[partIndex]);
									wallValues.Add(partIndex, t1);
								}
								else
								{
									var t2 = new List<CheckMinMaxValue2D>();
									t2.Add(minByWall[partIndex]);
									t2.Add(maxByWall[partIndex]);
									wallValues.Add(partIndex, t2);
								}
							}
						}
					}
				}
			}
			this.drdResult.SaveResult();
			return true;
		}

		/// <summary>
		/// At the call site at1 is a value name, absValue the node total, atairIndex the part
		/// index, combinationIndex the element id, steps the node index and allwaysPositive the
		/// additional-point flag. A non-empty name replaces the total with that name's entry in
		/// value.Components; a missing entry or NaN skips the point. Example for one part: 3.0
		/// first creates one object flagged MinMax and stored as both min and max; 5.0 then exceeds
		/// the max by more than 1e-10, so that object is flagged Min and a new Max is created; 1.0
		/// then replaces the min with a new Min, and the max stays 5.0.
		/// </summary>
		private void SaveMinMaxTo(IDictionary<string, IDictionary<int, CheckMinMaxValue2D>> minVal, IDictionary<string, IDictionary<int, CheckMinMaxValue2D>> maxVal,
										   string at1, double absValue, CheckValue2D value, int atairIndex, System.Windows.Point localPoint, MemberPart2D Member, int combinationIndex, int steps, bool allwaysPositive)
		{
			//doplneni vysledku v minmax slovniku
			if (!string.IsNullOrEmpty(at1))
			{
				if (!value.Components.TryGetValue(at1, out absValue))
				{
					absValue = double.NaN;
				}
			}
			if (double.IsNaN(absValue))
			{
				return;
			}
			IDictionary<int, CheckMinMaxValue2D> minByWall;
			if (!minVal.TryGetValue(at1, out minByWall))
			{
				minByWall = new Dictionary<int, CheckMinMaxValue2D>();
				minVal.Add(at1, minByWall);
			}
			bool isNewExtreme;
			// isNewExtreme is true when this wall has no min yet, or when the new value is lower by more
			// than 1e-10. A replaced min keeps living only as a max candidate, so it is re-flagged
			// Max.
			if (!(isNewExtreme = !minByWall.ContainsKey(atairIndex)))
			{	
				if (minByWall[atairIndex].AbsoluteValue - absValue > 1e-10)
				{
					minByWall[atairIndex].SetMinMaxType(MinMax.Max);
					isNewExtreme = true;
				}
			}
			bool minCreated = false;
			if (isNewExtreme)
			{
				// minCreated records that a new min was created for this point.
				minByWall[atairIndex] = Member.GenerateNewMinMaxValue(MinMax.Min, localPoint, absValue, at1, value.Components, combinationIndex, steps, allwaysPositive, this.index);
				minCreated = true;
			}

			// The max side reuses isNewExtreme: the assignment in the condition resets it to
			// whether this part has no max yet.
			IDictionary<int, CheckMinMaxValue2D> maxByWall;
			if (!maxVal.TryGetValue(at1, out maxByWall))
			{
				maxByWall = new Dictionary<int, CheckMinMaxValue2D>();
				maxVal.Add(at1, maxByWall);
			}
			if (!(isNewExtreme = !maxByWall.ContainsKey(atairIndex)) && absValue - maxByWall[atairIndex].AbsoluteValue > 1e-10)
			{
				maxByWall[atairIndex].SetMinMaxType(MinMax.Min);
				isNewExtreme = true;
			}
			if (isNewExtreme)
			{
				// Only the first value for a part creates a min and a max at once; one shared
				// object then serves as both.
				if (minCreated)
				{
					minByWall[atairIndex].SetMinMaxType(MinMax.MinMax);
					maxByWall[atairIndex] = minByWall[atairIndex];
					return;
				}
				maxByWall[atairIndex] = Member.GenerateNewMinMaxValue(MinMax.Max, localPoint, absValue, at1, value.Components, combinationIndex, steps, allwaysPositive, this.index);
			}
		}

        /// <summary>
        /// Additional points are looked up in the FE model's point table, other nodes in the vertex
        /// lookup; only X and Y are used. An index found in neither gives the default point at the
        /// origin.
        /// </summary>
        private System.Windows.Point GetLocalPointFromResultNode(int resultNodeIndex, bool allwaysPositive)
		{
			AnalysisModel.IVertex vertex;
			if (allwaysPositive)
			{
				if (this.drdResult.FeModel.Points.ContainsKey(resultNodeIndex))
				{
					IPoint3D point = this.drdResult.FeModel.Points[resultNodeIndex];
					return new System.Windows.Point(point.X, point.Y);
				}
			}
			else if (this.GetVertexDictionary().TryGetValue(resultNodeIndex, out vertex))
			{
				return new System.Windows.Point(vertex.X, vertex.Y);
			}
			return default(System.Windows.Point);
		}
		/// <summary>
		/// Built once per FE model; Refresh with a new result resets it.
		/// </summary>
		private IDictionary<int, IVertex> GetVertexDictionary()
		{
			if (this.vertices == null)
			{
				this.vertices = this.drdResult.FeModel.VertexList.ToDictionary(v => v.Index, v => v);
			}
			return this.vertices;
		}

		/// <summary>
		/// Middle of the element from its points, using a vertex dictionary built on each call with
		/// vertices typed as IPoint3D.
		/// </summary>
		private System.Windows.Point GetLocalPointFromResultNode(AnalysisModel.IAnalysisElemBase result)
		{
			AnalysisModel.IAnalysisElemBase analysisElemBase = result;
			IDictionary<int, IPoint3D> pointDictionary = this.drdResult.FeModel.Points;
			IList<AnalysisModel.IVertex> vertexList = this.drdResult.FeModel.VertexList;
			return analysisElemBase.GetPointsMiddle(pointDictionary, vertexList.ToDictionary(v => v.Index, v => (IPoint3D)v));
		}

		#endregion
	}
}
