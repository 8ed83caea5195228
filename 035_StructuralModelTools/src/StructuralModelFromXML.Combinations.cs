/*
 * Imports load combinations from an XML document into the structural model. AddCombinations takes
 * each "node_data" element whose heading is "node_data" and resolves the child element names it
 * reads, from a definition node when one is found and from built-in defaults otherwise. For each
 * child "data" element it fills a combination input: the name, the type and linear or envelope
 * mode chosen from a type index, and items taken from load cases already held in mapLoadCase. The
 * imported-combination conversion set is cleared at the start of each call, and the conversion
 * tables are updated once per matching node_data. GetEnumTypeCombi maps load case numbers to file
 * attributes.
 */
using GALVENO.StructModel;
using GALVENO.StructModel.Conversion;
using GALVENO.StructModel.Geometry;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.StructuralElements;
using GALVENO;
using CI.Geometry3D;
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace StructuralModelTools
{
	public partial class StructuralModelFromXML
	{
		/// <summary>
		/// Collects pairs from every "data" child whose heading is "P-23", keyed by load case
		/// number and holding the file attribute. Children without a heading, or with another
		/// heading, are skipped, so the result is empty when none match.
		/// </summary>
		private IDictionary<int, String> /* LoadCase No., Name */ GetEnumTypeCombi(XNamespace ns, XElement combiDef)
		{
			IDictionary<int, String> resLCInformation = new Dictionary<int, String>();
			foreach (XElement inputElement in combiDef.Elements(ns + "data"))
			{
				XAttribute xAHeading = inputElement.Attribute("heading");
				if (xAHeading != null)
				{
					if (xAHeading.Value == "P-23")
					{
						foreach (XElement loadCaseElement in inputElement.Elements(ns + "load_case"))
						{
							// The number must parse as an integer, and a missing attribute throws.
							// Dictionary.Add also throws if the same load case number appears
							// twice.
							int NoLoadCase = Convert.ToInt32(loadCaseElement.Attribute("load_case_no").Value);
							string file = loadCaseElement.Attribute("file").Value;
							resLCInformation.Add(NoLoadCase, file);
						}
					}
				}
			}
			return resLCInformation;
		}

		private void AddCombinations(XNamespace ns, XElement root, IStructuralModel structuralModel)
		{
			// Clearing first means the set holds only the combinations added by this call, one
			// entry per processed data element.
			ISimpleConversionSetID imported_combinations_conversion = structuralModel.GetConversionTables().
				GetConversionTable<ISimpleConversionSetID>(typeof(SimpleConversionSetID), ConversionTableNames.ImportedCombination);
			imported_combinations_conversion.Clear();

			String nameHeading = "node_data";
			foreach (XElement node_data_element in root.Elements(ns + "node_data"))
			{
				XAttribute xAHeading = node_data_element.Attribute("heading");
				// Each node_data element is expected to carry a heading attribute.
				if (xAHeading.Value == nameHeading)
				{
					IStructuralModelConversionTables conversionTables = structuralModel.GetConversionTables();
					// This table can be null, and the id mapping below is then skipped for every
					// combination.
					ISimpleConversionTableID combiLoad_conversion = conversionTables.GetConversionTable<ISimpleConversionTableID>(typeof(SimpleConversionTableID), "CombiAll");

					// These names stay in use when no definition node is found. An empty
					// combiTypeImage turns off the name suffix below.
					string
						imageFile = "images_2fuPEiQeGUvfkR_ix5LGugW9A==.png",
						combiTypeImage = string.Empty,

						combiExactTypeName = "Type_of_combination_ULS_combi",
						combiEnvelopeName = "Type_linear_envelope_Linear_and_stress_diff",
						combiFixedSignsName = "Type_of_signs_check_In_fixed_sign_system",

						combiExactTypeNameXAlt = "images_2fuPEiQeGUvfkR_ix5LGugW9A==.png";

					IDictionary<int, String> SLSCombiTypeDef = null;

					// Without a definition node, the defaults above apply unchanged and
					// SLSCombiTypeDef stays null when it reaches GetCombiTypeIndex.
					XElement combiDef = FindNodeData(ns, defFile, "node_data", null);
					if (combiDef != null)
					{
						string sectionName = GetDefinitionSectionName();
						string nameDefault = GetDefaultNameElement();
						string valueName = GetDefinitionValueName();
						string envelopeDefault = GetDefaultEnvelopeElement();
						string loadCaseDefault = GetDefaultLoadCaseElement();
						string coefficientDefault = GetDefaultCoefficientElement();
						string combiTypeDefault = GetDefaultCombiTypeElement();

						imageFile = ReadDefinitionValue(imageFile, ns, combiDef, "images_nNvXp4LYKk2F8_nVAXohBfS2ug==.png", sectionName, nameDefault, valueName, true);
						combiTypeImage = ReadDefinitionValue(combiTypeImage, ns, combiDef, "images_2_sls_UbXC8pSTH0SQzs.png", "", "", "", true);
						combiExactTypeName = ReadDefinitionValue(combiExactTypeName, ns, combiDef, "Type_of_combination_ULS_combi", sectionName, combiTypeDefault, valueName, true);
						combiEnvelopeName = ReadDefinitionValue(combiEnvelopeName, ns, combiDef, "Type_linear_envelope_1D_Linear", sectionName, envelopeDefault, valueName, true);
						combiFixedSignsName = ReadDefinitionValue(combiFixedSignsName, ns, combiDef, "Type_of_signs_check_In_fixed_sign_system", sectionName, coefficientDefault, valueName, true);
						combiExactTypeNameXAlt = ReadDefinitionValue(combiExactTypeNameXAlt, ns, combiDef, "Type_of_combination_SLS_combi_char__x_", sectionName, loadCaseDefault, valueName, true);

						SLSCombiTypeDef = ReadEnumTypeCombi(ns, combiDef, "Type_of_combination_ULS_combi");
					}

					foreach (XElement loadcase_data in node_data_element.Elements(ns + "data"))
					{
						// The combination name comes from the load_case_no attribute of the child
						// element that imageFile names.
						string combiName = loadcase_data.Element(ns + imageFile).Attribute("load_case_no").Value;
						int idCombi = LoadCombiItemFromLoadCase(ns, loadcase_data, combiExactTypeName, "load_case_no");
						int idLoad = LoadFromLoadCase(loadcase_data, "heading");

						if (combiLoad_conversion != null)
						{
							object existingId = -1;
							// The identity entry is added only when the id is absent, so a
							// repeated id does not hit a duplicate-key Add. The value read out is
							// not used.
							if (!combiLoad_conversion.TryGetValue(idLoad, out existingId))
							{
								combiLoad_conversion.Add(idLoad, idLoad);
							}
						}

						ICombiInputEC combi_load_EC = structuralModel.GetLoadCases().GetCombinationInput(idLoad) as ICombiInputEC;

						combi_load_EC.Name = combiName;
						// The second attribute is appended after a space. For example, a name "C1"
						// and a value "A" give "C1 A".
						if (string.Empty != combiTypeImage) combi_load_EC.Name = combi_load_EC.Name + " " + loadcase_data.Element(ns + combiTypeImage).Attribute("load_case_no").Value;

						// Among indices 0 to 3, even values are NormalFactored and odd values are
						// SLS_characteristic. Values 0 and 1 are Linear, and 2 and 3 are Stress.
						// Indices 4 to 11 all use EnvelopeMax with different combination types.
						// ShrinkageAsPrestrain is 0 only for 0, 2 and 4. For example, index 3
						// gives SLS_characteristic with Stress and shrinkage 1. Any other index
						// leaves all three properties as the input already had them.
						int combiType = GetCombiTypeIndex(SLSCombiTypeDef, idCombi);
						switch (combiType)
						{
							case 0:
								combi_load_EC.TypeOfCombi = TypeOfCombi_EC.NormalFactored;
								combi_load_EC.TypeLinEnv = TypeLinEnv.Linear;
								combi_load_EC.ShrinkageAsPrestrain = 0;
								break;
							case 2:
								combi_load_EC.TypeOfCombi = TypeOfCombi_EC.NormalFactored;
								combi_load_EC.TypeLinEnv = TypeLinEnv.Stress;
								combi_load_EC.ShrinkageAsPrestrain = 0;
								break;

							case 1:
								combi_load_EC.TypeOfCombi = TypeOfCombi_EC.SLS_characteristic;
								combi_load_EC.TypeLinEnv = TypeLinEnv.Linear;
								combi_load_EC.ShrinkageAsPrestrain = 1;
								break;
							case 3:
								combi_load_EC.TypeOfCombi = TypeOfCombi_EC.SLS_characteristic;
								combi_load_EC.TypeLinEnv = TypeLinEnv.Stress;
								combi_load_EC.ShrinkageAsPrestrain = 1;
								break;

							case 4:
								combi_load_EC.TypeOfCombi = TypeOfCombi_EC.NormalFactored;
								combi_load_EC.TypeLinEnv = TypeLinEnv.EnvelopeMax;
								combi_load_EC.ShrinkageAsPrestrain = 0;
								break;

							case 5:
								combi_load_EC.TypeOfCombi = TypeOfCombi_EC.Characteristic;
								combi_load_EC.TypeLinEnv = TypeLinEnv.EnvelopeMax;
								combi_load_EC.ShrinkageAsPrestrain = 1;
								break;

							case 6:
								combi_load_EC.TypeOfCombi = TypeOfCombi_EC.Frequent;
								combi_load_EC.TypeLinEnv = TypeLinEnv.EnvelopeMax;
								combi_load_EC.ShrinkageAsPrestrain = 1;
								break;

							case 7:
								combi_load_EC.TypeOfCombi = TypeOfCombi_EC.QuasiPermanent;
								combi_load_EC.TypeLinEnv = TypeLinEnv.EnvelopeMax;
								combi_load_EC.ShrinkageAsPrestrain = 1;
								break;

							case 8:
								combi_load_EC.TypeOfCombi = TypeOfCombi_EC.SLS_characteristic;
								combi_load_EC.TypeLinEnv = TypeLinEnv.EnvelopeMax;
								combi_load_EC.ShrinkageAsPrestrain = 1;
								break;

							case 9:
								combi_load_EC.TypeOfCombi = TypeOfCombi_EC.SLS_frequent;
								combi_load_EC.TypeLinEnv = TypeLinEnv.EnvelopeMax;
								combi_load_EC.ShrinkageAsPrestrain = 1;
								break;

							case 10:
								combi_load_EC.TypeOfCombi = TypeOfCombi_EC.SLS_quasi_permanent;
								combi_load_EC.TypeLinEnv = TypeLinEnv.EnvelopeMax;
								combi_load_EC.ShrinkageAsPrestrain = 1;
								break;

							case 11:
								combi_load_EC.TypeOfCombi = TypeOfCombi_EC.Accidental;
								combi_load_EC.TypeLinEnv = TypeLinEnv.EnvelopeMax;
								combi_load_EC.ShrinkageAsPrestrain = 1;
								break;
						}

						// The envelope child is optional, and a combination without it gets no
						// items.
						XElement enumListIdy = loadcase_data.Element(ns + combiEnvelopeName);
						if (enumListIdy != null)
						{
							foreach (XElement xxx in enumListIdy.Elements(ns + "data"))
							{
								int idCombiLoad = LoadCombiItemFromLoadCase(ns, xxx, combiExactTypeNameXAlt, "combi_image");
								// Entries whose id is not in mapLoadCase are skipped without
								// notice. Each match adds one item with the coefficient read from
								// that entry.
								if (mapLoadCase.ContainsKey(idCombiLoad))
								{
									ICombiItem combi_item = structuralModel.GetLoadCases().CreateCombinationItem();
									combi_item.Coeficcient = LoadCoefficientFromLoadCase(ns, xxx, combiFixedSignsName, "load_case_no");
									combi_item.LoadCase = mapLoadCase[idCombiLoad];
									combi_load_EC.Items.Add(combi_item);
								}
							}
						}

						// The id is recorded even when no items were added.
						imported_combinations_conversion.Add(combi_load_EC.Id);
					}
					// Runs once after every data element of this node_data has been processed.
					conversionTables.Update();
				}
			}
		}
	}
}
