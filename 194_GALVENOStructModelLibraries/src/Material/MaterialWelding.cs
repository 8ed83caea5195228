using System;

namespace GALVENO.StructModel.Libraries.Material
{
	/// <summary>The weld metal of a welding consumable: its ultimate strength.</summary>
	[Serializable]
	public class MaterialWelding : Material, IWeldingMaterial
	{
		public double fu { get; set; }
	}
}
