using System.Collections.Generic;
using System.Windows;

namespace GALVENO.Services.Concrete.ReinforcedSection
{
	/// <summary>
	/// How the bars of a group are placed in the section: gives the centres of a number of bars.
	/// </summary>
	public interface IBarTypePos
	{
		/// <summary>The centres of the given number of bars.</summary>
		IList<Point> GetBarPositions(int count);
	}
}
