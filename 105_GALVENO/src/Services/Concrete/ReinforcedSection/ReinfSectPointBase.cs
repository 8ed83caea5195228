using System.Windows;

namespace GALVENO.Services.Concrete.ReinforcedSection
{
	/// <summary>
	/// A point of a reinforced section that a layer's bars are placed from: it is tied to something of
	/// the section (a vertex of a component, of a stirrup ...) and gives where that lands now.
	/// </summary>
	public abstract class ReinfSectPointBase
	{
		/// <summary>Gets or sets the section the point is tied to (set by the bars' group).</summary>
		public IReinforcedSection Section { get; set; }

		/// <summary>Gets the point's place in the section.</summary>
		public abstract Point OutPoint { get; }
	}
}
