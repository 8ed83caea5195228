using CI.DataModel;

namespace GALVENO.StructModel.Libraries.Prestress
{
	/// <summary>The stressing bed on which pretensioned tendons are stressed before the concrete is cast.</summary>
	public interface IStressingBed : IModelItem
	{
		/// <summary>Gets or sets how long the stress is kept before the tendons are anchored [s].</summary>
		double DurationOfKeepingStress { get; set; }

		/// <summary>Gets or sets how long the tendons relax before they are released [s].</summary>
		double DurationOfShortTermRelaxation { get; set; }

		/// <summary>How the relaxation losses are found.</summary>
		TypeOfRelaxationCalculation RelaxationCalculation { get; set; }

		/// <summary>The relaxation the user gives [%], read when the losses are found by percentage.</summary>
		double PercentageOfRelaxation { get; set; }

		/// <summary>Gets or sets the stressing procedure.</summary>
		IStressingProcedureType StressingProcedure { get; set; }

		/// <summary>Copies the values of this bed onto <paramref name="target"/>.</summary>
		void CopyTo(IStressingBed target);
	}
}
