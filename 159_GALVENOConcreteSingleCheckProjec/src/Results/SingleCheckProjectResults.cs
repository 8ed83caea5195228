using System.Collections;
using System.Collections.Generic;
using System.Linq;
using GALVENO.Results.Checks;
using GALVENO.Services.Concrete.ServicePoint;

namespace GALVENO.Concrete.SingleCheckProject.Results
{
	/// <summary>
	/// The results of a single-check project: the results of each section and extreme checked.
	/// </summary>
	public class SingleCheckProjectResults
	{
		private readonly Dictionary<ISingleCheckSection, ResultInSectionProvider> results = new Dictionary<ISingleCheckSection, ResultInSectionProvider>();

		/// <summary>The results of the section, made empty where it has none yet.</summary>
		public IResultInSectionProvider GetResultsInSection(ISingleCheckSection section)
		{
			return this.GetResultsInSection(section, true);
		}

		/// <summary>The results of the section; null where it has none and create is false.</summary>
		public IResultInSectionProvider GetResultsInSection(ISingleCheckSection section, bool create)
		{
			if (section == null)
			{
				return null;
			}

			if (!this.results.TryGetValue(section, out ResultInSectionProvider provider) && create)
			{
				provider = new ResultInSectionProvider();
				this.results.Add(section, provider);
			}

			return provider;
		}

		/// <summary>The results of the section that the model item is (the window reads them by its item).</summary>
		public IResultInSectionProvider GetResultsInSection(CI.DataModel.IModelItem section, bool create)
		{
			return this.GetResultsInSection(section as ISingleCheckSection, create);
		}

		/// <summary>The results of the section and of each of its extremes that has results.</summary>
		public IResultInSectionCaseProvider GetResultsInSectionCase(ISingleCheckSection section)
		{
			var cases = new ResultInSectionCaseProvider();
			var sections = new List<ISingleCheckSection> { section };
			if (section is ISectionBase sectionBase)
			{
				sections.AddRange(sectionBase.Extremes);
			}

			foreach (ISingleCheckSection item in sections)
			{
				if (this.results.TryGetValue(item, out ResultInSectionProvider provider))
				{
					cases.Add(new KeyValuePair<ISingleCheckSection, IResultInSectionProvider>(item, provider));
				}
			}

			return cases;
		}

		/// <summary>The results of the section and of its extremes; with create, each gets its provider first.</summary>
		public IResultInSectionCaseProvider GetResultsInSectionCase(ISingleCheckSection section, bool create)
		{
			if (create)
			{
				this.GetResultsInSection(section, true);
				if (section is ISectionBase sectionBase)
				{
					foreach (ISectionExtremeBase extreme in sectionBase.Extremes)
					{
						this.GetResultsInSection(extreme, true);
					}
				}
			}

			return this.GetResultsInSectionCase(section);
		}

		/// <summary>Forgets the results of the section and of its extremes.</summary>
		public void DeleteSectionResults(ISingleCheckSection section)
		{
			this.results.Remove(section);
			if (section is ISectionBase sectionBase)
			{
				foreach (ISectionExtremeBase extreme in sectionBase.Extremes)
				{
					this.results.Remove(extreme);
				}
			}
		}

		/// <summary>Forgets all results.</summary>
		public void Clear()
		{
			this.results.Clear();
			this.Exceptions.Clear();
		}

		/// <summary>Gets or sets the service that marks the members' results out of date (none in the single check).</summary>
		public GALVENO.Results.IResultValidationService ResultValidationService { get; set; }

		private sealed class ResultInSectionCaseProvider : List<KeyValuePair<ISingleCheckSection, IResultInSectionProvider>>, IResultInSectionCaseProvider
		{
		}

		/// <summary>The exceptions that stopped the calculation of sections, by section.</summary>
		public Dictionary<ISingleCheckSection, System.Exception> Exceptions { get; } = new Dictionary<ISingleCheckSection, System.Exception>();
	}
}
