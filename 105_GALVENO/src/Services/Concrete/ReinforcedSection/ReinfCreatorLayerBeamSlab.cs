using System.Linq;
using System.Windows;
using GALVENO.Services.NonConformity;
using GALVENO.Services.Setup;
using GALVENO.StructModel.Libraries.CrossSection;

namespace GALVENO.Services.Concrete.ReinforcedSection
{
	/// <summary>
	/// One layer of a slab's bars in a beam's section: bars of a diameter at a distance from each
	/// other along the component's upper or lower face, at the cover from it; the first and the last
	/// bar lie at the first bar's distance from the face's ends (half the bars' distance unless given).
	/// </summary>
	public class ReinfCreatorLayerBeamSlab : ReinfCreatorSectBase
	{
		public double LongReinfDiameter { get; set; } = 0.012;

		/// <summary>Gets or sets the distance of neighbouring bars.</summary>
		public double Distance { get; set; } = 0.2;

		/// <summary>Gets or sets the cover of the bars from the face (to their face).</summary>
		public double Cover { get; set; } = 0.03;

		/// <summary>Gets or sets the face the layer lies at.</summary>
		public SlabReinfLayer TypeLayer { get; set; } = SlabReinfLayer.LayerReinfUpperSide;

		public TypeFirstBarEdgeDist TypeFirstBarEdgeDist { get; set; } = TypeFirstBarEdgeDist.FromBarsDistance;

		/// <summary>Gets or sets the given distance of the first bar's centre from the face's end.</summary>
		public double FirstBarEdgeDist { get; set; } = 0.05;

		/// <summary>The number of bars at the distance that lie along the face, at least one.</summary>
		public int GetNumBar(double distance)
		{
			double length = this.FaceLength();
			double first = this.FirstBarDistance(distance);
			return distance > 1e-9 && length > 2 * first ? (int)System.Math.Floor((length - 2 * first) / distance + 1e-9) + 1 : 1;
		}

		public override INonConformityInSection CreateReinforcement(ICalculationSetup concSetup, bool clear)
		{
			this.ConcSetup = concSetup ?? this.ConcSetup;
			var found = new NonConformityInSection();
			ICssComponent component = this.ReinfSection?.CrossSection?.Components.ElementAtOrDefault(this.ComponentIndex);
			int edge = this.FindEdge(this.TypeLayer == SlabReinfLayer.LayerReinfUnderside);
			if (component == null || edge < 0)
			{
				return found;
			}

			if (clear)
			{
				this.ReinfSection.LongReinf.Groups.Clear();
			}

			var observer = this.ReinfSection as IReinforcedSectionObserver;
			int count = this.GetNumBar(this.Distance);
			double r = this.LongReinfDiameter / 2, first = this.FirstBarDistance(this.Distance);
			double last = count > 1 ? this.FaceLength() - first - (count - 1) * this.Distance : first;
			var position = new BarTypePosLayerOnCssEdgeInclCover(component.Id, edge, this.Cover, System.Math.Max(0, first - r), System.Math.Max(0, last - r), false, false);
			var layer = new ReinfBarsGroupUniformSlab(position, this.LongReinfDiameter, this.LongReinfMaterial, observer, this.ReinfSection.LongReinf.Groups.Count + 1, this.Distance, this.TypeFirstBarEdgeDist, this.FirstBarEdgeDist);
			for (int i = 0; i < count; i++)
			{
				layer.Bars.Add(new ReinfBarInGroup(this.LongReinfDiameter, this.LongReinfMaterial, observer));
			}

			if (layer.UpdateBarsPositions(this.ReinfSection, false, this.ConcSetup, found))
			{
				this.ReinfSection.LongReinf.Groups.Add(layer);
			}

			return found;
		}

		protected override bool SuitsComponent(ICssComponent component)
		{
			return component.Geometry?.Outline != null;
		}

		private double FirstBarDistance(double distance)
		{
			return this.TypeFirstBarEdgeDist == TypeFirstBarEdgeDist.SpecifiedValue ? this.FirstBarEdgeDist : distance / 2;
		}

		/// <summary>The length of the face the layer lies at.</summary>
		private double FaceLength()
		{
			var outline = this.ReinfSection?.CrossSection?.Components.ElementAtOrDefault(this.ComponentIndex)?.Geometry?.Outline;
			int edge = this.FindEdge(this.TypeLayer == SlabReinfLayer.LayerReinfUnderside);
			if (outline == null || edge < 0)
			{
				return 0;
			}

			Point begin = edge == 0 ? outline.StartPoint : outline.Segments[edge - 1].EndPoint;
			return outline.Segments[edge].GetLength(ref begin);
		}
	}
}
