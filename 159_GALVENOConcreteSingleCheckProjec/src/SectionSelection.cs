using System.Collections;
using System.Collections.Generic;
using System.Linq;
using GALVENO.Services.Concrete.ServicePoint;

namespace GALVENO.Concrete.SingleCheckProject
{
	/// <summary>
	/// The sections (or extremes of sections) chosen for a calculation; a chosen section is checked
	/// for each of its extremes.
	/// </summary>
	public class SectionSelection : ISectionSelection
	{
		public SectionSelection()
		{
		}

		/// <summary>Chooses the sections, and the extremes given beside them.</summary>
		public SectionSelection(IEnumerable<ISingleCheckSection> sections, IEnumerable<ISingleCheckSection> extremes)
		{
			this.SelectedSections.AddRange(sections ?? Enumerable.Empty<ISingleCheckSection>());
			this.SelectedSections.AddRange(extremes ?? Enumerable.Empty<ISingleCheckSection>());
		}

		/// <summary>Chooses one section.</summary>
		public SectionSelection(ISingleCheckSection section, IEnumerable<ISingleCheckSection> extremes)
			: this(new[] { section }, extremes)
		{
		}

		public List<ISingleCheckSection> SelectedSections { get; } = new List<ISingleCheckSection>();

		IList<ISingleCheckSection> ISectionSelection.SelectedSections => this.SelectedSections;

		public int Count => this.SelectedSections.Count;

		/// <summary>Gets the number of the extremes to check.</summary>
		public int ExtremesCount => this.GetExtremes().Count();

		public void Add(ISingleCheckSection section)
		{
			this.SelectedSections.Add(section);
		}

		/// <summary>The number of the extremes to check (the steps of the calculation).</summary>
		public int GetNumCheckSection()
		{
			return this.ExtremesCount;
		}

		/// <summary>The extremes to check: those chosen, and each extreme of a chosen section.</summary>
		public IEnumerable<ISectionExtremeBase> GetExtremes()
		{
			foreach (ISingleCheckSection section in this.SelectedSections)
			{
				if (section is ISectionExtremeBase extreme)
				{
					yield return extreme;
				}
				else if (section is ISectionBase sectionBase)
				{
					foreach (ISectionExtremeBase sectionExtreme in sectionBase.Extremes)
					{
						yield return sectionExtreme;
					}
				}
			}
		}

		public IEnumerator<ISingleCheckSection> GetEnumerator() => this.SelectedSections.GetEnumerator();

		IEnumerator IEnumerable.GetEnumerator() => this.GetEnumerator();
	}
}
