/*
 * Builds load groups and load cases in a structural model from an XML result document, and checks
 * whether 2D results are plate results. The child-element names to read are taken from the item's
 * own description and then passed through ReadStr with the default file's matching group.
 * AddLoadGroup keeps only groups returned by the import callback and stores them in mapLoadGroup.
 * AddLoadCase looks up each case's group in that map, so load groups have to be added before load
 * cases or every case falls back to the default group. InitIndexElement writes a two-count header
 * to a binary writer.
 */
using CI.DataModel;
using GALVENO.StructModel;
using GALVENO.StructModel.Conversion;
using GALVENO.StructModel.Loading;
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace StructuralModelTools
{
    using NonConformity = GALVENO.Services.NonConformity;

    public partial class StructuralModelFromXML
    {
        private void AddLoadGroup(XNamespace ns, XElement xloadGroup, IStructuralModel structuralModel, ISimpleConversionSetID tableLG)
        {
            // Each value read here is the name of a child element inside every item, not the data
            // itself; ForceSet is read with the flag false, unlike the other three.
            var loadGroupName = ReadStr(ns, xloadGroup, Attributes.Name, Attributes.Element, "", true);
            var loadGroupRelation = ReadStr(ns, xloadGroup, Attributes.Relation, Attributes.Element, "", true);
            var loadGroupBuildingElementId = ReadStr(ns, xloadGroup, Attributes.BuildingElementId, Attributes.Element, "", true);
            var loadGroupForceSet = ReadStr(ns, xloadGroup, Attributes.ForceSet, Attributes.Element, "", false);

            // The current value is passed into each call below, so ReadStr decides whether the
            // default file's entry replaces or keeps it.
            var defaults = GetDefaultGroup(ns, defFile, Names.LoadGroups, null);
            if (defaults != null)
            {
                loadGroupName = ReadStr(loadGroupName, ns, defaults, DefaultAttributes.Name, Constants.LOAD_GROUP, Constants.NAME, Constants.DEFAULT_FILE, true);
                loadGroupRelation = ReadStr(loadGroupRelation, ns, defaults, DefaultAttributes.Relation, Constants.LOAD_GROUP, Constants.RELATION, Constants.DEFAULT_FILE, false);
                loadGroupBuildingElementId = ReadStr(loadGroupBuildingElementId, ns, defaults, DefaultAttributes.BuildingElementId, Constants.LOAD_GROUP, Constants.ID, Constants.DEFAULT_FILE, true);
                loadGroupForceSet = ReadStr(loadGroupForceSet, ns, defaults, DefaultAttributes.ForceSet, Constants.LOAD_GROUP, Constants.ID, Constants.DEFAULT_FILE, false);
            }

            foreach (var lgXml in xloadGroup.Elements(ns + Names.Item))
            {
                ILoadGroup loadGroup = null;
                // A group exists only when the callback returns one; with no callback, or a null
                // result, the item is skipped entirely.
                if (importOperations != null)//callback routine for user defined operations
                {
                    loadGroup = importOperations.OnBeforeAddLoadGroup(structuralModel, ReadInt(lgXml, Attributes.Id));
                }
                if (loadGroup != null)
                {
                    // The child element named by loadGroupName must be present, and its Value
                    // attribute becomes the group name.
                    loadGroup.Name = lgXml.Element(ns + loadGroupName).Attribute(Attributes.Value).Value;

                    // An empty relation element name means relation 0 is passed to GetRelation.
                    int relation = loadGroupRelation == string.Empty ? 0 : ReadInt(ns, lgXml, loadGroupRelation, Attributes.Value);
                    loadGroup.ActiveBuildingRelation = GetRelation(relation);

                    // TogetherStandalone is lowered to Standalone, and a non-conformity is
                    // recorded against the group's reference.
                    if (loadGroup.ActiveBuildingRelation == Relation.TogetherStandalone)
                    {
                        loadGroup.ActiveBuildingRelation = Relation.Standalone;
                        AddNonConformity(Activator.CreateInstance(typeof(NonConformity.LoadGroupTogetherNotSupported)), loadGroup.Reference);
                    }

                    var buildingElementId = ReadInt(ns, lgXml, loadGroupBuildingElementId, Attributes.Value);
                    loadGroup.BuildingElementId = GetBuildingElementId(buildingElementId);
                    // importOperations is non-null here, because loadGroup could only have come
                    // from it.
                    if (!string.IsNullOrEmpty(loadGroupForceSet))
                    {
                        var loadGroupForceSetID = ReadInt(ns, lgXml, loadGroupForceSet, Attributes.Value);
                        importOperations.OnAddLoadGroupForceSet(loadGroup, loadGroupForceSetID);
                    }
                    // The map is keyed by group Id, so a repeated Id overwrites the earlier entry
                    // while tableLG receives another Add.
                    mapLoadGroup[loadGroup.Id] = loadGroup;
                    tableLG.Add(loadGroup.Id);
                }
            }
        }

        private void AddLoadCases(XNamespace ns, XElement root, IStructuralModel structuralModel)
        {
            ILoadGroup defLoadGroup = null;

            // A temporary fallback group with id 100000 takes every load case whose group id is
            // not found in mapLoadGroup.
            defLoadGroup = structuralModel.LoadingFactory.CreateLoadGroup(100000);
            defLoadGroup.MakeTemporary(true);
            defLoadGroup.Name = Constants.DEFAULT_LOAD_GROUP_NAME;

            structuralModel.GetConversionTables().GetConversionTable<ISimpleConversionSetID>(typeof(SimpleConversionSetID), ConversionTableNames.ImportedLoadGroup).Add(defLoadGroup.Id);

            string loadCasesName = Names.LoadCases;
            foreach (var xloadCase in root.Elements(ns + Names.ResultItem))
            {
                // Only result items whose Id attribute equals the load-cases name are read, and
                // every result item must carry an Id attribute.
                if (xloadCase.Attribute(Attributes.Id).Value == loadCasesName)
                {
                    AddLoadCase(ns, defLoadGroup, xloadCase, structuralModel);
                }
            }

            // The count covers every load case in the model's container, not only those added
            // here; with none, the import stops with an exception.
            if (structuralModel.GetContainer<ILoadCase>().Count() == 0)
            {
                throw new Exception(string.Format(Constants.MISSING_ITEMS_FORMAT, Constants.LOAD_CASE, Constants.INPUT_FILE));
            }
        }

        private void AddLoadCase(XNamespace ns, ILoadGroup defLoadGroup, XElement xloadCase, IStructuralModel structuralModel)
        {
            var lcName = ReadStr(ns, xloadCase, Attributes.Name, Attributes.Element, "", true);
            var lcType = ReadStr(ns, xloadCase, Attributes.LoadCaseType, Attributes.Element, "", true);
            var lcUsageType = ReadStr(ns, xloadCase, Attributes.LoadCaseUsageType, Attributes.Element, "", true);
            var lcLoadGroup = ReadStr(ns, xloadCase, Attributes.LoadGroupId, Attributes.Element, "", true);

            var defaults = GetDefaultGroup(ns, defFile, Names.LoadCases, null);
            if (defaults != null)
            {
                lcName = ReadStr(lcName, ns, defaults, DefaultAttributes.Name, Constants.LOAD_CASE, Constants.NAME, Constants.DEFAULT_FILE, true);
                lcType = ReadStr(lcType, ns, defaults, DefaultAttributes.LoadCaseType, Constants.LOAD_CASE, Constants.TYPE, Constants.DEFAULT_FILE, true);
                lcUsageType = ReadStr(lcUsageType, ns, defaults, DefaultAttributes.LoadCaseUsageType, Constants.LOAD_CASE, Constants.USAGE_TYPE, Constants.DEFAULT_FILE, true);
                lcLoadGroup = ReadStr(lcLoadGroup, ns, defaults, DefaultAttributes.LoadGroupId, Constants.LOAD_CASE, Constants.LOAD_GROUP_ID, Constants.DEFAULT_FILE, true);
            }

            foreach (var lcXml in xloadCase.Elements(ns + Names.Item))
            {
                LoadCaseFilter loadCaseFilter = new LoadCaseFilter();
                // The filter holds the id, and later the name, that the match predicates compare
                // against.
                loadCaseFilter.LoadCaseId = ReadInt(lcXml, Attributes.Id);

                // A case whose id is already in mapLoadCase is skipped, so the first occurrence of
                // an id wins.
                if (!mapLoadCase.Any(loadCaseFilter.MatchesLoadCaseId))
                {
                    var modelLoadCase = structuralModel.LoadingFactory.CreateLoadCase(loadCaseFilter.LoadCaseId);

                    // The group id comes from the LoadGroupValue attribute, while the other fields
                    // use Value.
                    var loadGroupId = ReadInt(ns, lcXml, lcLoadGroup, Attributes.LoadGroupValue);

                    ILoadGroup loadGroup = null;
                    if (!mapLoadGroup.TryGetValue(loadGroupId, out loadGroup))
                    {
                        loadGroup = defLoadGroup;
                    }

                    modelLoadCase.LoadGroup = loadGroup;

                    // Combination cases take their subtype from the usage-type element, Load cases
                    // get Undefined, and any other type keeps the subtype the factory gave it.
                    var loadCaseType = ReadInt(ns, lcXml, lcType, Attributes.Value);
                    modelLoadCase.Type = GetLoadCaseType(loadCaseType);

                    if (modelLoadCase.Type == LoadCaseType.Combination)
                    {
                        var loadCaseUsageType = ReadInt(ns, lcXml, lcUsageType, Attributes.Value);
                        modelLoadCase.SubType = GetLoadcaseVarType(loadCaseUsageType);
                    }

                    if (modelLoadCase.Type == LoadCaseType.Load)
                    {
                        modelLoadCase.SubType = LoadCaseSubType.Undefined;
                    }

                    loadCaseFilter.lcName = lcXml.Element(ns + lcName).Attribute(Attributes.Value).Value;
                    // On a name clash the case id is appended; for example, if "Dead" exists and
                    // the new case has id 7, the name becomes "Dead7".
                    if (mapLoadCase.Values.Any(loadCaseFilter.MatchesLoadCaseName))
                    {
                        loadCaseFilter.lcName = loadCaseFilter.lcName + modelLoadCase.Id;
                    }

                    modelLoadCase.Name = loadCaseFilter.lcName;

                    mapLoadCase[modelLoadCase.Id] = modelLoadCase;
                }
            }
        }

        /// <summary>
        /// 0 maps to Permanent, and every other value, including 1, maps to Variable.
        /// </summary>
        private LoadCaseSubType GetLoadcaseVarType(int loadCaseType)
        {
            switch (loadCaseType)
            {
                case 0:
                    return LoadCaseSubType.Permanent;
                case 1:
                    return LoadCaseSubType.Variable;
                default:
                    return LoadCaseSubType.Variable;
            }
        }

        /// <summary>
        /// Two 64-bit values are written: first the element count, then the load-case count, giving
        /// a 16-byte header because each int is widened to long.
        /// </summary>
        private void InitIndexElement(int numFemElem, int numLc, BinaryWriter fileWriter)
        {
            long numberOfKindApplications_fr = numFemElem;
            long numberOfLimitStates_fr = numLc;

            fileWriter.Write(numberOfKindApplications_fr);
            fileWriter.Write(numberOfLimitStates_fr);

        }

        /// <summary>
        /// Counts every load case in the model, including those added outside this file's methods.
        /// </summary>
        private int GetNumLoadCasesSm(IStructuralModel structuralModel)
        {
            return structuralModel.GetContainer<ILoadCase>().Count();
        }

        private void AddInternalForces2D(XNamespace ns, XElement root, IStructuralModel structuralModel)
        {
            // The first 2D result item that holds plate results records a NoRes2D non-conformity
            // with no reference and ends the scan; without one, nothing is recorded.
            foreach (var resultItem in root.Elements(ns + Names.ResultItem))
            {
                if (resultItem.Attribute(Attributes.Id).Value == Names.ResultType2D)
                {
                    if (IsPlateRes(ns, resultItem))
                    {
                        AddNonConformity(Activator.CreateInstance(typeof(NonConformity.NoRes2D)), null);
                        return;
                    }
                }
            }
        }

        private bool IsPlateRes(XNamespace ns, XElement root)
        {
            // Returns true only when the SasObjRes child exists and its Type attribute equals the
            // plate result name; a missing child gives false.
            var subType = root.Element(ns + Names.SasObjRes);
            if (subType != null)
            {
                if (subType.Attribute(Attributes.Type).Value == Names.LoadResPlate)
                {
                    return true;
                }
            }

            return false;
        }
    }
}
