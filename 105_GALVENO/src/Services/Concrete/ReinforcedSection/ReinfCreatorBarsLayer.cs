using System.Linq;
using System.Windows;
using GALVENO.Services.NonConformity;
using GALVENO.Services.Setup;
using GALVENO.StructModel.Libraries.CrossSection;

namespace GALVENO.Services.Concrete.ReinforcedSection
{
	/// <summary>
	/// One layer of bars of a diameter between a begin and an end point (one bar lies at the begin
	/// point). Each point is given by its coordinates from a point chosen in its list: entry 0 the
	/// origin, entry i the i-th vertex of the components' outlines in their order.
	/// </summary>
	public class ReinfCreatorBarsLayer : ReinfCreatorSectBase
	{
		public int NumberReinfBars { get; set; } = 2;

		public double LongReinfDiameter { get; set; } = 0.012;

		public double BeginPointX { get; set; }

		public double BeginPointY { get; set; }

		public double EndPointX { get; set; }

		public double EndPointY { get; set; }

		/// <summary>Gets or sets the index of the point the begin point is given from.</summary>
		public int TypeInputBeginInx { get; set; }

		public int TypeInputEndInx { get; set; }

		/// <summary>Gets the begin point in the section.</summary>
		public Point BeginPointCoord => this.Vertex(this.TypeInputBeginInx) + new Vector(this.BeginPointX, this.BeginPointY);

		public Point EndPointCoord => this.Vertex(this.TypeInputEndInx) + new Vector(this.EndPointX, this.EndPointY);

		public override INonConformityInSection CreateReinforcement(ICalculationSetup concSetup, bool clear)
		{
			this.ConcSetup = concSetup ?? this.ConcSetup;
			var found = new NonConformityInSection();
			if (this.ReinfSection == null)
			{
				return found;
			}

			if (clear)
			{
				this.ReinfSection.LongReinf.Groups.Clear();
			}

			var observer = this.ReinfSection as IReinforcedSectionObserver;
			ReinfBarsGroupBase layer = null;
			if (this.NumberReinfBars == 1)
			{
				layer = new ReinfBarsGroupSingle(new BarTypePosSingleYZ(this.BeginPointCoord.X, this.BeginPointCoord.Y), observer);
				layer.Bars.Add(new ReinfBar(this.LongReinfDiameter, this.LongReinfMaterial, observer));
			}
			else if (this.NumberReinfBars > 1)
			{
				layer = new ReinfBarsGroupUniform(new BarTypePosLayerBetween2Points(this.BeginPointCoord, this.EndPointCoord), this.LongReinfDiameter, this.LongReinfMaterial, observer, 0);
				for (int i = 0; i < this.NumberReinfBars; i++)
				{
					layer.Bars.Add(new ReinfBarInGroup(this.LongReinfDiameter, this.LongReinfMaterial, observer));
				}
			}

			if (layer != null && layer.UpdateBarsPositions(this.ReinfSection, false, this.ConcSetup, found))
			{
				layer.Id = this.ReinfSection.LongReinf.Groups.Count + 1;
				this.ReinfSection.LongReinf.Groups.Add(layer);
			}

			return found;
		}

		protected override bool SuitsComponent(ICssComponent component)
		{
			return component.Geometry?.Outline != null;
		}

		/// <summary>The point a point's coordinates are given from: the origin (0) or the components' i-th vertex.</summary>
		private Point Vertex(int index)
		{
			if (index <= 0 || this.ReinfSection?.CrossSection == null)
			{
				return new Point();
			}

			int v = index - 1;
			foreach (ICssComponent component in this.ReinfSection.CrossSection.Components)
			{
				var outline = component.Geometry?.Outline;
				if (outline == null)
				{
					continue;
				}

				if (v < outline.Segments.Count)
				{
					return v == 0 ? outline.StartPoint : outline.Segments[v - 1].EndPoint;
				}

				v -= outline.Segments.Count;
			}

			return new Point();
		}
	}
}
