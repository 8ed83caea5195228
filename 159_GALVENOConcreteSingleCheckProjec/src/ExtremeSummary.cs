using System.Collections.Generic;
using System.Linq;
using CI.DataModel;
using GALVENO.Analysis;
using GALVENO.Services.Concrete.ServicePoint;

namespace GALVENO.Concrete.SingleCheckProject.Builder
{
	/// <summary>
	/// An extreme being built from a member's combinations: for each limit state whether a
	/// combination was given to it, the combination's label, result and item.
	/// </summary>
	public class ExtremeSummary
	{
		private readonly Dictionary<CombinationType, bool> options = new Dictionary<CombinationType, bool>();
		private readonly Dictionary<CombinationType, string> labels = new Dictionary<CombinationType, string>();
		private readonly Dictionary<CombinationType, object> tags = new Dictionary<CombinationType, object>();
		private readonly Dictionary<CombinationType, IModelItem> items = new Dictionary<CombinationType, IModelItem>();

		public ExtremeSummary(ISectionExtremeBase sectionExtreme)
		{
			this.SectionExtreme = sectionExtreme;
		}

		/// <summary>Gets the extreme built.</summary>
		public ISectionExtremeBase SectionExtreme { get; }

		/// <summary>Gets whether any limit state has a combination.</summary>
		public bool HasAnyOption => this.options.Values.Any(o => o);

		/// <summary>Gets or sets whether the limit state has a combination.</summary>
		public bool this[CombinationType combinationType]
		{
			get => this.options.TryGetValue(combinationType, out bool option) && option;
			set => this.options[combinationType] = value;
		}

		public void SetLabel(CombinationType combinationType, string label) => this.labels[combinationType] = label;

		public void SetTag(CombinationType combinationType, object tag) => this.tags[combinationType] = tag;

		public object GetTag(CombinationType combinationType) => this.tags.TryGetValue(combinationType, out object tag) ? tag : null;

		public void SetItem(CombinationType combinationType, IModelItem item) => this.items[combinationType] = item;

		public IModelItem GetItem(CombinationType combinationType) => this.items.TryGetValue(combinationType, out IModelItem item) ? item : null;

		/// <summary>The description of the extreme: each limit state with a combination and its label, one a line.</summary>
		public string BuildSummary()
		{
			return string.Join("\n", this.options.Where(o => o.Value).Select(o => this.labels.TryGetValue(o.Key, out string label) ? $"{o.Key}: {label}" : o.Key.ToString()));
		}
	}
}
