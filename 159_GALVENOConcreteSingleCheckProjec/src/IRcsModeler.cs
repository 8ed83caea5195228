namespace GALVENO.Concrete.SingleCheckProject
{
	/// <summary>
	/// The program that hosts a single-check project and says what it lets the user do.
	/// </summary>
	public interface IRcsModeler
	{
	}
}
