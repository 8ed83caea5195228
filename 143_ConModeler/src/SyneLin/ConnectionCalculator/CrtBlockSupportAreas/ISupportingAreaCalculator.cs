using System.Collections.Generic;
using CI.Geometry2D;

namespace SyneLin.ConnectionCalculator.CrtBlockSupportAreas
{
	/// <summary>
	/// A design code's rule for the concrete block's supporting area under a base plate: the
	/// regions, in the base plate's LCS, that carry the compressed contact regions.
	/// </summary>
	public interface ISupportingAreaCalculator
	{
		IList<IRegion2D> GetSupportingRegions(CrtBlockSupportAreaCalculatorData data);
	}
}
