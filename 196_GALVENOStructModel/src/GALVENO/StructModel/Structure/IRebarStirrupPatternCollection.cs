using System.Collections.Generic;

namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// The runs of stirrups of a member, in their order.
	/// </summary>
	public interface IRebarStirrupPatternCollection : IList<IRebarStirrupPattern>
	{
		/// <summary>Gets the run closest to a relative position.</summary>
		IRebarStirrupPattern GetClosestStirrupPattern(double position);
	}
}
