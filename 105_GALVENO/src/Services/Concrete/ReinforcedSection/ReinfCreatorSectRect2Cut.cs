using System.Linq;
using System.Windows;
using CI.Geometry2D;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.Services.NonConformity;
using GALVENO.Services.Setup;

namespace GALVENO.Services.Concrete.ReinforcedSection
{
	/// <summary>
	/// Reinforces a rectangle: a layer of upper bars, a layer of lower bars and bars at the edges
	/// between them, all inside a stirrup at the cover from the faces.
	/// </summary>
	public class ReinfCreatorSectRect2Cut : ReinfCreatorSectBase
	{
		public int NumberOfUpperBars { get; set; } = 2;

		public double UpperBarsDiameter { get; set; } = 0.012;

		public int NumberOfLowerBars { get; set; } = 3;

		public double LowerBarsDiameter { get; set; } = 0.016;

		/// <summary>Gets or sets the number of bars on each side face, between the upper and lower layers.</summary>
		public int NumberOfEdgeBars { get; set; }

		public double EdgeBarsDiameter { get; set; } = 0.012;

		public double StirrupsDiameter { get; set; } = 0.008;

		/// <summary>Gets or sets the spacing of the stirrups along the member.</summary>
		public double StirrupsDistance { get; set; } = 0.2;

		/// <summary>Gets or sets the cover of the stirrups (to their outer face).</summary>
		public double StirrupsCover { get; set; } = 0.03;

		public override INonConformityInSection CreateReinforcement(ICalculationSetup concSetup, bool clear)
		{
			this.ConcSetup = concSetup;
			var rectangle = (Rectangle2D)this.ReinfSection.CrossSection.Components.ElementAt(this.ComponentIndex).Geometry;
			if (clear)
			{
				this.ReinfSection.LongReinf.Groups.Clear();
				this.ReinfSection.ShearReinf.Stirrups.Clear();
				this.ReinfSection.ShearReinf.Covers.Covers.Clear();
			}

			var observer = this.ReinfSection as IReinforcedSectionObserver;
			double x = rectangle.Width / 2.0, y = rectangle.Height / 2.0;
			double inner = this.StirrupsCover + this.StirrupsDiameter;
			this.AddLayer(observer, this.NumberOfLowerBars, this.LowerBarsDiameter, new Point(-x + inner + this.LowerBarsDiameter / 2, -y + inner + this.LowerBarsDiameter / 2), new Point(x - inner - this.LowerBarsDiameter / 2, -y + inner + this.LowerBarsDiameter / 2));
			this.AddLayer(observer, this.NumberOfUpperBars, this.UpperBarsDiameter, new Point(-x + inner + this.UpperBarsDiameter / 2, y - inner - this.UpperBarsDiameter / 2), new Point(x - inner - this.UpperBarsDiameter / 2, y - inner - this.UpperBarsDiameter / 2));
			if (this.NumberOfEdgeBars > 0)
			{
				// The side bars lie between the layers, spread as if the layers' bars were their ends.
				double step = (2 * y - 2 * inner - this.LowerBarsDiameter / 2 - this.UpperBarsDiameter / 2) / (this.NumberOfEdgeBars + 1);
				double bottom = -y + inner + this.LowerBarsDiameter / 2;
				foreach (double side in new[] { -x + inner + this.EdgeBarsDiameter / 2, x - inner - this.EdgeBarsDiameter / 2 })
				{
					this.AddLayer(observer, this.NumberOfEdgeBars, this.EdgeBarsDiameter, new Point(side, bottom + step), new Point(side, bottom + step * this.NumberOfEdgeBars));
				}
			}

			double c = this.StirrupsCover + this.StirrupsDiameter / 2;
			var centreLine = new PolyLine2D(new Polygon2D(new[] { new Point(-x + c, -y + c), new Point(x - c, -y + c), new Point(x - c, y - c), new Point(-x + c, y - c), new Point(-x + c, -y + c) }));
			this.ReinfSection.ShearReinf.Stirrups.Add(new OneStirrup { Observer = observer, Id = this.ReinfSection.ShearReinf.Stirrups.Count + 1, Diameter = this.StirrupsDiameter, Distance = this.StirrupsDistance, BaseDistance = this.StirrupsDistance, Material = this.StirrupMaterial, Geometry = centreLine });
			for (int edge = 0; edge < 4; edge++)
			{
				this.ReinfSection.ShearReinf.Covers.Covers.Add(new CssEdgeCover(observer, this.ReinfSection.CrossSection.Components.ElementAt(this.ComponentIndex).Id, edge, this.StirrupsCover, EdgeCoverType.All));
			}

			// The rectangle's layout is checked against no rule here: nothing found.
			return new NonConformityInSection();
		}

		protected override bool SuitsComponent(ICssComponent component)
		{
			return component.Geometry is Rectangle2D;
		}

		private void AddLayer(IReinforcedSectionObserver observer, int count, double diameter, Point begin, Point end)
		{
			if (count <= 0)
			{
				return;
			}

			var layer = new ReinfBarsGroupUniform(count == 1 ? new BarTypePosSingleYZ((begin.X + end.X) / 2, (begin.Y + end.Y) / 2) : new BarTypePosLayerBetween2Points(begin, end), diameter, this.LongReinfMaterial, observer, this.ReinfSection.LongReinf.Groups.Count + 1);
			for (int i = 0; i < count; i++)
			{
				layer.Bars.Add(new ReinfBarInGroup(diameter, this.LongReinfMaterial, observer));
			}

			this.ReinfSection.LongReinf.Groups.Add(layer);
		}
	}
}
