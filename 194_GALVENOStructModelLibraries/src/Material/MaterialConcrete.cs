using System;

namespace GALVENO.StructModel.Libraries.Material
{
	/// <summary>
	/// Concrete given by its basic compressive strength.
	/// </summary>
	[Serializable]
	public class MaterialConcrete : Material, IMatConcrete
	{
		public virtual double Fc { get; set; }
	}
}
