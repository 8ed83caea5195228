using System.Collections.Generic;
using System.Linq;
using System.Windows;
using GALVENO.Services.NonConformity;
using GALVENO.Services.Setup;
using GALVENO.StructModel.Libraries.CrossSection;

namespace GALVENO.Services.Concrete.ReinforcedSection
{
	/// <summary>
	/// Lays a stirrup around the chosen longitudinal bars: its centre line goes round the bars'
	/// centres in the order they were chosen, at half a bar and half a stirrup from them (around two
	/// bars it closes round both).
	/// </summary>
	public class ReinfCreatorStirrupAroundBars : ReinfCreatorStirrups
	{
		/// <summary>Gets the ids of the chosen bars, in the order the stirrup goes round them.</summary>
		public IList<int> InputReinfBarsID { get; } = new List<int>();

		public override INonConformityInSection CreateReinforcement(ICalculationSetup concSetup, bool clear)
		{
			this.ConcSetup = concSetup ?? this.ConcSetup;
			var found = new NonConformityInSection();
			if (this.ReinfSection == null)
			{
				return found;
			}

			var bars = this.InputReinfBarsID
				.Select(id => this.ReinfSection.LongReinf.Groups.SelectMany(g => g.Bars).FirstOrDefault(b => b.Id == id))
				.Where(b => b != null)
				.ToList();
			if (bars.Count < 2)
			{
				return found;
			}

			double distance = bars.Max(b => b.Diameter) / 2 + this.StirrupDiameter / 2;
			List<Point> centres = bars.Select(b => b.CentrePoint).ToList();
			this.AddStirrup(centres.Count == 2 ? AroundTwo(centres[0], centres[1], distance) : ReinfCreatorAllCssEdges.Offset(centres, distance, false));
			return found;
		}

		protected override bool SuitsComponent(ICssComponent component)
		{
			return component.Geometry?.Outline != null;
		}

		/// <summary>The rectangle round two points at the distance from the line between them.</summary>
		private static IList<Point> AroundTwo(Point a, Point b, double distance)
		{
			Vector along = b - a;
			if (along.Length < 1e-9)
			{
				return null;
			}

			along.Normalize();
			Vector side = new Vector(-along.Y, along.X) * distance;
			along *= distance;
			return new[] { a - along - side, b + along - side, b + along + side, a - along + side };
		}
	}
}
