using System.Collections.Generic;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Structure;

namespace AnalysisModelCreator
{
	public partial class StructuralAnalysisDispatch
	{
		/// <summary>
		/// What the nonlinear model is built from besides the structure: the materials of the sections'
		/// components with their creep coefficients, the component parts of every section, the material
		/// ids given to them, and the imperfection records of the elements.
		/// </summary>
		public class ImperfectionMap
		{
			/// <summary>The parts of the sections by the material (and creep) they are made of.</summary>
			public IDictionary<ComponentResult, IList<Part>> ConcreteCrossSectionData { get; } = new Dictionary<ComponentResult, IList<Part>>();

			/// <summary>The materials with a creep coefficient, by library material.</summary>
			public IDictionary<IMaterial, IList<ComponentResult>> ConcreteMaterials { get; } = new Dictionary<IMaterial, IList<ComponentResult>>();

			/// <summary>The analysis material id of each part.</summary>
			public IDictionary<Part, int> PartMaterialIds { get; } = new Dictionary<Part, int>();

			/// <summary>The analysis material id of each material with its creep coefficient.</summary>
			public IDictionary<ComponentResult, int> ComponentMaterialIds { get; } = new Dictionary<ComponentResult, int>();

			/// <summary>The imperfection records of each element, by position along it.</summary>
			public IDictionary<IElement1D, IList<ImperfectionRecord>> ReleasesByElement { get; } = new Dictionary<IElement1D, IList<ImperfectionRecord>>();

			/// <summary>
			/// The entry of the material with the creep coefficient: the one registered before, or a new one.
			/// </summary>
			public ComponentResult CastComponentAddition(IMaterial material, double creepCoefficient)
			{
				if (!ConcreteMaterials.TryGetValue(material, out IList<ComponentResult> list))
				{
					list = new List<ComponentResult>();
					ConcreteMaterials.Add(material, list);
				}
				foreach (ComponentResult item in list)
				{
					if (item.CreepCoefficient == creepCoefficient)
					{
						return item;
					}
				}
				ComponentResult result = new ComponentResult(material, creepCoefficient);
				list.Add(result);
				ConcreteCrossSectionData.Add(result, new List<Part>());
				return result;
			}

			/// <summary>
			/// Records the component of the section as a part made of the given material entry.
			/// </summary>
			public ReinforcementResult CastComponentCreation(ICrossSection crossSection, int componentIndex, ComponentResult material)
			{
				Part part = new Part(crossSection, componentIndex, material);
				ConcreteCrossSectionData[material].Add(part);
				return part;
			}
		}

		/// <summary>A material of the sections with the creep coefficient its components take.</summary>
		public class ComponentResult
		{
			public ComponentResult(IMaterial concrete, double creepCoefficient)
			{
				Concrete = concrete;
				CreepCoefficient = creepCoefficient;
			}

			public IMaterial Concrete { get; }

			public double CreepCoefficient { get; }
		}

		/// <summary>A component of a section and the material entry it is made of.</summary>
		public class ReinforcementResult
		{
			public ReinforcementResult(ICrossSection crossSection, int componentIndex, ComponentResult materialData)
			{
				CrossSection = crossSection;
				ComponentIndex = componentIndex;
				MaterialData = materialData;
			}

			public ICrossSection CrossSection { get; }

			public int ComponentIndex { get; }

			public ComponentResult MaterialData { get; }
		}

		/// <summary>A section's component as a part of the model: its creep comes from its material entry.</summary>
		public class Part : ReinforcementResult
		{
			public Part(ICrossSection crossSection, int componentIndex, ComponentResult materialData)
				: base(crossSection, componentIndex, materialData)
			{
			}

			public double CreepAndTemperature => MaterialData.CreepCoefficient;
		}

		/// <summary>An imperfection of an element over a range of its relative positions.</summary>
		public class ImperfectionRecord
		{
			public ImperfectionRecord(double start, double end)
			{
				Start = start;
				End = end;
			}

			public double Start { get; }

			public double End { get; }

			/// <summary>The middle of the range.</summary>
			public double X => (Start + End) * 0.5;

			public bool IsInRange(double position)
			{
				return position >= Start && position <= End;
			}
		}
	}
}
