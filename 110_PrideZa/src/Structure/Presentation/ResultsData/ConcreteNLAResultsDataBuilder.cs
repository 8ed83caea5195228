/*
 * Flattens concrete nonlinear analysis results into table rows. For every load case it walks each
 * member's element results in order. Each element yields a row for its first and a row for its
 * last cross-section result, placed along the accumulated length of the elements walked so far.
 * Rows carry the member name as group, the load case, signed stress and strain, absolute check
 * values and a status from the stress check.
 */
using System.Collections.Generic;
using System.Linq;
using CI.ConcreteResults;
using GALVENO.StructModel.Structure;
using PrideZa.Structure.Results;

namespace PrideZa.Structure.Presentation.ResultsData
{
  public static class ConcreteNLAResultsDataBuilder
  {    
    public static IEnumerable<NLAResultTableData> Create(Dictionary<int, ConcreteResults> concreteResults, 
      IList<IDesignMemberInSubStructure> realMembers, IDictionary<int, string> loadCasesNames)
    {
      // The list is built eagerly here, so the caller receives finished rows rather than a
      // deferred query.
      var results = GetConcreteNLAResultsCollection(concreteResults, realMembers, loadCasesNames);
      return results;
    }

    private static List<NLAResultTableData> GetConcreteNLAResultsCollection(Dictionary<int, ConcreteResults> concreteResults,
        IList<IDesignMemberInSubStructure> realMembers, IDictionary<int, string> loadCasesNames)
    {
      var results = new List<NLAResultTableData>();

      foreach (var caseResults in concreteResults)
      {
        var loadCaseId = caseResults.Key;
        // With no dictionary the name stays empty; with a dictionary that lacks the id,
        // TryGetValue sets it to null.
        var loadCase = string.Empty;
        if (loadCasesNames != null)
        {
          loadCasesNames.TryGetValue(caseResults.Key, out loadCase);
        }

        // Both counters reset per load case, not per member: a second member continues the
        // numbering and the distance where the first ended, e.g. after two elements of 3 m the
        // next member's first element starts at 6 with sections 5 and 6.
        var sectionIterator = 1;
        double distance = 0;
        foreach (var memberResult in caseResults.Value.ElementResults)
        {
          int memberId = memberResult.Key;
          var memberName = ResultsTools.GetMemberName(realMembers, memberId);

          for (int i = 0; i < memberResult.Value.Count; i++)
          {
            Element1DResult section = memberResult.Value.ElementAt(i);
            IList<NLAResultTableData> elementSections = GetElementSections(section, distance, memberName, sectionIterator,
                loadCase, loadCaseId);
            results.AddRange(elementSections);
            distance += section.End - section.Begin; //the distance of the next section
            // Each element takes two numbers, start and end, even when it has no cross-section
            // results and adds no rows.
            sectionIterator += 2;
          }
        }
      }
      return results;
    }

    private static IList<NLAResultTableData> GetElementSections(Element1DResult section,
              double sectionBegin, string memberName, int sectionIterator, string loadCase, int loadCaseId)
    {
      var l = section.End - section.Begin;
      var lst = new List<NLAResultTableData>();

      var startCss = section.CssResults.FirstOrDefault();
      if (startCss != null)
      {
        // Position is scaled by the element length: with sectionBegin 4, length 3 and Position 0.5
        // the row sits at 5.5. An element with a single result yields two rows from that same
        // result.
        var positionX = sectionBegin + (l * startCss.Position);
        var nlaResultStart = CreateNLAResultTableData(startCss, memberName, positionX, sectionIterator, loadCase, loadCaseId);
        lst.Add(nlaResultStart);
      }
      var endCss = section.CssResults.LastOrDefault();
      if (endCss != null)
      {
        var positionX = sectionBegin + (l * endCss.Position);
        var nlaResultEnd = CreateNLAResultTableData(endCss, memberName, positionX, sectionIterator + 1, loadCase, loadCaseId);
        lst.Add(nlaResultEnd);
      }

      return lst;
    }

    private static NLAResultTableData CreateNLAResultTableData(CssResult section, string memberName, double positionX,
        int sectionIterator, string loadCase, int loadCaseId)
    {
      return new NLAResultTableData
      {
        SectionId = section.UniqueId,
        Name = string.Format("Section {0}", sectionIterator),
        Group = memberName,
        PositionX = positionX,
        Stress = GetCssResultValue(section, CheckValueType.Stress),
        CheckStress = GetCssResultValue(section, CheckValueType.CheckStress),
        Strain = GetCssResultValue(section, CheckValueType.Strain),
        CheckStrain = GetCssResultValue(section, CheckValueType.CheckStrain),
        Status = ResultsTools.GetCheckResultStatus(GetCssResultValue(section, CheckValueType.CheckStress)),
        LoadEffect = loadCase,
        LoadEffectId = loadCaseId
      };
    }

    private static double GetCssResultValue(CssResult result, CheckValueType type)
    {
      // Check values are requested as absolute, while stress and strain keep their sign.
      var absolute = type != CheckValueType.Stress && type != CheckValueType.Strain;
      var value = result.GetValue(type, absolute);
      return value;
    }
  }
}
