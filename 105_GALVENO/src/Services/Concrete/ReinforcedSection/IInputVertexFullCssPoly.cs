using System.Collections.Generic;

namespace GALVENO.Services.Concrete.ReinforcedSection
{
	/// <summary>
	/// A stirrup's single input vertex that lays it along the whole outline of the cross-section,
	/// through its input points.
	/// </summary>
	public interface IInputVertexFullCssPoly : IInputVertexBase
	{
		IList<IInputPointPolyBase> InpVertexes { get; }
	}
}
