/*
 * Defines the base for named 2D check values, an equality rule that matches check values by name,
 * and a serializable snapshot that turns nested min/max check tables into lists of key-value
 * pairs. Concrete subclasses say which result readers they need and how one value is computed from
 * per-node results. Computed numbers live in a name-to-number table that is not serialized. The
 * snapshot is used in pairs: Capture copies a live element's three tables into lists, and Restore
 * rebuilds dictionaries from those lists.
 */
using SyneLin.DRDesign;
using SyneLin.DRDesignCalculator.Result;
using System;
using System.Collections.Generic;

namespace SyneLin.DRDesignCalculator.Check
{
	public static partial class CheckValue2DTools
	{
	}

	[Serializable()]
	public abstract class CheckValue2D
	{
		/// <summary>
		/// Each reader key maps to a result type paired with an integer; subclasses decide which
		/// entries they supply.
		/// </summary>
		public abstract IDictionary<string, Tuple<SyneLin.DRDesignCalculator.Result.ResultElement2DReader.ResultType, int>> GetValueReaders();
		/// <summary>
		/// Computes one number from nodes keyed by result type, for the given member part, model
		/// and calculation case.
		/// </summary>
		public abstract double GetValue(IDictionary<SyneLin.DRDesignCalculator.Result.ResultElement2DReader.ResultType, ResultElement2DNode> resultElement, MemberPart2D part, IDRModel2D model, DRCalcCase calcCase);

		protected CheckValue2D(string name)
		{
			this.name = name;
		}

		/// <summary>
		/// An absent name yields NaN rather than throwing, so callers must test with double.IsNaN,
		/// since NaN never compares equal to anything.
		/// </summary>
		public double GetValue(string name)
		{
			if (values.ContainsKey(name))
			{
				return values[name];
			}
			else
			{
				return Double.NaN;
			}
		}

		public string Name { get { return name; } }
		/// <summary>
		/// Returns a copy, so a caller that edits it leaves the stored table unchanged.
		/// </summary>
		public IDictionary<string, double> Values { get { return new Dictionary<string, double>(values); } }

		/// <summary>
		/// By default no extreme values are named and the set is empty; subclasses override this to
		/// list them.
		/// </summary>
		public virtual IEnumerable<string> GetExtremeValues()
		{
			HashSet<string> result = new HashSet<string>();
			return result;
		}

		readonly string name;
		/// <summary>
		/// Not serialized, so after deserialization this stays null until a subclass fills it
		/// again.
		/// </summary>
		[NonSerialized()]
		protected IDictionary<string, double> values;
	}

	[Serializable()]
	class CheckValue2DEquality : IEqualityComparer<CheckValue2D>
	{
		public CheckValue2DEquality()
		{
		}

		public bool Equals(CheckValue2D x, CheckValue2D y)
		{
			// Only names are compared, case-sensitively, so two different subclasses with the same
			// name count as equal.
			return String.Compare(x.Name, y.Name) == 0;
		}

		public int GetHashCode(CheckValue2D obj)
		{
			return obj.Name.GetHashCode();
		}
	}

	[Serializable()]
	[System.Obsolete]
	class CheckMinMaxValuesElement2DSerializable
	{
		public CheckMinMaxValuesElement2DSerializable()
		{
		}

		public void Capture(CheckMinMaxValuesElement2D value)
		{
			// A null argument leaves the snapshot as it was.
			if (value == null)
			{
				return;
			}
			// The CheckMinMaxValue2D objects are shared with the source, not cloned; only the
			// surrounding containers are new.
			index = value.Index;
			integrationPointData = new List<KeyValuePair<CheckValue2D, List<KeyValuePair<string, List<KeyValuePair<int, List<CheckMinMaxValue2D>>>>>>>();
			SetData(integrationPointData, value.IntegrationPointData);
			averageNodeData = new List<KeyValuePair<CheckValue2D, List<KeyValuePair<string, List<KeyValuePair<int, List<CheckMinMaxValue2D>>>>>>>();
			SetData(averageNodeData, value.AverageNodeData);
			averageElementData = new List<KeyValuePair<CheckValue2D, List<KeyValuePair<string, List<KeyValuePair<int, List<CheckMinMaxValue2D>>>>>>>();
			SetData(averageElementData, value.AverageElementData);
		}

		void SetData(List<KeyValuePair<CheckValue2D, List<KeyValuePair<string, List<KeyValuePair<int, List<CheckMinMaxValue2D>>>>>>> target, IDictionary<CheckValue2D, IDictionary<string, IDictionary<int, IList<CheckMinMaxValue2D>>>> source)
		{
			// Flattens level by level: check value, then string key, then integer key, then the
			// list, in the order the source enumerates them.
			foreach (var p in source)
			{
				var g = new List<KeyValuePair<string, List<KeyValuePair<int, List<CheckMinMaxValue2D>>>>>();
				foreach (var @as in p.Value)
				{
					List<KeyValuePair<int, List<CheckMinMaxValue2D>>> av = new List<KeyValuePair<int, List<CheckMinMaxValue2D>>>();
					foreach (var ax in @as.Value)
					{
						var ay = new List<CheckMinMaxValue2D>();
						foreach (var ba in ax.Value)
						{
							ay.Add(ba);
						}
						av.Add(new KeyValuePair<int, List<CheckMinMaxValue2D>>(ax.Key, ay));
					}
					g.Add(new KeyValuePair<string, List<KeyValuePair<int, List<CheckMinMaxValue2D>>>>(@as.Key, av));
				}
				KeyValuePair<CheckValue2D, List<KeyValuePair<string, List<KeyValuePair<int, List<CheckMinMaxValue2D>>>>>> y = new KeyValuePair<CheckValue2D, List<KeyValuePair<string, List<KeyValuePair<int, List<CheckMinMaxValue2D>>>>>>(p.Key, g);

				target.Add(y);
			}
		}

		public void Restore(CheckMinMaxValuesElement2D value)
		{
			// Entries are added into the element's existing dictionaries, so under the IDictionary
			// contract a key that is already there makes Add throw.
			ReadData(integrationPointData, value.IntegrationPointData);
			ReadData(averageNodeData, value.AverageNodeData);
			ReadData(averageElementData, value.AverageElementData);
		}

		void ReadData(List<KeyValuePair<CheckValue2D, List<KeyValuePair<string, List<KeyValuePair<int, List<CheckMinMaxValue2D>>>>>>> source, IDictionary<CheckValue2D, IDictionary<string, IDictionary<int, IList<CheckMinMaxValue2D>>>> target)
		{
			// A snapshot that was never captured has null lists, so restoring it adds nothing.
			if (source == null || target == null)
			{
				return;
			}
			foreach (var p in source)
			{
				Dictionary<string, IDictionary<int, IList<CheckMinMaxValue2D>>> @as = new Dictionary<string, IDictionary<int, IList<CheckMinMaxValue2D>>>();
				foreach (var av in p.Value)
				{
					Dictionary<int, IList<CheckMinMaxValue2D>> ba = new Dictionary<int, IList<CheckMinMaxValue2D>>();
					foreach (var ax in av.Value)
					{
						// Each entry gets its own list, so the restored element and the snapshot
						// never share a list instance.
						List<CheckMinMaxValue2D> ay = new List<CheckMinMaxValue2D>(ax.Value);
						ba.Add(ax.Key, ay);
					}
					@as.Add(av.Key, ba);
				}
				target.Add(p.Key, @as);
			}
		}

		int index;
		List<KeyValuePair<CheckValue2D, List<KeyValuePair<string, List<KeyValuePair<int, List<CheckMinMaxValue2D>>>>>>> integrationPointData;
		List<KeyValuePair<CheckValue2D, List<KeyValuePair<string, List<KeyValuePair<int, List<CheckMinMaxValue2D>>>>>>> averageNodeData;
		List<KeyValuePair<CheckValue2D, List<KeyValuePair<string, List<KeyValuePair<int, List<CheckMinMaxValue2D>>>>>>> averageElementData;
	}
}
