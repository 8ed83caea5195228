using System.Collections.Generic;
using System.Linq;
using CI.Geometry3D;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Structure;

namespace GALVENO.Services.Common
{
	/// <summary>
	/// The amounts of a bill of material read from the 1D elements' geometry and cross-sections:
	/// length, painting surface, and per component material the volume and the weight (volume times
	/// unit mass). A tapered element takes the mean of its two sections.
	/// </summary>
	public static class BOMHelper
	{
		/// <summary>
		/// Adds one element to the record: its length and painting surface, the steel weight of its
		/// steel components, the volume and weight of its concrete ones, and the total weight.
		/// </summary>
		public static void AddRecord(IElement1D element, BOMRecord record)
		{
			AddElement(element, material => record);
		}

		/// <summary>
		/// Adds one element to the records of its materials: the length and painting surface to
		/// that of its first component (the one that classes the section), the volumes and weights
		/// to each component's.
		/// </summary>
		internal static void AddElement(IElement1D element, System.Func<IMaterial, BOMRecord> recordOf)
		{
			double length = element.Segment.GetLength();
			var first = recordOf(element.CrossSectionBegin.Components.Items[0].Material);
			first.Length += length;
			first.PaintingSurface += length * MeanOf(element, PaintingSurfacePerLength);
			foreach (var volume in GetElementVolume(element))
			{
				AddVolume(recordOf(volume.Key), volume.Key, volume.Value);
			}
		}

		/// <summary>
		/// Adds a volume of the material: its weight (volume times unit mass) to the total, and to
		/// the steel weight or to the concrete volume and weight by the kind of material.
		/// </summary>
		internal static void AddVolume(BOMRecord record, IMaterial material, double volume)
		{
			double weight = volume * material.UnitMass;
			record.Weight += weight;
			if (material is IMatSteel)
			{
				record.WeightSteel += weight;
			}
			else if (material is IMatConcrete)
			{
				record.VolumeConcrete += volume;
				record.WeightConcrete += weight;
			}
		}

		/// <summary>
		/// The volume of the member per material, of the given elements of it (all where null).
		/// </summary>
		public static Dictionary<IMaterial, double> GetMemberVolume(IMember1D member, IEnumerable<IElement1D> elements)
		{
			var volumes = new Dictionary<IMaterial, double>();
			foreach (var element in elements ?? member.Elements1D)
			{
				foreach (var volume in GetElementVolume(element))
				{
					volumes.TryGetValue(volume.Key, out double sum);
					volumes[volume.Key] = sum + volume.Value;
				}
			}

			return volumes;
		}

		/// <summary>
		/// The weight of the member per material, of the given elements of it (all where null).
		/// </summary>
		public static Dictionary<IMaterial, double> GetMemberWeight(IMember1D member, IEnumerable<IElement1D> elements)
		{
			return GetMemberVolume(member, elements).ToDictionary(v => v.Key, v => v.Value * v.Key.UnitMass);
		}

		private static Dictionary<IMaterial, double> GetElementVolume(IElement1D element)
		{
			double length = element.Segment.GetLength();
			var volumes = new Dictionary<IMaterial, double>();
			foreach (var css in Sections(element))
			{
				foreach (var component in css.Components.Items)
				{
					double area = new CssCharacteristics(new[] { component.Geometry }).A;
					volumes.TryGetValue(component.Material, out double sum);
					volumes[component.Material] = sum + area * length / Sections(element).Count();
				}
			}

			return volumes;
		}

		private static double PaintingSurfacePerLength(ICrossSection css)
		{
			var characteristics = css.CssCharact ?? new CssCharacteristics(css.Components.Items.Select(c => c.Geometry));
			return characteristics.PaintingSurface;
		}

		private static double MeanOf(IElement1D element, System.Func<ICrossSection, double> value)
		{
			return Sections(element).Average(value);
		}

		private static IEnumerable<ICrossSection> Sections(IElement1D element)
		{
			if (element.CrossSectionEnd == null || element.CrossSectionEnd == element.CrossSectionBegin)
			{
				return new[] { element.CrossSectionBegin };
			}

			return new[] { element.CrossSectionBegin, element.CrossSectionEnd };
		}
	}
}
