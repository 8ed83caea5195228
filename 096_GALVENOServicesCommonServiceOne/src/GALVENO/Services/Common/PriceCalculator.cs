using System;
using System.Collections.Generic;
using System.Linq;
using CI.DataModel;
using CI.Geometry3D;
using GALVENO.StructModel;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Structure;

namespace GALVENO.Services.Common
{
	/// <summary>
	/// Prices the rows of a bill of material of a structural model: a member's amounts per material
	/// (through <see cref="BOMHelper"/> for its 1D elements, area times thickness for its 2D ones)
	/// and each row's prices from its amounts, increases and unit prices. The unit prices and
	/// increases are the row's own: the material price setup that would give them
	/// (<see cref="IMaterialPriceSetup"/>) holds no member in any file, so a new row is priced at 0.
	/// </summary>
	public class PriceCalculator
	{
		/// <summary>
		/// Makes the calculator for the model whose bill it prices. The rows carry all that their
		/// prices take, so nothing of the model is read.
		/// </summary>
		public PriceCalculator(IStructuralModel storage)
		{
		}

		/// <summary>
		/// Sets the row's prices: the increased steel weight, concrete volume and reinforcement
		/// weight and the painting surface, each times its unit price.
		/// </summary>
		public void CalculatePrice(BOMRecord record)
		{
			record.PriceSteel = record.RecalculatedWeightSteel * record.UnitPriceSteel;
			record.PriceConcrete = record.RecalculatedVolumeConcrete * record.UnitPriceConcrete;
			record.PriceReinforcement = record.RecalculatedWeightReinforcement * record.UnitPriceReinforcement;
			record.PaintingSurfacePrice = record.PaintingSurface * record.UnitPaintingSurfacePrice;
		}

		/// <summary>
		/// The priced rows of one member, a row per material: of a design member's 1D members, of a
		/// 1D member or of a 2D member's elements. Anything else gives no row.
		/// </summary>
		public IList<Tuple<IMaterial, BOMRecord>> CalculatePrice(IModelItem member)
		{
			var records = new List<Tuple<IMaterial, BOMRecord>>();
			Func<IMaterial, BOMRecord> recordOf = material =>
			{
				var found = records.FirstOrDefault(r => r.Item1 == material);
				if (found == null)
				{
					found = Tuple.Create(material, new BOMRecord { Name = member.Name, MaterialName = material.Name });
					records.Add(found);
				}

				return found.Item2;
			};

			var members1D = member is CI.Common.CheckMember.IDesignMember designMember ? designMember.Members.OfType<IMember1D>()
				: member is IMember1D member1D ? new[] { member1D } : Enumerable.Empty<IMember1D>();
			var sections = new HashSet<StructModel.Libraries.CrossSection.ICrossSection>();
			foreach (var element in members1D.SelectMany(m => m.Elements1D))
			{
				BOMHelper.AddElement(element, recordOf);
				sections.Add(element.CrossSectionBegin);
				sections.Add(element.CrossSectionEnd ?? element.CrossSectionBegin);
			}

			if (member is IMember2D member2D)
			{
				foreach (var element in member2D.Elements2D)
				{
					double area = GeomOperation.GetArea(element.Geometry.Outline) - element.Geometry.Openings.Sum(o => GeomOperation.GetArea(o));
					var record = recordOf(element.Material);
					record.Area += area;
					BOMHelper.AddVolume(record, element.Material, area * element.Thickness);
				}
			}

			foreach (var record in records.Select(r => r.Item2))
			{
				record.UniformMember = sections.Count == 1;
				record.CssName = sections.Count == 1 ? sections.First().Name : string.Join(", ", sections.Select(c => c.Name));
				this.CalculatePrice(record);
			}

			return records;
		}
	}
}
