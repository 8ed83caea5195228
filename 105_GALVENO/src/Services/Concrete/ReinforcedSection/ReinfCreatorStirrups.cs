using System.Collections.Generic;
using System.Linq;
using System.Windows;
using CI.Geometry2D;

namespace GALVENO.Services.Concrete.ReinforcedSection
{
	/// <summary>
	/// The base of the creators of one stirrup: its diameter, its spacing along the member and
	/// whether it is taken in the torsion check; a stirrup is added to the stirrups the section's
	/// shear reinforcement holds (so nothing is cleared for it), along its closed centre line.
	/// </summary>
	public abstract class ReinfCreatorStirrups : ReinfCreatorSectBase
	{
		public double StirrupDiameter { get; set; } = 0.008;

		/// <summary>Gets or sets the spacing of the stirrups along the member.</summary>
		public double BaseStirrupDistance { get; set; } = 0.2;

		/// <summary>Gets or sets whether the stirrup is taken in the torsion check (it becomes the section's first stirrup, which the check takes).</summary>
		public bool TorsionCheck { get; set; }

		/// <summary>Adds a stirrup along the closed polygon of its centre line; false for fewer than three points.</summary>
		protected bool AddStirrup(IList<Point> centreLine)
		{
			if (centreLine == null || centreLine.Count < 3)
			{
				return false;
			}

			var stirrups = this.ReinfSection.ShearReinf.Stirrups;
			var stirrup = new OneStirrup { Id = stirrups.Count + 1, Diameter = this.StirrupDiameter, Distance = this.BaseStirrupDistance, BaseDistance = this.BaseStirrupDistance, Material = this.StirrupMaterial, TorsionCheck = this.TorsionCheck, Observer = this.ReinfSection as IReinforcedSectionObserver, DependedOnLongBars = this is ReinfCreatorStirrupAroundBars, Geometry = new PolyLine2D(new Polygon2D(centreLine.Concat(new[] { centreLine[0] }))) };

			// The section's torsion stirrup is its first one.
			stirrups.Insert(this.TorsionCheck ? 0 : stirrups.Count, stirrup);
			return true;
		}
	}
}
