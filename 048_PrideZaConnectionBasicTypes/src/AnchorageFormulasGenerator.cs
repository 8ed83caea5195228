using PrideZa.ConnectionBasicTypes.Check.Formulas;

namespace PrideZa.ConnectionBasicTypes
{
	/// <summary>
	/// Base of a design code's writer of the anchor checks' formulas. The anchorage type of a result
	/// (<see cref="AnchorageTypeFactory.GetAnchorageType"/>) calls the formulas of the checks it ran,
	/// in their order; each returns one report section.
	/// </summary>
	public abstract class AnchorageFormulasGenerator : FormulasGenerator
	{
		public abstract string GetAnchorSteelTensionResistanceFormula();

		public abstract string GetConeTensionBreakOutResistanceFormula();

		public abstract string GetConcretePulloutResistanceFormula();

		public abstract string GetConcreteBlowoutResistanceFormula();

		public abstract string GetAnchorSteelShearResistanceFormula();

		public abstract string GetShearBreakoutResistanceFormula();

		public abstract string GetConcretePryoutResistanceFormula();

		public abstract string GetTensionShearInteractionFormula();

		public abstract string GetTensionShearSteelInteractionFormula();

		public abstract string GetTensionShearConcreteInteractionFormula();

		public abstract string GetStandOffAnchorAxialTensileCapacityFormula();

		public abstract string GetStandOffAnchorAxialCompressionCapacityFormula();

		public abstract string GetStandOffAnchorShearCapacityFormula();

		public abstract string GetStandOffAnchorBendingCapacityFormula();

		public abstract string GetStandoffSteelLinearInteractionFormula();

		public abstract string GetStandoffConcreteLinearInteractionFormula();
	}
}
