using System.Collections.Generic;
using CI.DataModel;

namespace CI.Common.CheckMember
{
	/// <summary>
	/// A member as it is designed: the 1D members of the model that it is made of, in order, and
	/// the data other services attach to it (its attributes).
	/// </summary>
	public interface IDesignMember : IModelItem, IMemberAttributes
	{
		/// <summary>Gets the members the design member is made of.</summary>
		IList<IModelItem> Members { get; }

		/// <summary>Gets the members the design member is made of, as <see cref="Members"/>.</summary>
		IList<IModelItem> SubStructure { get; }

		/// <summary>Gets the theoretical members (the 1D members of the model) the design member is made of, as <see cref="Members"/>.</summary>
		IList<IModelItem> TheoreticalModels { get; }

		/// <summary>Adds a member at the end.</summary>
		/// <param name="member">The member.</param>
		/// <param name="storage">The storage of the model, or null.</param>
		void AddMember(IModelItem member, IContainerStorage storage);
	}
}
