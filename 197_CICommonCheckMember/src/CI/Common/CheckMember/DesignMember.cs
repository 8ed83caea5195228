using System;
using System.Collections.Generic;
using CI.DataModel;

namespace CI.Common.CheckMember
{
	/// <summary>
	/// A member as it is designed: the 1D members of the model that it is made of, in order.
	/// </summary>
	[Serializable]
	public class DesignMember : GALVENO.StructModel.StructuralElements.ElementWithAttributes, IDesignMember
	{
		/// <inheritdoc/>
		public IList<IModelItem> Members { get; } = new List<IModelItem>();

		/// <inheritdoc/>
		public IList<IModelItem> SubStructure => this.Members;

		/// <inheritdoc/>
		public IList<IModelItem> TheoreticalModels => this.Members;

		/// <inheritdoc/>
		public void AddMember(IModelItem member, IContainerStorage storage)
		{
			this.Members.Add(member);
			this.Modify();
		}
	}
}
