using System.Collections.Generic;

namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// The zones of constant stiffness along a member.
	/// </summary>
	public interface IConstantStiffnessZones : IEnumerable<IConstantStiffnessZone>
	{
	}
}
