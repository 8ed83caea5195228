using System;
using System.Collections.Generic;
using System.Linq;

namespace GALVENO.Results
{
	/// <summary>
	/// Picks the extreme results out of the candidates a results service adds. Candidates are
	/// added section by section and reduced level by level, each level in the service's order:
	/// SectionExtreme after each section, MemberExtreme after each member, then GroupExtreme and
	/// GlobalExtreme. A reduction keeps, for each value index (InxProperty), the smallest and the
	/// biggest candidate as the comparer sees them. Where the reduced extremes land in ListExt
	/// depends on the settings' Extreme: with All every candidate is kept, with the section kinds
	/// the extremes of each section are kept, and otherwise only the extremes over all items.
	/// </summary>
	public class ExtremeSelectionList
	{
		private readonly bool minimum;
		private readonly bool maximum;
		private IResultsSettings resultsSettings;
		private IResultsComparer comparer;
		private readonly List<ExtremeItem> sectionItems = new List<ExtremeItem>();
		private readonly List<ExtremeItem> memberItems = new List<ExtremeItem>();
		private readonly List<ExtremeItem> groupItems = new List<ExtremeItem>();
		private readonly List<ExtremeItem> globalItems = new List<ExtremeItem>();

		/// <summary>
		/// The running smallest candidate of each value index, kept by AddItemFastExtreme.
		/// </summary>
		public List<ExtremeItem> listExtremeMin = new List<ExtremeItem>();

		/// <summary>
		/// The running biggest candidate of each value index, kept by AddItemFastExtreme.
		/// </summary>
		public List<ExtremeItem> listExtremeMax = new List<ExtremeItem>();

		/// <param name="minimum">Keep the smallest results.</param>
		/// <param name="maximum">Keep the biggest results.</param>
		public ExtremeSelectionList(bool minimum, bool maximum)
		{
			this.minimum = minimum;
			this.maximum = maximum;
			this.ListExt = new List<ExtremeItem>();
		}

		/// <summary>
		/// The picked extremes, in the order they were reduced.
		/// </summary>
		public List<ExtremeItem> ListExt { get; private set; }

		/// <summary>
		/// Sets the settings whose Extreme decides the level of the extremes, and the comparer of
		/// the results; without a comparer the values are compared as numbers.
		/// </summary>
		public void SetObjects(IResultsSettings resultsSettings, IResultsComparer comparer)
		{
			this.resultsSettings = resultsSettings;
			this.comparer = comparer;
		}

		/// <summary>
		/// Drops every candidate and every picked extreme; the settings and the comparer stay.
		/// </summary>
		public void Clear()
		{
			this.sectionItems.Clear();
			this.memberItems.Clear();
			this.groupItems.Clear();
			this.globalItems.Clear();
			this.listExtremeMin.Clear();
			this.listExtremeMax.Clear();
			this.ListExt.Clear();
		}

		/// <summary>
		/// Adds a candidate of the current section.
		/// </summary>
		public void AddItem(ExtremeItem item)
		{
			this.sectionItems.Add(item);
		}

		/// <summary>
		/// Keeps the running extremes of the candidate's value index: the first candidates of each
		/// index (added in index order) start both lists, a later one replaces the smallest or the
		/// biggest where it goes beyond it. GlobalExtreme takes them into ListExt.
		/// </summary>
		public void AddItemFastExtreme(ExtremeItem item)
		{
			int inx = item.InxProperty;
			if (this.minimum)
			{
				if (this.listExtremeMin.Count <= inx)
				{
					this.listExtremeMin.Add(item);
				}
				else if (this.IsSmaller(item, this.listExtremeMin[inx]))
				{
					this.listExtremeMin[inx] = item;
				}
			}

			if (this.maximum)
			{
				if (this.listExtremeMax.Count <= inx)
				{
					this.listExtremeMax.Add(item);
				}
				else if (this.IsBigger(item, this.listExtremeMax[inx]))
				{
					this.listExtremeMax[inx] = item;
				}
			}
		}

		/// <summary>
		/// Ends a section: its candidates are reduced to their extremes.
		/// </summary>
		public void SectionExtreme()
		{
			if (this.sectionItems.Count == 0)
			{
				return;
			}

			ResultsExtreme extreme = this.Extreme;
			if (extreme == ResultsExtreme.All)
			{
				this.ListExt.AddRange(this.sectionItems);
			}
			else if (IsSectionExtreme(extreme))
			{
				this.ListExt.AddRange(this.Reduce(this.sectionItems));
			}
			else
			{
				this.memberItems.AddRange(this.Reduce(this.sectionItems));
			}

			this.sectionItems.Clear();
		}

		/// <summary>
		/// Ends a member: the extremes of its sections are reduced to the member's extremes.
		/// </summary>
		public void MemberExtreme()
		{
			this.SectionExtreme();
			this.groupItems.AddRange(this.Reduce(this.memberItems));
			this.memberItems.Clear();
		}

		/// <summary>
		/// Ends a group of members: the extremes of its members are reduced to the group's extremes.
		/// </summary>
		public void GroupExtreme()
		{
			this.MemberExtreme();
			this.globalItems.AddRange(this.Reduce(this.groupItems));
			this.groupItems.Clear();
		}

		/// <summary>
		/// Ends the selection: what is left, with the running extremes, is reduced to the extremes
		/// over all and added to ListExt.
		/// </summary>
		public void GlobalExtreme()
		{
			this.GroupExtreme();
			this.ListExt.AddRange(this.Reduce(this.globalItems.Concat(this.listExtremeMin).Concat(this.listExtremeMax).ToList()));
			this.globalItems.Clear();
			this.listExtremeMin.Clear();
			this.listExtremeMax.Clear();
		}

		/// <summary>
		/// Ends the sections of all the members of one cross-section: their candidates are reduced
		/// together and their extremes added to ListExt, whatever the settings' Extreme.
		/// </summary>
		public void CrossSectionExtreme()
		{
			this.ListExt.AddRange(this.Reduce(this.sectionItems));
			this.sectionItems.Clear();
		}

		/// <summary>
		/// Ends a section whose extremes go to ListExt as they are, whatever the settings' Extreme.
		/// </summary>
		public void AddToFinalRangeStrong()
		{
			this.CrossSectionExtreme();
		}

		private ResultsExtreme Extreme
		{
			get
			{
				var global = this.resultsSettings == null ? null : this.resultsSettings.ResultsSettingsGlobal;
				return global == null ? ResultsExtreme.Extreme : global.Extreme;
			}
		}

		private static bool IsSectionExtreme(ResultsExtreme extreme)
		{
			return extreme == ResultsExtreme.Section || extreme == ResultsExtreme.Section1D
				|| extreme == ResultsExtreme.Section2D || extreme == ResultsExtreme.Section3D;
		}

		/// <summary>
		/// The smallest and the biggest candidate of each value index, by index; a candidate that is
		/// both is kept once.
		/// </summary>
		private List<ExtremeItem> Reduce(List<ExtremeItem> items)
		{
			var result = new List<ExtremeItem>();
			if (!this.minimum && !this.maximum)
			{
				result.AddRange(items);
				return result;
			}

			foreach (var group in items.GroupBy(i => i.InxProperty).OrderBy(g => g.Key))
			{
				ExtremeItem min = null;
				ExtremeItem max = null;
				foreach (var item in group)
				{
					if (min == null || this.IsSmaller(item, min))
					{
						min = item;
					}

					if (max == null || this.IsBigger(item, max))
					{
						max = item;
					}
				}

				if (this.minimum)
				{
					result.Add(min);
				}

				if (this.maximum && !(this.minimum && ReferenceEquals(min, max)))
				{
					result.Add(max);
				}
			}

			return result;
		}

		private bool IsSmaller(ExtremeItem item1, ExtremeItem item2)
		{
			if (this.comparer != null)
			{
				return this.comparer.IsSmaller(item1, item1.obj, item2, item2.obj);
			}

			return Value(item1) < Value(item2);
		}

		private bool IsBigger(ExtremeItem item1, ExtremeItem item2)
		{
			if (this.comparer != null)
			{
				return this.comparer.IsBigger(item1, item1.obj, item2, item2.obj);
			}

			return Value(item1) > Value(item2);
		}

		/// <summary>
		/// The value an item stands for; for the whole array (InxProperty -1), its value of the
		/// biggest magnitude.
		/// </summary>
		private static double Value(ExtremeItem item)
		{
			var values = item.obj as float[];
			if (values == null || values.Length == 0)
			{
				return 0;
			}

			if (item.InxProperty >= 0)
			{
				return values[item.InxProperty];
			}

			return values.OrderByDescending(v => Math.Abs(v)).First();
		}
	}
}
