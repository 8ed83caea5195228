using System.Collections.Generic;

namespace AnalysisModel
{
	/// <summary>
	/// A shell element of any number of corners.
	/// </summary>
	public interface IFemElement2DPoly : IAnalysisElemBase
	{
		/// <summary>
		/// Gets the numbers of the element's corner vertices, in order round the element.
		/// </summary>
		IList<int> Vertices { get; }

		/// <summary>
		/// Gets the numbers of the element's sampling points.
		/// </summary>
		IList<int> Points { get; }

		/// <summary>
		/// Gets the number of the element's centre point (its centroid among the sampling points).
		/// </summary>
		int CenterPoint { get; }
	}
}
