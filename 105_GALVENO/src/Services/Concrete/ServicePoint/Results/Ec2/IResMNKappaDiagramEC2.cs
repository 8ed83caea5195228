namespace GALVENO.Services.Concrete.ServicePoint.Results.Ec2
{
	/// <summary>
	/// The M-N-kappa diagrams of a section checked to EN 1992: one <see cref="MNKappaDiagramOneCombiEC2"/> per combination, kind and direction.
	/// </summary>
	public interface IResMNKappaDiagramEC2 : IResListChecks
	{
		/// <summary>The diagram of the kind and direction (any direction for <see cref="CalculatedDirection.all"/>) checked at the angle (the decisive one where no angle is given).</summary>
		IResOneCombiBase GetCombiResultAccAngle(double? checkAngle, GALVENO.Results.Checks.CalculationType calcType, CalculatedDirection direction);
	}
}
