using System.Collections.Generic;

namespace AnalysisModel
{
	/// <summary>
	/// The property of a spring element: its stiffness in each of the six directions (1 to 3 along, 4 to 6 about
	/// the element's axes).
	/// </summary>
	public interface IPBush
	{
		int Id { get; set; }

		/// <summary>The stiffness by direction.</summary>
		IDictionary<int, double> Stiffness { get; }

		/// <summary>Sets the stiffness of one direction.</summary>
		void AddKxxyKyy(int direction, double stiffness);
	}
}
