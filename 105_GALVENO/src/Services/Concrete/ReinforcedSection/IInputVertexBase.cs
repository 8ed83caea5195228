namespace GALVENO.Services.Concrete.ReinforcedSection
{
	/// <summary>
	/// An input vertex of a stirrup: a point the stirrup is laid along.
	/// </summary>
	public interface IInputVertexBase
	{
	}
}
