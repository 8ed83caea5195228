using System.Collections.Generic;
using System.Windows;

namespace GALVENO.Services.Concrete.ReinforcedSection
{
	/// <summary>
	/// An input point of a stirrup laid along a cross-section's outline: it gives the points of the
	/// stirrup's polyline that it stands for.
	/// </summary>
	public interface IInputPointPolyBase
	{
		IList<Point> GetPolyPoints();
	}
}
