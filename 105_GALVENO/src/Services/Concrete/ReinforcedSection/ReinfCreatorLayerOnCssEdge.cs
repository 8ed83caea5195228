using System.Linq;
using GALVENO.Services.NonConformity;
using GALVENO.Services.Setup;
using GALVENO.StructModel.Libraries.CrossSection;

namespace GALVENO.Services.Concrete.ReinforcedSection
{
	/// <summary>
	/// One layer of bars spread along an edge of a component's outline: at the section's cover
	/// of that edge, its end bars as far from the neighbouring edges (<see cref="TypeCoverInx"/> 0),
	/// or at the given edge, left and right covers (1).
	/// </summary>
	public class ReinfCreatorLayerOnCssEdge : ReinfCreatorSectBase
	{
		public int NumberReinfBars { get; set; } = 2;

		public double LongReinfDiameter { get; set; } = 0.012;

		/// <summary>Gets or sets the index of the component whose edge the bars lie along.</summary>
		public int IndexCssComponent { get; set; }

		/// <summary>Gets or sets the index of the edge in the component's outline.</summary>
		public int IndexEdgeActComp { get; set; }

		/// <summary>Gets or sets how the covers are taken: 0 the section's, 1 the given ones.</summary>
		public int TypeCoverInx { get; set; }

		/// <summary>Gets or sets the cover of the bars from the edge (to their face).</summary>
		public double EdgeCover { get; set; } = 0.03;

		/// <summary>Gets or sets the cover of the first bar from the edge's begin.</summary>
		public double LeftEdgeCover { get; set; } = 0.03;

		public double RightEdgeCover { get; set; } = 0.03;

		public override INonConformityInSection CreateReinforcement(ICalculationSetup concSetup, bool clear)
		{
			this.ConcSetup = concSetup ?? this.ConcSetup;
			var found = new NonConformityInSection();
			ICssComponent component = this.ReinfSection?.CrossSection?.Components.ElementAtOrDefault(this.IndexCssComponent);
			if (component?.Geometry?.Outline == null || this.NumberReinfBars < 1)
			{
				return found;
			}

			if (clear)
			{
				this.ReinfSection.LongReinf.Groups.Clear();
			}

			var observer = this.ReinfSection as IReinforcedSectionObserver;
			var layer = new ReinfBarsGroupUniform(this.Position(component), this.LongReinfDiameter, this.LongReinfMaterial, observer, this.ReinfSection.LongReinf.Groups.Count + 1);
			for (int i = 0; i < this.NumberReinfBars; i++)
			{
				layer.Bars.Add(new ReinfBarInGroup(this.LongReinfDiameter, this.LongReinfMaterial, observer));
			}

			if (layer.UpdateBarsPositions(this.ReinfSection, false, this.ConcSetup, found))
			{
				this.ReinfSection.LongReinf.Groups.Add(layer);
			}

			return found;
		}

		/// <summary>The position of the layer along the component's edge, at the section's or the given covers.</summary>
		protected IBarTypePos Position(ICssComponent component)
		{
			return this.TypeCoverInx == 0
				? new BarTypePosLayerOnCssEdge(component.Id, this.IndexEdgeActComp, true, true) { LayerEdgeCover = { InpValue = this.ReinfSection.ShearReinf.Covers.GetCssEdgeCover(component.Id, this.IndexEdgeActComp) } }
				: new BarTypePosLayerOnCssEdgeInclCover(component.Id, this.IndexEdgeActComp, this.EdgeCover, this.LeftEdgeCover, this.RightEdgeCover, false, false);
		}

		protected override bool SuitsComponent(ICssComponent component)
		{
			return component.Geometry?.Outline != null;
		}
	}
}
