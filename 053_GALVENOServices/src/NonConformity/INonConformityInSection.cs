using System.Collections.Generic;

namespace GALVENO.Services.NonConformity
{
	/// <summary>
	/// The non-conformities that the checks of one section found.
	/// </summary>
	public interface INonConformityInSection
	{
		/// <summary>Gets the non-conformities found.</summary>
		IList<INonConformity> Items { get; }

		/// <summary>Gets the gravest severity of the items (None when there is none).</summary>
		NonConformitySeverity ExtremeSeverity { get; }

		/// <summary>Adds a non-conformity, unless one of the same kind is there already.</summary>
		void AddNonConformity(INonConformity nonConformity);

		/// <summary>Adds the non-conformities of another section.</summary>
		void AddNonConformity(INonConformityInSection nonConformities);

		/// <summary>Gets a new set holding the items of this one and of the other.</summary>
		INonConformityInSection Merge(INonConformityInSection other);

		/// <summary>Drops every item whose severity is not the given one.</summary>
		void RemoveAllExcept(NonConformitySeverity severity);

		/// <summary>Gets a copy with its own list of the same items.</summary>
		INonConformityInSection Clone();
	}
}
