using System.Linq;
using GALVENO.Services.NonConformity;
using GALVENO.Services.Setup;
using GALVENO.StructModel.Libraries.CrossSection;

namespace GALVENO.Services.Concrete.ReinforcedSection
{
	/// <summary>
	/// One row of tendons of a number of strands spread along an edge of a component's outline, at
	/// the covers <see cref="ReinfCreatorLayerOnCssEdge"/> takes; with a duct, each tendon lies in a
	/// duct of the row's duct diameter and is post-tensioned.
	/// </summary>
	public class TendonCreatorOnCssEdge : ReinfCreatorLayerOnCssEdge
	{
		public int NumStrandsInTendon { get; set; } = 1;

		public int PrestressingOrder { get; set; } = 1;

		public double InclinationXZ { get; set; }

		public double InclinationXY { get; set; }

		public bool AddDuct { get; set; }

		public double TendonDuctDiameter { get; set; } = 0.06;

		public MaterialDuct MaterialDuct { get; set; }

		public bool IsDebondingTube { get; set; }

		public override INonConformityInSection CreateReinforcement(ICalculationSetup concSetup, bool clear)
		{
			this.ConcSetup = concSetup ?? this.ConcSetup;
			var found = new NonConformityInSection();
			ICssComponent component = this.ReinfSection?.CrossSection?.Components.ElementAtOrDefault(this.IndexCssComponent);
			if (component?.Geometry?.Outline == null || this.NumberReinfBars < 1)
			{
				return found;
			}

			int idDuct = this.AddDuct ? TendonCreatorCollectionBase.AddDucts(this.ReinfSection, this.Position(component), this.NumberReinfBars, this.TendonDuctDiameter, this.MaterialDuct, this.IsDebondingTube, this.ConcSetup, found) : -1;
			TendonCreatorCollectionBase.AddTendons(this.ReinfSection, this.Position(component), this.NumberReinfBars, this.TendonMaterial, this.NumStrandsInTendon, this.PrestressingOrder, this.InclinationXZ, this.InclinationXY, idDuct, this.ConcSetup, found);
			return found;
		}
	}
}
