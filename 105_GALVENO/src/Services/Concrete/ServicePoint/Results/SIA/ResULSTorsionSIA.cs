namespace GALVENO.Services.Concrete.ServicePoint.Results.SIA
{
	/// <summary>
	/// The torsion check of a section in its ULS combinations (SIA 262 4.3.5): one result per combination.
	/// </summary>
	public class ResULSTorsionSIA : ResListChecks, IResULSTorsionSIA
	{
		public IResULSTorsionOneCombiSIA TorsionExtremeCombi => this.ExtremeCombi as IResULSTorsionOneCombiSIA;
	}
}
