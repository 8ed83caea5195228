namespace GALVENO.HandlerBase
{
	/// <summary>
	/// What builds items of the model for the handlers (the grids' builder, <see cref="IGridBuilder"/>, is one).
	/// </summary>
	public interface IModelBuilder
	{
	}
}
