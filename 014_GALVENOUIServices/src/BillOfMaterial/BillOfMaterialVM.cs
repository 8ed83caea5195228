/*
 * Turns three lists of bill-of-material records into view-model data: the constructor keeps the
 * steel, concrete and 2D lists and totals them into summary records in one pass per list. Steel
 * rows go into an overall total and also into a uniform or a non-uniform total, chosen per row by
 * its UniformMember flag. Concrete totals come from a separate summary list, whose reinforcement
 * bars are merged by diameter, material and bar kind. GetPriceTableData reads the finished steel
 * and concrete totals, so it sees the values fixed at construction.
 */
using CI.Common.UnitConverters;
using GALVENO.Services.Common;
using GALVENO.UI.Services.BillOfMaterial.Document;
using System;
using System.Collections.Generic;
using GALVENO.UI.Services.Properties;
using System.Linq;
using System.Windows;

namespace GALVENO.UI.Services.BillOfMaterial
{
	public class BillOfMaterialVM
	{
		/// <summary>
		/// The lists are stored as the same instances that were passed in, and the Bom properties
		/// return those instances, so changes made by the caller show up here.
		/// </summary>
		private List<BOMRecord> bom2D;
		private List<BOMRecord> bomSteel;
		private List<BOMRecord> bomConcrete;

		/// <summary>
		/// Summary records built once in the constructor; nothing in this class updates them later.
		/// </summary>
		private BOMRecord summationSteel;
		private BOMRecord summationConcrete;

		private BOMRecord summationNUSteel;
		private BOMRecord summationUSteel;

		private BOMRecord summation2D;

		/// <summary>
		/// All four lists must be non-null, since each is enumerated or counted. Amounts are summed
		/// as value times Quantity; for example, two rows of weight 12.5 with quantities 4 and 2
		/// give a total weight of 75. Coefficients, unit prices and currency signs are not summed;
		/// each row overwrites them, so the last row read decides them.
		/// </summary>
		public BillOfMaterialVM(List<BOMRecord> bomSteel, List<BOMRecord> bomConcrete, List<BOMRecord> bomConcreteForSummary, List<BOMRecord> bom2D)
		{
			this.bom2D = bom2D;
			this.bomSteel = bomSteel;
			this.bomConcrete = bomConcrete;
			this.summation2D = new BOMRecord();
			this.summationSteel = new BOMRecord();
			// Only the concrete summary gets a list here because MergeReinforcementList adds
			// entries into it.
			this.summationConcrete = new BOMRecord { ReinfBarsList = new List<ReinfBarsLength>() };
			this.summationNUSteel = new BOMRecord();
			this.summationUSteel = new BOMRecord();


			foreach (BOMRecord row in bomSteel)
			{

				// Each steel row counts toward exactly one of the uniform and non-uniform totals,
				// and always toward the overall total, so the two partial totals add up to the
				// overall one.
				if (row.UniformMember)
				{
					summationUSteel.PaintingSurface += row.PaintingSurface * row.Quantity;
					summationUSteel.Weight += row.Weight * row.Quantity;
					summationUSteel.WeightSteel += row.WeightSteel * row.Quantity;
					summationUSteel.PaintingSurfacePrice += row.PaintingSurfacePrice * row.Quantity;
					summationUSteel.PriceSteel += row.PriceSteel * row.Quantity;
					summationUSteel.WeightCoeffSteel = row.WeightCoeffSteel;
				}
				else
				{
					summationNUSteel.PaintingSurface += row.PaintingSurface * row.Quantity;
					summationNUSteel.Weight += row.Weight * row.Quantity;
					summationNUSteel.WeightSteel += row.WeightSteel * row.Quantity;
					summationNUSteel.PaintingSurfacePrice += row.PaintingSurfacePrice * row.Quantity;
					summationNUSteel.PriceSteel += row.PriceSteel * row.Quantity;
					summationNUSteel.WeightCoeffSteel = row.WeightCoeffSteel;
				}

				summationSteel.PaintingSurface += row.PaintingSurface * row.Quantity;
				summationSteel.Weight += row.Weight * row.Quantity;
				summationSteel.WeightCoeffSteel = row.WeightCoeffSteel;
				summationSteel.WeightSteel += row.WeightSteel * row.Quantity;
				summationSteel.PaintingSurfacePrice += row.PaintingSurfacePrice * row.Quantity;
				summationSteel.PriceSteel += row.PriceSteel * row.Quantity;
				summationSteel.UnitPriceSteel = row.UnitPriceSteel;
				summationSteel.UnitPriceReinforcement = row.UnitPriceReinforcement;
				summationSteel.UnitPriceConcrete = row.UnitPriceConcrete;
				summationSteel.UnitPaintingSurfacePrice = row.UnitPaintingSurfacePrice;
				summationSteel.CurrencySign = row.CurrencySign;
				summationNUSteel.CurrencySign = row.CurrencySign;
				summationUSteel.CurrencySign = row.CurrencySign;
			}
			// The name is set even when the list is empty, so an empty table still has a labelled,
			// all-zero total row. The 2D summary is never given a name.
			summationSteel.Name = Properties.Resources.Summation;
			// Concrete totals are taken from the summary list, not from bomConcrete. bomConcrete
			// only decides ShowConcreteTables.
			foreach (BOMRecord row in bomConcreteForSummary)
			{

				this.summationConcrete.PaintingSurface += row.PaintingSurface * row.Quantity;
				this.summationConcrete.Weight += row.Weight * row.Quantity;
				this.summationConcrete.VolumeConcrete += row.VolumeConcrete * row.Quantity;
				this.summationConcrete.WeightConcrete += row.WeightConcrete * row.Quantity;
				this.summationConcrete.WeightReinforcement += row.WeightReinforcement * row.Quantity;
				this.summationConcrete.PaintingSurfacePrice += row.PaintingSurfacePrice * row.Quantity;
				this.summationConcrete.PriceConcrete += row.PriceConcrete * row.Quantity;
				this.summationConcrete.PriceReinforcement += row.PriceReinforcement * row.Quantity;
				// Rows with no bar list are skipped here, but their volume, weight and price still
				// count in the totals above.
				if (row.ReinfBarsList != null)
					MergeReinforcementList(this.summationConcrete.ReinfBarsList, row.ReinfBarsList);
				this.summationConcrete.CurrencySign = row.CurrencySign;
				this.summationConcrete.VolumeCoeffConcrete = row.VolumeCoeffConcrete;
				this.summationConcrete.WeightCoeffReinforcement = row.WeightCoeffReinforcement;
				this.summationConcrete.CurrencySign = row.CurrencySign;
				this.summationConcrete.UnitPriceSteel = row.UnitPriceSteel;
				this.summationConcrete.UnitPriceReinforcement = row.UnitPriceReinforcement;
				this.summationConcrete.UnitPriceConcrete = row.UnitPriceConcrete;
				this.summationConcrete.UnitPaintingSurfacePrice = row.UnitPaintingSurfacePrice;
			}
			summationConcrete.Name = Properties.Resources.Summation;
			// This loop runs last, so when any 2D rows exist, its last row sets the currency sign
			// on every summary and the unit prices on the concrete summary, replacing what the
			// steel and concrete loops wrote.
			foreach (BOMRecord row in bom2D)
			{
				this.summation2D.Weight += row.Weight * row.Quantity;
				this.summation2D.VolumeConcrete += row.VolumeConcrete * row.Quantity;
				this.summation2D.VolumeCoeffConcrete = row.VolumeCoeffConcrete;
				this.summation2D.WeightReinforcement += row.WeightReinforcement * row.Quantity;
				this.summation2D.PriceConcrete += row.PriceConcrete * row.Quantity;
				this.summation2D.PriceReinforcement += row.PriceReinforcement * row.Quantity;
				this.summationConcrete.CurrencySign = row.CurrencySign;
				this.summationNUSteel.CurrencySign = row.CurrencySign;
				this.summationUSteel.CurrencySign = row.CurrencySign;
				this.summationSteel.CurrencySign = row.CurrencySign;
				this.summationConcrete.UnitPriceSteel = row.UnitPriceSteel;
				this.summationConcrete.UnitPriceReinforcement = row.UnitPriceReinforcement;
				this.summationConcrete.UnitPriceConcrete = row.UnitPriceConcrete;
				this.summationConcrete.UnitPaintingSurfacePrice = row.UnitPaintingSurfacePrice;
			}

			// Each flag depends only on whether its list has rows, not on whether the totals are
			// nonzero.
			this.ShowSteelTables = false;
			if (this.bomSteel.Count > 0)
			{
				this.ShowSteelTables = true;
			}

			this.ShowConcreteTables = false;
			if (this.bomConcrete.Count > 0)
			{
				this.ShowConcreteTables = true;
			}

			this.Show2DTables = false;
			if (this.bom2D.Count > 0)
			{
				this.Show2DTables = true;
			}
		}

		public List<BOMRecord> Bom2D
		{
			get
			{
				return this.bom2D;
			}
		}

		public List<BOMRecord> BomSteel
		{
			get
			{
				return this.bomSteel;
			}
		}

		public List<BOMRecord> BomConcrete
		{
			get
			{
				return this.bomConcrete;
			}
		}

		public BOMRecord Summation2D
		{
			get
			{
				return this.summation2D;
			}
		}

		public BOMRecord SummationSteel
		{
			get
			{
				return this.summationSteel;
			}
		}

		public BOMRecord SummationConcrete
		{
			get
			{
				return this.summationConcrete;
			}
		}

		public BOMRecord SummationNonUniformMembersSteel
		{
			get
			{
				return this.summationNUSteel;
			}
		}


		public BOMRecord SummationUniformMembersSteel
		{
			get
			{
				return this.summationUSteel;
			}
		}


		public bool ShowSteelTables { get; set; }

		public bool ShowConcreteTables { get; set; }

		public bool Show2DTables { get; set; }



		/// <summary>
		/// Returns up to four rows, in a fixed order: steel and painting surface, then concrete and
		/// reinforcement. Each quantity is formatted twice by the same converter: once for the
		/// number text and once with the "signOnly" parameter for the unit text. An empty list is
		/// returned when neither price test passes.
		/// </summary>
		public List<PriceTableItem> GetPriceTableData()
		{
			GLLConverter gllConverter = new GLLConverter();
			GLLLConverter gllConverterForConcrete = new GLLLConverter();
			MassConverter massConverterForSteelAndReinforcement = new MassConverter();
			List<PriceTableItem> result = new List<PriceTableItem>();
			// The 1e-6 limit treats a floating-point price near zero as no steel, so both steel
			// rows are left out.
			if (this.SummationSteel.PriceSteel > 1e-6)
			{
				result.Add(new PriceTableItem()
					{
						ItemName = Properties.Resources.Steel,
						Quantity = massConverterForSteelAndReinforcement.Convert(
							this.SummationSteel.RecalculatedWeightSteel,
							typeof(String),
							null,
							null) as String,
						Unit = massConverterForSteelAndReinforcement.Convert(
							this.SummationSteel.RecalculatedWeightSteel,
							typeof(String),
							"signOnly",
							null) as String,
						UnitPrice = this.SummationSteel.UnitPriceSteel,
						TotalPrice = this.SummationSteel.PriceSteel
					}
				);

				result.Add(new PriceTableItem()
					{
						ItemName = Properties.Resources.PaintingSurface,
						Quantity = gllConverter.Convert(
							this.SummationSteel.PaintingSurface,
							typeof(String),
							null,
							null) as String,
						Unit = gllConverter.Convert(
							this.SummationSteel.PaintingSurface,
							typeof(String),
							"signOnly",
							null) as String,
						UnitPrice = this.SummationSteel.UnitPaintingSurfacePrice,
						TotalPrice = this.SummationSteel.PaintingSurfacePrice
					}
				);
			}

			// The test uses the sum, so both concrete rows appear even when one price is zero. For
			// example, a concrete price of 0 and a reinforcement price of 5 give 5 > 1e-6, which
			// adds a concrete row with total 0 and a reinforcement row with total 5.
			if (this.SummationConcrete.PriceConcrete + this.SummationConcrete.PriceReinforcement > 1e-6)
			{
				result.Add(new PriceTableItem()
					{
						ItemName = Properties.Resources.Concrete,
						Quantity = gllConverterForConcrete.Convert(
							this.SummationConcrete.RecalculatedVolumeConcrete,
							typeof(String),
							null,
							null) as String,
						Unit = gllConverterForConcrete.Convert(
							this.SummationConcrete.RecalculatedVolumeConcrete,
							typeof(String),
							"signOnly",
							null) as String,
						UnitPrice = this.SummationConcrete.UnitPriceConcrete,
						TotalPrice = this.SummationConcrete.PriceConcrete
					}
				);

				result.Add(new PriceTableItem()
					{
						ItemName = Properties.Resources.Reinforcement,
						Quantity = massConverterForSteelAndReinforcement.Convert(
							this.SummationConcrete.RecalculatedWeightReinforcement,
							typeof(String),
							null,
							null) as String,
						Unit = massConverterForSteelAndReinforcement.Convert(
							this.SummationConcrete.RecalculatedWeightReinforcement,
							typeof(String),
							"signOnly",
							null) as String,
						UnitPrice = this.SummationConcrete.UnitPriceReinforcement,
						TotalPrice = this.SummationConcrete.PriceReinforcement
					}
				);
			}

			return result;
		}


		/// <summary>
		/// Entries match on diameter within 1e-5, equal MaterialId, and equal ReinfBar and Stirrup
		/// flags, and the first match found in target is used. For example, a target entry of
		/// diameter 0.012 and length 10 plus a source entry of diameter 0.0120000001, the same
		/// material and flags, and length 5 becomes one entry of length 15. Matching source entries
		/// are folded into one entry, which keeps the MaterialName and ReinforcementType of the
		/// first one added.
		/// </summary>
		public void MergeReinforcementList(IList<ReinfBarsLength> target, IList<ReinfBarsLength> source)
		{
			foreach(var item in source)
			{
				var temp = target.FirstOrDefault(x => GALVENO.Extension.IsEqual(x.Diameter, item.Diameter, 1e-5) && x.MaterialId== item.MaterialId && x.ReinfBar == item.ReinfBar && x.Stirrup == item.Stirrup);
				if(temp == null)
				{
					// A copy is added, so a later merge into it leaves the Length and Weight of
					// that row's own ReinfBarsList entry as they are.
					target.Add(new ReinfBarsLength { Diameter = item.Diameter, MaterialId = item.MaterialId, MaterialName = item.MaterialName, ReinfBar = item.ReinfBar, Stirrup = item.Stirrup, ReinforcementType = item.ReinforcementType, Length = item.Length, Weight = item.Weight });
				}
				else
				{
					// Length and Weight are added as stored on the entry; the row's Quantity is
					// not applied here.
					temp.Length += item.Length;
					temp.Weight += item.Weight;
				}
			}
		}
	}
}
