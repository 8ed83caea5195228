namespace GALVENO.Services.Concrete.ServicePoint.Results.SIA
{
	/// <summary>
	/// The forces of a column section by SIA 262 over its combinations: one <see cref="IResColumnForcesSia"/> per combination.
	/// </summary>
	public class ResColumnsOverallSia : ResListChecks, IResColumnsOverallSia
	{
	}
}
