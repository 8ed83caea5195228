using GALVENO.Services.NonConformity;
using GALVENO.Services.Setup;

namespace GALVENO.Services.Concrete.ReinforcedSection
{
	/// <summary>
	/// One row of ducts (or debonding tubes) of a diameter between a begin and an end point (one
	/// duct lies at the begin point), given as <see cref="ReinfCreatorBarsLayer"/> gives its points.
	/// </summary>
	public class TendonDuctCreatorInLayer : ReinfCreatorBarsLayer
	{
		public double TendonDuctDiameter { get; set; } = 0.06;

		public MaterialDuct MaterialDuct { get; set; }

		public bool IsDebondingTube { get; set; }

		public override INonConformityInSection CreateReinforcement(ICalculationSetup concSetup, bool clear)
		{
			this.ConcSetup = concSetup ?? this.ConcSetup;
			var found = new NonConformityInSection();
			if (this.ReinfSection != null && this.NumberReinfBars > 0)
			{
				IBarTypePos position = this.NumberReinfBars == 1 ? new BarTypePosSingleYZ(this.BeginPointCoord.X, this.BeginPointCoord.Y) : new BarTypePosLayerBetween2Points(this.BeginPointCoord, this.EndPointCoord);
				TendonCreatorCollectionBase.AddDucts(this.ReinfSection, position, this.NumberReinfBars, this.TendonDuctDiameter, this.MaterialDuct, this.IsDebondingTube, this.ConcSetup, found);
			}

			return found;
		}
	}
}
