using System.Collections.Generic;
using System.Linq;

namespace GALVENO.Services.NonConformity
{
	/// <summary>
	/// The non-conformities that the checks of one section found.
	/// </summary>
	public class NonConformityInSection : INonConformityInSection
	{
		public IList<INonConformity> Items { get; } = new List<INonConformity>();

		public NonConformitySeverity ExtremeSeverity
		{
			get { return this.Items.Count == 0 ? NonConformitySeverity.None : this.Items.Max(i => i.Severity); }
		}

		public void AddNonConformity(INonConformity nonConformity)
		{
			if (nonConformity != null && !this.Items.Any(i => i.Purpose == nonConformity.Purpose))
			{
				this.Items.Add(nonConformity);
			}
		}

		public void AddNonConformity(INonConformityInSection nonConformities)
		{
			if (nonConformities == null)
			{
				return;
			}

			foreach (INonConformity item in nonConformities.Items.ToList())
			{
				this.AddNonConformity(item);
			}
		}

		public INonConformityInSection Merge(INonConformityInSection other)
		{
			INonConformityInSection merged = this.Clone();
			merged.AddNonConformity(other);
			return merged;
		}

		public void RemoveAllExcept(NonConformitySeverity severity)
		{
			foreach (INonConformity item in this.Items.Where(i => i.Severity != severity).ToList())
			{
				this.Items.Remove(item);
			}
		}

		public INonConformityInSection Clone()
		{
			var copy = new NonConformityInSection();
			copy.AddNonConformity(this);
			return copy;
		}
	}
}
