using GALVENO.StructModel.Libraries.Material.SIA;

namespace GALVENO.Services.Concrete.ServicePoint.Results.SIA
{
	/// <summary>
	/// The creep coefficient of the section's concrete over one time interval by SIA 262, with the
	/// values it is worked out from. The age factors are those of <see cref="ResCreep"/>; the
	/// graphs read them as given.
	/// </summary>
	public class ResCreepSIA : ResCreep, IResCreepSIA
	{
		public ConcCementClassSIA CementClass { get; set; }

		public double? GraphPhiRH_A { get; set; }

		public double? GraphPhiRH_B { get; set; }

		double? IResCreepSIA.Betat0 => this.Betat0;

		double? IResCreepSIA.Betatt0 => this.Betatt0;
	}
}
