using System.Collections.Generic;
using GALVENO.Services.Concrete;
using GALVENO.StructModel.Libraries.Prestress;
using GALVENO.StructModel.Structure;

namespace GALVENO.Prestress.TendonDesignerProject
{
	/// <summary>What the losses of a pretensioned tendon are calculated from: its bed, the member's age and the concrete data.</summary>
	public interface IPretensionedCalculationData
	{
		IStressingBed StressingBed { get; }

		double AgeOfMember { get; }

		object ConcreteSetup { get; }

		IProjectDataConcrete ProjectDataConcrete { get; }

		IEnumerable<IPretensionedTendon> AllTendons { get; }
	}
}
