using System.Collections.Generic;
using System.Linq;
using GALVENO.Services.NonConformity;
using GALVENO.Services.Setup;
using GALVENO.StructModel.Libraries.CrossSection;

namespace GALVENO.Services.Concrete.ReinforcedSection
{
	/// <summary>
	/// Turns longitudinal bars of the section into bent-up bars: the bars of the given layer, or,
	/// without one, the chosen bars; they are bent up at their distance along the member and at their
	/// angle in the member's plane.
	/// </summary>
	public class LongReinfToBentUpVM : ReinfCreatorSectBase
	{
		public LongReinfToBentUpVM(IReinfBarsGroupBase layer)
		{
			this.Layer = layer;
		}

		/// <summary>Gets or sets the layer whose bars are bent up; null where they are chosen by their ids.</summary>
		public IReinfBarsGroupBase Layer { get; set; }

		/// <summary>Gets the ids of the chosen bars (without a layer).</summary>
		public IList<int> BarIds { get; } = new List<int>();

		/// <summary>Gets or sets the distance of the bent-up bars along the member.</summary>
		public double BentUpDist { get; set; }

		/// <summary>Gets or sets the angle of the bent-up bars to the member's axis (radians).</summary>
		public double BentUpAngle { get; set; } = System.Math.PI / 4;

		/// <summary>Marks the bars as bent up at the distance and the angle.</summary>
		public void CreateBentUpBars()
		{
			IEnumerable<IReinfBarBase> bars = this.Layer?.Bars
				?? this.ReinfSection?.LongReinf.Groups.SelectMany(g => g.Bars).Where(b => this.BarIds.Contains(b.Id))
				?? Enumerable.Empty<IReinfBarBase>();
			foreach (IReinfBarBase bar in bars.ToList())
			{
				bar.BentUpBar = true;
				bar.BentUpDistance = this.BentUpDist;
				bar.BarInclXZ = this.BentUpAngle;
				bar.BarInclYZ = 0;
			}
		}

		public override INonConformityInSection CreateReinforcement(ICalculationSetup concSetup, bool clear)
		{
			this.ConcSetup = concSetup ?? this.ConcSetup;
			this.CreateBentUpBars();
			return new NonConformityInSection();
		}

		protected override bool SuitsComponent(ICssComponent component)
		{
			return true;
		}
	}
}
