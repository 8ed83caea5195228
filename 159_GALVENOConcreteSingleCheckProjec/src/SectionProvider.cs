using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using CI.DataModel;
using GALVENO.Services.Concrete.ServicePoint;

namespace GALVENO.Concrete.SingleCheckProject
{
	/// <summary>
	/// The sections of a project as its storage holds them; the changes of the storage's container
	/// are handed on with the provider as their sender.
	/// </summary>
	public class SectionProvider : ISectionProvider
	{
		private readonly IContainer<ISingleCheckSection> sections;

		/// <summary>
		/// Initializes the provider on the container of the sections.
		/// </summary>
		/// <param name="sections">The container of the project's sections.</param>
		public SectionProvider(IContainer<ISingleCheckSection> sections)
		{
			this.sections = sections;
			this.sections.CollectionChanged += (sender, args) => this.CollectionChanged?.Invoke(this, args);
		}

		/// <inheritdoc/>
		public event NotifyCollectionChangedEventHandler CollectionChanged;

		/// <inheritdoc/>
		public IEnumerator<ISingleCheckSection> GetEnumerator()
		{
			return this.sections.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}
	}
}
