using GALVENO.StructModel.Libraries.Material.American;

namespace GALVENO.StructModel.Libraries.Material
{
	/// <summary>
	/// The other names under which the code bridges read the materials' values.
	/// </summary>
	public static class MaterialNames
	{
		extension(IMatConcrete concrete)
		{
			/// <summary>The characteristic compressive strength of the concrete.</summary>
			public double E_Concrete_Fck => concrete.Fc;
		}

		extension(IMatSteelASTM steel)
		{
			/// <summary>The yield stress of the grade.</summary>
			public double Fya => steel.fy;

			/// <summary>The tensile strength of the grade.</summary>
			public double Fu => steel.fu;
		}
	}
}
