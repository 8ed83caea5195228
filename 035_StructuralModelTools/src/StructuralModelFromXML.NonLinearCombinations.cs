/*
 * Converts parts of an XML model export into load cases, load groups and analysis-model nodes.
 * AddNonLinearCombinations reads ResultCombinations elements whose index is "-1000" and creates
 * one load case per Table, numbered after the highest key in mapLoadCase. All those load cases
 * share one load group that GetLoadGroupForNonLinearCombi builds once. AddAnalysisModel follows a
 * slash-separated element path under each force-result Table, and AddNodes adds a Node for each
 * "CC n" Sets value. These methods share the state mapLoadCase, mapLoadGroup, defFile and
 * importOperations.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using GALVENO.StructModel;
using CI.Material;
using GALVENO.StructModel.Loading;
using CI.StructuralElements;
using CI.ServiceTypes;
using CI.ReinforcedSection;
using GALVENO.Services.NonConformity;

using AnalysisModel;
using AnalysisModelCreator;
using CI.CrossSection;
using CI.DataModel;
using CI.ServicesCommon;
using SyneLin.OpenModel.Geometry3D;

namespace StructuralModelTools
{
	public partial class StructuralModelFromXML
	{
		/// <summary>
		/// Maps a combination type name, looked up by index, to a fixed index; several names map to
		/// the same value. A null map, a missing key or an unknown name returns the input
		/// unchanged, e.g. {3: "SLS_ENV_MAX_FREQ"} with index 3 gives 4.
		/// </summary>
		private int ConvertCombiType(IDictionary<int, string> typeNames, int combiTypeInx)
		{
			if (typeNames == null)
				return combiTypeInx;

			string typeName = string.Empty;
			if (!typeNames.TryGetValue(combiTypeInx, out typeName))
				return combiTypeInx;

			switch (typeName)
			{
				case "ULS_ENV_MAX_Example":
					return 0;
				case "ULS-ENV-MIN-Accident":
					return 8;
				case "ULS-ENV-Max-Accident":
					return 8;
				case "NLC_ENV_ULS_DIVERGENT_MAX1":
					return 1;
				case "SLS_ENV_MIN_CHAR":
					return 2;
				case "SLS_ENV_MAX_FREQ_FREQUENT":
					return 3;
				case "SLS_ENV_MAX_FREQ_QPER":
					return 4;
				case "SLS_ENV_MIN_Quasi-Perm":
					return 5;
				case "SLS_ENV_MIN_Restrained":
					return 10;
				case "SLS_ENV_MAX_FREQ_CHAR":
					return 11;
				case "SLS_ENV_MAX_FREQ":
					return 4;
				case "ULS ENV Max Accident":
					return 4;
				case "NLC ENV-ULS-DIVERGENT":
					return 8;
				case "ULS_ENV_MAX_1":
					return 5;
				case "ULS_ENV_MAX_2":
					return 6;
				case "ULS_ENV_MIN_1":
					return 9;
				case "ULS ENV Max":
					return 7;
				case "SLS_ENVELOPE_RCSHOW":
					return 10;
			}

			return combiTypeInx;
		}

		private void AddNonLinearCombinations(XNamespace ns, XElement root, IStructuralModel structuralModel)
		{
			// Numbering continues from the highest existing load case key, so with keys 1 to 5 the
			// first new case gets 6.
			int loadCaseIndex = (mapLoadCase != null) ? mapLoadCase.Max(m => m.Key) : 0;
			ILoadGroup nonlinearLoadGroup = null;
			string backupIndex = "-1000";
			foreach (XElement mem in root.Elements(ns + "ResultCombinations"))
			{
				if (mem.Attribute("index").Value == backupIndex)
				{
					string uls_loadCaseFormat = "NLC {0} ENV ULS {1} {2}";
					string sls_loadCaseFormat = "NLC {0} ENV SLS {1} {2}";
					// When the definition file holds a "-1000" entry, both default formats are
					// rewritten from it using localized names.
					XElement format = FindDefinitionElement(ns, defFile, "-1000", null);
					if (format != null)
					{
						string combiName = Properties.Resources.NonLinearCombination;
						string ulsName = Properties.Resources.UltimateLimitState;
						string globalLoadName = Properties.Resources.GlobalLoad;
						string slsName = Properties.Resources.ServiceabilityLimitState;
						uls_loadCaseFormat = ReplaceFormatNames(uls_loadCaseFormat, ns, format, "NoneLinearCombiFormatULS", combiName, ulsName, globalLoadName, true);
						sls_loadCaseFormat = ReplaceFormatNames(sls_loadCaseFormat, ns, format, "NoneLinearCombiFormatSLS", combiName, slsName, globalLoadName, true);
					}

					foreach (XElement mems in mem.Elements(ns + "Table"))
					{
						// The load case name is read from the Sets attribute of the child element
						// named by the ULS format string.
						string name = mems.Element(ns + uls_loadCaseFormat).Attribute("Sets").Value;
						AddNonLinearCombiToLC(ns, mems, sls_loadCaseFormat, "Sets");

						// The group is created on the first Table and reused for every later one;
						// if creation returned null, it is tried again on the next Table.
						if (nonlinearLoadGroup == null)
							nonlinearLoadGroup = GetLoadGroupForNonLinearCombi(structuralModel);

						// Incrementing before creation makes the first new case max+1 and keeps
						// each later one unique.
						++loadCaseIndex;
						var loadCase = structuralModel.GetFactory().CreateLoadCase(loadCaseIndex);
						loadCase.Type = LoadCaseType.LC;
						loadCase.LoadGroup = nonlinearLoadGroup;
						loadCase.Name = name;
						mapLoadCase.Add(loadCase.GetObjId(), loadCase);

						// Each created load case is also reported as a non-conformity under its
						// name.
						AddNonConformity(typeof(NonLinearCombiToLC).Name, name);
					}
				}
			}
		}

		private ILoadGroup GetLoadGroupForNonLinearCombi(IStructuralModel structuralModel)
		{
			ILoadGroup loadGroup = null;
			if (importOperations != null)
			{
				// The new group takes one more than the highest existing key, or 1 when there is
				// no group map.
				int loadGroupIndex = (mapLoadGroup != null) ? mapLoadGroup.Max(m => m.Key) + 1 : 1;
				loadGroup = importOperations.CreateLoadGroup(structuralModel, loadGroupIndex);

				// When no group can be created, nothing is set or registered, and null is
				// returned.
				if (loadGroup != null)
				{
					loadGroup.Name = Properties.Resources.NonLinearCombinations;
					loadGroup.Relation = Relation.None;
					loadGroup.Type = LoadGroupType.Other;
					// Every factor is set to 1.0, including the code-specific ones below for EC or
					// SIA groups.
					loadGroup.GammaFG = 1.0;
					loadGroup.GammaM = 1.0;
					loadGroup.GammaQ = 1.0;
					loadGroup.PsyEff = 1.0;

					if (loadGroup is ILoadGroupEC)
					{
						(loadGroup as ILoadGroupEC).CoefKsi = 1.0;
						(loadGroup as ILoadGroupEC).MUTor = 1.0;
						(loadGroup as ILoadGroupEC).PsyT = 1.0;
					}
					else if (loadGroup is ILoadGroupSIA)
					{
						(loadGroup as ILoadGroupSIA).Alpha = 1.0;
						(loadGroup as ILoadGroupSIA).PsiN = 1.0;
						(loadGroup as ILoadGroupSIA).PsyFatigue = 1.0;
					}

					mapLoadGroup.Add(loadGroup.GetObjId(), loadGroup);
				}
			}

			return loadGroup;
		}

		private void AddAnalysisModel(XNamespace ns, XElement root, IStructuralModel structuralModel, IAnalysisModel analysisModel)
		{
			var analysisModelForceResult = NextNodeForceResult(ns, root, "ForceResults");
			if (analysisModelForceResult != null)
			{
				// This default path is used unless the definition file supplies a
				// ForceResultFormat for "ForceResults".
				string xpath = "DataContainers/ModelRelated/ForceResults/Containers/Container";
				XElement anothernode = FindDefinitionElement(ns, defFile, "ForceResults", null);
				if (anothernode != null)
				{
					xpath = ReplaceFormatNames(xpath, ns, anothernode, "ForceResultFormat", "", "", "", true);
				}
				foreach (XElement container in analysisModelForceResult.Elements(ns + "Table"))
				{
					AddNodes(ns, xpath, container, analysisModel);
				}
			}
		}

		private void AddNodes(XNamespace ns, string snode, XElement xmeschData, IAnalysisModel analysisModel)
		{
			IEnumerable<XElement> members = new[] { xmeschData };
			// Each path segment descends one level, so "A/B" yields every B child of every A child
			// of the table.
			foreach (string part in snode.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
				members = members.Elements(ns + part);
			foreach (XElement member in members)
			{
				IList<string> splitItem = member.Attribute("Sets").Value.Split(' ');
				// Only values of exactly two space-separated parts starting with "CC" and a
				// parsable number count, e.g. "CC 12" gives LoadCaseNumber 12; anything else is
				// skipped.
				if (splitItem.Count == 2)
				{
					if (splitItem[0].Equals("CC"))
					{
						int loadCaseNmber = 0;
						if (Int32.TryParse(splitItem[1], out loadCaseNmber))
						{
							Node node = new Node();
							node.LoadCaseNumber = loadCaseNmber;
							analysisModel.AdditionalProp.Add(node);
						}
					}
				}
			}
		}

		private void ExceptionCheck(string value, string expected, string xmlNode)
		{
			// if vales is empty show  exception. 
			if (value == string.Empty)
			{
				// The message names the global-load resource text, the expected item and the XML
				// node.
				throw new ContainerConversionException(string.Format("No '{0}' found for '{1}' in '{2}'", Properties.Resources.GlobalLoad, expected, xmlNode));
			}
		}
	}
}
