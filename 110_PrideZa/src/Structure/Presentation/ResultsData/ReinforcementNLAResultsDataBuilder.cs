/*
 * Flattens nonlinear reinforcement results into table rows. For each load case and each member
 * element, the first and last cross-section results become two rows, each reporting the bar with
 * the largest check stress. Rows carry a running section number and a position along the member
 * line, both accumulated while the elements are walked in order.
 */
using System.Collections.Generic;
using System.Linq;
using PrideZa.Structure.Results;
using GALVENO.StructModel.Structure;

namespace PrideZa.Structure.Presentation.ResultsData
{
    public static class ReinforcementNLAResultsDataBuilder
    {
        public static IEnumerable<NLAResultTableData> Create(
            Dictionary<int, ConcreteResults> concreteResults,
            IList<IDesignMemberInSubStructure> realMembers,
            IDictionary<int, string> loadCasesNames,
            IDictionary<int, string> rebarsNames
            )
        {
            return GetReinforcementNLAResultsCollection(concreteResults, realMembers, loadCasesNames, rebarsNames);
        }

        private static IEnumerable<NLAResultTableData> GetReinforcementNLAResultsCollection(
            Dictionary<int, ConcreteResults> concreteResults,
            IList<IDesignMemberInSubStructure> realMembers,
            IDictionary<int, string> loadCasesNames,
            IDictionary<int, string> rebarsNames)
        {
            var nlaResultsCollection = new List<NLAResultTableData>();

            // Section numbering and position restart only when a new load case begins; they keep
            // growing across all members of the same load case.
            foreach (var loadCase in concreteResults)
            {
                var loadCaseId = loadCase.Key;
                // The name stays empty when no name map is given, and becomes null when the map
                // lacks this id, since TryGetValue writes the default on failure.
                string loadCaseName = string.Empty;
                if (loadCasesNames != null)
                {
                    loadCasesNames.TryGetValue(loadCase.Key, out loadCaseName);
                }

                int numberOfSections = 1;
                double memberBegin = 0;

                foreach (var nlaMember in loadCase.Value.ElementResults)
                {
                    var nlaMemberId = nlaMember.Key;
                    var memberName = ResultsTools.GetMemberName(realMembers, nlaMemberId);

                    for (int i = 0; i < nlaMember.Value.Count; i++)
                    {
                        var section = nlaMember.Value.ElementAt(i);
                        var nlaSectionDuplet = GetElementSections(
                                section,
                                memberBegin,
                                memberName,
                                numberOfSections,
                                loadCaseName,
                                loadCaseId);
                        nlaResultsCollection.AddRange(nlaSectionDuplet);

                        // The counters advance for every element even when it yields no rows, so
                        // each element reserves two section numbers: the first element gets 1 and
                        // 2, the second 3 and 4.
                        memberBegin += (section.End - section.Begin);
                        numberOfSections += 2;
                    }
                }
            }

            return nlaResultsCollection;
        }

        /// <summary>
        /// Builds up to two rows, from the first and from the last cross-section result of the
        /// element; with a single result both rows come from it, and with none the list is empty.
        /// </summary>
        private static IList<NLAResultTableData> GetElementSections(
            Element1DResult section,
            double sectionBegin,
            string memberName,
            int sectionIterator,
            string loadCase,
            int loadCaseId)
        {
            var sectionLenght = section.End - section.Begin;
            var sectionBeginEnd = new List<NLAResultTableData>();

            var firstSection = section.CssResults.FirstOrDefault();
            if (firstSection != null)
            {
                // The position adds the scaled offset within the element to the distance already
                // walked: with 2.0 walked and an element from 1.0 to 1.5, Position 1 gives 2.0 +
                // 0.5 × 1 = 2.5.
                var positionX = sectionBegin + (sectionLenght * firstSection.Position);

                var firstSectionData = CreateNLAResultTableData(
                                       firstSection,
                                       memberName,
                                       positionX,
                                       sectionIterator,
                                       loadCase,
                                       loadCaseId);
                sectionBeginEnd.Add(firstSectionData);
            }

            var secondSection = section.CssResults.LastOrDefault();
            if (secondSection != null)
            {
                // The second row uses the next section number, so the pair always shares one
                // reserved slot pair.
                var positionX = sectionBegin + (sectionLenght * secondSection.Position);

                var secondSectionData = CreateNLAResultTableData(
                                        secondSection,
                                        memberName,
                                        positionX,
                                        sectionIterator + 1,
                                        loadCase,
                                        loadCaseId);
                sectionBeginEnd.Add(secondSectionData);
            }

            return sectionBeginEnd;
        }

        private static NLAResultTableData CreateNLAResultTableData(
            CssResult section,
            string memberName,
            double positionX,
            int sectionIterator,
            string loadCase,
            int loadCaseId)
        {
            // Only the bar with the largest check stress is reported; when there is no bar, or a
            // value is missing from its map, that value stays 0.
            var maxBarResult = ResultsTools.GetBarWithMaxCheckStress(section);
            float stress = 0;
            float checkStress = 0;
            float strain = 0;
            float checkStrain = 0;
            if (maxBarResult != null)
            {
                maxBarResult.Values.TryGetValue(CheckValueType.Stress, out stress);
                maxBarResult.Values.TryGetValue(CheckValueType.CheckStress, out checkStress);
                maxBarResult.Values.TryGetValue(CheckValueType.Strain, out strain);
                maxBarResult.Values.TryGetValue(CheckValueType.CheckStrain, out checkStrain);
            }

            // Status is derived from the check stress alone, and the section id comes from the
            // cross-section result.
            return new NLAResultTableData
            {
                SectionId = section.UniqueId,
                Name = $"Section {sectionIterator}",
                Group = memberName,
                PositionX = positionX,
                Stress = stress,
                CheckStress = checkStress,
                Strain = strain,
                CheckStrain = checkStrain,
                Status = ResultsTools.GetCheckResultStatus(checkStress),
                LoadEffect = loadCase,
                LoadEffectId = loadCaseId,
            };
        }
    }
}
