using System.Collections.Generic;

namespace SyneLin.DRDesignCalculator.AnalysisModelCreator
{
	/// <summary>
	/// One real reinforcement bar, as the segments that the embedment calculation divides it into.
	/// </summary>
	public class RealReinforcementElement
	{
		public IList<ReinfSegment> Segments { get; } = new List<ReinfSegment>();
	}
}
