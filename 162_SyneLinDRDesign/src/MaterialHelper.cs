/*
 * Builds design materials (DRMaterial and its subclasses) for concrete, structural steel,
 * reinforcement and prestressing steel, either by mapping a material name to an index in the
 * library from ConcUtils.GetMaterialLibrary or by copying values from a library material object,
 * with the concrete subclass chosen by whether that object implements the ECEN or the ACI
 * interface. The ByName and ByIndex lookups follow one chain: ask the script context for a
 * material in the cross-section data, else take the material of the first suitable member in the
 * 2D model, else search the model's physical parameters for a matching material diagram, and only
 * then build a default material and have the 2D calc case make its diagram.
 * AttachPhysicalParameters copies model-level physical parameters into calc cases with the same
 * combination type. The last group adjusts point lists and polygons of stress-strain lines. The
 * class holds no state, so calls can come in any order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using C = GALVENO.StructModel.Libraries.Material.American;
using ECEN = GALVENO.StructModel.Libraries.Material.ECEN;
using NCTD = GALVENO.StructModel.Libraries.Material.NCTD;
using MAT = GALVENO.StructModel.Libraries.Material;
using IScriptExecutionContext = SyneLin.DRDesignDRModel2DClearSript.IScriptExecutionContext;

namespace SyneLin.DRDesign
{
	public static class MaterialHelper
	{
		/// <summary>
		/// Picks the name-based factory for the requested kind; an enum value outside the four
		/// handled ones throws NotSupportedException. Example: (Concrete, "C30/37") builds library
		/// concrete at index 3 and names it "C30/37"; (Concrete, "Foo") builds the index-4 concrete
		/// but still names it "Foo".
		/// </summary>
		public static DRMaterial GetMaterial(Data.MaterialType type, string materialName)
		{
			DRMaterial mat = null;
			switch (type)
			{
				case Data.MaterialType.Concrete: mat = GetConcreteMaterial(materialName); break;
				case Data.MaterialType.Steel: mat = GetSteelMaterial(materialName); break;
				case Data.MaterialType.ReinforcementSteel: mat = GetReinforcementMaterial(materialName); break;
				case Data.MaterialType.PrestressingSteel: mat = GetPrestressSteelMaterial(materialName); break;
				default:
					throw new NotSupportedException();
			}

			// The factories set Name from the library material's Identity; this replaces it with
			// the requested name, but only when one was given, so a null or empty name keeps the
			// library name.
			if (mat != null && !String.IsNullOrEmpty(materialName))
			{
				mat.Name = materialName;
			}
			return mat;
		}

		/// <summary>
		/// Type tests run in a fixed order (concrete, reinforcement, steel, prestressing steel), so
		/// an object implementing more than one of these interfaces takes the first matching
		/// branch. A null argument or any other material type matches none and throws
		/// NotSupportedException.
		/// </summary>
		public static DRMaterial GetMaterial(GALVENO.StructModel.Libraries.Material.IMaterial mat)
		{
			if (mat is GALVENO.StructModel.Libraries.Material.IMatConcrete)
			{
				return GetConcreteMaterial(mat as GALVENO.StructModel.Libraries.Material.IMatConcrete);
			}
			else if(mat is GALVENO.StructModel.Libraries.Material.IMatReinforcement)
			{
				return GetReinforcementMaterial(mat as GALVENO.StructModel.Libraries.Material.IMatReinforcement);
			}
			else if (mat is GALVENO.StructModel.Libraries.Material.IMatSteel)
			{
				return GetSteelMaterial(mat as GALVENO.StructModel.Libraries.Material.IMatSteel);
			}
			else if (mat is GALVENO.StructModel.Libraries.Material.IMatPrestressSteel)
			{
				return GetPrestressSteelMaterial(mat as GALVENO.StructModel.Libraries.Material.IMatPrestressSteel);
			}
			throw new NotSupportedException();
		}

		/// <summary>
		/// Builds the named concrete and then lays the user's values over it; the true or false
		/// result of the adjustment is discarded, and inputs below the adjustment thresholds leave
		/// the library values in place.
		/// </summary>
		internal static DRMaterial CreateConcreteWithParameters(string materialName, double eModulus, double fck, double epsC, double epsCu, MAT.ConcDiagramType diagramType)
		{
			var mat = GetMaterial(Data.MaterialType.Concrete, materialName);
			if (mat == null)
				return mat;

			AdjustUserConcreteMaterial(mat, eModulus, fck, epsC, epsCu, diagramType);
			return mat;
		}

		/// <summary>
		/// For each calc case, appends every model-level parameter whose CombinationType equals the
		/// case's and that no entry already in the case's list Equals. Nothing happens when either
		/// the calc cases or the model parameters are null or empty.
		/// </summary>
		internal static void AttachPhysicalParameters(IDRModel2D model)
		{
			if (model.CalcCase == null || model.CalcCase.Count == 0 || model.PhysicalParameters == null || model.PhysicalParameters.Count == 0)
				return;

			foreach (var cs in model.CalcCase)
			{
				var calcCase = cs;
				// The outer test only decides whether there is work to do: a null list always
				// enters so it can be created, and otherwise entry needs at least one matching
				// parameter that is not yet present.
				if (calcCase.PhysicalParameters == null || model.PhysicalParameters.Any(p => p.CombinationType == calcCase.CombinationType && !calcCase.PhysicalParameters.Any(x => x.Equals(p))))
				{
					if (calcCase.PhysicalParameters == null)
					{
						calcCase.PhysicalParameters = new List<PhysicalParameter>();
					}

					// The Where filter is lazy, so each candidate is checked against the list as
					// it grows in this loop; if the model list holds two equal ULS parameters A
					// and A2 and the ULS calc case starts empty, only A is added.
					foreach (var parameter in model.PhysicalParameters.Where(p => p.CombinationType == calcCase.CombinationType && !calcCase.PhysicalParameters.Any(x => x.Equals(p))))
					{
						calcCase.PhysicalParameters.Add(parameter);
					}
				}
			}
		}

		/// <summary>
		/// Resolution order: named material from the cross-section data, then the material of the
		/// first Wall2D in MemberPart2Ds, then the diagram-based fallback. A null or empty name
		/// skips the first step.
		/// </summary>
		public static DRMaterial GetConcreteMaterialByName(IScriptExecutionContext context, IDRModel2D model, string materialName)
		{
			DRMaterial mat = null;
			if (!string.IsNullOrEmpty(materialName))
			{
				mat = context.GetMaterialByNameFromCRSS(model, materialName, Data.MaterialType.Concrete);
			}

			if (mat == null)
			{
				// The first wall in member order wins; its material is returned as it is.
				var firstWall = model.Model2D.MemberPart2Ds.Where(p => p is Wall2D).FirstOrDefault();
				if (firstWall != null)
				{
					mat = firstWall.Material;
				}
				else
					mat = GetConcreteMaterialFallback(context, model, materialName);
			}
			return mat;
		}

		/// <summary>
		/// Same chain as GetConcreteMaterialByName, but the first step looks up by calc index; the
		/// fallback gets an empty name, so it skips its name search and takes the first concrete
		/// ULS diagram or a default concrete.
		/// </summary>
		internal static DRMaterial GetConcreteMaterialByIndex(IScriptExecutionContext context, IDRModel2D model, int calcIndex)
		{
			DRMaterial mat = null;
			mat = context.FindMaterialByIndexFromCRSSFile(model, calcIndex, Data.MaterialType.Concrete);
			if (mat == null)
			{
				var firstWall = model.Model2D.MemberPart2Ds.Where(p => p is Wall2D).FirstOrDefault();
				if (firstWall != null)
				{
					mat = firstWall.Material;
				}
				else
					mat = GetConcreteMaterialFallback(context, model, "");
			}
			return mat;
		}

		/// <summary>
		/// Searches the model's physical parameters in three steps: a concrete ULS diagram whose
		/// material has the requested name, then any concrete ULS diagram, then a newly built
		/// default. Each search returns the first match in list order.
		/// </summary>
		internal static DRMaterial GetConcreteMaterialFallback(IScriptExecutionContext context, IDRModel2D model, string materialName)
		{
			PhysicalParameter diagram = !string.IsNullOrEmpty(materialName)
				? model.PhysicalParameters.FirstOrDefault(p => p is MaterialDiagramConcreteULS
					&& (p as MaterialDiagramConcreteULS).Material is DRMaterialConcrete
					&& (p as MaterialDiagramConcreteULS).Material.Name == materialName)
				: null;

			if (diagram == null)
			{
				diagram = model.PhysicalParameters.FirstOrDefault(p => p is MaterialDiagramConcreteULS
					&& (p as MaterialDiagramConcreteULS).Material is DRMaterialConcrete);
				if (diagram == null)
				{
					diagram = DefaultDRMaterial(context, model, materialName);
				}
			}

			// Every branch yields a MaterialDiagram, so this cast gives the diagram's material.
			return (diagram as MaterialDiagram).Material;
		}

		/// <summary>
		/// Builds concrete for the given name (index 4 when the name is empty or unknown), asks the
		/// 2D calc case to produce its material diagram, and tags that diagram with the ULS
		/// combination type before returning it.
		/// </summary>
		private static MaterialDiagram DefaultDRMaterial(IScriptExecutionContext context, IDRModel2D model, string defaultName)
		{
			var mat = GetMaterial(Data.MaterialType.Concrete, defaultName);

			MaterialDiagram s = model.GetCalcCase2D().GetMaterial(context, mat) as MaterialDiagram;
			s.AddCombinationType(CombinationType.ULS);

			return s;
		}
		#region Concrete Material Factory

		/// <summary>
		/// Exact, case-sensitive comparison of the name against a fixed list of grades; null, empty
		/// and unrecognised names, "c30/37" for one, all fall through to index 4, the same index as
		/// "C35/45".
		/// </summary>
		private static DRMaterialConcrete GetConcreteMaterial(string materialName)
		{
			var calcIndex = 4;

			if (String.IsNullOrEmpty(materialName))
			{
				calcIndex = 4;
			}
			else if (materialName == "C16/20")
			{
				calcIndex = 0;
			}
			else if (materialName == "C20/25")
			{
				calcIndex = 1;
			}
			else if (materialName == "C25/30")
			{
				calcIndex = 2;
			}
			else if (materialName == "C30/37")
			{
				calcIndex = 3;
			}
			else if (materialName == "C35/45")
			{
				calcIndex = 4;
			}
			else if (materialName == "C40/50")
			{
				calcIndex = 5;
			}
			else if (materialName == "C45/55")
			{
				calcIndex = 6;
			}
			else if (materialName == "C50/60")
			{
				calcIndex = 7;
			}
			else if (materialName == "C55/67")
			{
				calcIndex = 8;
			}
			else if (materialName == "C60/75")
			{
				calcIndex = 9;
			}
			else if (materialName == "C70/85")
			{
				calcIndex = 10;
			}
			else if (materialName == "C80/95")
			{
				calcIndex = 11;
			}
			else if (materialName == "C90/105")
			{
				calcIndex = 12;
			}
			else if (materialName == "LC25/28")
			{
				calcIndex = 13;
			}
			else if (materialName == "LC30/33")
			{
				calcIndex = 14;
			}

			// The library object is cast with as, so anything that is not IMatConcrete reaches the
			// overload below as null and throws NotSupportedException there.
			return GetConcreteMaterial(MAT.ConcUtils.GetMaterialLibrary(null, null).GetConcreteMaterial(calcIndex) as MAT.IMatConcrete);
		}

		/// <summary>
		/// Chooses the design subclass from the library interface (ECEN becomes
		/// DRMaterialConcreteEc2, ACI becomes DRMaterialConcreteACI), then fills it in three steps:
		/// shared mechanical values, strength values, then the values specific to that subclass.
		/// Any other input, null included, throws.
		/// </summary>
		private static DRMaterialConcrete GetConcreteMaterial(MAT.IMatConcrete materialConcrete)
		{
			DRMaterialConcrete dRMaterialConcrete = null;

			if (materialConcrete is ECEN.IMatConcreteECEN)
			{
				dRMaterialConcrete = new DRMaterialConcreteEc2();

				CopyBaseConcreteParams(materialConcrete, dRMaterialConcrete);
				CopyConcreteStrengthParams(materialConcrete, dRMaterialConcrete);
				CopyEC2Params(materialConcrete as ECEN.IMatConcreteECEN, dRMaterialConcrete as DRMaterialConcreteEc2);
			}
			else if (materialConcrete is C.IMatConcreteACI)
			{
				dRMaterialConcrete = new DRMaterialConcreteACI();

				CopyBaseConcreteParams(materialConcrete, dRMaterialConcrete);
				CopyConcreteStrengthParams(materialConcrete, dRMaterialConcrete);
				CopyACIParams(materialConcrete as C.IMatConcreteACI, dRMaterialConcrete as DRMaterialConcreteACI);
			}
			else
			{
				throw new NotSupportedException();
			}

			return dRMaterialConcrete;
		}

		/// <summary>
		/// Used by every material kind, not only concrete; copies Identity into Name and the shared
		/// elastic and thermal constants, which later steps may overwrite.
		/// </summary>
		private static void CopyBaseConcreteParams(MAT.IMaterial materialConcrete, DRMaterial dRMaterialConcrete)
		{
			dRMaterialConcrete.Name = materialConcrete.Identity;
			dRMaterialConcrete.Gamma = materialConcrete.Gamma;
			dRMaterialConcrete.Density = materialConcrete.Gamma;
			dRMaterialConcrete.E = materialConcrete.E;
			dRMaterialConcrete.G = materialConcrete.G;
			dRMaterialConcrete.Poisson = materialConcrete.Poisson;
			dRMaterialConcrete.ThermalExpansion = materialConcrete.ThermalExpansion;
		}

		private static void CopyConcreteStrengthParams(MAT.IMatConcrete materialConcrete, DRMaterialConcrete dRMaterialConcrete)
		{
		}

		/// <summary>
		/// One-to-one copy of strengths, strain limits, diagram type and N from the library;
		/// AdjustUserConcreteMaterialEc2 may later overwrite Ecm, Fck, the strain limits and
		/// DiagramType.
		/// </summary>
		private static void CopyEC2Params(ECEN.IMatConcreteECEN materialConcreteECEN, DRMaterialConcreteEc2 dRMaterialConcreteEc2)
		{
			dRMaterialConcreteEc2.Fck = materialConcreteECEN.Fck;
			dRMaterialConcreteEc2.Fcm = materialConcreteECEN.Fcm;
			dRMaterialConcreteEc2.Fctm = materialConcreteECEN.Fctm;
			dRMaterialConcreteEc2.Fctk005 = materialConcreteECEN.Fctk005;
			dRMaterialConcreteEc2.Ecm = materialConcreteECEN.Ecm;
			dRMaterialConcreteEc2.EpsC3 = materialConcreteECEN.EpsC3;
			dRMaterialConcreteEc2.EpsC2 = materialConcreteECEN.EpsC2;
			dRMaterialConcreteEc2.EpsCu3 = materialConcreteECEN.EpsCu3;
			dRMaterialConcreteEc2.EpsCu2 = materialConcreteECEN.EpsCu2;
			dRMaterialConcreteEc2.DiagramType = materialConcreteECEN.DiagramType;
			dRMaterialConcreteEc2.N = materialConcreteECEN.N;
		}

		/// <summary>
		/// Copies Fc and FcfmRatio2 from the library and sets eTresc, eSpiel and e0_01 to fixed
		/// constants instead of reading them from the library material.
		/// </summary>
		private static void CopyACIParams(C.IMatConcreteACI materialConcreteACI, DRMaterialConcreteACI dRMaterialConcreteACI)
		{
			dRMaterialConcreteACI.Fc = materialConcreteACI.Fc;
			dRMaterialConcreteACI.FcfmRatio2 = materialConcreteACI.FcfmRatio2;
			dRMaterialConcreteACI.eTresc = 0.07;
			dRMaterialConcreteACI.eSpiel = 0.05;
			dRMaterialConcreteACI.e0_01 = 0.002;
		}

		/// <summary>
		/// Dispatches on the design subclass; returns false when the material is neither Ec2 nor
		/// ACI concrete, including null, because the &amp;&amp; short-circuits.
		/// </summary>
		private static bool AdjustUserConcreteMaterial(DRMaterial mat, double eModulus, double fck, double epsC, double epsCu, MAT.ConcDiagramType diagramType)
		{
			if (mat is DRMaterialConcreteEc2)
			{
				return AdjustUserConcreteMaterialEc2(mat, eModulus, fck, epsC, epsCu, diagramType);
			}

			return mat is DRMaterialConcreteACI && AdjustUserConcreteMaterialACI(mat, eModulus, fck, epsC, epsCu, diagramType);
		}

		/// <summary>
		/// Applies only the user values that pass their thresholds: a modulus above 0.1 (negative
		/// values ignored), a strength of magnitude above 0.1, and strains of magnitude above 1e-6;
		/// strength and strains are stored as magnitudes. UseDefaultValues is cleared even when no
		/// value passes.
		/// </summary>
		private static bool AdjustUserConcreteMaterialEc2(DRMaterial mat, double eModulus, double fck, double epsC, double epsCu, MAT.ConcDiagramType diagramType)
		{
			var concrete = mat as DRMaterialConcreteEc2;
			if (concrete == null)
				return false;

			concrete.UseDefaultValues = false;

			if (eModulus > 0.1)
			{
				concrete.Ecm = eModulus;
				// Shear modulus from E/(2(1+Poisson)) when Poisson is not about zero, else E/2.3;
				// example: E=33000 and Poisson 0.2 give 33000/2.4 = 13750, while Poisson 0 gives
				// about 14348.
				concrete.G = Math.Abs(concrete.Poisson) > 1e-6 ? eModulus / (2.0 * (1.0 + concrete.Poisson)) : eModulus / 2.3;
			}

			if (Math.Abs(fck) > 0.1)
			{
				concrete.Fck = Math.Abs(fck);
			}

			if (Math.Abs(epsC) > 1e-6)
			{
				// The strain slot depends on the diagram type: epsC=-0.0035 with Bilinear sets
				// EpsC3=0.0035, while any other type sets EpsC2.
				if (diagramType == MAT.ConcDiagramType.Bilinear)
					concrete.EpsC3 = Math.Abs(epsC);
				else
					concrete.EpsC2 = Math.Abs(epsC);
			}

			if (Math.Abs(epsCu) > 1e-6)
			{
				if (diagramType == MAT.ConcDiagramType.Bilinear)
					concrete.EpsCu3 = Math.Abs(epsCu);
				else
					concrete.EpsCu2 = Math.Abs(epsCu);
			}

			// Every type other than Bilinear is stored as ParabolicRectangular, and this runs even
			// when no strain was supplied.
			concrete.DiagramType = diagramType == MAT.ConcDiagramType.Bilinear ? MAT.ConcDiagramType.Bilinear : MAT.ConcDiagramType.ParabolicRectangular;
			return true;
		}

		/// <summary>
		/// For ACI concrete only the modulus (into E, with G derived as in the Ec2 case) and the
		/// strength (into Fc) are applied, under the same thresholds.
		/// </summary>
		private static bool AdjustUserConcreteMaterialACI(DRMaterial mat, double eModulus, double fck, double epsC, double epsCu, MAT.ConcDiagramType diagramType)
		{
			var concrete = mat as DRMaterialConcreteACI;
			if (concrete == null)
				return false;

			if (eModulus > 0.1)
			{
				concrete.E = eModulus;
				concrete.G = Math.Abs(concrete.Poisson) > 1e-6 ? eModulus / (2.0 * (1.0 + concrete.Poisson)) : eModulus / 2.3;
			}

			if (Math.Abs(fck) > 0.1)
			{
				concrete.Fc = Math.Abs(fck);
			}

			return true;
		}

		#endregion

		#region Steel Material Factory

		/// <summary>
		/// Same chain as for concrete, but the member step takes the first BearingPlate2D and skips
		/// it when its material is null, moving on to the diagram fallback.
		/// </summary>
		internal static DRMaterial GetSteelMaterialByName(IScriptExecutionContext context, IDRModel2D model, string materialName)
		{
			DRMaterial mat = null;
			if (!string.IsNullOrEmpty(materialName))
			{
				mat = context.GetMaterialByNameFromCRSS(model, materialName, Data.MaterialType.Steel);
			}

			if (mat == null)
			{
				var firstPlate = model.Model2D.MemberPart2Ds.FirstOrDefault(p => p is BearingPlate2D);
				if (firstPlate != null && firstPlate.Material != null)
				{
					mat = firstPlate.Material;
				}
				else
					mat = GetSteelMaterialFallback(context, model, materialName);
			}
			return mat;
		}

		/// <summary>
		/// Index-based variant; the fallback gets an empty name, so it returns the first steel
		/// diagram or a new default steel.
		/// </summary>
		internal static DRMaterial GetSteelMaterialByIndex(IScriptExecutionContext context, IDRModel2D model, int calcIndex)
		{
			DRMaterial mat = null;
			mat = context.FindMaterialByIndexFromCRSSFile(model, calcIndex, Data.MaterialType.Steel);
			if (mat == null)
			{
				var firstPlate = model.Model2D.MemberPart2Ds.FirstOrDefault(p => p is BearingPlate2D);
				if (firstPlate != null && firstPlate.Material != null)
				{
					mat = firstPlate.Material;
				}
				else
					mat = GetSteelMaterialFallback(context, model, "");
			}
			return mat;
		}

		/// <summary>
		/// Steel diagrams are matched whatever their combination type; the reinforcement and
		/// prestressing fallbacks also require ULS.
		/// </summary>
		private static DRMaterial GetSteelMaterialFallback(IScriptExecutionContext context, IDRModel2D model, string materialName)
		{
			PhysicalParameter diagram = !string.IsNullOrEmpty(materialName)
				? model.PhysicalParameters.FirstOrDefault(p => p is MaterialDiagramSteel
					&& (p as MaterialDiagramSteel).Material is MAT.IMatSteel
					&& (p as MaterialDiagramSteel).Material.Name == materialName)
				: null;

			if (diagram == null)
			{
				diagram = model.PhysicalParameters.FirstOrDefault(p => p is MaterialDiagramSteel
					&& (p as MaterialDiagramSteel).Material is MAT.IMatSteel);
				if (diagram == null)
				{
					diagram = DefaultDRSteelMaterial(context, model, materialName);
				}
			}

			return (diagram as MaterialDiagram).Material;
		}

		/// <summary>
		/// Builds steel for the given name, has the 2D calc case make its diagram, and tags the
		/// diagram with the ULS combination type.
		/// </summary>
		private static MaterialDiagram DefaultDRSteelMaterial(IScriptExecutionContext context, IDRModel2D model, string defaultName)
		{
			var mat = GetMaterial(Data.MaterialType.Steel, defaultName);

			var s = model.GetCalcCase2D().GetMaterial(context, mat) as MaterialDiagram;
			s.AddCombinationType(CombinationType.ULS);

			return s;
		}

		/// <summary>
		/// Always takes the library's steel at index 0; the name reaches the result only through
		/// GetMaterial, which sets Name afterwards. A library object that is not IMatSteelECEN
		/// becomes null and throws in the overload.
		/// </summary>
		private static DRMaterial GetSteelMaterial(string materialName)
		{
			return GetSteelMaterial(MAT.ConcUtils.GetMaterialLibrary(null, null).GetSteelMaterial(0) as ECEN.IMatSteelECEN);
		}

		/// <summary>
		/// ECEN steel becomes DRMaterialSteelEc3 and ASTM steel becomes DRMaterialSteelASTM; both
		/// get the shared constants and the yield and ultimate strengths, and any other input
		/// throws.
		/// </summary>
		private static DRMaterialSteel GetSteelMaterial(MAT.IMatSteel materialSteel)
		{
			DRMaterialSteel drMaterialSteel = null;
			if (materialSteel is ECEN.IMatSteelECEN)
			{
				drMaterialSteel = new DRMaterialSteelEc3();
				CopyBaseConcreteParams(materialSteel, drMaterialSteel);
				CopySteelECStrengthParams(materialSteel, drMaterialSteel);
				CopySteelECParams(materialSteel as ECEN.IMatSteelECEN, drMaterialSteel as DRMaterialSteelEc3);
			}
			else if (materialSteel is MAT.American.IMatSteelASTM)
			{
				drMaterialSteel = new DRMaterialSteelASTM();
				CopyBaseConcreteParams(materialSteel, drMaterialSteel);
				CopySteelECStrengthParams(materialSteel, drMaterialSteel);
				CopySteelACIParams(materialSteel as MAT.American.IMatSteelASTM, drMaterialSteel as DRMaterialSteelASTM);
			}
			else
			{
				throw new NotSupportedException();
			}

			return drMaterialSteel;
		}

		/// <summary>
		/// Library Fy and Fu are stored as the characteristic values Fyk and Fuk for both steel
		/// subclasses.
		/// </summary>
		private static void CopySteelECStrengthParams(MAT.IMatSteel materialSteel, DRMaterialSteel drMaterialSteel)
		{
			drMaterialSteel.Fyk = materialSteel.Fy;
			drMaterialSteel.Fuk = materialSteel.Fu;
		}

		private static void CopySteelECParams(ECEN.IMatSteelECEN materialSteelEC, DRMaterialSteelEc3 drMaterialSteelECAndAmerican)
		{
		}

		private static void CopySteelACIParams(MAT.American.IMatSteelASTM materialSteelEC, DRMaterialSteelASTM drMaterialSteelECAndAmerican)
		{
		}
		#endregion

		#region Reinforcement Material Factory

		/// <summary>
		/// Resolution order: named material from the cross-section data, then the material of the
		/// first reinforcement returned by GetReinforcement2Ds, then the diagram-based fallback.
		/// </summary>
		internal static DRMaterial GetReinforcementByName(IScriptExecutionContext context, IDRModel2D model, string materialName)
		{
			DRMaterial mat = null;
			if (!string.IsNullOrEmpty(materialName))
			{
				mat = context.GetMaterialByNameFromCRSS(model, materialName, Data.MaterialType.ReinforcementSteel);
			}

			if (mat == null)
			{
				var firstReinforcement = model.Model2D.GetReinforcement2Ds().FirstOrDefault();
				if (firstReinforcement != null)
				{
					mat = firstReinforcement.Material;
				}
				else
					mat = GetReinforcementMaterialFallback(context, model, materialName);
			}

			return mat;
		}

		/// <summary>
		/// Both searches need a reinforcement ULS diagram that also carries the ULS combination
		/// type; when neither finds one, a default material with ULS and SLS diagrams is built.
		/// </summary>
		private static DRMaterial GetReinforcementMaterialFallback(IScriptExecutionContext context, IDRModel2D model, string materialName)
		{
			PhysicalParameter diagram = !string.IsNullOrEmpty(materialName)
				? model.PhysicalParameters.FirstOrDefault(p => p is MaterialDiagramReinfSteelULS
					&& (p as MaterialDiagramReinfSteelULS).Material is DRMaterialReinforcement
					&& (p as MaterialDiagramReinfSteelULS).Material.Name == materialName
					&& p.CombinationType == CombinationType.ULS)
				: null;

			if (diagram == null)
			{
				diagram = model.PhysicalParameters.FirstOrDefault(p => p is MaterialDiagramReinfSteelULS
					&& (p as MaterialDiagramReinfSteelULS).Material is DRMaterialReinforcement
					&& p.CombinationType == CombinationType.ULS);
				if (diagram == null)
				{
					diagram = DefaultDRReinforcementMaterial(context, model, materialName);
				}
			}

			return (diagram as MaterialDiagram).Material;
		}

		/// <summary>
		/// Builds reinforcement for the given name, then has the 2D calc case make two diagrams,
		/// one from ReinforcementHelper's ULS curve tagged ULS and one from its SLS curve tagged
		/// SLS, and returns the ULS one so the caller reads its material.
		/// </summary>
		private static MaterialDiagram DefaultDRReinforcementMaterial(IScriptExecutionContext context, IDRModel2D model, string defaultName)
		{
			var mat = GetMaterial(Data.MaterialType.ReinforcementSteel, defaultName);

			var reinfDiag = ReinforcementHelper.GetReinfDiagram(model, mat);
			var s = model.GetCalcCase2D().GetMaterial(context, mat, reinfDiag, false, true) as MaterialDiagram;
			s.AddCombinationType(CombinationType.ULS);

			reinfDiag = ReinforcementHelper.GetReinfDiagramSLS(model, mat);
			(model.GetCalcCase2D().GetMaterial(context, mat, ReinforcementHelper.GetReinfDiagramSLS(model, mat), false, true) as MaterialDiagram).AddCombinationType(CombinationType.SLS);

			return s;
		}
		/// <summary>
		/// Exact, case-sensitive name match; null and unrecognised names keep index 4, the same as
		/// "A500".
		/// </summary>
		private static DRMaterial GetReinforcementMaterial(string materialName)
		{
			var calcIndex = 4;
			if (materialName == "B500b")
			{
				calcIndex = 0;
			}
			else if (materialName == "B500")
			{
				calcIndex = 1;
			}
			else if (materialName == "A-IIIn")
			{
				calcIndex = 2;
			}
			else if (materialName == "AIII")
			{
				calcIndex = 3;
			}
			else if (materialName == "A500")
			{
				calcIndex = 4;
			}
			else if (materialName == "A600")
			{
				calcIndex = 5;
			}
			else if (materialName == "A1000")
			{
				calcIndex = 6;
			}
			else if (materialName == "A500C")
			{
				calcIndex = 7;
			}
			else if (materialName == "BSt500S")
			{
				calcIndex = 8;
			}

			return GetReinforcementMaterial(MAT.ConcUtils.GetMaterialLibrary(null, null).GetReinforcementMaterial(calcIndex) as MAT.IMatReinforcement);
		}

		/// <summary>
		/// Resolution order: named prestressing material from the cross-section data, then the
		/// material of the first tendon from GetTendon2Ds, then the diagram-based fallback.
		/// </summary>
		internal static DRMaterial GetPrestressingByName(IScriptExecutionContext context, IDRModel2D model, string materialName)
		{
			DRMaterial mat = null;
			if (!string.IsNullOrEmpty(materialName))
			{
				mat = context.GetMaterialByNameFromCRSS(model, materialName, Data.MaterialType.PrestressingSteel);
			}

			if (mat == null)
			{
				var firstTendon = model.Model2D.GetTendon2Ds().FirstOrDefault();
				if (firstTendon != null)
				{
					mat = firstTendon.Material;
				}
				else
					mat = GetPrestressSteelMaterialFallback(context, model, materialName);
			}

			return mat;
		}

		/// <summary>
		/// Differs from GetPrestressingByName only in the second step, which takes the material of
		/// the first reinforcement instead of the first tendon.
		/// </summary>
		internal static DRMaterial GetPrestressingFromReinforcement(IScriptExecutionContext context, IDRModel2D model, string materialName)
		{
			DRMaterial mat = null;
			if (!string.IsNullOrEmpty(materialName))
			{
				mat = context.GetMaterialByNameFromCRSS(model, materialName, Data.MaterialType.PrestressingSteel);
			}

			if (mat == null)
			{
				var firstReinforcement = model.Model2D.GetReinforcement2Ds().FirstOrDefault();
				if (firstReinforcement != null)
				{
					mat = firstReinforcement.Material;
				}
				else
					mat = GetPrestressSteelMaterialFallback(context, model, materialName);
			}

			return mat;
		}

		/// <summary>
		/// Both searches need a prestressing-steel ULS diagram that carries the ULS combination
		/// type; the first also needs the material name to match exactly.
		/// </summary>
		private static DRMaterial GetPrestressSteelMaterialFallback(IScriptExecutionContext context, IDRModel2D model, string materialName)
		{
			PhysicalParameter diagram = !string.IsNullOrEmpty(materialName)
				? model.PhysicalParameters.FirstOrDefault(p => p is MaterialDiagramPrestressSteelULS
					&& (p as MaterialDiagramPrestressSteelULS).Material is DRMaterialReinforcement
					&& (p as MaterialDiagramPrestressSteelULS).Material.Name == materialName
					&& p.CombinationType == CombinationType.ULS)
				: null;

			if (diagram == null)
			{
				diagram = model.PhysicalParameters.FirstOrDefault(p => p is MaterialDiagramPrestressSteelULS
					&& (p as MaterialDiagramPrestressSteelULS).Material is DRMaterialReinforcement
					&& p.CombinationType == CombinationType.ULS);
				if (diagram == null)
				{
					diagram = DefaultDRTendonMaterial(context, model, materialName);
				}
			}

			return (diagram as MaterialDiagram).Material;
		}

		/// <summary>
		/// Builds a default material and has the 2D calc case make ULS and SLS diagrams for it from
		/// TendonHelper's ECEN curves, tagging each with its combination type, and returns the ULS
		/// diagram.
		/// </summary>
		private static MaterialDiagram DefaultDRTendonMaterial(IScriptExecutionContext context, IDRModel2D model, string defaultName)
		{
			var mat = GetMaterial(Data.MaterialType.ReinforcementSteel, defaultName);

			var presstressingDiag = TendonHelper.GetEcenPrestressDiagram(model, mat);
			var s = model.GetCalcCase2D().GetMaterial(context, mat, presstressingDiag, false) as MaterialDiagram;
			s.AddCombinationType(CombinationType.ULS);

			presstressingDiag = TendonHelper.GetEcenSlsPrestressDiagram(model, mat);
			(model.GetCalcCase2D().GetMaterial(context, mat, TendonHelper.GetEcenSlsPrestressDiagram(model, mat), false) as MaterialDiagram).AddCombinationType(CombinationType.SLS);

			return s;
		}

		/// <summary>
		/// ECEN reinforcement becomes DRMaterialReinforcementEc2 and ACI reinforcement becomes
		/// DRMaterialReinforcementACI; both get the shared constants and Fyk, and any other input,
		/// null included, throws.
		/// </summary>
		private static DRMaterialReinforcement GetReinforcementMaterial(MAT.IMatReinforcement materialReinforcement)
		{
			DRMaterialReinforcement drMaterialReinforcement = null;

			if (materialReinforcement is ECEN.IMatReinforcementECEN)
			{
				drMaterialReinforcement = new DRMaterialReinforcementEc2();

				CopyBaseConcreteParams(materialReinforcement, drMaterialReinforcement);
				CopyReinforcementStrengthParams(materialReinforcement, drMaterialReinforcement);
				CopyReinforcementECParams(materialReinforcement as ECEN.IMatReinforcementECEN, drMaterialReinforcement as DRMaterialReinforcementEc2);
			}
			else if (materialReinforcement is MAT.American.IMatReinforcementACI)
			{
				drMaterialReinforcement = new DRMaterialReinforcementACI();

				CopyBaseConcreteParams(materialReinforcement, drMaterialReinforcement);
				CopyReinforcementStrengthParams(materialReinforcement, drMaterialReinforcement);
				CopyReinforcementACIParams(materialReinforcement as MAT.American.IMatReinforcementACI, drMaterialReinforcement as DRMaterialReinforcementACI);
			}
			else
			{
				throw new NotSupportedException();
			}

			return drMaterialReinforcement;
		}

		private static void CopyReinforcementStrengthParams(MAT.IMatReinforcement materialReinforcement, DRMaterialReinforcement drMaterialReinforcement)
		{
			drMaterialReinforcement.Fyk = materialReinforcement.Fyk;
		}

		/// <summary>
		/// Copies the ECEN-specific class and strain properties one to one.
		/// </summary>
		private static void CopyReinforcementECParams(ECEN.IMatReinforcementECEN materialReinforcementEC, DRMaterialReinforcementEc2 drMaterialReinforcementEc2)
		{
			drMaterialReinforcementEc2.ShellType = materialReinforcementEC.ShellType;
			drMaterialReinforcementEc2.Uk = materialReinforcementEC.Uk;
			drMaterialReinforcementEc2.EpsUk = materialReinforcementEC.EpsUk;
			drMaterialReinforcementEc2.EpsSu = materialReinforcementEC.EpsSu;
		}

		/// <summary>
		/// Copies the ACI material's Stress and Strain values.
		/// </summary>
		private static void CopyReinforcementACIParams(MAT.American.IMatReinforcementACI materialReinforcementACI, DRMaterialReinforcementACI drMaterialReinforcementACI)
		{
			drMaterialReinforcementACI.Stress = materialReinforcementACI.Stress;
			drMaterialReinforcementACI.Strain = materialReinforcementACI.Strain;
		}

		#endregion

		#region PrestressSteel Material Factory

		/// <summary>
		/// A null name and any name not in the list both keep index 0, the same as "Y770/1050-7".
		/// Matching is exact, so names that differ only by a space, such as "1500/1700B" (55) and
		/// "1500/1700 B" (56), give different materials.
		/// </summary>
		private static DRMaterial GetPrestressSteelMaterial(string materialName)
		{
			var calcIndex = 0;
			if (materialName != null)
			{
				if (materialName == "Y770/1050-7")
				{
					calcIndex = 0;
				}
				else if (materialName == "Y1030/1230-7")
				{
					calcIndex = 1;
				}
				else if (materialName == "Y1050/1150")
				{
					calcIndex = 2;
				}
				else if (materialName == "Y1100/1230")
				{
					calcIndex = 3;
				}
				else if (materialName == "950/1050-7")
				{
					calcIndex = 4;
				}
				else if (materialName == "1130/1240")
				{
					calcIndex = 5;
				}
				else if (materialName == "1250/1450")
				{
					calcIndex = 6;
				}
				else if (materialName == "1280/1480")
				{
					calcIndex = 7;
				}
				else if (materialName == "1350/1500")
				{
					calcIndex = 8;
				}
				else if (materialName == "1450/1600")
				{
					calcIndex = 9;
				}
				else if (materialName == "520/580-7")
				{
					calcIndex = 10;
				}
				else if (materialName == "1080/1230-7")
				{
					calcIndex = 11;
				}
				else if (materialName == "1120/1230")
				{
					calcIndex = 12;
				}
				else if (materialName == "1520/1720")
				{
					calcIndex = 13;
				}
				else if (materialName == "1320/1470")
				{
					calcIndex = 14;
				}
				else if (materialName == "1660/1770")
				{
					calcIndex = 15;
				}
				else if (materialName == "1670/1860")
				{
					calcIndex = 16;
				}
				else if (materialName == "1700/1900")
				{
					calcIndex = 17;
				}
				else if (materialName == "1770/1950")
				{
					calcIndex = 18;
				}
				else if (materialName == "1800/2000")
				{
					calcIndex = 19;
				}
				else if (materialName == "1870/2070")
				{
					calcIndex = 20;
				}
				else if (materialName == "1950/2160")
				{
					calcIndex = 21;
				}
				else if (materialName == "2200/2400")
				{
					calcIndex = 22;
				}
				else if (materialName == "435/460")
				{
					calcIndex = 23;
				}
				else if (materialName == "650/770-7")
				{
					calcIndex = 24;
				}
				else if (materialName == "730/800")
				{
					calcIndex = 25;
				}
				else if (materialName == "900/1000 UP")
				{
					calcIndex = 26;
				}
				else if (materialName == "900/1000")
				{
					calcIndex = 27;
				}
				else if (materialName == "1020/1080")
				{
					calcIndex = 28;
				}
				else if (materialName == "1120/1180")
				{
					calcIndex = 29;
				}
				else if (materialName == "Ø1600 UP")
				{
					calcIndex = 30;
				}
				else if (materialName == "700/800P")
				{
					calcIndex = 31;
				}
				else if (materialName == "700/850B")
				{
					calcIndex = 32;
				}
				else if (materialName == "800/1050P")
				{
					calcIndex = 33;
				}
				else if (materialName == "850/1050B")
				{
					calcIndex = 34;
				}
				else if (materialName == "950/1200P")
				{
					calcIndex = 35;
				}
				else if (materialName == "950/1150B")
				{
					calcIndex = 36;
				}
				else if (materialName == "750/950P")
				{
					calcIndex = 37;
				}
				else if (materialName == "800/1030B")
				{
					calcIndex = 38;
				}
				else if (materialName == "850/1080P")
				{
					calcIndex = 39;
				}
				else if (materialName == "850/1080")
				{
					calcIndex = 40;
				}
				else if (materialName == "950/1130")
				{
					calcIndex = 41;
				}
				else if (materialName == "1000/1180P")
				{
					calcIndex = 42;
				}
				else if (materialName == "1000/1300B")
				{
					calcIndex = 43;
				}
				else if (materialName == "1000/1200")
				{
					calcIndex = 44;
				}
				else if (materialName == "1000/1150B")
				{
					calcIndex = 45;
				}
				else if (materialName == "1100/1300P")
				{
					calcIndex = 46;
				}
				else if (materialName == "1100/1300 B")
				{
					calcIndex = 47;
				}
				else if (materialName == "1250/1400B")
				{
					calcIndex = 48;
				}
				else if (materialName == "1300/1600P")
				{
					calcIndex = 49;
				}
				else if (materialName == "1300/1500B")
				{
					calcIndex = 50;
				}
				else if (materialName == "1410/1560P")
				{
					calcIndex = 51;
				}
				else if (materialName == "1400/1500B")
				{
					calcIndex = 52;
				}
				else if (materialName == "1400/1600B")
				{
					calcIndex = 53;
				}
				else if (materialName == "1500/1700P")
				{
					calcIndex = 54;
				}
				else if (materialName == "1500/1700B")
				{
					calcIndex = 55;
				}
				else if (materialName == "1500/1700 B")
				{
					calcIndex = 56;
				}
				else if (materialName == "1550/1750P")
				{
					calcIndex = 57;
				}
				else if (materialName == "1550/1750 B")
				{
					calcIndex = 58;
				}
				else if (materialName == "1600/1850P")
				{
					calcIndex = 59;
				}
				else if (materialName == "1600/2000P")
				{
					calcIndex = 60;
				}
				else if (materialName == "1600/2000B")
				{
					calcIndex = 61;
				}
				else if (materialName == "1700/1950B")
				{
					calcIndex = 62;
				}
				else if (materialName == "1700/1950 B")
				{
					calcIndex = 63;
				}
				else if (materialName == "1800/2060B")
				{
					calcIndex = 64;
				}
				else if (materialName == "1800/2160B")
				{
					calcIndex = 65;
				}
				else if (materialName == "1300/1400P")
				{
					calcIndex = 66;
				}
				else if (materialName == "1550/1650P")
				{
					calcIndex = 67;
				}
				else if (materialName == "1570/1670P")
				{
					calcIndex = 68;
				}
				else if (materialName == "1600/1700P")
				{
					calcIndex = 69;
				}
				else if (materialName == "1700/1800P")
				{
					calcIndex = 70;
				}
				else if (materialName == "1740/1840P")
				{
					calcIndex = 71;
				}
				else if (materialName == "1770/1870P")
				{
					calcIndex = 72;
				}
				else if (materialName == "1810/1910P")
				{
					calcIndex = 73;
				}
				else if (materialName == "1900/2010P")
				{
					calcIndex = 74;
				}
				else if (materialName == "1910/2030P")
				{
					calcIndex = 75;
				}
				else if (materialName == "2000/2120P")
				{
					calcIndex = 76;
				}
				else if (materialName == "2050/2150P")
				{
					calcIndex = 77;
				}
				else if (materialName == "2070/2110P")
				{
					calcIndex = 78;
				}
				else if (materialName == "2090/2310P")
				{
					calcIndex = 79;
				}
				else if (materialName == "2100/2200P")
				{
					calcIndex = 80;
				}
				else if (materialName == "2130/2250P")
				{
					calcIndex = 81;
				}
				else if (materialName == "2150/2250P")
				{
					calcIndex = 82;
				}
				else if (materialName == "2190/2290P")
				{
					calcIndex = 83;
				}
				else if (materialName == "2240/2340P")
				{
					calcIndex = 84;
				}
				else if (materialName == "2380/2380P")
				{
					calcIndex = 85;
				}
				else if (materialName == "2400/2500P")
				{
					calcIndex = 86;
				}
				else if (materialName == "2350/2540P")
				{
					calcIndex = 87;
				}
				else if (materialName == "2470/2550P")
				{
					calcIndex = 88;
				}
				else if (materialName == "2500/2600P")
				{
					calcIndex = 89;
				}
				else if (materialName == "3250/3250P")
				{
					calcIndex = 90;
				}
				else if (materialName == "2700/2800P")
				{
					calcIndex = 91;
				}
				else if (materialName == "2750/2750P")
				{
					calcIndex = 92;
				}
				else if (materialName == "2900/2950P")
				{
					calcIndex = 93;
				}
				else if (materialName == "2900/3000P")
				{
					calcIndex = 94;
				}
				else if (materialName == "2900/3000B")
				{
					calcIndex = 95;
				}
				else if (materialName == "2960/3000PO")
				{
					calcIndex = 96;
				}
				else if (materialName == "3000/3100P")
				{
					calcIndex = 97;
				}
				else if (materialName == "3100/3200P")
				{
					calcIndex = 98;
				}
				else if (materialName == "3250/3250 P")
				{
					calcIndex = 99;
				}
				else if (materialName == "3420/3420 P")
				{
					calcIndex = 100;
				}
				else if (materialName == "3370/3642P")
				{
					calcIndex = 101;
				}
				else if (materialName == "2980/3000")
				{
					calcIndex = 102;
				}
			}

			// The as cast means a library object that is not IMatPrestressSteel reaches the
			// overload as null and throws there.
			return GetPrestressSteelMaterial(MAT.ConcUtils.GetMaterialLibrary(null, null).GetPrestressSteelMaterial(calcIndex) as MAT.IMatPrestressSteel);
		}

		/// <summary>
		/// Only ECEN prestressing steel is handled; it becomes DRMaterialPrestressSteelEc2 with
		/// shared constants, strengths and ECEN values, and every other input, null included,
		/// throws NotSupportedException.
		/// </summary>
		private static DRMaterialPrestressSteel GetPrestressSteelMaterial(MAT.IMatPrestressSteel materialPrestressSteel)
		{
			DRMaterialPrestressSteel drMaterialPrestressSteel = null;

			if (materialPrestressSteel is ECEN.IMatPrestressSteelECEN)
			{
				drMaterialPrestressSteel = new DRMaterialPrestressSteelEc2();

				CopyBaseConcreteParams(materialPrestressSteel, drMaterialPrestressSteel);
				CopyPrestressSteelStrengthParams(materialPrestressSteel, drMaterialPrestressSteel);
				CopyPrestressSteelECParams(materialPrestressSteel as ECEN.IMatPrestressSteelECEN, drMaterialPrestressSteel as DRMaterialPrestressSteelEc2);
			}
			else
			{
				throw new NotSupportedException();
			}

			return drMaterialPrestressSteel;
		}

		/// <summary>
		/// Copies the characteristic tensile and 0.1% proof strengths and the modulus Ep, the
		/// values held by every prestressing material.
		/// </summary>
		private static void CopyPrestressSteelStrengthParams(MAT.IMatPrestressSteel materialPrestressSteel, DRMaterialPrestressSteel drMaterialPrestressSteel)
		{
			drMaterialPrestressSteel.Fpk = materialPrestressSteel.Fpk;
			drMaterialPrestressSteel.Fp01k = materialPrestressSteel.Fp01k;
			drMaterialPrestressSteel.Ep = materialPrestressSteel.Ep;
		}

		/// <summary>
		/// Copies the ECEN-specific properties of prestressing steel one to one, apart from the one
		/// renamed field noted below.
		/// </summary>
		private static void CopyPrestressSteelECParams(ECEN.IMatPrestressSteelECEN materialPrestressSteelEC, DRMaterialPrestressSteelEc2 drMaterialReinforcementEc2)
		{
			drMaterialReinforcementEc2.ShellType = materialPrestressSteelEC.ShellType;
			drMaterialReinforcementEc2.Uk = materialPrestressSteelEC.Uk;
			drMaterialReinforcementEc2.EpsUk = materialPrestressSteelEC.EpsUk;
			drMaterialReinforcementEc2.EpsSu = materialPrestressSteelEC.EpsSu;
			drMaterialReinforcementEc2.IsBondedTendon = materialPrestressSteelEC.IsBondedTendon;
			drMaterialReinforcementEc2.Ratio1 = materialPrestressSteelEC.Ratio1;
			drMaterialReinforcementEc2.Ratio2 = materialPrestressSteelEC.Ratio2;
			// The library's Ratio6 value is stored in the DR material's UniLevel6.
			drMaterialReinforcementEc2.UniLevel6 = materialPrestressSteelEC.Ratio6;
		}

		#endregion

		#region Commun

		/// <summary>
		/// Walks consecutive pairs and, at the first pair whose X values have different signs,
		/// returns a new list with (0,0) inserted between them; later sign changes are left alone.
		/// With no change the input sequence itself is returned. Math.Sign(0) is 0, so X values
		/// [-1, 0, 2] already count as a change at the first pair and become [-1, (0,0), 0, 2].
		/// </summary>
		internal static IEnumerable<System.Windows.Point> EnsureMonotonicPoints(IEnumerable<System.Windows.Point> enumerable)
		{
			var i = 1;
			while (i < enumerable.Count())
			{
				var point = enumerable.ElementAt(i - 1);
				var nextpoint = enumerable.ElementAt(i);
				if (Math.Sign(point.X) != Math.Sign(nextpoint.X))
				{
					var list = enumerable.ToList();
					list.Insert(i, new System.Windows.Point(0, 0));
					return list;
				}
				i++;
			}
			return enumerable;
		}

		/// <summary>
		/// Finds the first vertex within 1e-6 of the origin and walks outward from it in both
		/// directions, first toward the end and then toward the start, so each correction compares
		/// a point with a neighbour that has already been corrected.
		/// </summary>
		internal static void ReorderPolygonFromFirstPoint(CI.Geometry2D.IPolygon2D line, double e0_01)
		{
			var firstPoint = line.FirstOrDefault(p => (p - new System.Windows.Point()).Length < 1e-6);
			var i = line.ToList().IndexOf(firstPoint);
			for (int j = i; j < line.Count - 1; j++)
			{
				CorrectPointInLayer(line, j, j + 1, e0_01);
			}

			for (int j = i; j > 0; j--)
			{
				CorrectPointInLayer(line, j, j - 1, e0_01);
			}
		}

		/// <summary>
		/// When two neighbouring points have the same Y within 1e-6, moves the outer point's Y by
		/// sign(X_next) * 1e-5 * e0_01 * (|X_next| - |X_curr|), which gives a flat segment a tiny
		/// slope. Example: (0.001, 500) then (0.002, 500) with e0_01 = 0.002 shifts the second Y by
		/// 2e-11. Outward steps with negative X move Y down, and equal |X| gives no shift.
		/// </summary>
		private static void CorrectPointInLayer(CI.Geometry2D.IPolygon2D enumerable, int currI, int newJ, double e0_01)
		{
			var point = enumerable[currI];
			var nextPoint = enumerable[newJ];
			if (Math.Abs(point.Y - nextPoint.Y) < 1e-6)
			{
				var correction = 1.0E-5;
				var deltaXPlus = Math.Sign(nextPoint.X) * (correction * e0_01 * (Math.Abs(nextPoint.X) - Math.Abs(point.X)));

				enumerable[newJ] = new System.Windows.Point(nextPoint.X, nextPoint.Y + deltaXPlus);
			}
		}
		#endregion
	}
}
