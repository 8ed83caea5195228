using AnalysisModel;
using GALVENO.StructModel.Structure;

namespace GALVENO.Results {
	/// <summary>
	/// What a 2D element presenter draws the results of one 2D structural element from: the element
	/// and the analysis model it lies in.
	/// </summary>
	public interface IResults2DDataDraw3D {
		IElement2D StructElement2D { get; set; }

		IAnalysisModel AnalysisModel { get; set; }
	}
}
