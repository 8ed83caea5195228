using System;

namespace GALVENO.StructModel.Libraries.Material
{
	/// <summary>A timber material of the library: the properties every material has.</summary>
	[Serializable]
	public class MaterialTimber : Material, IMatTimber
	{
	}
}
