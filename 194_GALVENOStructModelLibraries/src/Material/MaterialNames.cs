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
		}

		extension(IMaterial material)
		{
			/// <summary>
			/// The ultimate strength of a steel or a weld's material, as the welds' checks take it: a welding
			/// material's fu governs, else the steel's; a material that is neither has none (0).
			/// </summary>
			public double Fu => material is IWeldingMaterial welding ? welding.fu : material is IMatSteel steel ? steel.fu : 0.0;
		}
	}
}
