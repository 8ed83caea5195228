using System;

namespace GALVENO.StructModel.Libraries.Material
{
	/// <summary>
	/// A general material: one of no code's kinds (no concrete, steel or reinforcement rules),
	/// only the properties every material has, as a general cross-section's components use it.
	/// </summary>
	[Serializable]
	public class MaterialGeneral : Material
	{
	}
}
