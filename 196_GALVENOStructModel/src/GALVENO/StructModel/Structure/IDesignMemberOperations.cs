using System.Collections.Generic;
using CI.DataModel;

namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// The operations (cuts, connection commands ...) made on a design member at one of its
	/// connection points, in the order they are made.
	/// </summary>
	public interface IDesignMemberOperations : IModelItem
	{
		int DesignMemberId { get; set; }

		int ConPointId { get; set; }

		IList<object> Operations { get; }

		/// <summary>The operations, under the name 020's ConnectionReducer2 reads them by.</summary>
		IList<object> Commands { get; }
	}
}
