namespace GALVENO.Services.MemberData.Concrete.SIA
{
	/// <summary>
	/// The calculation setup of a member checked by the SIA code: which checks and results of its
	/// sections are calculated, beside those of every code.
	/// </summary>
	public interface ICalculationSetupSIA : IMemberDataCalculationSetup
	{
		bool CrossSectionCharacteristics { get; }

		bool ConcreteCover { get; }

		bool CreepAndShrinkage { get; }

		bool LinearStress { get; }

		bool LongTermLosses { get; }

		bool DesignReinforcement { get; }

		bool InitialStateOfCrossSection { get; }

		bool Redistribution { get; }

		bool StateOfCrossSection { get; }
	}
}
