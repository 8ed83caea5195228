using System;
using System.Collections.Generic;
using System.Linq;
using CI.Math;
using SyneLin.DRDesign;

namespace SyneLin.DRDesignCalculator.Result
{
	/// <summary>
	/// The min/max values of the reinforcement bars of one result step, as a result keeps them
	/// (<see cref="DRDResult.MinMaxValuesElement1D"/>) and saves them. The result source and the
	/// bars are not serialized: after deserialization <see cref="Update"/> binds them again.
	/// </summary>
	[Serializable]
	class ResultMinMaxValuesElement1D
	{
		public ResultMinMaxValuesElement1D(DRDResult dRDResult, int iLoadCase)
		{
			this.dRDResult = dRDResult;
			this.index = iLoadCase;
			this.values = new List<MinMaxValue1D>();
		}

		/// <summary>
		/// Binds the values to the result and to the bars of its model, matched by id. Values whose
		/// bar is no longer in the model keep their previous bar.
		/// </summary>
		public void Update(DRDResult dRDResult = null)
		{
			if (dRDResult != null)
			{
				this.dRDResult = dRDResult;
			}

			var member = this.dRDResult?.ModelDR2D?.Member;
			if (member == null)
			{
				return;
			}

			IDictionary<int, IReinforcement2D> bars = member.AllReinforcements.GroupBy(r => r.GetID()).ToDictionary(g => g.Key, g => g.First());
			foreach (MinMaxValue1D value in this.values)
			{
				if (bars.TryGetValue(value.ReinforcementId, out IReinforcement2D bar))
				{
					value.SetReinforcement(bar);
				}
			}
		}

		/// <summary>
		/// Merges the min/max values of several result steps into one maximum and one minimum.
		/// </summary>
		public static IEnumerable<MinMaxValue1D> MergeMinMax(IList<IEnumerable<MinMaxValue1D>> lists)
		{
			return MergeMinMax(lists, v => new MinMaxValue1D(v));
		}

		/// <summary>
		/// The smallest of the minima and the greatest of the maxima of all lists (the maximum
		/// first). A value that was a minimum in its step and is the overall maximum (or the
		/// reverse) is copied and marked again, so the values of the steps stay as they are.
		/// </summary>
		internal static IEnumerable<T> MergeMinMax<T>(IList<IEnumerable<T>> lists, Func<T, T> copy) where T : MinMaxValue1DBase
		{
			T minValue = null;
			T maxValue = null;
			foreach (IEnumerable<T> list in lists)
			{
				foreach (T mmv in list.Where(n => n.IsMinimum))
				{
					if (minValue == null || MathHelper.IsLess(mmv.Value, minValue.Value, 1e-10))
					{
						minValue = mmv;
					}
				}
				foreach (T mmv in list.Where(n => n.IsMaximum))
				{
					if (maxValue == null || MathHelper.IsGreater(mmv.Value, maxValue.Value, 1e-10))
					{
						maxValue = mmv;
					}
				}
			}

			if (!object.ReferenceEquals(maxValue, minValue))
			{
				if (maxValue != null && maxValue.IsMinimum)
				{
					maxValue = copy(maxValue);
					maxValue.SetMinMax(MinMax.Max);
				}
				if (minValue != null && minValue.IsMaximum)
				{
					minValue = copy(minValue);
					minValue.SetMinMax(MinMax.Min);
				}
			}

			List<T> items = new List<T>();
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

		[NonSerialized]
		private DRDResult dRDResult;
		private int index;
		private IList<MinMaxValue1D> values;
	}
}
