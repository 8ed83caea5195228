using System.Linq;
using GALVENO.Services.NonConformity;
using GALVENO.Services.Setup;
using GALVENO.StructModel.Libraries.CrossSection;

namespace GALVENO.Services.Concrete.ReinforcedSection
{
	/// <summary>
	/// Lays a stirrup along the outline of a component of the section: its centre line at the cover
	/// plus half a stirrup inside the faces.
	/// </summary>
	public class ReinfCreatorStirrupFromCss : ReinfCreatorStirrups
	{
		/// <summary>Gets or sets the index of the component the stirrup goes round.</summary>
		public int IndexComp { get; set; }

		/// <summary>Gets or sets the cover of the stirrup (to its outer face).</summary>
		public double StirrupCover { get; set; } = 0.03;

		public override INonConformityInSection CreateReinforcement(ICalculationSetup concSetup, bool clear)
		{
			this.ConcSetup = concSetup ?? this.ConcSetup;
			var found = new NonConformityInSection();
			var outline = this.ReinfSection?.CrossSection?.Components.ElementAtOrDefault(this.IndexComp)?.Geometry?.Outline;
			if (outline == null)
			{
				return found;
			}

			this.AddStirrup(ReinfCreatorAllCssEdges.Offset(ReinfCreatorAllCssEdges.Vertices(outline), this.StirrupCover + this.StirrupDiameter / 2, true));
			return found;
		}

		protected override bool SuitsComponent(ICssComponent component)
		{
			return component.Geometry?.Outline != null;
		}
	}
}
