/*
 * Turns parsed section text into Eurocode load groups and load cases for moving (traffic) loads
 * and settlements, and prunes tendon allocations after the model changes. AddMovingLoadCase and
 * AddSettlementLoadCase each take one group per text block and store the generated cases in the
 * instance lists movingLoads and settlementLoads. AddLoadCasesSett must run after
 * AddSettlementLoadCase, because it turns the buffered settlementLoads into real model load cases.
 * Load group numbers are looked up or reserved through the "RSTRloadsElements" string table, and
 * created objects are logged in conversion sets so a later model rebuild can remove them.
 */
using GALVENO.StructModel;
using GALVENO.StructModel.Conversion;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;
using System;
using System.Collections.Generic;
using System.Linq;

namespace StructuralModelTools
{
    public partial class StructuralModelFromMCT
    {
        private void AddMovingLoadCase(IStructuralModel structuralModel, IList<string> textLines)
        {
            // This set collects every group object number touched here, so the groups can be
            // removed when a new model is computed.
            ISimpleConversionSetID conversionSetIDRSTRLoadsElements = structuralModel.assProjectData.GetConversionTable<ISimpleConversionSetID>(typeof(SimpleConversionSetID), ConversionTableNames.ImportedLoadGroup);
            ISimpleConversionTableString conversionTableRSTRLoadsElements = structuralModel.assProjectData.GetConversionTable<ISimpleConversionTableString>(typeof(SimpleConversionTableString), "RSTRloadsElements");
            // This is the running counter that GetIDLoadGroup advances by reference whenever it
            // has to reserve a new group number.
            int loadGroupNumberRSTR = GetMaxLoadGroupNumber(conversionTableRSTRLoadsElements);

            ISimpleConversionSetID conversionSetIDCreatedGroups = structuralModel.assProjectData.GetConversionTable<ISimpleConversionSetID>(typeof(SimpleConversionSetID), ConversionTableNames.ImportedCreatedLoadGroup);

            // The twelve suffixes are matched one-to-one by the fixed loop bound of 12 below, so
            // adding or removing a suffix also means changing that bound.
            string[] traffic_categories = new string[] { "gr1a", "gr1b", "gr2", "gr3", "gr4", "gr5", "frequent", "fr", "fr_q", "fr_gro", "fr_sp", "fr_col" };

            foreach (IList<string> stringParts in SplitToParts(GetSectionLines(textLines, ""), ""))
            {
                if (stringParts.Count <= 0)
                    continue;

                // The case name is whatever follows the first '=' in the text before the first
                // comma, so "NAME=LM1, ..." gives "LM1". The first line must contain '=' in that
                // span for index 1 to exist.
                string lcName = stringParts[0].Split(',')[0].Split('=')[1];
                string key = string.Format("{0}", lcName);

                bool createsConversion;
                // createsConversion reports whether the key was not yet in the table. In that case
                // the mapping is written back further down, once the group object number is known.
                int idGrThermal = GetIDLoadGroup(conversionTableRSTRLoadsElements, key, false, ref loadGroupNumberRSTR, out createsConversion);

                ILoadGroupEC group = structuralModel.assLoadGroups.GetIObject(idGrThermal) as ILoadGroupEC;
                group.aName = lcName;
                group.assType = LoadGroupType.Traffic_MCT;
                group.assRelationEC = Relation.COMB;
                // The same partial factor of 1.5 and psi factors of 0.7/0.5/0.3 are used for every
                // moving-load group.
                group.assYSup = 1.5;
                group.assPsi0 = 0.7;
                group.assPsi1 = 0.5;
                group.assPsi2 = 0.3;
                group.aBlockReferences.Update();
                this.movingLoadGroups.Add(group);

                IList<ILoadCase> traffic_subcategories = new List<ILoadCase>();

                for (int i = 0; i < 12; i++)
                {
                    ILoadCase loadCase = new LoadCase();
                    // Each sub case name is the base name followed by a suffix, so "LM1" gives
                    // "LM1gr1a" through "LM1fr_col". The tag keeps the bare base name so the sub
                    // cases can be traced back to their block.
                    loadCase.aName = string.Concat(lcName, traffic_categories[i]);
                    loadCase.aTag = lcName;
                    loadCase.assLoadCaseType = LoadCaseType.ECAccidental;
                    loadCase.assVariableType = VariableType.LiveNormal;
                    loadCase.assLoadGroup = group;
                    this.movingLoads.Add(loadCase);
                    traffic_subcategories.Add(loadCase);
                }

                // The principal case carries the base name itself and owns the twelve accidental
                // sub cases. It is added to movingLoads after them, so every block's sub cases
                // come before its master case.
                ILoadCase lcSelf = new LoadCase();
                lcSelf.assLoadGroupId = idGrThermal;
                lcSelf.aName = lcName;
                lcSelf.aTag = lcName;
                lcSelf.assLoadCaseType = LoadCaseType.ECPrincipal;
                lcSelf.assVariableType = VariableType.LiveNormal;
                lcSelf.assLoadGroup = group;
                lcSelf.assSubLoadCases = traffic_subcategories;
                this.movingLoads.Add(lcSelf);

                // The sub case list is stored against the group id, which gives later steps access
                // to a group's twelve cases without searching movingLoads.
                this.movingLoadsMaster.Add(idGrThermal, traffic_subcategories);

                // add also to conversion table
                if (createsConversion)
                { // creates also the conversion!
                    conversionTableRSTRLoadsElements.SetString(key, group.aObjectNo);
                }

                conversionSetIDRSTRLoadsElements.Add(group.aObjectNo);                                       // in order to be removed when computing new model
                // Only moving-load groups are logged in the created-groups set. Settlement groups
                // go only into the general imported-group set.
                conversionSetIDCreatedGroups.Add(group.aObjectNo);                                           // in order to be removed when computing new model
            }
        }

        public void AddLoadCasesSett(IStructuralModel structuralModel)
        {
            // The counter starts at the container's current maximum load case number and goes up
            // by one per created case. It is recorded in mapLoadCasesSett by the case's position i
            // in settlementLoads, not read back from lcSett.
            int loadCaseNumber = structuralModel.assProjectData.aMaxObjectNumbers.GetMaxNumberForContainer(structuralModel.GetContainer<ILoadCase>());
            int i = 0;
            ISimpleConversionTableID conversionTableRSTRLoadCases = structuralModel.assProjectData.GetConversionTable<ISimpleConversionTableID>(typeof(SimpleConversionTableID), ConversionTableNames.ImportedLoadCases);
            foreach (ILoadCase lc in this.settlementLoads)
            {                              
                // Each buffered settlement case is copied into a load case created by the model's
                // load group container. The buffered entries themselves are never added to the
                // model.
                ILoadCase lcSett = structuralModel.assLoadGroups.CreateLoadCase();
                lcSett.aName = lc.aName;
                lcSett.assLoadCaseType = lc.assLoadCaseType;
                lcSett.assVariableType = lc.assVariableType;
                lcSett.assLoadGroup = lc.assLoadGroup;
                this.mapLoadCasesSett.Add(i, loadCaseNumber);

                i++;
                loadCaseNumber++;                

                
                // string.Concat with "" turns a null tag into an empty string, so each table entry
                // pairs the new object number with the source block name.
                conversionTableRSTRLoadCases.Add(lcSett.aObjectNo, string.Concat(lc.aTag, "")); // to be removed when creating new calculation
            }                        
        }

        private void AddSettlementLoadCase(IStructuralModel structuralModel, IList<string> textLines)
        {
            ISimpleConversionSetID conversionSetIDRSTRLoadsElements = structuralModel.assProjectData.GetConversionTable<ISimpleConversionSetID>(typeof(SimpleConversionSetID), ConversionTableNames.ImportedLoadGroup);
            ISimpleConversionTableString conversionTableRSTRLoadsElements = structuralModel.assProjectData.GetConversionTable<ISimpleConversionTableString>(typeof(SimpleConversionTableString), "RSTRloadsElements");
            int loadGroupNumberRSTR = GetMaxLoadGroupNumber(conversionTableRSTRLoadsElements);

            string[] traffic_categories = new string[] { "gr1a", "gr1b", "gr2", "gr3", "gr4", "gr5", "frequent", "fr", "fr_q", "fr_gro", "fr_sp", "fr_col" };

            foreach (IList<string> stringParts in SplitToParts(GetSectionLines(textLines, ""), ""))
            {
                if (stringParts.Count <= 0)
                    continue;

                string lcName = stringParts[0].Split(',')[0].Split('=')[1];
                string key = string.Format("{0}", lcName);

                bool createsConversion;
                int idGrThermal = GetIDLoadGroup(conversionTableRSTRLoadsElements, key, false, ref loadGroupNumberRSTR, out createsConversion);

                ILoadGroupEC group = structuralModel.assLoadGroups.GetIObject(idGrThermal) as ILoadGroupEC;
                group.aName = lcName;
                // Settlement blocks follow the same parsing and group lookup as moving loads, but
                // their group type is LoadGroupType_CSC.
                group.assType = LoadGroupType.LoadGroupType_CSC;
                group.assRelationEC = Relation.COMB;
                group.assYSup = 1.5;
                group.assPsi0 = 0.7;
                group.assPsi1 = 0.5;
                group.assPsi2 = 0.3;
                group.aBlockReferences.Update();
                this.settlementLoadGroups.Add(group);

                // The traffic suffixes are reused to name twelve principal settlement cases per
                // block. Unlike moving loads, these cases get no master case and no entry in a
                // master map.
                for (int i = 0; i < 12; i++)
                {
                    ILoadCase loadCase = new LoadCase();
                    loadCase.aName = string.Concat(lcName, traffic_categories[i]);
                    loadCase.aTag = lcName;
                    loadCase.assLoadCaseType = LoadCaseType.ECPrincipal;
                    loadCase.assVariableType = VariableType.Settlement;
                    loadCase.assLoadGroup = group;
                    this.settlementLoads.Add(loadCase);
                }

                // add also to conversion table
                if (createsConversion)
                { // creates also the conversion!
                    conversionTableRSTRLoadsElements.SetString(key, group.aObjectNo);
                }

                conversionSetIDRSTRLoadsElements.Add(group.aObjectNo);                                       // in order to be removed when computing new model
            }
        }

        public void UpdateAllocations(IStructuralModel structuralModel)
        {
            // Only members still in the model's member container are kept in the allocations.
            var allMembers = structuralModel.GetContainer<IMember1D>();

            // remove allocation
            foreach (var inactiveTendon in this.tendonAllocation)
            {
                // Stale members are gathered into a separate list first, because removing items
                // from a collection while enumerating it makes the standard enumerators throw.
                var diff = new List<IMember1D>();
                IEnumerator<IMember1D> enumerator = inactiveTendon.Value.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    IMember1D current = enumerator.Current;
                    if (!allMembers.Contains(current))
                        diff.Add(current);
                }

                enumerator = diff.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    IMember1D current = enumerator.Current;
                    // Only the member collections shrink. Every tendonAllocation entry stays, even
                    // if its list becomes empty.
                    bool removed = inactiveTendon.Value.Remove(current);
                }
            }
        }
    }
}
