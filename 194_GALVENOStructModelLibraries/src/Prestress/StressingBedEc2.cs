using CI.DataModel;

namespace GALVENO.StructModel.Libraries.Prestress
{
	/// <summary>A stressing bed of EN 1992-1-1 pretensioned members.</summary>
	public class StressingBedEc2 : ElementBase, IStressingBedEc2, System.ICloneable
	{
		public double DurationOfKeepingStress { get; set; }

		public double DurationOfShortTermRelaxation { get; set; }

		public TypeOfRelaxationCalculation RelaxationCalculation { get; set; }

		public double PercentageOfRelaxation { get; set; }

		public IStressingProcedureType StressingProcedure { get; set; }

		public bool DeformationCalculation { get; set; }

		public TypeOfDefiningNumberOfUnits DefiningNumberOfUnits { get; set; }

		public double LengthPrestressingUnits { get; set; }

		public int NumberOfPrestressingUnits { get; set; }

		public double ShorteningStressingBedDueStressingAllPrestressingUnits { get; set; }

		public double AnchorageSet { get; set; }

		public bool TemperatureCalculation { get; set; }

		public double TemperatureCoeff { get; set; }

		public double TemperatureTmax { get; set; }

		public double TemperatureT0 { get; set; }

		public TendonReleasing TendonReleasing { get; set; }

		/// <summary>A copy of the bed's values, without its listeners (083's bed panel edits it and writes it back on Commit).</summary>
		public object Clone() => this.GetShallowCopy();

		/// <summary>Copies the values (not the name and id) onto <paramref name="target"/>; the EN values only onto an EN bed.</summary>
		public void CopyTo(IStressingBed target)
		{
			target.DurationOfKeepingStress = this.DurationOfKeepingStress;
			target.DurationOfShortTermRelaxation = this.DurationOfShortTermRelaxation;
			target.RelaxationCalculation = this.RelaxationCalculation;
			target.PercentageOfRelaxation = this.PercentageOfRelaxation;
			target.StressingProcedure = this.StressingProcedure;
			if (target is IStressingBedEc2 eu)
			{
				eu.DeformationCalculation = this.DeformationCalculation;
				eu.DefiningNumberOfUnits = this.DefiningNumberOfUnits;
				eu.LengthPrestressingUnits = this.LengthPrestressingUnits;
				eu.NumberOfPrestressingUnits = this.NumberOfPrestressingUnits;
				eu.ShorteningStressingBedDueStressingAllPrestressingUnits = this.ShorteningStressingBedDueStressingAllPrestressingUnits;
				eu.AnchorageSet = this.AnchorageSet;
				eu.TemperatureCalculation = this.TemperatureCalculation;
				eu.TemperatureCoeff = this.TemperatureCoeff;
				eu.TemperatureTmax = this.TemperatureTmax;
				eu.TemperatureT0 = this.TemperatureT0;
				eu.TendonReleasing = this.TendonReleasing;
			}

			target.Modify();
		}
	}
}
