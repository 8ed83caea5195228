namespace GALVENO.Services.Concrete.ReinforcedSection
{
	/// <summary>
	/// An input point of a stirrup that stands where the stirrup's line meets an edge: an open
	/// stirrup's end whose edge length can be set (<see cref="IStirrupBase.ChangeOutsideVertexPositon"/>).
	/// </summary>
	public interface IInputPointPolyOnEdgeFromIntersect : IInputPointPolyBase
	{
	}
}
