using System.Collections.Generic;
using CI.DataModel;

namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// A plane member of the structure (a plate, a wall, a slab), made of 2D elements.
	/// </summary>
	public interface IMember2D : IModelItem
	{
		/// <summary>Gets the 2D elements the member is made of.</summary>
		IList<IElement2D> Elements2D { get; }
	}
}
