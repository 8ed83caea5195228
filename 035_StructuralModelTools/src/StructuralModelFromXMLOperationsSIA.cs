/*
 * Builds materials and load groups for the SIA variant of the XML import into an IStructuralModel.
 * AddMaterial looks up the matching definition element in defFile and chooses a branch from a name
 * attribute of the material group. The concrete branch collects numeric values with
 * GetMatConcrParams and writes them with SetConcreteParams. The other recognised branch records a
 * non-conformity and still adds a steel material. Every material created is named, given its link
 * id and stored in the shared mapMaterials dictionary.
 */
using CI.Geometry3D;
using GALVENO.Services.NonConformity;
using GALVENO.StructModel;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Libraries.Material.SIA;
using GALVENO.StructModel.Loading;
using Singletons;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Linq;

namespace StructuralModelTools
{
	/// <summary>
	/// Overrides the shared XML import steps with SIA rules. The constructor only passes the
	/// non-conformity collections and the material map to the base.
	/// </summary>
	internal class StructuralModelFromXMLOperationsSIA : StructuralModelFromXMLOperations
	{
		internal StructuralModelFromXMLOperationsSIA(NonConformityImportItems nonConfItems, IList<INonConformityIssue> importNonConformity, IDictionary<int, IMaterial> mapMaterials) :
			base(nonConfItems, importNonConformity, mapMaterials) { }


		//Material
		internal override void AddMaterial(XNamespace ns, XElement xmater, XElement defFile, IStructuralModel structuralModel)
		{
			// A missing material group adds nothing to the model or to mapMaterials.
			if (xmater == null) return;
			string xmaterialMatNameName = "xMat.Name";
			string xmaterial = xmater.Element(ns + ParameterIdFactory.FromId(983))?.Attribute(ParameterIdFactory.FromId(1014)).Value ?? string.Empty;
			// The group's name attribute selects the definition element whose "xMat.Name"
			// attribute matches it. With no match the whole group is skipped.
			XElement xmaterial1 = XMLHelper.XElementExt_FindElementByAttribute(ns, defFile, xmaterialMatNameName, xmaterial);
			if (xmaterial1 == null) return;

			// momentMatRatio names the child element of each material that carries its name. When
			// it comes back empty, each material gets an empty name and a NoMatname
			// non-conformity.
			string momentMatRatio = XMLHelper.XElementExt_ElementValue(ns, xmater, "v.Mr_S", xmaterial1, "Mr_S", ParameterIdFactory.FromId(1008), true, CultureInfo.InvariantCulture, "");
			string momentMatRatioRE = XMLHelper.XElementExt_ElementValue(ns, xmater, "v.Mr_N", xmaterial1, "Mr_N", ParameterIdFactory.FromId(1008), true, CultureInfo.InvariantCulture, "");

			// If the name element is absent, materialGeneral stays empty. Neither branch below
			// then matches, and each material falls through to the generic material at the end of
			// the loop.
			string materialGeneral = String.Empty;
			XElement matNameElem = xmater.Element(ns + ParameterIdFactory.FromId(983));
			if (matNameElem != null)
			{
				materialGeneral = matNameElem.Attribute(ParameterIdFactory.FromId(1014)).Value;
			}

			foreach (XElement imat in xmater.Elements(ns + "c.Material.Material"))
			{
				IMaterial structMaterial = null;
				// The link id read here is both the key in mapMaterials and the id written onto
				// the material.
				int linkId = XMLHelper.Id_ToInt(this, imat, "Material");
				string matMatname = string.Empty;

				if (materialGeneral.Equals(ParameterIdFactory.FromId(4659)))
				{
					string partMatname = Properties.Resources.MissingMaterialParameter;
					// partParam is null when a required value is missing. The material is then
					// still created or reused, but without parameters.
					IDictionary<string, double> partParam = GetMatConcrParams(ns, xmater, imat, xmaterial1, partMatname);
					matMatname = momentMatRatio.Equals(string.Empty) ? string.Empty : (imat.Element(ns + momentMatRatio)?.Attribute(ParameterIdFactory.FromId(1011)).Value ?? string.Empty);
					// An existing concrete material with this name and link id is reused.
					// Otherwise a new one is added with -1, and its real link id is set further
					// down.
					structMaterial = XCStructureModelBuilder.StructuralModel_GetConcMaterial(structuralModel, matMatname, linkId);
					if (structMaterial == null)
					{
						structMaterial = XCStructureModelBuilder.StructuralModel_AddConcMaterial(structuralModel, -1);
					}
					if (partParam != null) SetConcreteParams(structMaterial, partParam);
				}
				else if (materialGeneral.Equals(ParameterIdFactory.FromId(4728)))
				{
					matMatname = momentMatRatio.Equals(string.Empty) ? string.Empty : (imat.Element(ns + momentMatRatio)?.Attribute(ParameterIdFactory.FromId(1011)).Value ?? string.Empty);
					// This kind is reported as unsupported but is still added as a steel material,
					// so it also ends up in mapMaterials.
					AddNonConformity(typeof(OnlyConcreteMaterialSupported).Name, matMatname);
					structMaterial = XCStructureModelBuilder.StructuralModel_AddSteelMaterial(structuralModel, matMatname, linkId);
				}

				// The name is read again here, so the element's attribute value overrides whatever
				// the branch above stored. If momentMatRatio is empty, matMatname is already empty
				// at this point, so NoMatname is always reported with an empty name.
				if (!momentMatRatio.Equals(string.Empty))
				{
					XElement xmaterMat = imat.Element(ns + momentMatRatio);
					if (xmaterMat != null)
					{
						matMatname = xmaterMat.Attribute(ParameterIdFactory.FromId(1011)).Value;
					}
				}
				else
				{
					AddNonConformity(typeof(NoMatname).Name, matMatname);
				}

				// Catches materials that matched no branch or that a builder call returned as
				// null.
				if (structMaterial == null)
				{
					structMaterial = XCStructureModelBuilder.StructuralModel_AddMaterial(structuralModel, linkId);
				}

				if (structMaterial != null)
				{
					XCStructureModelBuilder.Material_SetName(structMaterial, matMatname);
					XCStructureModelBuilder.Material_SetLinkId(structMaterial, linkId);
					mapMaterials.Add(linkId, structMaterial);
				}
			}
		}

		/// <summary>
		/// Returning false tells the caller that the SIA import adds no steel material through this
		/// hook.
		/// </summary>
		internal override bool AddSteelMaterial()
		{
			return false;
		}

		internal override ILoadGroup CreateLoadGroup(IStructuralModel structuralModel, int loadGroupId)
		{
			return XCStructureModelBuilder.StructuralModel_AddLoadGroup(structuralModel, loadGroupId);
		}

		/// <summary>
		/// SIA load groups keep whatever coefficients the builder gave them.
		/// </summary>
		internal override void SetLoadGroupCoeff(ILoadGroup loadGroup, int xmlType)
		{
		}


		/// <summary>
		/// Writes only the keys present in matParams. GetMatConcrParams looks up fctd only when
		/// fctm is missing, so at most one of the two reaches Set_Ft.
		/// </summary>
		private void SetConcreteParams(IMaterial structMater, IDictionary<string, double> matParams)
		{
			IMatConcreteSIA concrMatSIA = structMater as IMatConcreteSIA;
			double parDouble = 0.0;
			if (matParams.TryGetValue("v.fck", out parDouble)) XCStructureModelBuilder.IMatConcreteSIA_Set_Fc(concrMatSIA, parDouble);
			if (matParams.TryGetValue("v.Ecm0", out parDouble)) XCStructureModelBuilder.IMatConcreteSIA_Set_Ec(concrMatSIA, parDouble);
			if (matParams.TryGetValue("v.fctm", out parDouble)) XCStructureModelBuilder.IMatConcreteSIA_Set_Ft(concrMatSIA, parDouble);
			if (matParams.TryGetValue("v.fctd", out parDouble)) XCStructureModelBuilder.IMatConcreteSIA_Set_Ft(concrMatSIA, parDouble);
			if (matParams.TryGetValue("v.Ecr", out parDouble)) XCStructureModelBuilder.IMatConcreteSIA_Set_Epsilon(concrMatSIA, parDouble);
			if (matParams.TryGetValue("v.fck0,05", out parDouble)) XCStructureModelBuilder.IMatConcreteSIA_Set_Fc05(concrMatSIA, parDouble);
			if (matParams.TryGetValue("v.fck0,95", out parDouble)) XCStructureModelBuilder.IMatConcreteSIA_Set_Fc95(concrMatSIA, parDouble);
			if (matParams.TryGetValue("v.Type", out parDouble))
			{
				// The type arrives as a double. It is truncated to an int and cast to the cement
				// class enum, for example 2.0 becomes class value 2.
				int type = (int)parDouble;
				XCStructureModelBuilder.IMatConcreteSIA_SetConcreteCementClass(concrMatSIA, (ConcCementClassSIA)type);
			}
			if (matParams.TryGetValue("mod.visc", out parDouble))
			{
				XCStructureModelBuilder.IMatConcreteSIA_Set_CementRatio(concrMatSIA, parDouble);
			}
			// Cem_S is written while the SRCC flag is true. The flag is set back to false
			// afterwards, whether or not v.Cem-S was present.
			XCStructureModelBuilder.IMatConcreteSIA_Set_Cem_SRCC(concrMatSIA, true);
			if (matParams.TryGetValue("v.Cem-S", out parDouble))
			{
				XCStructureModelBuilder.IMatConcreteSIA_Set_Cem_S(concrMatSIA, parDouble);
			}
			XCStructureModelBuilder.IMatConcreteSIA_Set_Cem_SRCC(concrMatSIA, false);
		}

		/// <summary>
		/// Collects parameters in a fixed order and skips every later lookup once one fails,
		/// returning null in that case. For example, if fck is found but Ecm0 is missing, no
		/// further keys are read and the result is null.
		/// </summary>
		private static IDictionary<string, double> GetMatConcrParams(XNamespace ns, XElement xmater, XElement xmaterial, XElement nodesDef, string missingMatParam)
		{
			Dictionary<string, double> matParams = new Dictionary<string, double>();
			bool allParametersFound = true;
			allParametersFound = allParametersFound ? getMatParamDouble("v.fck", "Concr.fck", true, ns, xmater, xmaterial, nodesDef, matParams, missingMatParam) : allParametersFound;
			allParametersFound = allParametersFound ? getMatParamDouble("v.Ecm0", "Concr.Ec", true, ns, xmater, xmaterial, nodesDef, matParams, missingMatParam) : allParametersFound;
			// requiredFound records whether both fck and Ecm0 were found, before the fctm result
			// overwrites the flag.
			bool requiredFound = allParametersFound;
			allParametersFound = allParametersFound ? getMatParamDouble("v.fctm", "Concr.Ft", false, ns, xmater, xmaterial, nodesDef, matParams, missingMatParam) : allParametersFound;

			// fctd is looked up only when fck and Ecm0 were found and fctm was not; if it is found, the
			// chain goes on with the remaining keys.
			if (requiredFound && !allParametersFound)
			{
				allParametersFound |= getMatParamDouble("v.fctd", "Concr.Ft", true, ns, xmater, xmaterial, nodesDef, matParams, missingMatParam);	//fctm not found - look for fctd
			}


			// The remaining keys are all required for a non-null result, including v.Cem-SRCC.
			allParametersFound = allParametersFound ? getMatParamDouble("v.Cem-SRCC", ParameterIdFactory.FromId(5020), true, ns, xmater, xmaterial, nodesDef, matParams, missingMatParam) : allParametersFound;
			allParametersFound = allParametersFound ? getMatParamDouble("v.Ecr", ParameterIdFactory.FromId(1708), true, ns, xmater, xmaterial, nodesDef, matParams, missingMatParam) : allParametersFound;
			allParametersFound = allParametersFound ? getMatParamDouble("v.fck0,05", "Concr.Fc05", true, ns, xmater, xmaterial, nodesDef, matParams, missingMatParam) : allParametersFound;
			allParametersFound = allParametersFound ? getMatParamDouble("v.fck0,95", "Concr.Fc95", true, ns, xmater, xmaterial, nodesDef, matParams, missingMatParam) : allParametersFound;
			allParametersFound = allParametersFound ? getMatParamDouble("v.Type", "Concr.Type", true, ns, xmater, xmaterial, nodesDef, matParams, missingMatParam) : allParametersFound;
			allParametersFound = allParametersFound ? getMatParamDouble("mod.visc", "Concr.Mod_visc", true, ns, xmater, xmaterial, nodesDef, matParams, missingMatParam) : allParametersFound;
			allParametersFound = allParametersFound ? getMatParamDouble("v.Cem-S", "Concr.Cem_S", true, ns, xmater, xmaterial, nodesDef, matParams, missingMatParam) : allParametersFound;

			if (!allParametersFound)
				return null;

			return matParams;
		}
	}
}
