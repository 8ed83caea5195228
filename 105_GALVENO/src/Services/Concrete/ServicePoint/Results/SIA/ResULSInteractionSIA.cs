namespace GALVENO.Services.Concrete.ServicePoint.Results.SIA
{
	/// <summary>
	/// The interaction of shear, torsion and bending of a section in its ULS combinations (SIA 262): one result per combination.
	/// </summary>
	public class ResULSInteractionSIA : ResListChecks, IResULSInteractionSIA
	{
		public IResULSInteractionOneCombiSIA InteractionExtremeCombi => this.ExtremeCombi as IResULSInteractionOneCombiSIA;
	}
}
