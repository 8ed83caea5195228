using System;
using System.Collections.Generic;
using System.Linq;

namespace GALVENO.Services.Common
{
	/// <summary>
	/// One row of a bill of material: the amounts of one item (a member, a cross-section or a
	/// material of a group) and their prices. The amounts are those of one piece; Quantity tells how
	/// many equal pieces the row stands for.
	/// </summary>
	public class BOMRecord
	{
		private const double Tolerance = 1e-9;

		public BOMRecord()
		{
			this.Quantity = 1;
		}

		public string Name { get; set; }

		public string CssName { get; set; }

		public string MaterialName { get; set; }

		public int Quantity { get; set; }

		/// <summary>
		/// True where the member has one cross-section all along.
		/// </summary>
		public bool UniformMember { get; set; }

		public double Length { get; set; }

		public double Area { get; set; }

		public double PaintingSurface { get; set; }

		/// <summary>
		/// The weight of the whole item, of all its materials.
		/// </summary>
		public double Weight { get; set; }

		public double WeightSteel { get; set; }

		public double VolumeConcrete { get; set; }

		public double WeightConcrete { get; set; }

		public double WeightReinforcement { get; set; }

		/// <summary>
		/// The bars of the item by diameter, material and kind; null where the item has none.
		/// </summary>
		public List<ReinfBarsLength> ReinfBarsList { get; set; }

		/// <summary>
		/// The increases (0.05 for 5 %) that cover waste and the like; 0 adds nothing.
		/// </summary>
		public double WeightCoeffSteel { get; set; }

		public double VolumeCoeffConcrete { get; set; }

		public double WeightCoeffReinforcement { get; set; }

		public double UnitPriceSteel { get; set; }

		public double UnitPriceConcrete { get; set; }

		public double UnitPriceReinforcement { get; set; }

		public double UnitPaintingSurfacePrice { get; set; }

		public double PriceSteel { get; set; }

		public double PriceConcrete { get; set; }

		public double PriceReinforcement { get; set; }

		public double PaintingSurfacePrice { get; set; }

		public string CurrencySign { get; set; }

		public double RecalculatedWeightSteel
		{
			get { return this.WeightSteel * (1 + this.WeightCoeffSteel); }
		}

		public double RecalculatedVolumeConcrete
		{
			get { return this.VolumeConcrete * (1 + this.VolumeCoeffConcrete); }
		}

		public double RecalculatedWeightReinforcement
		{
			get { return this.WeightReinforcement * (1 + this.WeightCoeffReinforcement); }
		}

		/// <summary>
		/// The reinforcement's weight per volume of concrete; 0 where there is no concrete.
		/// </summary>
		public double RecalculatedWeightReinforcementToConcrete
		{
			get
			{
				double volume = this.RecalculatedVolumeConcrete;
				return volume > Tolerance ? this.RecalculatedWeightReinforcement / volume : 0;
			}
		}

		/// <summary>
		/// The sum of two rows: one piece holding all the amounts and prices of both, each row
		/// counted Quantity times. Names and currency are not carried over; the unit prices and
		/// increases are the row's own (the last row's), as the rows summed are of one material.
		/// </summary>
		public static BOMRecord operator +(BOMRecord a, BOMRecord b)
		{
			var sum = new BOMRecord();
			foreach (var rec in new[] { a, b })
			{
				if (rec == null)
				{
					continue;
				}

				double q = rec.Quantity;
				sum.Length += rec.Length * q;
				sum.Area += rec.Area * q;
				sum.PaintingSurface += rec.PaintingSurface * q;
				sum.Weight += rec.Weight * q;
				sum.WeightSteel += rec.WeightSteel * q;
				sum.VolumeConcrete += rec.VolumeConcrete * q;
				sum.WeightConcrete += rec.WeightConcrete * q;
				sum.WeightReinforcement += rec.WeightReinforcement * q;
				sum.PriceSteel += rec.PriceSteel * q;
				sum.PriceConcrete += rec.PriceConcrete * q;
				sum.PriceReinforcement += rec.PriceReinforcement * q;
				sum.PaintingSurfacePrice += rec.PaintingSurfacePrice * q;
				sum.UniformMember = rec.UniformMember;
				sum.WeightCoeffSteel = rec.WeightCoeffSteel;
				sum.VolumeCoeffConcrete = rec.VolumeCoeffConcrete;
				sum.WeightCoeffReinforcement = rec.WeightCoeffReinforcement;
				sum.UnitPriceSteel = rec.UnitPriceSteel;
				sum.UnitPriceConcrete = rec.UnitPriceConcrete;
				sum.UnitPriceReinforcement = rec.UnitPriceReinforcement;
				sum.UnitPaintingSurfacePrice = rec.UnitPaintingSurfacePrice;
				if (rec.ReinfBarsList != null)
				{
					if (sum.ReinfBarsList == null)
					{
						sum.ReinfBarsList = new List<ReinfBarsLength>();
					}

					foreach (var bars in rec.ReinfBarsList)
					{
						var same = sum.ReinfBarsList.FirstOrDefault(x => x.IsSameKind(bars));
						if (same == null)
						{
							sum.ReinfBarsList.Add(new ReinfBarsLength
							{
								Diameter = bars.Diameter,
								MaterialId = bars.MaterialId,
								MaterialName = bars.MaterialName,
								ReinfBar = bars.ReinfBar,
								Stirrup = bars.Stirrup,
								ReinforcementType = bars.ReinforcementType,
								Length = bars.Length * q,
								Weight = bars.Weight * q
							});
						}
						else
						{
							same.Length += bars.Length * q;
							same.Weight += bars.Weight * q;
						}
					}
				}
			}

			return sum;
		}

		/// <summary>
		/// Two rows are equal where they stand for equal pieces: the same cross-section, material
		/// and amounts. Name and Quantity are left out, so equal pieces can be counted in one row.
		/// </summary>
		public override bool Equals(object obj)
		{
			var other = obj as BOMRecord;
			if (other == null)
			{
				return false;
			}

			if (ReferenceEquals(this, other))
			{
				return true;
			}

			return this.CssName == other.CssName && this.MaterialName == other.MaterialName && this.UniformMember == other.UniformMember
				&& Same(this.Length, other.Length) && Same(this.Area, other.Area) && Same(this.PaintingSurface, other.PaintingSurface)
				&& Same(this.Weight, other.Weight) && Same(this.WeightSteel, other.WeightSteel) && Same(this.VolumeConcrete, other.VolumeConcrete)
				&& Same(this.WeightConcrete, other.WeightConcrete) && Same(this.WeightReinforcement, other.WeightReinforcement);
		}

		public override int GetHashCode()
		{
			return ((this.CssName ?? string.Empty) + "|" + (this.MaterialName ?? string.Empty)).GetHashCode();
		}

		private static bool Same(double a, double b)
		{
			return Math.Abs(a - b) <= Tolerance * Math.Max(1, Math.Max(Math.Abs(a), Math.Abs(b)));
		}
	}
}
