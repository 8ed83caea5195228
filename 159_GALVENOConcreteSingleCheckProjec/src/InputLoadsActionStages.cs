namespace GALVENO.Concrete.SingleCheckProject
{
	/// <summary>
	/// The loads of a section that follow the action stages of prestressing.
	/// </summary>
	public class InputLoadsActionStages
	{
	}
}
