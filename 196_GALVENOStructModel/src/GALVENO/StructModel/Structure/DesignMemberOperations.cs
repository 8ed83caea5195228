using System;
using System.Collections.Generic;
using CI.DataModel;

namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// The operations made on a design member at one of its connection points.
	/// </summary>
	[Serializable]
	public class DesignMemberOperations : ElementBase, IDesignMemberOperations
	{
		/// <inheritdoc/>
		public int DesignMemberId { get; set; }

		/// <inheritdoc/>
		public int ConPointId { get; set; }

		/// <inheritdoc/>
		public IList<object> Operations { get; } = new List<object>();

		/// <inheritdoc/>
		public IList<object> Commands => Operations;
	}
}
