namespace GALVENO.Services.Concrete.ServicePoint.Results.Sia2020
{
	/// <summary>
	/// The SIA 262 (2020) check of the interaction of shear, torsion and bending in one combination;
	/// its protocol tables read the concrete part of the check from it by name.
	/// </summary>
	public interface IResULSInteractionOneCombiSIA2020 : IResOneCombiBase
	{
	}
}
