using System.Collections.Generic;

namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// A group of pretensioned strands laid and stressed together: one tendon of the beam, made of
	/// its single tendons.
	/// </summary>
	public interface IPretensionedTendonGroup : IPretensionedTendon
	{
		/// <summary>Gets the single tendons of the group.</summary>
		IEnumerable<IPretensionedTendon> Tendons { get; }
	}
}
