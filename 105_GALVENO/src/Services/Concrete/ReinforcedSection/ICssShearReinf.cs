using System.Collections.Generic;
using CI.Geometry2D;

namespace GALVENO.Services.Concrete.ReinforcedSection
{
	/// <summary>
	/// The shear reinforcement of a section: its stirrups, looped bars and the concrete covers
	/// that place them.
	/// </summary>
	public interface ICssShearReinf
	{
		IList<IOneStirrup> Stirrups { get; }

		/// <summary>The stirrups (<see cref="Stirrups"/>), as 020's reducer names them.</summary>
		IList<IOneStirrup> OneStirrups { get; }

		IList<IShearLoopedBars> LoopedBars { get; }

		ICssCovers Covers { get; }

		/// <summary>The stirrup that takes torsion, or null.</summary>
		IOneStirrup TorsionStirrup { get; }

		/// <summary>The centre line of the given stirrup laid along the covers.</summary>
		IPolyLine2D CreateStirrupShape(IOneStirrup stirrup, bool closed);
	}
}
