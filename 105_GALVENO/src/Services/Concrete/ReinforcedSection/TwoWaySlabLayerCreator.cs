using System.Linq;
using System.Windows;
using GALVENO.Services.Concrete.SectionModel;
using GALVENO.Services.NonConformity;
using GALVENO.Services.Setup;
using GALVENO.StructModel.Libraries.CrossSection;

namespace GALVENO.Services.Concrete.ReinforcedSection
{
	/// <summary>
	/// One layer of a slab reinforced in two directions: bars of a diameter at a distance from each
	/// other and at an angle in the slab's plane; the main layers (the first group) lie at the upper
	/// face, the shear reinforcement's at the lower one, the layers at a given height (ShearReinf2)
	/// at that height above the lower face. The cover is taken by <see cref="TypeLayerCoverInx"/>:
	/// 0 to the bars' face, 1 to their axis, 2 the clear distance from the previous layer of the
	/// same kind, 3 the axial distance from it.
	/// </summary>
	public class TwoWaySlabLayerCreator : ReinfCreatorSectBase
	{
		public double MainReinfDiameter { get; set; } = 0.012;

		/// <summary>Gets or sets the distance of neighbouring bars.</summary>
		public double Distance { get; set; } = 0.2;

		public double Cover { get; set; } = 0.03;

		/// <summary>Gets or sets the angle of the bars in the slab's plane (radians).</summary>
		public double LayerAngle { get; set; }

		public SlabReinfLayer TypeLayer { get; set; } = SlabReinfLayer.LayersOf1stGr;

		public ReinforcementAttribute ReinfLayerAttribute { get; set; } = ReinforcementAttribute.ReinforcementMainHorizont;

		public TypeFirstBarEdgeDist TypeFirstBarEdgeDist { get; set; } = TypeFirstBarEdgeDist.FromBarsDistance;

		/// <summary>Gets or sets the given distance of the first bar's centre from the section's end.</summary>
		public double FirstBarEdgeDist { get; set; } = 0.05;

		public int TypeLayerCoverInx { get; set; }

		/// <summary>Gets or sets the cover of the previous layer of the same kind (to its bars' face).</summary>
		public double PreviousLayerCover { get; set; }

		public double PreviousLayerDiameter { get; set; }

		/// <summary>The distance of the bars' face from the slab's face, by the way the cover is taken.</summary>
		public double CalcEdgeCover()
		{
			double r = this.MainReinfDiameter / 2;
			if (this.TypeLayer == SlabReinfLayer.ShearReinf2)
			{
				return this.Cover - r;
			}

			switch (this.TypeLayerCoverInx)
			{
				case 1:
					return this.Cover - r;
				case 2:
					return this.PreviousLayerCover + this.PreviousLayerDiameter + this.Cover;
				case 3:
					return this.PreviousLayerCover + this.PreviousLayerDiameter / 2 + this.Cover - r;
				default:
					return this.Cover;
			}
		}

		public override INonConformityInSection CreateReinforcement(ICalculationSetup concSetup, bool clear)
		{
			this.ConcSetup = concSetup ?? this.ConcSetup;
			var found = new NonConformityInSection();
			ICssComponent component = this.ReinfSection?.CrossSection?.Components.ElementAtOrDefault(this.ComponentIndex);
			int edge = this.FindEdge(this.TypeLayer != SlabReinfLayer.LayersOf1stGr);
			if (component?.Geometry?.Outline == null || edge < 0)
			{
				return found;
			}

			if (clear)
			{
				this.ReinfSection.LongReinf.Groups.Clear();
			}

			var outline = component.Geometry.Outline;
			Point begin = edge == 0 ? outline.StartPoint : outline.Segments[edge - 1].EndPoint;
			double length = outline.Segments[edge].GetLength(ref begin);
			double first = this.TypeFirstBarEdgeDist == TypeFirstBarEdgeDist.SpecifiedValue ? this.FirstBarEdgeDist : this.Distance / 2;
			int count = this.Distance > 1e-9 && length > 2 * first ? (int)System.Math.Floor((length - 2 * first) / this.Distance + 1e-9) + 1 : 1;
			double last = count > 1 ? length - first - (count - 1) * this.Distance : first;
			double r = this.MainReinfDiameter / 2;

			var observer = this.ReinfSection as IReinforcedSectionObserver;
			var position = new BarTypePosLayerOnCssEdgeInclCover(component.Id, edge, this.CalcEdgeCover(), System.Math.Max(0, first - r), System.Math.Max(0, last - r), false, false);
			var layer = new ReinfBarsGroupUniformTwoWaySlab(position, this.MainReinfDiameter, this.LongReinfMaterial, observer, this.ReinfSection.LongReinf.Groups.Count + 1, this.Distance, this.LayerAngle, this.ReinfLayerAttribute, this.TypeFirstBarEdgeDist, this.FirstBarEdgeDist);
			for (int i = 0; i < count; i++)
			{
				layer.Bars.Add(new ReinfBarInGroup(this.MainReinfDiameter, this.LongReinfMaterial, observer));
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
	}
}
