using System.Collections.Generic;
using System.Linq;
using System.Windows;
using CI.Geometry2D;
using GALVENO.Services.NonConformity;
using GALVENO.Services.Setup;
using GALVENO.StructModel.Libraries.CrossSection;

namespace GALVENO.Services.Concrete.ReinforcedSection
{
	/// <summary>
	/// Reinforces a rectangle by layers of bars of differing diameters, the upper ones from the upper
	/// face down and the lower ones from the lower face up, inside one stirrup of two legs at the cover
	/// from the faces. The first layers' end bars lie in the stirrup's bends; the bars of a layer are
	/// spread evenly between its end bars. The rectangle has no bars for detailing and its stirrup no
	/// edge of its own length.
	/// </summary>
	public class ReinfCreatorNonUniformRect2Cut : ReinfCreatorNonUniformBeamBase
	{
		public override INonConformityInSection CreateReinforcement(ICalculationSetup concSetup, bool clear)
		{
			this.ConcSetup = concSetup ?? this.ConcSetup;
			var found = new NonConformityInSection();
			if (!(this.ReinfSection?.CrossSection?.Components.ElementAtOrDefault(this.ComponentIndex)?.Geometry is Rectangle2D rectangle))
			{
				return found;
			}

			if (clear)
			{
				this.ReinfSection.LongReinf.Groups.Clear();
				this.ReinfSection.ShearReinf.Stirrups.Clear();
				this.ReinfSection.ShearReinf.Covers.Covers.Clear();
			}

			var observer = this.ReinfSection as IReinforcedSectionObserver;
			double x = rectangle.Width / 2.0, y = rectangle.Height / 2.0;
			this.AddLayers(observer, this.LowerLayers, false, x, -y);
			this.AddLayers(observer, this.UpperLayers, true, x, y);

			double c = this.StirrupCover + this.StirrupDiameter / 2;
			var centreLine = new PolyLine2D(new Polygon2D(new[] { new Point(-x + c, -y + c), new Point(x - c, -y + c), new Point(x - c, y - c), new Point(-x + c, y - c), new Point(-x + c, -y + c) }));
			this.ReinfSection.ShearReinf.Stirrups.Add(new OneStirrup { Observer = observer, Id = this.ReinfSection.ShearReinf.Stirrups.Count + 1, Diameter = this.StirrupDiameter, Distance = this.StirrupDistance(), BaseDistance = this.BaseStirrupDistance, Material = this.StirrupMaterial, Geometry = centreLine });
			for (int edge = 0; edge < 4; edge++)
			{
				this.ReinfSection.ShearReinf.Covers.Covers.Add(new CssEdgeCover(observer, this.ReinfSection.CrossSection.Components.ElementAt(this.ComponentIndex).Id, edge, this.StirrupCover, EdgeCoverType.All));
			}

			return found;
		}

		protected override bool SuitsComponent(ICssComponent component)
		{
			return component.Geometry is Rectangle2D;
		}

		protected override double LayerWidth(bool upper)
		{
			return this.Rectangle() is Rectangle2D rectangle ? rectangle.Width - 2 * (this.StirrupCover + this.StirrupDiameter) : 0;
		}

		protected override double MinDimension()
		{
			return this.Rectangle() is Rectangle2D rectangle ? System.Math.Min(rectangle.Width, rectangle.Height) : 0;
		}

		protected override double EffectiveHeight()
		{
			return this.Rectangle() is Rectangle2D rectangle ? rectangle.Height - this.StirrupCover - this.StirrupDiameter - this.FirstLayerDistance(ParseLayer(this.LowerLayer1) ?? new List<double>()) : 0;
		}

		private IRegion2D Rectangle()
		{
			return this.ReinfSection?.CrossSection?.Components.ElementAtOrDefault(this.ComponentIndex)?.Geometry;
		}

		/// <summary>The layers of one face (<paramref name="face"/> its y), layer 1 at the stirrup and each next one inwards.</summary>
		private void AddLayers(IReinforcedSectionObserver observer, IList<string> texts, bool upper, double x, double face)
		{
			double inner = this.StirrupCover + this.StirrupDiameter;
			double direction = upper ? -1 : 1;
			double centre = face;
			IList<double> previous = null;
			int number = 0;
			foreach (string text in texts)
			{
				IList<double> diameters = ParseLayer(text);
				if (diameters == null || diameters.Count == 0)
				{
					continue;
				}

				double greatest = diameters.Max();
				if (previous == null)
				{
					centre = face + direction * (inner + this.FirstLayerDistance(diameters));
				}
				else
				{
					double distance = this.LayerDistance(upper, previous.Concat(diameters), 2);
					centre += direction * (previous.Max() / 2 + distance + greatest / 2);
				}

				number++;
				double first = -x + inner + (number == 1 ? this.BendPosition(diameters.First()) : diameters.First() / 2);
				double last = x - inner - (number == 1 ? this.BendPosition(diameters.Last()) : diameters.Last() / 2);
				this.AddLayer(observer, diameters, new Point(first, centre), new Point(last, centre));
				previous = diameters;
			}
		}

		/// <summary>
		/// The distance of a first layer's centre from the stirrup's inner face: as far as its end bars
		/// lying in the bends sit from the side legs, and no bar cutting into the leg.
		/// </summary>
		private double FirstLayerDistance(IList<double> diameters)
		{
			double bend = diameters.Count > 1 ? System.Math.Max(this.BendPosition(diameters.First()), this.BendPosition(diameters.Last())) : 0;
			return System.Math.Max(diameters.DefaultIfEmpty(0).Max() / 2, bend);
		}

		private void AddLayer(IReinforcedSectionObserver observer, IList<double> diameters, Point begin, Point end)
		{
			if (diameters.Count == 1)
			{
				this.AddGroup(new ReinfBarsGroupSingle(new BarTypePosSingleYZ((begin.X + end.X) / 2, begin.Y), observer), diameters, observer);
			}
			else if (diameters.All(d => System.Math.Abs(d - diameters[0]) < 1e-9))
			{
				this.AddGroup(new ReinfBarsGroupUniform(new BarTypePosLayerBetween2Points(begin, end), diameters[0], this.LongReinfMaterial, observer, this.ReinfSection.LongReinf.Groups.Count + 1), diameters, observer);
			}
			else
			{
				// Bars of differing diameters: each its own group, evenly spread.
				for (int i = 0; i < diameters.Count; i++)
				{
					Point at = begin + (end - begin) * (i / (double)(diameters.Count - 1));
					this.AddGroup(new ReinfBarsGroupSingle(new BarTypePosSingleYZ(at.X, at.Y), observer), new[] { diameters[i] }, observer);
				}
			}
		}

		private void AddGroup(ReinfBarsGroupBase group, IList<double> diameters, IReinforcedSectionObserver observer)
		{
			group.Id = this.ReinfSection.LongReinf.Groups.Count + 1;
			foreach (double diameter in diameters)
			{
				group.Bars.Add(group is ReinfBarsGroupUniform ? new ReinfBarInGroup(diameter, this.LongReinfMaterial, observer) : (IReinfBarBase)new ReinfBar(diameter, this.LongReinfMaterial, observer));
			}

			group.UpdateBarsPosition();
			this.ReinfSection.LongReinf.Groups.Add(group);
		}
	}
}
