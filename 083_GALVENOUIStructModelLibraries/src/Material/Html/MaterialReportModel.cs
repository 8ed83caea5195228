/*
 * Builds the row data for HTML material tables, split by material kind (steel, concrete,
 * reinforcement, prestressing steel, general, timber) and by design code (EN or SIA). Rows come
 * either from a structural model or from a plain list of materials. In the model case, only
 * materials that are actually used are listed, found through cross-section components, 2D member
 * elements, reinforced sections or tendons. In the list case, every material of the matching type
 * is listed. Most getters cache their row list on first call, and the Is... checks reuse those
 * getters, so a check followed by a get does the work only once.
 */
using System.Collections.Generic;
using CI.DataModel;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Setup;
using GALVENO.Services.Setup.Concrete.Ec2;
using GALVENO.StructModel;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Structure;
using System;
using System.Collections;
using System.Globalization;
using System.Linq;

namespace GALVENO.UI.StructModel.Libraries.Material.Html
{
	/// <summary>
	/// Exactly one of structModel and materials is set, depending on the constructor, and each
	/// method branches on whether structModel is null.
	/// </summary>
	public class MaterialReportModel
	{
		/// <summary>
		/// Culture passed to every row view model it creates.
		/// </summary>
		private CultureInfo cinfo;

		/// <summary>
		/// Source model in model mode; null in list mode, which makes every method take its list
		/// branch.
		/// </summary>
		private IStructuralModel structModel;

		/// <summary>
		/// Materials given directly in list mode; only read when structModel is null.
		/// </summary>
		private IList<IMaterial> materials;

		/// <summary>
		/// Design code used in list mode; in model mode GetDesignCode reads it from the model
		/// instead.
		/// </summary>
		private CountryCode designCode;

		/// <summary>
		/// Row caches, null until their getter first runs; once filled, later changes to the model
		/// or list are not reflected.
		/// </summary>
		private IEnumerable<MaterialGeneralTableVM> generalMats;

		private IEnumerable<MaterialENSteelTableVM> steelEN;

		private IEnumerable<MaterialSIASteelTableVM> steelSIA;

		private IEnumerable<MaterialENConcreteTableVM> concrEN;

		private IEnumerable<MaterialSIAConcreteTableVM> concrSIA;

		private IEnumerable<MaterialENReinfTableVM> reinfEN;

		private IEnumerable<MaterialSIAReinfTableVM> reinfSIA;

		private IEnumerable<MaterialENPrestressSteelTableVM> prestressEN;

		private IEnumerable<MaterialSIAPrestressSteelTableVM> prestressSIA;

		/// <summary>
		/// Read by every row constructor call below.
		/// </summary>
		internal CultureInfo RequiredCulture => cinfo;

		/// <summary>
		/// The design code is copied here, but GetDesignCode still asks the model on each call.
		/// </summary>
		public MaterialReportModel(IStructuralModel structModel, CultureInfo RequiredCulture)
		{
			this.structModel = structModel;
			cinfo = RequiredCulture;
			designCode = structModel.DesignCode;
		}

		/// <summary>
		/// List mode: materials is read by index in the getters, so it must not be null.
		/// </summary>
		public MaterialReportModel(IList<IMaterial> materials, CountryCode designCode, CultureInfo requiredCulture)
		{
			structModel = null;
			this.materials = materials;
			cinfo = requiredCulture;
			this.designCode = designCode;
		}

		/// <summary>
		/// Keeps steel materials referenced by cross-section components; the result is cached in
		/// steelEN.
		/// </summary>
		internal IEnumerable<MaterialENSteelTableVM> GetMaterialSteelEN()
		{
			if (steelEN != null)
			{
				return steelEN;
			}
			List<MaterialENSteelTableVM> rows = new List<MaterialENSteelTableVM>();
			if (structModel != null)
			{
				if (structModel.ContainerStorage.TryGetContainer<ICrossSection>(out var crossSections))
				{
					// Collects the ids of every component's material whatever its type, without
					// duplicates and in first-seen order; non-steel ids are dropped at the lookup
					// below.
					List<int> materialIds = new List<int>();
					foreach (ICrossSection crossSection in crossSections)
					{
						foreach (ICssComponent component in (IEnumerable<ICssComponent>)crossSection.Components.Items)
						{
							if (!materialIds.Contains(component.Material.Id))
							{
								materialIds.Add(component.Material.Id);
							}
						}
					}
					if (structModel.ContainerStorage.TryGetContainer<IMaterial>(out var materialContainer))
					{
						for (int index = 0; index < materialIds.Count; index++)
						{
							// Each id is resolved through the material container and kept only if
							// it resolves to steel, so ids missing from the container add no row.
							if (materialContainer.TryGetValue(materialIds[index], out IMaterial value) && value is IMatSteel)
							{
								rows.Add(new MaterialENSteelTableVM(value as IMatSteel, RequiredCulture));
							}
						}
					}
				}
			}
			else
			{
				// List mode: each steel material becomes one row in list order, duplicates
				// included.
				int i = 0;
				for (int count = materials.Count; i < count; i++)
				{
					if (materials[i] is IMatSteel steel)
					{
						rows.Add(new MaterialENSteelTableVM(steel, RequiredCulture));
					}
				}
			}
			// Caches the list so the next call, including one from IsMaterialSteel, returns it
			// directly.
			steelEN = rows;
			return rows;
		}

		/// <summary>
		/// SIA variant of the steel rows; unlike the EN variant it filters for steel while
		/// collecting and sorts the ids.
		/// </summary>
		internal IEnumerable<MaterialSIASteelTableVM> GetMaterialSteelSIA()
		{
			if (steelSIA != null)
			{
				return steelSIA;
			}
			List<MaterialSIASteelTableVM> rows = new List<MaterialSIASteelTableVM>();
			if (structModel != null)
			{
				if (structModel.ContainerStorage.TryGetContainer<ICrossSection>(out var crossSections))
				{
					List<int> materialIds = new List<int>();
					foreach (ICrossSection crossSection in crossSections)
					{
						foreach (ICssComponent component in (IEnumerable<ICssComponent>)crossSection.Components.Items)
						{
							// Only steel material ids are gathered, each once, so the later
							// IMatSteel check only guards the container lookup.
							if (component.Material is IMatSteel && !materialIds.Contains(component.Material.Id))
							{
								materialIds.Add(component.Material.Id);
							}
						}
					}
					// Ascending id order gives a stable row order; for example, ids found as 7, 2,
					// 5 become rows 2, 5, 7.
					materialIds = materialIds.OrderBy((int x) => x).ToList();
					if (structModel.ContainerStorage.TryGetContainer<IMaterial>(out var materialContainer))
					{
						for (int index = 0; index < materialIds.Count; index++)
						{
							// The lookup goes through GetElements(), a keyed collection of
							// materials by id.
							if (materialContainer.GetElements().TryGetValue(materialIds[index], out IMaterial value) && value is IMatSteel)
							{
								rows.Add(new MaterialSIASteelTableVM(value as IMatSteel, RequiredCulture));
							}
						}
					}
				}
			}
			else
			{
				int i = 0;
				for (int count = materials.Count; i < count; i++)
				{
					if (materials[i] is IMatSteel steel)
					{
						rows.Add(new MaterialSIASteelTableVM(steel, RequiredCulture));
					}
				}
			}
			steelSIA = rows;
			return rows;
		}

		/// <summary>
		/// In model mode, reports whether the code-specific steel table would have rows; in list
		/// mode, whether any steel material exists regardless of design code.
		/// </summary>
		internal bool IsMaterialSteel()
		{
			if (structModel != null)
			{
				// An absent or empty material container skips straight to false without scanning
				// cross-sections.
				if (structModel.ContainerStorage.TryGetContainer<IMaterial>(out var materialContainer) && materialContainer.Any())
				{
					// A design code that is neither EN nor SIA falls through to false.
					if (GetDesignCode() == CountryCode.EN)
					{
						return GetMaterialSteelEN().Any();
					}
					if (GetDesignCode() == CountryCode.SIA)
					{
						return GetMaterialSteelSIA().Any();
					}
				}
			}
			else
			{
				// Returns on the first steel material found.
				int i = 0;
				for (int count = materials.Count; i < count; i++)
				{
					if (materials[i] is IMatSteel)
					{
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Concrete materials used by cross-section components or by elements of 2D members, cached
		/// in concrEN.
		/// </summary>
		internal IEnumerable<MaterialENConcreteTableVM> GetMaterialConcreteEN()
		{
			if (concrEN != null)
			{
				return concrEN;
			}
			// Computed once per build and passed to every EN concrete row; null unless the model
			// is EN with an EN concrete setup, which includes list mode.
			bool? highstrength = HighStrengthConcrete();
			List<MaterialENConcreteTableVM> rows = new List<MaterialENConcreteTableVM>();
			if (structModel != null)
			{
				// A single id list spans both sources, so a concrete used by both a cross-section
				// and a 2D element yields one row.
				List<int> materialIds = new List<int>();
				if (structModel.ContainerStorage.TryGetContainer<ICrossSection>(out var crossSections))
				{
					foreach (ICrossSection crossSection in crossSections)
					{
						foreach (ICssComponent component in (IEnumerable<ICssComponent>)crossSection.Components.Items)
						{
							if (component.Material is IMatConcrete && !materialIds.Contains(component.Material.Id))
							{
								materialIds.Add(component.Material.Id);
							}
						}
					}
				}
				// Example: components with materials 5, 3, 5 and elements with 3, 7 give ids 5, 3,
				// 7, then sorted 3, 5, 7.
				if (structModel.ContainerStorage.TryGetContainer<IMember2D>(out var members))
				{
					foreach (IMember2D member in members)
					{
						foreach (IElement2D element in member.Elements2D)
						{
							if (element.Material is IMatConcrete && !materialIds.Contains(element.Material.Id))
							{
								materialIds.Add(element.Material.Id);
							}
						}
					}
				}
				// Sorting after both passes mixes the sources into one ascending order.
				materialIds = materialIds.OrderBy((int x) => x).ToList();
				if (structModel.ContainerStorage.TryGetContainer<IMaterial>(out var materialContainer))
				{
					for (int index = 0; index < materialIds.Count; index++)
					{
						if (materialContainer.GetElements().TryGetValue(materialIds[index], out IMaterial value) && value is IMatConcrete)
						{
							rows.Add(new MaterialENConcreteTableVM(value as IMatConcrete, highstrength, RequiredCulture));
						}
					}
				}
			}
			else
			{
				int i = 0;
				for (int count = materials.Count; i < count; i++)
				{
					if (materials[i] is IMatConcrete concrete)
					{
						rows.Add(new MaterialENConcreteTableVM(concrete, highstrength, RequiredCulture));
					}
				}
			}
			concrEN = rows;
			return rows;
		}

		/// <summary>
		/// Same collection as GetMaterialConcreteEN, but the SIA rows take no high-strength flag.
		/// </summary>
		internal IEnumerable<MaterialSIAConcreteTableVM> GetMaterialConcreteSIA()
		{
			if (concrSIA != null)
			{
				return concrSIA;
			}
			List<MaterialSIAConcreteTableVM> rows = new List<MaterialSIAConcreteTableVM>();
			if (structModel != null)
			{
				List<int> materialIds = new List<int>();
				if (structModel.ContainerStorage.TryGetContainer<ICrossSection>(out var crossSections))
				{
					foreach (ICrossSection crossSection in crossSections)
					{
						foreach (ICssComponent component in (IEnumerable<ICssComponent>)crossSection.Components.Items)
						{
							if (component.Material is IMatConcrete && !materialIds.Contains(component.Material.Id))
							{
								materialIds.Add(component.Material.Id);
							}
						}
					}
				}
				if (structModel.ContainerStorage.TryGetContainer<IMember2D>(out var members))
				{
					foreach (IMember2D member in members)
					{
						foreach (IElement2D element in member.Elements2D)
						{
							if (element.Material is IMatConcrete && !materialIds.Contains(element.Material.Id))
							{
								materialIds.Add(element.Material.Id);
							}
						}
					}
				}
				materialIds = materialIds.OrderBy((int x) => x).ToList();
				if (structModel.ContainerStorage.TryGetContainer<IMaterial>(out var materialContainer))
				{
					for (int index = 0; index < materialIds.Count; index++)
					{
						if (materialContainer.GetElements().TryGetValue(materialIds[index], out IMaterial value) && value is IMatConcrete)
						{
							rows.Add(new MaterialSIAConcreteTableVM(value as IMatConcrete, RequiredCulture));
						}
					}
				}
			}
			else
			{
				int i = 0;
				for (int count = materials.Count; i < count; i++)
				{
					if (materials[i] is IMatConcrete concrete)
					{
						rows.Add(new MaterialSIAConcreteTableVM(concrete, RequiredCulture));
					}
				}
			}
			concrSIA = rows;
			return rows;
		}

		/// <summary>
		/// Same pattern as IsMaterialSteel, using the concrete getters, so a true result also fills
		/// the matching cache.
		/// </summary>
		internal bool IsMaterialConcrete()
		{
			if (structModel != null)
			{
				if (structModel.ContainerStorage.TryGetContainer<IMaterial>(out var materialContainer) && materialContainer.Any())
				{
					if (GetDesignCode() == CountryCode.EN)
					{
						return GetMaterialConcreteEN().Any();
					}
					if (GetDesignCode() == CountryCode.SIA)
					{
						return GetMaterialConcreteSIA().Any();
					}
				}
			}
			else
			{
				int i = 0;
				for (int count = materials.Count; i < count; i++)
				{
					if (materials[i] is IMatConcrete)
					{
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Reinforcement materials in model mode are limited to those used by some reinforced
		/// section; rows follow the container's enumeration order, not sorted by id.
		/// </summary>
		internal IEnumerable<MaterialENReinfTableVM> GetMaterialReinfEN()
		{
			if (reinfEN != null)
			{
				return reinfEN;
			}
			List<MaterialENReinfTableVM> rows = new List<MaterialENReinfTableVM>();
			if (structModel != null)
			{
				if (structModel.ContainerStorage.TryGetContainer<IMatReinforcement>(out var reinforcements))
				{
					foreach (IMatReinforcement reinforcement in reinforcements)
					{
						// Scans every reinforced section for each reinforcement material, so the
						// cost grows with materials times sections.
						if (UsedMaterialInReinfSection(reinforcement))
						{
							rows.Add(new MaterialENReinfTableVM(reinforcement, RequiredCulture));
						}
					}
				}
			}
			else
			{
				int i = 0;
				for (int count = materials.Count; i < count; i++)
				{
					if (materials[i] is IMatReinforcement reinforcement)
					{
						rows.Add(new MaterialENReinfTableVM(reinforcement, RequiredCulture));
					}
				}
			}
			reinfEN = rows;
			return rows;
		}

		/// <summary>
		/// SIA counterpart of GetMaterialReinfEN with the same selection rule.
		/// </summary>
		internal IEnumerable<MaterialSIAReinfTableVM> GetMaterialReinfSIA()
		{
			if (reinfSIA != null)
			{
				return reinfSIA;
			}
			List<MaterialSIAReinfTableVM> rows = new List<MaterialSIAReinfTableVM>();
			if (structModel != null)
			{
				if (structModel.ContainerStorage.TryGetContainer<IMatReinforcement>(out var reinforcements))
				{
					foreach (IMatReinforcement reinforcement in reinforcements)
					{
						if (UsedMaterialInReinfSection(reinforcement))
						{
							rows.Add(new MaterialSIAReinfTableVM(reinforcement, RequiredCulture));
						}
					}
				}
			}
			else
			{
				int i = 0;
				for (int count = materials.Count; i < count; i++)
				{
					if (materials[i] is IMatReinforcement reinforcement)
					{
						rows.Add(new MaterialSIAReinfTableVM(reinforcement, RequiredCulture));
					}
				}
			}
			reinfSIA = rows;
			return rows;
		}

		/// <summary>
		/// Prestressing steel rows come from the materials of bonded and pretensioned tendons, each
		/// material listed once; cached in prestressEN.
		/// </summary>
		internal IEnumerable<MaterialENPrestressSteelTableVM> GetMaterialPrestressSteelEN()
		{
			if (prestressEN != null)
			{
				return prestressEN;
			}
			List<MaterialENPrestressSteelTableVM> rows = new List<MaterialENPrestressSteelTableVM>();
			if (structModel != null)
			{
				// Stays null when there is no bonded tendon container, which tells the
				// pretensioned pass below there is nothing to exclude.
				IEnumerable<IMatPrestressSteel> bondedMaterials = null;
				if (structModel.ContainerStorage.IsContainer<IBondedTendon>())
				{
					bondedMaterials = structModel.ContainerStorage.GetContainer<IBondedTendon>().GetElements().Values
						.Select((IBondedTendon tnd) => tnd.Material)
						.Distinct();
					// Distinct is lazy, so the query runs here and again when Except below
					// enumerates it; tendons without a material give null, which is skipped.
					foreach (IMatPrestressSteel bondedMaterial in bondedMaterials)
					{
						if (bondedMaterial != null)
						{
							rows.Add(new MaterialENPrestressSteelTableVM(bondedMaterial, RequiredCulture));
						}
					}
				}
				if (structModel.ContainerStorage.IsContainer<IPretensionedTendon>())
				{
					IEnumerable<IMatPrestressSteel> pretensionedMaterials = structModel.ContainerStorage.GetContainer<IPretensionedTendon>().GetElements().Values
						.Select((IPretensionedTendon tnd) => tnd.Material)
						.Distinct();
					// Removes materials already listed from bonded tendons; for example, bonded
					// tendons using A, A, B and pretensioned ones using B, C give rows A, B, C.
					if (bondedMaterials != null)
					{
						pretensionedMaterials = pretensionedMaterials.Except(bondedMaterials);
					}
					foreach (IMatPrestressSteel pretensionedMaterial in pretensionedMaterials)
					{
						if (pretensionedMaterial != null)
						{
							rows.Add(new MaterialENPrestressSteelTableVM(pretensionedMaterial, RequiredCulture));
						}
					}
				}
			}
			else
			{
				int i = 0;
				for (int count = materials.Count; i < count; i++)
				{
					if (materials[i] is IMatPrestressSteel prestressSteel)
					{
						rows.Add(new MaterialENPrestressSteelTableVM(prestressSteel, RequiredCulture));
					}
				}
			}
			prestressEN = rows;
			return rows;
		}

		/// <summary>
		/// SIA counterpart of GetMaterialPrestressSteelEN, with the same bonded-first, then
		/// remaining-pretensioned order.
		/// </summary>
		internal IEnumerable<MaterialSIAPrestressSteelTableVM> GetMaterialPrestressSteelSIA()
		{
			if (prestressSIA != null)
			{
				return prestressSIA;
			}
			List<MaterialSIAPrestressSteelTableVM> rows = new List<MaterialSIAPrestressSteelTableVM>();
			if (structModel != null)
			{
				IEnumerable<IMatPrestressSteel> bondedMaterials = null;
				if (structModel.ContainerStorage.IsContainer<IBondedTendon>())
				{
					bondedMaterials = structModel.ContainerStorage.GetContainer<IBondedTendon>().GetElements().Values
						.Select((IBondedTendon tnd) => tnd.Material)
						.Distinct();
					foreach (IMatPrestressSteel bondedMaterial in bondedMaterials)
					{
						if (bondedMaterial != null)
						{
							rows.Add(new MaterialSIAPrestressSteelTableVM(bondedMaterial, RequiredCulture));
						}
					}
				}
				if (structModel.ContainerStorage.IsContainer<IPretensionedTendon>())
				{
					IEnumerable<IMatPrestressSteel> pretensionedMaterials = structModel.ContainerStorage.GetContainer<IPretensionedTendon>().GetElements().Values
						.Select((IPretensionedTendon tnd) => tnd.Material)
						.Distinct();
					if (bondedMaterials != null)
					{
						pretensionedMaterials = pretensionedMaterials.Except(bondedMaterials);
					}
					foreach (IMatPrestressSteel pretensionedMaterial in pretensionedMaterials)
					{
						if (pretensionedMaterial != null)
						{
							rows.Add(new MaterialSIAPrestressSteelTableVM(pretensionedMaterial, RequiredCulture));
						}
					}
				}
			}
			else
			{
				int i = 0;
				for (int count = materials.Count; i < count; i++)
				{
					if (materials[i] is IMatPrestressSteel prestressSteel)
					{
						rows.Add(new MaterialSIAPrestressSteelTableVM(prestressSteel, RequiredCulture));
					}
				}
			}
			prestressSIA = rows;
			return rows;
		}

		/// <summary>
		/// Model mode follows the model's current design code; list mode returns the code given to
		/// the constructor.
		/// </summary>
		internal CountryCode GetDesignCode()
		{
			if (structModel != null)
			{
				return structModel.DesignCode;
			}
			return designCode;
		}

		/// <summary>
		/// Uses structModel without a null check; it is called only from the model branches of the
		/// reinforcement getters.
		/// </summary>
		private bool UsedMaterialInReinfSection(IMatReinforcement mat)
		{
			IContainer<IReinforcedSection> container = structModel.ContainerStorage.GetContainer<IReinforcedSection>();
			if (container != null)
			{
				foreach (IReinforcedSection section in container)
				{
					IList<IMaterial> usedReinfSectionMaterialList = section.GetUsedReinfSectionMaterialList();
					// A section that returns a null material list counts as not using the
					// material.
					if (usedReinfSectionMaterialList != null && usedReinfSectionMaterialList.Contains((IMaterial)(object)mat))
					{
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Model mode needs a non-empty reinforcement container before asking the code-specific
		/// getter; list mode only checks types.
		/// </summary>
		internal bool IsMaterialReinf()
		{
			if (structModel != null)
			{
				// Count() enumerates the whole container just to test for emptiness.
				if (structModel.ContainerStorage.TryGetContainer<IMatReinforcement>(out var reinforcements) && reinforcements.Count() > 0)
				{
					if (GetDesignCode() == CountryCode.EN)
					{
						return GetMaterialReinfEN().Any();
					}
					if (GetDesignCode() == CountryCode.SIA)
					{
						return GetMaterialReinfSIA().Any();
					}
				}
			}
			else
			{
				int i = 0;
				for (int count = materials.Count; i < count; i++)
				{
					if (materials[i] is IMatReinforcement)
					{
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Model mode first requires a non-empty prestressing steel material container, then checks
		/// whether any tendon actually uses one.
		/// </summary>
		internal bool IsMaterialPrestressSteel()
		{
			if (structModel != null)
			{
				if (structModel.ContainerStorage.IsContainer<IMatPrestressSteel>() && structModel.ContainerStorage.GetContainer<IMatPrestressSteel>().GetElements().Any())
				{
					if (GetDesignCode() == CountryCode.EN)
					{
						return GetMaterialPrestressSteelEN().Any();
					}
					if (GetDesignCode() == CountryCode.SIA)
					{
						return GetMaterialPrestressSteelSIA().Any();
					}
				}
			}
			else
			{
				// List mode answers by type alone, independent of the design code.
				return materials.Any((IMaterial mat) => mat is IMatPrestressSteel);
			}
			return false;
		}

		/// <summary>
		/// List mode never has a general table, so GetMaterialGeneral is reached only with a model.
		/// </summary>
		internal bool IsMaterialGeneral()
		{
			if (structModel == null)
			{
				return false;
			}
			return GetMaterialGeneral().Any();
		}

		/// <summary>
		/// Materials of the concrete MaterialGeneral class used by components or 2D elements,
		/// sorted by id and cached in generalMats; the same table is used for every design code.
		/// </summary>
		internal IEnumerable<MaterialGeneralTableVM> GetMaterialGeneral()
		{
			if (generalMats != null)
			{
				return generalMats;
			}
			List<MaterialGeneralTableVM> rows = new List<MaterialGeneralTableVM>();
			List<int> materialIds = new List<int>();
			if (structModel.ContainerStorage.TryGetContainer<ICrossSection>(out var crossSections))
			{
				foreach (ICrossSection crossSection in crossSections)
				{
					foreach (ICssComponent component in (IEnumerable<ICssComponent>)crossSection.Components.Items)
					{
						// The test is on the concrete class rather than an interface, so only that
						// class and types derived from it are collected.
						if (component.Material is MaterialGeneral && !materialIds.Contains(component.Material.Id))
						{
							materialIds.Add(component.Material.Id);
						}
					}
				}
			}
			if (structModel.ContainerStorage.TryGetContainer<IMember2D>(out var members))
			{
				foreach (IMember2D member in members)
				{
					foreach (IElement2D element in member.Elements2D)
					{
						if (element.Material is MaterialGeneral && !materialIds.Contains(element.Material.Id))
						{
							materialIds.Add(element.Material.Id);
						}
					}
				}
			}
			materialIds = materialIds.OrderBy((int x) => x).ToList();
			if (structModel.ContainerStorage.TryGetContainer<IMaterial>(out var materialContainer))
			{
				for (int index = 0; index < materialIds.Count; index++)
				{
					// No type check is repeated here, since the ids were filtered by type when
					// collected.
					if (materialContainer.GetElements().TryGetValue(materialIds[index], out IMaterial value))
					{
						rows.Add(new MaterialGeneralTableVM(value, RequiredCulture));
					}
				}
			}
			generalMats = rows;
			return rows;
		}

		/// <summary>
		/// Checks the whole material container for any timber material, used or not, so this can be
		/// true while GetMaterialTimber returns no rows.
		/// </summary>
		internal bool IsMaterialTimber()
		{
			if (structModel == null)
			{
				return false;
			}
			if (structModel.ContainerStorage.TryGetContainer<IMaterial>(out var materialContainer))
			{
				return materialContainer.Any((IMaterial m) => m is IMatTimber);
			}
			return false;
		}

		/// <summary>
		/// Timber materials used by components or 2D elements, shown with the general row model;
		/// nothing is cached, so each call rebuilds the list.
		/// </summary>
		internal IEnumerable<MaterialGeneralTableVM> GetMaterialTimber()
		{
			List<MaterialGeneralTableVM> rows = new List<MaterialGeneralTableVM>();
			List<int> materialIds = new List<int>();
			if (structModel.ContainerStorage.TryGetContainer<ICrossSection>(out var crossSections))
			{
				foreach (ICrossSection crossSection in crossSections)
				{
					foreach (ICssComponent component in (IEnumerable<ICssComponent>)crossSection.Components.Items)
					{
						if (component.Material is IMatTimber && !materialIds.Contains(component.Material.Id))
						{
							materialIds.Add(component.Material.Id);
						}
					}
				}
			}
			if (structModel.ContainerStorage.TryGetContainer<IMember2D>(out var members))
			{
				foreach (IMember2D member in members)
				{
					foreach (IElement2D element in member.Elements2D)
					{
						if (element.Material is IMatTimber && !materialIds.Contains(element.Material.Id))
						{
							materialIds.Add(element.Material.Id);
						}
					}
				}
			}
			// Ids are not sorted here, so rows follow first-seen order: components first, then 2D
			// elements.
			if (structModel.ContainerStorage.TryGetContainer<IMaterial>(out var materialContainer))
			{
				for (int index = 0; index < materialIds.Count; index++)
				{
					if (materialContainer.GetElements().TryGetValue(materialIds[index], out IMaterial value) && value is IMatTimber)
					{
						rows.Add(new MaterialGeneralTableVM(value, RequiredCulture));
					}
				}
			}
			return rows;
		}

		/// <summary>
		/// Returns the high-strength concrete setting of the first EN concrete calculation setup in
		/// the model, or null when there is no model, the code is not EN, or no such setup exists.
		/// </summary>
		private bool? HighStrengthConcrete()
		{
			// The property pattern with an empty brace only tests for non-null before the EN
			// concrete setup type is matched.
			if (structModel != null && structModel.DesignCode == CountryCode.EN && structModel.ContainerStorage.GetContainer<ICalculationSetup>().OfType<IConcSetupECEN>().FirstOrDefault() is ICalculationSetup { } setup && setup is IConcSetupECEN concreteSetup)
			{
				return concreteSetup.NA_3_1_2_6_NCI_HighStrengthConcrete();
			}
			return null;
		}
	}
}
