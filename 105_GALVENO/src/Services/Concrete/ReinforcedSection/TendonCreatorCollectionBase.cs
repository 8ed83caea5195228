using System.Collections.Generic;
using GALVENO.Services.NonConformity;
using GALVENO.Services.Setup;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;

namespace GALVENO.Services.Concrete.ReinforcedSection
{
	/// <summary>
	/// The base of the creators of a section's tendons or ducts, row by row: each row takes the
	/// collection's section, turning and tendon material, and lays its tendon or duct layer.
	/// </summary>
	public abstract class TendonCreatorCollectionBase : ReinfCreatorSectBase
	{
		/// <summary>Gets the collection's rows.</summary>
		protected abstract IEnumerable<ReinfCreatorSectBase> LayerCreators { get; }

		/// <summary>Starts the collection with one row laid in the section's first component.</summary>
		public abstract void CreateDefaultLayer();

		/// <summary>Lays the rows' tendons or ducts in the section, beside what it holds.</summary>
		public INonConformityInSection CreateTendons(ICalculationSetup concSetup)
		{
			return this.CreateReinforcement(concSetup, false);
		}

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
				this.ReinfSection.TendonLayers.Clear();
				this.ReinfSection.TendonDuctLayers.Clear();
			}

			foreach (ReinfCreatorSectBase layer in this.LayerCreators)
			{
				layer.TendonMaterial = layer.TendonMaterial ?? this.TendonMaterial;
				if (this.HandOn(layer))
				{
					found.AddNonConformity(layer.CreateReinforcement(this.ConcSetup, false));
				}
			}

			return found;
		}

		protected override bool SuitsComponent(ICssComponent component)
		{
			return component.Geometry?.Outline != null;
		}

		/// <summary>Lays a row of ducts (one duct at a single position) in the section; gives the row's id, or -1 where they don't fit.</summary>
		internal static int AddDucts(IReinforcedSection section, IBarTypePos position, int count, double diameter, MaterialDuct materialDuct, bool isDebondingTube, ICalculationSetup setup, INonConformityInSection found)
		{
			var observer = section as IReinforcedSectionObserver;
			ReinfBarsGroupBase layer = position is BarTypePosSingleYZ ? new TendonDuctLayerSingle(materialDuct, position, observer) : new TendonDuctLayerUniform(position, diameter, materialDuct, observer);
			for (int i = 0; i < count; i++)
			{
				layer.Bars.Add(new TendonDuctBar(diameter, materialDuct, isDebondingTube, observer));
			}

			layer.Id = section.TendonDuctLayers.Count + 1;
			if (!layer.UpdateBarsPositions(section, false, setup, found))
			{
				return -1;
			}

			section.TendonDuctLayers.Add(layer);
			return layer.Id;
		}

		/// <summary>Lays a row of tendons (one tendon at a single position) in the section, in the duct row of the id where above zero.</summary>
		internal static void AddTendons(IReinforcedSection section, IBarTypePos position, int count, IMaterial material, int numStrands, int prestressingOrder, double inclinationXZ, double inclinationXY, int idDuct, ICalculationSetup setup, INonConformityInSection found)
		{
			var observer = section as IReinforcedSectionObserver;
			ReinfBarsGroupBase layer = position is BarTypePosSingleYZ ? new TendonLayerSingle(position, idDuct, observer) : new TendonLayerUniform(position, material, numStrands, prestressingOrder, inclinationXZ, inclinationXY, idDuct, observer);
			for (int i = 0; i < count; i++)
			{
				layer.Bars.Add(new TendonBar(material, numStrands, prestressingOrder, inclinationXZ, inclinationXY, idDuct > 0, observer));
			}

			layer.Id = section.TendonLayers.Count + 1;
			if (layer.UpdateBarsPositions(section, false, setup, found))
			{
				section.TendonLayers.Add(layer);
			}
		}
	}
}
