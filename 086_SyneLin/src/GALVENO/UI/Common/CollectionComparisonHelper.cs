using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace GALVENO.UI.Common
{
	/// <summary>
	/// Brings a bound collection of view models in line with a new list of models, keeping the view
	/// models of the models that stay and changing the collection only where it differs.
	/// </summary>
	public static class CollectionComparisonHelper
	{
		/// <summary>
		/// Pairs each item of the new list with the first unpaired equal item of the old list.
		/// </summary>
		public static IList<ComparisonDiff> Compare<T>(this IList<T> newItems, IList<T> oldItems)
		{
			var diffs = new List<ComparisonDiff>();
			var paired = new bool[oldItems?.Count ?? 0];
			for (int i = 0; i < (newItems?.Count ?? 0); i++)
			{
				int oldIndex = -1;
				for (int j = 0; j < paired.Length; j++)
				{
					if (!paired[j] && EqualityComparer<T>.Default.Equals(oldItems[j], newItems[i]))
					{
						paired[j] = true;
						oldIndex = j;
						break;
					}
				}

				diffs.Add(new ComparisonDiff(oldIndex, i));
			}

			for (int j = 0; j < paired.Length; j++)
			{
				if (!paired[j])
				{
					diffs.Add(new ComparisonDiff(j, -1));
				}
			}

			return diffs;
		}

		/// <summary>
		/// Applies the comparison of the models to their view models (which stand in the old
		/// models' order): kept ones are updated, new ones made by the selector, removed ones taken
		/// out. Returns the first index where the collection changed, or -1.
		/// </summary>
		public static int ApplyDiffs<TModel, TViewModel>(this Collection<TViewModel> viewModel, IList<TModel> newModel, Func<TModel, TViewModel> viewModelSelector, Action<TViewModel, TModel> viewModelUpdater, IEnumerable<ComparisonDiff> diffs)
		{
			return viewModel.ApplyDiffs(newModel, viewModelSelector, viewModelUpdater, diffs, out IList<TViewModel> _);
		}

		public static int ApplyDiffs<TModel, TViewModel>(this Collection<TViewModel> viewModel, IList<TModel> newModel, Func<TModel, TViewModel> viewModelSelector, Action<TViewModel, TModel> viewModelUpdater, IEnumerable<ComparisonDiff> diffs, out IList<TViewModel> removedItems)
		{
			var old = viewModel.ToList();
			var wanted = new TViewModel[newModel.Count];
			var removed = new List<TViewModel>();
			foreach (ComparisonDiff diff in diffs)
			{
				bool hasOld = diff.OldIndex >= 0 && diff.OldIndex < old.Count;
				if (diff.NewIndex < 0)
				{
					if (hasOld)
					{
						removed.Add(old[diff.OldIndex]);
					}
				}
				else if (hasOld)
				{
					wanted[diff.NewIndex] = old[diff.OldIndex];
					viewModelUpdater?.Invoke(old[diff.OldIndex], newModel[diff.NewIndex]);
				}
				else
				{
					wanted[diff.NewIndex] = viewModelSelector(newModel[diff.NewIndex]);
				}
			}

			int firstChange = -1;
			foreach (TViewModel item in removed)
			{
				int index = viewModel.IndexOf(item);
				viewModel.RemoveAt(index);
				firstChange = firstChange < 0 ? index : Math.Min(firstChange, index);
			}

			for (int i = 0; i < wanted.Length; i++)
			{
				if (i < viewModel.Count && EqualityComparer<TViewModel>.Default.Equals(viewModel[i], wanted[i]))
				{
					continue;
				}

				int at = IndexOf(viewModel, wanted[i], i);
				if (at >= 0)
				{
					viewModel.RemoveAt(at);
				}

				viewModel.Insert(i, wanted[i]);
				firstChange = firstChange < 0 ? i : Math.Min(firstChange, i);
			}

			while (viewModel.Count > wanted.Length)
			{
				viewModel.RemoveAt(viewModel.Count - 1);
				firstChange = firstChange < 0 ? viewModel.Count : Math.Min(firstChange, viewModel.Count);
			}

			removedItems = removed;
			return firstChange;
		}

		public static void AddRange<T>(this Collection<T> collection, IEnumerable<T> items)
		{
			foreach (T item in items)
			{
				collection.Add(item);
			}
		}

		private static int IndexOf<T>(Collection<T> collection, T item, int start)
		{
			for (int i = start; i < collection.Count; i++)
			{
				if (EqualityComparer<T>.Default.Equals(collection[i], item))
				{
					return i;
				}
			}

			return -1;
		}
	}
}
