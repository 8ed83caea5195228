using System;

namespace GALVENO.StructModel.Libraries.Material.American
{
	/// <summary>
	/// Structural steel of an ASTM grade.
	/// </summary>
	[Serializable]
	public class MatSteelASTM : MaterialSteel, IMatSteelASTM
	{
		public double Rt { get; set; }

		public double Ry { get; set; }

		public double AppliedOverstrengthFactorFromUi { get; set; }
	}
}
