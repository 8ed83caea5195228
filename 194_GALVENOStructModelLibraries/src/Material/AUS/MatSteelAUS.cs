using System;

namespace GALVENO.StructModel.Libraries.Material.AUS
{
	/// <summary>
	/// Structural steel of AS 4100.
	/// </summary>
	[Serializable]
	public class MatSteelAUS : MaterialSteel, IMatSteelAUS
	{
		public double AppliedOverstrengthFactorFromUi { get; set; }
	}
}
