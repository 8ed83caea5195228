using System.Linq;
using GALVENO.Services.NonConformity;
using GALVENO.Services.Setup;
using GALVENO.StructModel.Libraries.CrossSection;

namespace GALVENO.Services.Concrete.ReinforcedSection
{
	/// <summary>
	/// One row of ducts (or debonding tubes) of a diameter spread along an edge of a component's
	/// outline, at the covers <see cref="ReinfCreatorLayerOnCssEdge"/> takes.
	/// </summary>
	public class TendonDuctCreatorOnCssEdge : ReinfCreatorLayerOnCssEdge
	{
		public double TendonDuctDiameter { get; set; } = 0.06;

		public MaterialDuct MaterialDuct { get; set; }

		public bool IsDebondingTube { get; set; }

		public override INonConformityInSection CreateReinforcement(ICalculationSetup concSetup, bool clear)
		{
			this.ConcSetup = concSetup ?? this.ConcSetup;
			var found = new NonConformityInSection();
			ICssComponent component = this.ReinfSection?.CrossSection?.Components.ElementAtOrDefault(this.IndexCssComponent);
			if (component?.Geometry?.Outline != null && this.NumberReinfBars > 0)
			{
				TendonCreatorCollectionBase.AddDucts(this.ReinfSection, this.Position(component), this.NumberReinfBars, this.TendonDuctDiameter, this.MaterialDuct, this.IsDebondingTube, this.ConcSetup, found);
			}

			return found;
		}
	}
}
