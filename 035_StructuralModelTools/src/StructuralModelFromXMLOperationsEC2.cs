/*
 * Builds Eurocode materials and load-group factors for a structural model from imported XML.
 * AddMaterial reads a set of parameter element names from a material element and lets a
 * national-annex block in the definition file override them. It then walks each "type" child to
 * create a concrete, steel, reinforcement or generic material, and registers each one in
 * mapMaterials under its calcClass. For concrete, GetMatConcrParams gathers a chain of values that
 * SetConcreteParams copies onto the material. SetLoadGroupCoeff fills three factors of static EC
 * load groups from an XML category code, and deviations are reported through AddNonConformity.
 */
using CI.CrossSection.ECEN;
using GALVENO.Services.Common;
using GALVENO.Services.NonConformity;
using GALVENO.StructModel;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Libraries.Material.ECEN;
using GALVENO.StructModel.Loading;
using SyneLin.OpenModel;
using PrideZa.Diagnostics;
using StructuralModelTools.Properties;
using System;
using System.Collections.Generic;
using System.Windows.Media.Media3D;
using System.Xml.Linq;

namespace StructuralModelTools
{
	/// <summary>
	/// Class for Eurocode impl.
	/// </summary>
	internal class StructuralModelFromXMLOperationsEC2 : StructuralModelFromXMLOperations
	{
		internal StructuralModelFromXMLOperationsEC2(NonConformityImportItems nonConfItems, IList<INonConformityIssue> importNonConformity, IDictionary<int, GALVENO.StructModel.Libraries.Material.IMaterial> mapMaterials)
			:base(nonConfItems, importNonConformity, mapMaterials)
		{
		}

		/// <summary>
		/// The logger.
		/// </summary>
		private static IIdeaLogger ideaLogger = LoggingManager.CreateLogger("StructuralModelFromXMLOperationsEC2");

		/// <summary>
		/// A null xmater does nothing. The strings read below are not numbers but names: they are
		/// later joined with ns to look up child elements of each type element, as with
		/// steelEl.Element(ns + strFck).
		/// </summary>
		internal override void AddMaterial(XNamespace ns, XElement xmater, XElement defFile, IStructuralModel structuralModel)
		{
			if (xmater != null)
			{
				// def1 stays empty unless the national-annex block supplies it. When it is empty,
				// the generated name is kept and a NoMatname issue is recorded for each type
				// element.
				string def1 = string.Empty;
				string matName = XmlHelper.Value(this, ns, xmater, "name", string.Empty, "", true);
				string strSigc = XmlHelper.Value(this, ns, xmater, "strsigc", string.Empty, "", true);
				string strDef4cu2 = XmlHelper.Value(this, ns, xmater, "def4cu2", string.Empty, "", true);
				string strEc1 = XmlHelper.Value(this, ns, xmater, "strEc1", string.Empty, "", true);
				string strFck = XmlHelper.Value(this, ns, xmater, "strFck", string.Empty, "", true);
				// When the document has no strEc1 entry, strEcu1 is read into the same variable,
				// so one name serves both spellings further on.
				if (strEc1 == string.Empty)
				{
					strEc1 = XmlHelper.Value(this, ns, xmater, "strEcu1", string.Empty, "", true);
				}
				string strEcu2 = XmlHelper.Value(this, ns, xmater, "strEcu2", string.Empty, "", true);
				string strEcu3 = XmlHelper.Value(this, ns, xmater, "strEcu3", string.Empty, "", true);
				// Without a "type" element the type code stays empty, as the material kind below.
				string typeCode = xmater.Element(ns + "type")?.Attribute("value").Value ?? string.Empty;

				string annexSource = Resources.NationalAnnexSource;
				string annexApplied = Resources.NationalAnnexApplied;
				string annexMatName = Resources.NationalAnnexMatName;
				string annexSigc = Resources.NationalAnnexSigc;
				string annexDef4cu2 = Resources.NationalAnnexDef4cu2;
				string annexEc1 = Resources.NationalAnnexEc1;
				string annexEcu2 = Resources.NationalAnnexEcu2;
				string annexEcu3 = Resources.NationalAnnexEcu3;

				// The national-annex block is chosen by the material's type code. Without a
				// matching block, every name read above is used unchanged and def1 stays empty.
				XElement xNationalPart = XmlHelper.XmlGetElement(ns, defFile, "NationalAnnexParameters", typeCode);
				if (xNationalPart != null)
				{
					def1 = XmlHelper.NationalValue(def1, ns, xNationalPart, "def1", "", "", "", true);
					matName = XmlHelper.NationalValue(matName, ns, xNationalPart, "strE", annexSource, annexMatName, annexApplied, true);
					strSigc = XmlHelper.NationalValue(strSigc, ns, xNationalPart, "strEcu1", annexSource, annexSigc, annexApplied, true);
					strDef4cu2 = XmlHelper.NationalValue(strDef4cu2, ns, xNationalPart, "strEcuU2", annexSource, annexDef4cu2, annexApplied, true);
					strEc1 = XmlHelper.NationalValue(strEc1, ns, xNationalPart, "strEc1U", annexSource, annexEc1, annexApplied, true);
					strEcu2 = XmlHelper.NationalValue(strEcu2, ns, xNationalPart, "strEcU3", annexSource, annexEcu2, annexApplied, true);
					strEcu3 = XmlHelper.NationalValue(strEcu3, ns, xNationalPart, "strEc3U", annexSource, annexEcu3, annexApplied, true);
				}

				// XElement.Element returns only the first "type" child, so every type element in
				// the loop below is built as the kind named by that first one.
				string materialType = string.Empty;
				XElement xType = xmater.Element(ns + "type");
				if (xType != null)
				{
					materialType = xType.Attribute("value").Value;
				}

				// The explicit enumerator with Dispose in finally behaves like a foreach over the
				// "type" children.
				IEnumerator<XElement> steelEls = xmater.Elements(ns + "type").GetEnumerator();
				try
				{
					while (steelEls.MoveNext())
					{
						XElement steelEl = steelEls.Current;
						GALVENO.StructModel.Libraries.Material.IMaterial mater = null;
						// calcClass serves three roles: the suffix of the default name, the
						// material Id and the key in mapMaterials.
						int calcClass = XmlHelper.ValueIntByNameWithoutNA(this, steelEl, "calcClass");
						string name = string.Empty;

						if (materialType == "Concrete" || materialType == "ConcreteEc2")
						{
							string missingMatParam = Resources.MissingMatParam;
							IDictionary<string, double> matParams = GetMatConcrParams(ns, xmater, steelEl, xNationalPart, missingMatParam);
							name = "Concrete " + calcClass.ToString();
							// strFck is re-resolved through the national block on every concrete
							// iteration before it is used as the element name for the grade.
							strFck = XmlHelper.NationalValue(strFck, ns, xNationalPart, "strFckNA", annexSource, Resources.NationalAnnexFck, annexApplied, true);
							int concreteGrade = XmlHelper.ValueIntByNameWithoutNA(this, steelEl.Element(ns + strFck), "value");
							// The XML grade is one-based and is clamped into 0..13 before
							// CreateConcreteEC. For example, 5 becomes index 4, 0 becomes -1 and
							// is raised to 0, and 20 becomes 19 and is cut to 13.
							concreteGrade--;
							if (concreteGrade < 0)
							{
								concreteGrade = 0;
							}
							if (concreteGrade > 13)
							{
								concreteGrade = 13;
							}
							mater = structuralModel.Materials.CreateConcreteEC(concreteGrade, calcClass);
							// matParams is null when any required parameter was missing. The
							// concrete then keeps only what CreateConcreteEC gave it.
							if (matParams != null)
							{
								SetConcreteParams(mater, matParams);
							}
						}
						if (materialType == "Steel")
						{
							name = "Steel " + calcClass.ToString();
							// The element names for yield and ultimate strength default to
							// "strFyUd" and "strFtUd" unless the national block overrides them.
							string strFyUd = XmlHelper.NationalValue("strFyUd", ns, xNationalPart, "strFyUdNA", "", "", "", true);
							string strFtUd = XmlHelper.NationalValue("strFtUd", ns, xNationalPart, "strFtUdNA", "", "", "", true);
							mater = structuralModel.Materials.CreateSteelEC(0, calcClass);
							(mater as IMatSteelECEN).UltimateStrength = XmlHelper.ValueDouble(this, ns, steelEl, strFtUd, "value");
							(mater as IMatSteelECEN).YieldStrength = XmlHelper.ValueDouble(this, ns, steelEl, strFyUd, "value");
							// The strain and stress limits are read from the element names
							// resolved at the top of the method, after any national override.
							mater.StrainStrengthComprStrain = XmlHelper.ValueDouble(this, ns, steelEl, strEc1, "value");
							mater.StrainCrushingComprStrainLimit = XmlHelper.ValueDouble(this, ns, steelEl, strEcu2, "value");
							mater.StrainCrushingComprStrain = XmlHelper.ValueDouble(this, ns, steelEl, strEcu3, "value");
							mater.StressCompresLim = XmlHelper.ValueDouble(this, ns, steelEl, strSigc, "value");
							mater.StrainStrengthComprStrainLimit = XmlHelper.ValueDouble(this, ns, steelEl, strDef4cu2, "value");
						}
						if (materialType == "Reinforcement")
						{
							name = "Reinforcement " + calcClass.ToString();
							mater = structuralModel.Materials.CreateReinforcementEC(0);
						}

						// A def1 element, when present, replaces the generated "Kind calcClass"
						// name. If def1 names an element the type element lacks, the generated
						// name stays and no issue is recorded.
						if (def1 != string.Empty)
						{
							XElement xName = steelEl.Element(ns + def1);
							if (xName != null)
							{
								name = xName.Attribute("value").Value;
							}
						}
						else
						{
							AddNonConformity(typeof(NoMatname).Name, name);
						}

						// A type value with no branch above leaves mater null. It then falls back
						// to a generic material, so the element still yields an entry in
						// mapMaterials.
						if (mater == null)
						{
							mater = structuralModel.Materials.CreateMaterial(calcClass);
						}
						if (mater != null)
						{
							mater.Name = name;
							mater.Id = calcClass;
							// mapMaterials comes from the base constructor and is keyed by
							// calcClass, which is the number later lookups use to find this
							// material.
							mapMaterials.Add(calcClass, mater);
						}
					}
				}
				finally
				{
					if (steelEls != null)
					{
						steelEls.Dispose();
					}
				}
			}
		}

		/// <summary>
		/// The Eurocode import always asks for steel material to be added.
		/// </summary>
		internal override bool AddSteelMaterial()
		{
			bool addSteelMaterial = true;
			return addSteelMaterial;
		}

		internal override ILoadGroup CreateLoadGroup(IStructuralModel structuralModel, int loadGroupId)
		{
			// The new group is created over the model's entity list with the Id taken from the
			// XML.
			return LoadGroup.Create(ModelUtils.GetEntityList(structuralModel), loadGroupId);
		}

		/// <summary>
		/// Only EC load groups of type StaticLoad are changed; any other group is left untouched.
		/// Categories 9, 10 and any value outside the listed cases are logged as errors and leave
		/// the three factors as they were.
		/// </summary>
		internal override void SetLoadGroupCoeff(ILoadGroup loadGroup, int xmlType)
		{
			ILoadGroupEC loadGroupEC = loadGroup as ILoadGroupEC;
			if (loadGroupEC != null && loadGroupEC.LoadGroupType == LoadGroupType.StaticLoad)
			{
				switch (xmlType)
				{
					case 0:
					case 1:
					case 6:
					{
						// Categories 0, 1 and 6 share one set of factors, and categories 2, 3 and
						// 5 share another.
						loadGroupEC.ImpSafetyFac1 = 0.7;
						loadGroupEC.ImpSafetyFac2 = 0.5;
						loadGroupEC.ImpSafetyFac3 = 0.3;
						break;
					}
					case 2:
					case 3:
					case 5:
					{
						loadGroupEC.ImpSafetyFac1 = 0.7;
						loadGroupEC.ImpSafetyFac2 = 0.7;
						loadGroupEC.ImpSafetyFac3 = 0.6;
						break;
					}
					case 4:
					{
						loadGroupEC.ImpSafetyFac1 = 1;
						loadGroupEC.ImpSafetyFac2 = 0.9;
						loadGroupEC.ImpSafetyFac3 = 0.8;
						break;
					}
					case 7:
					{
						loadGroupEC.ImpSafetyFac1 = 0;
						loadGroupEC.ImpSafetyFac2 = 0;
						loadGroupEC.ImpSafetyFac3 = 0;
						break;
					}
					case 8:
					{
						loadGroupEC.ImpSafetyFac1 = 0.5;
						loadGroupEC.ImpSafetyFac2 = 0.2;
						loadGroupEC.ImpSafetyFac3 = 0.0;
						break;
					}
					case 11:
					{
						loadGroupEC.ImpSafetyFac1 = 0.6;
						loadGroupEC.ImpSafetyFac2 = 0.2;
						loadGroupEC.ImpSafetyFac3 = 0.0;
						break;
					}
					case 12:
					{
						loadGroupEC.ImpSafetyFac1 = 0.6;
						loadGroupEC.ImpSafetyFac2 = 0.5;
						loadGroupEC.ImpSafetyFac3 = 0.0;
						break;
					}
					default:
					{
						ideaLogger.ErrorWithEvent("StaticLoad, unknown LoadCategory " + xmlType, null);
						break;
					}
				}

				// The issue is recorded for every static EC group, whether or not its category was
				// recognised.
				AddNonConformity(typeof(LoadGroupCoeffByDefault).Name, loadGroup.Name);
			}
		}

		/// <summary>
		/// Sets concrete data
		/// </summary>
		/// <param name="structMater">material</param>
		private void SetConcreteParams(GALVENO.StructModel.Libraries.Material.IMaterial structMater, IDictionary<string, double> matParams)
		{
			// Only keys present in matParams are assigned, so any property without a key keeps the
			// value CreateConcreteEC set.
			IMatConcreteECEN mConc = structMater as IMatConcreteECEN;
			double matParamDouble = 0;
			if (matParams.TryGetValue("strsigc", out matParamDouble))
			{
				mConc.StressCompresLim = matParamDouble;
			}
			if (matParams.TryGetValue("def4cu2", out matParamDouble))
			{
				mConc.StrainStrengthComprStrainLimit = matParamDouble;
			}
			if (matParams.TryGetValue("strEc1", out matParamDouble))
			{
				mConc.StrainStrengthComprStrain = matParamDouble;
			}
			// strEcu1 is applied after strEc1, so if both keys were present, the strEcu1 value
			// would be the one kept.
			if (matParams.TryGetValue("strEcu1", out matParamDouble))
			{
				mConc.StrainStrengthComprStrain = matParamDouble;
			}
			if (matParams.TryGetValue("strEcu2", out matParamDouble))
			{
				mConc.StrainCrushingComprStrainLimit = matParamDouble;
			}
			if (matParams.TryGetValue("strEcu3", out matParamDouble))
			{
				mConc.StrainCrushingComprStrain = matParamDouble;
			}
			if (matParams.TryGetValue("constexc4", out matParamDouble))
			{
				mConc.StrainCrushingExponent = matParamDouble;
			}
			if (matParams.TryGetValue("intCEmCem", out matParamDouble))
			{
				// The cement class is truncated to an int and cast to the enum with no offset, so
				// the XML value 2 becomes enum value 2.
				int v = (int)matParamDouble;
				mConc.ConcCement = (ConcCementClass)v;
			}
			if (matParams.TryGetValue("konCrp", out matParamDouble))
			{
				mConc.ConcCreepCoeff = matParamDouble;
			}
			if (matParams.TryGetValue("konCcp", out matParamDouble))
			{
				mConc.ConcShrinkCoeff = NS.Zero(matParamDouble, 1, 0.0000000001);
			}
			if (matParams.TryGetValue("con28dcp", out matParamDouble))
			{
				mConc.Concr28DayCreepCoeff = matParamDouble;
			}
			if (matParams.TryGetValue("intincCemp", out matParamDouble))
			{
				mConc.ConcCementCreepCoeff = matParamDouble;
			}
			if (matParams.TryGetValue("konCem", out matParamDouble))
			{
				mConc.ConcCementCoeff = matParamDouble;
			}
			if (matParams.TryGetValue("konps15", out matParamDouble))
			{
				mConc.ConcTempCreepCoeff = matParamDouble;
			}
			if (matParams.TryGetValue("konpst15", out matParamDouble))
			{
				mConc.ConcStrenShrinkCoeff = matParamDouble;
			}
			if (matParams.TryGetValue("konpct15", out matParamDouble))
			{
				mConc.ConcCreepStrainShrinkCoeff = matParamDouble;
			}
			if (matParams.TryGetValue("noconpam", out matParamDouble))
			{
				mConc.ConcAggregateTypeAlpha = matParamDouble;
			}
			if (matParams.TryGetValue("incconpam", out matParamDouble))
			{
				int v = (int)matParamDouble;
				// The aggregate codes are one-based in the XML: value 1 maps to enum value 0, and
				// 3 maps to 2.
				mConc.AggregateType = (ConcAggregateType)(v - 1);
			}
			if (matParams.TryGetValue("intconpam", out matParamDouble))
			{
				int v = (int)matParamDouble;
				mConc.CoarseAggregateTypeSL = (ConcAggregateType)(v - 1);
			}
			if (matParams.TryGetValue("intconrt", out matParamDouble))
			{
				// The value is truncated first. For example, 1.9 gives BilinearNoD, 2 gives
				// ConstantNoD, and 0, 3 or any other value gives the EC2 diagram.
				switch ((int)matParamDouble)
				{
					case 1:
						mConc.DiagramType = ConcDiagramType.BilinearNoD;
						break;
					case 2:
						mConc.DiagramType = ConcDiagramType.ConstantNoD;
						break;
					default:
						mConc.DiagramType = ConcDiagramType.EC2;
						break;
				}
			}

		}

		/// <summary>
		/// Each lookup runs only while every earlier one succeeded. The first required miss skips
		/// the rest, and the whole result is null rather than a partly filled dictionary.
		/// </summary>
		private static IDictionary<string, double> GetMatConcrParams(XNamespace ns, XElement xmater, XElement xmaterial, XElement nodesDef, string missingMatParam)
		{
			Dictionary<string, double> matParams = new Dictionary<string, double>();

			bool success = GetParameterValue("strsigc", "strEcu1", true, ns, xmater, xmaterial, nodesDef, matParams, missingMatParam);
			success = success ? GetParameterValue("def4cu2", "strEcuU2", true, ns, xmater, xmaterial, nodesDef, matParams, missingMatParam) : success;
			// requiredFound records whether all lookups before the optional strEc1 succeeded. The
			// fallback to strEcu1 then runs only when strEc1 alone was the one that failed, not
			// after an earlier miss.
			bool requiredFound = success;
			success = success ? GetParameterValue("strEc1", "strEc1U", false, ns, xmater, xmaterial, nodesDef, matParams, missingMatParam) : success;
			if (requiredFound && !success)
			{
				success = GetParameterValue("strEcu1", "strEc1U", true, ns, xmater, xmaterial, nodesDef, matParams, missingMatParam);
			}
			success = success ? GetParameterValue("strEcu2", "strEcU3", true, ns, xmater, xmaterial, nodesDef, matParams, missingMatParam) : success;
			success = success ? GetParameterValue("strEcu3", "strEc3U", true, ns, xmater, xmaterial, nodesDef, matParams, missingMatParam) : success;
			success = success ? GetParameterValue("constexc4", "strEcU4", true, ns, xmater, xmaterial, nodesDef, matParams, missingMatParam) : success;
			success = success ? GetParameterValue("intCEmCem", "noccemp", true, ns, xmater, xmaterial, nodesDef, matParams, missingMatParam) : success;
			success = success ? GetParameterValue("konCrp", "strcon28mp", true, ns, xmater, xmaterial, nodesDef, matParams, missingMatParam) : success;
			success = success ? GetParameterValue("konCcp", "konCcp", true, ns, xmater, xmaterial, nodesDef, matParams, missingMatParam) : success;
			// con28dcp, and later the aggregate and diagram codes, go through GetIntParameterValue
			// rather than GetParameterValue.
			success = success ? GetIntParameterValue("con28dcp", "con28dcp", true, ns, xmater, xmaterial, nodesDef, matParams, missingMatParam) : success;
			success = success ? GetParameterValue("intincCemp", "intincCemp", true, ns, xmater, xmaterial, nodesDef, matParams, missingMatParam) : success;
			success = success ? GetParameterValue("konCem", "konCem", true, ns, xmater, xmaterial, nodesDef, matParams, missingMatParam) : success;
			success = success ? GetParameterValue("konps15", "konps15", true, ns, xmater, xmaterial, nodesDef, matParams, missingMatParam) : success;
			success = success ? GetParameterValue("konpst15", "konpst15", true, ns, xmater, xmaterial, nodesDef, matParams, missingMatParam) : success;
			success = success ? GetParameterValue("konpct15", "konpct15", true, ns, xmater, xmaterial, nodesDef, matParams, missingMatParam) : success;
			success = success ? GetParameterValue("noconpam", "noconpam", true, ns, xmater, xmaterial, nodesDef, matParams, missingMatParam) : success;
			success = success ? GetParameterValue("inconmdk", "inconmdk", true, ns, xmater, xmaterial, nodesDef, matParams, missingMatParam) : success;
			success = success ? GetParameterValue("strconfv", "strconfv", true, ns, xmater, xmaterial, nodesDef, matParams, missingMatParam) : success;
			// A second snapshot before the optional incconpam lookup. If only incconpam fails,
			// intconpam is tried in its place and becomes the required value.
			requiredFound = success;
			success = success ? GetIntParameterValue("incconpam", "incconpam", false, ns, xmater, xmaterial, nodesDef, matParams, missingMatParam) : success;
			if (requiredFound && !success)
			{
				success = GetIntParameterValue("intconpam", "incconpam", true, ns, xmater, xmaterial, nodesDef, matParams, missingMatParam);
			}
			success = success ? GetIntParameterValue("intconrt", "inconrt", true, ns, xmater, xmaterial, nodesDef, matParams, missingMatParam) : success;
			// Any miss along the chain, including a failed fallback, makes AddMaterial skip
			// SetConcreteParams entirely.
			if (!success)
			{
				return null;
			}

			return matParams;
		}
	}
}
