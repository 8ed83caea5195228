using System.Collections.Generic;
using System.Linq;
using GALVENO.StructModel.Libraries.Material;

namespace GALVENO.Services.Concrete.ReinforcedSection
{
	/// <summary>
	/// The base of a beam's creators of layers of bars of differing diameters: up to five upper and
	/// five lower layers (layer 1 the outermost), the distance between the layers, bars for
	/// detailing, the stirrups around them, and the design, which adds bars to the first layers until
	/// the section carries the loads and keeps the areas it found.
	/// </summary>
	public abstract class ReinfCreatorNonUniformBeamBase : ReinfCreatorNonUniformBase
	{
		public string UpperLayer1 { get; set; } = "2x12";

		public string UpperLayer2 { get; set; } = string.Empty;

		public string UpperLayer3 { get; set; } = string.Empty;

		public string UpperLayer4 { get; set; } = string.Empty;

		public string UpperLayer5 { get; set; } = string.Empty;

		public string LowerLayer1 { get; set; } = "3x16";

		public string LowerLayer2 { get; set; } = string.Empty;

		public string LowerLayer3 { get; set; } = string.Empty;

		public string LowerLayer4 { get; set; } = string.Empty;

		public string LowerLayer5 { get; set; } = string.Empty;

		/// <summary>Gets or sets how the clear distance of neighbouring layers is found: given (<see cref="BarDistanceType.Defined"/>) or the least distance of bars.</summary>
		public BarDistanceType TypeLayerDistance { get; set; } = BarDistanceType.DefaultPos;

		/// <summary>Gets or sets the given clear distance of the upper layers.</summary>
		public double UserLayerDistanceUpper { get; set; } = 0.03;

		public double UserLayerDistanceLower { get; set; } = 0.03;

		public bool AddBarsForDetailing { get; set; }

		public double DetailingLongReinfDiameter { get; set; } = 0.012;

		/// <summary>Gets or sets the number of bars on each side face, between the upper and lower layers.</summary>
		public int NumberReinfBarsSide { get; set; }

		public double SideLongReinfDiameter { get; set; } = 0.012;

		/// <summary>Gets or sets whether the stirrups' mandrel is the code's least one (else <see cref="InnerDiameterOfMandrel"/>).</summary>
		public bool DiameterOfMandrelByCode { get; set; } = true;

		public double StirrupDiameter { get; set; } = 0.008;

		public double InnerDiameterOfMandrel { get; set; } = 0.032;

		/// <summary>Gets or sets whether the stirrups are taken in the torsion check.</summary>
		public bool TorsionCheck { get; set; }

		/// <summary>Gets or sets the cover of the stirrups (to their outer face).</summary>
		public double StirrupCover { get; set; } = 0.03;

		/// <summary>Gets or sets the spacing of the stirrups along the member.</summary>
		public double BaseStirrupDistance { get; set; } = 0.2;

		/// <summary>Gets or sets whether the stirrups' spacing is held to the code's greatest one.</summary>
		public bool MaxShearReinfDistanceByCode { get; set; } = true;

		/// <summary>Gets or sets the length of the stirrup's edge; NaN where the creator's stirrup has no such edge.</summary>
		public double StirrupEdgeLength { get; set; } = double.NaN;

		/// <summary>Gets or sets the number of the stirrups' legs a shear crack cuts.</summary>
		public double StirrupsCuts { get; set; } = 2;

		/// <summary>Gets or sets the area of the upper bars the design found (m²).</summary>
		public double UpperDesignArea { get; set; }

		public double LowerDesignArea { get; set; }

		/// <summary>Gets or sets the area of the stirrups per length the design found (m²/m).</summary>
		public double StirrupsDesignArea { get; set; }

		public new IMatReinforcement LongReinfMaterial
		{
			get { return base.LongReinfMaterial as IMatReinforcement; }
			set { base.LongReinfMaterial = value; }
		}

		public new IMatReinforcement StirrupMaterial
		{
			get { return base.StirrupMaterial as IMatReinforcement; }
			set { base.StirrupMaterial = value; }
		}

		/// <summary>Gets the upper layers' texts, layer 1 first.</summary>
		protected IList<string> UpperLayers => new[] { this.UpperLayer1, this.UpperLayer2, this.UpperLayer3, this.UpperLayer4, this.UpperLayer5 };

		protected IList<string> LowerLayers => new[] { this.LowerLayer1, this.LowerLayer2, this.LowerLayer3, this.LowerLayer4, this.LowerLayer5 };

		public double GetUpperArea()
		{
			return this.UpperLayers.Sum(LayerArea);
		}

		public double GetLowerArea()
		{
			return this.LowerLayers.Sum(LayerArea);
		}

		/// <summary>The stirrups' area per length (m²/m): their legs' area over their spacing; 0 without a spacing.</summary>
		public double GetStirrupsArea()
		{
			double distance = this.StirrupDistance();
			return distance > 1e-6 ? this.StirrupsCuts * System.Math.PI * this.StirrupDiameter * this.StirrupDiameter / (4 * distance) : 0;
		}

		/// <summary>Designs the first layers; where no reinforcement carries the loads, they are given back as they were.</summary>
		public override bool StartDesign()
		{
			string upper = this.UpperLayer1, lower = this.LowerLayer1;
			this.designStep = 0;
			if (!base.StartDesign())
			{
				this.UpperLayer1 = upper;
				this.LowerLayer1 = lower;
				return false;
			}

			return true;
		}

		/// <summary>Adds a bar to the lower and the upper first layer in turn (one like the layer's greatest, 16 mm in an empty one), as long as it fits.</summary>
		protected override bool IncreaseReinforcement()
		{
			for (int tries = 0; tries < 2; tries++)
			{
				bool upper = this.designStep++ % 2 == 1;
				IList<double> layer = ParseLayer(upper ? this.UpperLayer1 : this.LowerLayer1) ?? new List<double>();
				var grown = new List<double>(layer) { layer.Count > 0 ? layer.Max() : 0.016 };
				if (this.BarsFit(grown, this.LayerWidth(upper)))
				{
					grown.Sort();
					grown.Reverse();
					string text = LayerText(grown);
					if (upper)
					{
						this.UpperLayer1 = text;
					}
					else
					{
						this.LowerLayer1 = text;
					}

					return true;
				}
			}

			return false;
		}

		protected override void OnDesigned()
		{
			this.UpperDesignArea = this.GetUpperArea();
			this.LowerDesignArea = this.GetLowerArea();
			this.StirrupsDesignArea = this.GetStirrupsArea();
		}

		/// <summary>The clear width between the stirrup's inner faces at the upper or lower layers.</summary>
		protected abstract double LayerWidth(bool upper);

		/// <summary>The least clear distance of bars of the diameters (the code's where it gives one, else the greatest diameter and 20 mm).</summary>
		protected double MinBarDistance(IEnumerable<double> diameters, int layers)
		{
			double diameter = diameters.DefaultIfEmpty(0).Max();
			IMaterial concrete = this.ReinfSection?.CrossSection?.Components.ElementAtOrDefault(this.ComponentIndex)?.Material;
			return this.MinLongReinfDistance?.Invoke(diameter, concrete, layers) ?? System.Math.Max(diameter, 0.02);
		}

		/// <summary>The clear distance of neighbouring upper or lower layers.</summary>
		protected double LayerDistance(bool upper, IEnumerable<double> diameters, int layers)
		{
			if (this.TypeLayerDistance == BarDistanceType.Defined)
			{
				return upper ? this.UserLayerDistanceUpper : this.UserLayerDistanceLower;
			}

			return this.MinBarDistance(diameters, layers);
		}

		/// <summary>The inner diameter of the stirrups' bends: the code's least one where asked and given.</summary>
		protected double MandrelDiameter()
		{
			double? byCode = this.DiameterOfMandrelByCode ? this.MinMandrelDiameter?.Invoke(this.StirrupDiameter) : null;
			return byCode ?? this.InnerDiameterOfMandrel;
		}

		/// <summary>The stirrups' spacing: the given one, held to the code's greatest where asked.</summary>
		protected double StirrupDistance()
		{
			if (!this.MaxShearReinfDistanceByCode || this.MaxShearReinfDistance == null)
			{
				return this.BaseStirrupDistance;
			}

			double longDiameter = (ParseLayer(this.LowerLayer1) ?? new List<double>()).DefaultIfEmpty(0).Max();
			double? max = this.MaxShearReinfDistance(longDiameter, this.StirrupDiameter, this.MinDimension(), this.EffectiveHeight(), false);
			return max.HasValue ? System.Math.Min(this.BaseStirrupDistance, max.Value) : this.BaseStirrupDistance;
		}

		/// <summary>The least dimension of the section.</summary>
		protected abstract double MinDimension();

		/// <summary>The distance of the lower first layer's centre from the upper face.</summary>
		protected abstract double EffectiveHeight();

		/// <summary>The distance of a bar's centre lying in the stirrup's bend from the stirrup's inner faces.</summary>
		protected double BendPosition(double diameter)
		{
			double radius = this.MandrelDiameter() / 2;
			return radius <= diameter / 2 ? diameter / 2 : radius - (radius - diameter / 2) / System.Math.Sqrt(2);
		}

		/// <summary>
		/// Whether a first layer of the diameters fits the width between the stirrup's inner faces as
		/// the creator lays it (greatest first): its end bars in the stirrup's bends, the others evenly
		/// between them, and each neighbours' clear distance at least the least one.
		/// </summary>
		private bool BarsFit(IList<double> diameters, double width)
		{
			var laid = diameters.OrderByDescending(d => d).ToList();
			if (laid.Count < 2)
			{
				return laid.Sum() <= width + 1e-9;
			}

			double step = (width - this.BendPosition(laid.First()) - this.BendPosition(laid.Last())) / (laid.Count - 1);
			double distance = this.MinBarDistance(laid, 1);
			return Enumerable.Range(1, laid.Count - 1).All(i => step - (laid[i - 1] + laid[i]) / 2 >= distance - 1e-9);
		}

		private int designStep;
	}
}
