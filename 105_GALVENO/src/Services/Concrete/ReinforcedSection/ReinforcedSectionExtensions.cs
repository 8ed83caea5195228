using System.Collections.Generic;
using System.Windows;
using CI.Geometry2D;
using CI.Math;
using GALVENO.StructModel.Libraries.Material;

namespace GALVENO.Services.Concrete.ReinforcedSection
{
	/// <summary>
	/// What a reinforced section is made of, as the reports and the project's material cleaning read it.
	/// </summary>
	public static class ReinforcedSectionExtensions
	{
		/// <summary>
		/// The materials the section uses, each once: its cross-section components' materials (a
		/// two-way slab's concrete, which has no cross-section), then
		/// the longitudinal bars', the stirrups' and looped bars', and the tendons'.
		/// </summary>
		public static IList<IMaterial> GetUsedReinfSectionMaterialList(this IReinforcedSection section)
		{
			var used = new List<IMaterial>();
			if (section == null)
			{
				return used;
			}

			void Add(IMaterial material)
			{
				if (material != null && !used.Contains(material))
				{
					used.Add(material);
				}
			}

			if (section.CrossSection?.Components?.Items != null)
			{
				foreach (var component in section.CrossSection.Components.Items)
				{
					Add(component?.Material);
				}
			}

			if (section is IReinforcedSection2D slab)
			{
				Add(slab.Material);
			}

			if (section.LongReinf?.Groups != null)
			{
				foreach (var group in section.LongReinf.Groups)
				{
					Add(group?.Material);
				}
			}

			if (section.ShearReinf != null)
			{
				if (section.ShearReinf.Stirrups != null)
				{
					foreach (var stirrup in section.ShearReinf.Stirrups)
					{
						Add(stirrup?.Material);
					}
				}

				if (section.ShearReinf.LoopedBars != null)
				{
					foreach (var looped in section.ShearReinf.LoopedBars)
					{
						Add(looped?.Material);
					}
				}

				Add(section.ShearReinf.TorsionStirrup?.Material);
			}

			if (section.TendonLayers != null)
			{
				foreach (var tendons in section.TendonLayers)
				{
					Add(tendons?.Material);
				}
			}

			return used;
		}

		/// <summary>
		/// True where the centre of gravity of the section's concrete cross-section lies at the
		/// origin of its coordinates (where the loads are given); a section without a cross-section
		/// (a two-way slab's) has none to lie elsewhere.
		/// </summary>
		public static bool IsOriginInCenterOfGravity(this IReinforcedSection section)
		{
			if (section?.CrossSection == null)
			{
				return true;
			}

			var characteristics = section.CrossSection.CssCharact;
			return characteristics.Cgx.IsZero(OriginTolerance) && characteristics.Cgy.IsZero(OriginTolerance);
		}

		/// <summary>
		/// The id of the cross-section component whose region (less its openings) holds the bar's
		/// centre; null where no component holds it.
		/// </summary>
		public static int? BarInsideCrossSection(this IReinforcedSection section, IReinfBarBase bar)
		{
			if (section?.CrossSection?.Components?.Items == null || bar == null)
			{
				return null;
			}

			Point centre = bar.CentrePoint;
			foreach (var component in section.CrossSection.Components.Items)
			{
				if (component?.Geometry != null && PointInsideRegion2D.IsInside(component.Geometry, ref centre))
				{
					return component.Id;
				}
			}

			return null;
		}

		/// <summary>The distance (m) within which the centre of gravity counts as the origin.</summary>
		private const double OriginTolerance = 1e-6;
	}
}
