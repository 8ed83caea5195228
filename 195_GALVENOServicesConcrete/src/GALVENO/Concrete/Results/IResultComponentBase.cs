namespace GALVENO.Concrete.Results
{
	/// <summary>
	/// The result of one component of a reinforced section model (a concrete region, a bar, a tendon) in one combination.
	/// </summary>
	public interface IResultComponentBase
	{
	}
}
