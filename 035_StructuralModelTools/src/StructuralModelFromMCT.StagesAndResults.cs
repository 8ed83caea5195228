/*
 * Checks an imported structural model against values gathered from the source text, records
 * nonconformity issues, adjusts cross-section phases and member eccentricities, and attaches
 * analysis results to members. The methods share state held on the class: id sets and name maps
 * for cross-sections, a composite modulus map, per-section and per-element offset maps, and stage
 * flags. AddMemberOffsets fills the per-element offset map that ResetEccentricities later reads,
 * so it has to run first. AddResutls runs a fixed chain of result steps, and AddResutls2D writes
 * surface results into a pair of index and data dump streams.
 */
namespace StructuralModelTools
{
  using AnalysisModel;
  using GALVENO.Results;
  using CI.CrossSection;
  using CI.DataModel;
  using CI.Geometry2D;
  using CI.Geometry3D;
  using CI.ReinforcedSection;
  using GALVENO.Services.NonConformity;
  using GALVENO.StructModel;
  using GALVENO.StructModel.Libraries.CrossSection;
  using GALVENO.StructModel.Loading;
  using GALVENO.StructModel.Structure;
  using CI.StructuralElements;
  using SyneLin.OpenModel;

  using SyneLin.OpenModel.Geometry3D;
  using SyneLin.OpenModel.Result;
  using SyneLin.OpenModel.CrossSection;
  using SyneLin.OpenModel.Loading;
  using System;
  using System.Collections.Generic;
  using System.IO;
  using System.Linq;

  public partial class StructuralModelFromMCT
  {
    /// <summary>
    /// Gets the non conformity section.
    /// </summary>
    /// <param name="structuralModel">structuralModel paraameter.</param>
    /// <param name="nonConf">nonConf paraameter.</param>
    public void SetNonconformitiesCssValue(IStructuralModel structuralModel, IList<INonConformityIssue> nonConf)
    {
      // An issue is added only for ids in valueCssIds that exist as cross-sections in the model
      // and also have a name in cssNames; ids missing from either place are skipped without a
      // report.
      IContainer<ICrossSection> crossSections = structuralModel.GetContainer<ICrossSection>();
      foreach (int idValue in this.valueCssIds)
      {
        ICrossSection crossSection = null;
        if (crossSections.TryGetItem(idValue, out crossSection))
        {
          string name = string.Empty;
          if (this.cssNames.TryGetValue(idValue, out name))
          {
            this.AddNonConformity(typeof(NotSupportedValueCss).Name, name, nonConf);
          }
        }
      }

      // Only sections with an entry in mapCompositeEmod and exactly two segments are checked. The
      // first segment's E divided by the second's is compared with the stored value. For example,
      // E values 30000 and 10000 give 3.0, and a stored 3.0 matches.
      foreach (ICrossSection cs in crossSections)
      {
        double emodCompositeRc = 0.0;
        if (this.mapCompositeEmod.TryGetValue(cs.Id, out emodCompositeRc))
        {
          if (cs.Segments.ToList().Count == 2)
          {
            double emodFirst = cs.Segments.ToList()[0].Material.E;
            double emodSecond = cs.Segments.ToList()[1].Material.E;
            if (!CheckDouble.AreEqual(emodFirst / emodSecond, emodCompositeRc, 0.1))
            {
              this.AddNonConformity(typeof(CssVarEmod).Name, cs.Name, nonConf);
            }
          }
        }
      }
    }

    /// <summary>
    /// Gets the non conformity Css.
    /// </summary>
    /// <param name="structuralModel">The structural model.</param>
    /// <param name="nonConf">The non conf.</param>
    public void SetNonconformitiesCss(IStructuralModel structuralModel, IList<INonConformityIssue> nonConf)
    {
      // The check runs once per element, not per section, so a section used by three elements adds
      // three issues with the same name.
      foreach (IElement1D element in structuralModel.GetContainer<IElement1D>())
      {
        if (this.unrecognizedCss.Contains(element.CrossSection.Id))
        {
          string name = string.Empty;
          if (this.cssNames.TryGetValue(element.CrossSection.Id, out name))
          {
            this.AddNonConformity(typeof(NotSupportedCss).Name, name, nonConf);
          }
        }
      }
    }

    /// <summary>
    /// The set data css stage one component.
    /// </summary>
    /// <param name="structuralModel">The structural model.</param>
    public void SetDataCssStageOneComponent(IStructuralModel structuralModel)
    {
      // Only single-segment sections change: their one segment gets phase 1 and UpdateSegments is
      // called afterwards. Sections with any other segment count are left as they are.
      foreach (ICrossSection cs in structuralModel.GetContainer<ICrossSection>())
      {
        if (cs.Segments.ToList().Count == 1)
        {
          cs.Segments.ToList()[0].Phase = 1;
          cs.UpdateSegments();
        }
      }
    }

    /// <summary>
    /// The add member offsets.
    /// </summary>
    /// <param name="structuralModel">The structural model.</param>
    protected void AddMemberOffsets(IStructuralModel structuralModel)
    {
      // Turns offsets keyed by cross-section id into entries keyed by element id, so every element
      // using an offset section gets that section's OffsetCss. ResetEccentricities depends on this
      // map being filled first.
      foreach (IElement1D element in structuralModel.GetContainer<IElement1D>())
      {
         OffsetCss offsetCss = null;
        if (this.mapCssOffsets.TryGetValue(element.CrossSection.Id, out offsetCss))
        {
          this.mapElementOffsets.Add(element.Id, offsetCss);
        }
      }
    }

    /// <summary>
    /// The reset Eccentricities.
    /// </summary>
    /// <param name="structuralModel">The structural model.</param>
    public void ResetEccentricities(IStructuralModel structuralModel)
    {
      foreach (IElement1D element in structuralModel.GetContainer<IElement1D>())
      {
        // Elements without an entry in mapElementOffsets keep their current offsets.
        if (this.mapElementOffsets.TryGetValue(element.Id, out OffsetCss offsetCss))
        {
          // Both ends are zeroed in both directions so that no earlier offset remains before
          // SetEccentricity applies the stored section offset.
          element.OffsetYStart = 0;
          element.OffsetZStart = 0;
          element.OffsetYEnd = 0;
          element.OffsetZEnd = 0;

          this.SetEccentricity(element, offsetCss);
        }
      }
    }

    /// <summary>
    /// The set stage data.
    /// </summary>
    /// <param name="structuralModel">The structural model.</param>
    /// <param name="textLines">The text lines.</param>
    public void SetStageData(IStructuralModel structuralModel, IList<string> textLines, IList<INonConformityIssue> nonConf)
    {
      IList<string> stageLines = textLines.SelectTextLines(XmlTagHelper.STAGE);
      char separator = ',';
      if (stageLines.Count > 5)
      {
        string[] separatedValues = stageLines[0].Split(separator);
        if (separatedValues.Length > 1)
        {
          if (separatedValues[0].Contains(KeyWord.ID17_57))
          {
            this.lastStageAnalysis = separatedValues[1].Trim();
          }
        }

        string[] keyValue = stageLines[5].Split(separator);
        if (keyValue.Length > 3)
        {
          if (keyValue[3].Trim() == KeyWord.ID17_62)
          {
            this.beamSectionProperyChanges = true;
          }
        }

        string[] keyValue1 = stageLines[3].Split(separator);
        if (keyValue1.Length > 0)
        {
          if (keyValue1[0].Trim() == KeyWord.ID17_57)
          {
            this.AddNonConformity(typeof(NoTde).Name, KeyWord.ID17_65, nonConf);
          }
        }
      }
    }    /// <summary>
         /// The check stages.
         /// </summary>
         /// <param name="structuralModel">The structural model.</param>
         /// <param name="textLines">The text lines.</param>
    public void CheckStages(IStructuralModel structuralModel, IList<string> textLines, IList<INonConformityIssue> nonConf)
    {
      // The selected lines are split into groups, and only the first line of each group is parsed.
      // The text before its first comma is split on '=', and whatever follows the first '=' is
      // used untrimmed as the stage name. For example, "NAME=S1,a,b,c" gives "S1".
      IList<IList<string>> stageLines = textLines.SelectTextLines(KeyWord.ID17_66).SplitTextLines(KeyWord.ID17_67);
      char separator = ',';
      foreach (IList<string> stageLine in stageLines)
      {
        string[] separatedValues = stageLine[0].Split(separator);
        string[] keyValue = separatedValues[0].Split(new char[]{
            '=',
          });

        if (keyValue.Length > 1)
        {
          string keyValue1 = keyValue[1];

          // Only first lines with exactly four comma fields are checked. The third and fourth
          // fields are tested separately, so one stage can add two identical issues.
          if (separatedValues.Length == 4)
          {
            if (!separatedValues[2].Contains(KeyWord.ID17_72))
            {
              this.AddNonConformity(typeof(StageResults).Name, keyValue1, nonConf);
            }

            if (!separatedValues[3].Contains(KeyWord.ID17_72))
            {
              this.AddNonConformity(typeof(StageResults).Name, keyValue1, nonConf);
            }
          }
        }
      }
    }

    /// <summary>
    /// The add resutls.
    /// </summary>
    /// <param name="structuralModel">The structural model.</param>
    /// <param name="analysisModel">The analysis model.</param>
    /// <param name="resImpulses">The res impulses.</param>
    public void AddResutls(IStructuralModel structuralModel, IAnalysisModel analysisModel, IDictionary<int, IDictionary<float, IList<ResultVectorBeam>>> resImpulses, bool add2Dmembers)
    {
      // Existing member results are cleared first, 2D members are added only on request, sections
      // are moved and results reset to the member spline, and then local and principle results are
      // added, in that order.
      ClearInternalResultOnMember.ClearInternalResults(structuralModel, analysisModel);

      if (add2Dmembers)
      {
        this.TryAdd2Dmembers(structuralModel, analysisModel);
      }
       
      MoveSectionOnMember.MoveSet(structuralModel, analysisModel);
      ResetResultToMemberSpline.ResetResults(structuralModel, analysisModel);

      this.Add1Dmember2Results(structuralModel, analysisModel, resImpulses, LocalPrinciple.local);
      this.Add1Dmember2Results(structuralModel, analysisModel, resImpulses, LocalPrinciple.principle);
    }

    /// <summary>
    /// The add resutls def.
    /// </summary>
    /// <param name="structuralModel">The structural model.</param>
    /// <param name="analysisModel">The analysis model.</param>
    /// <param name="resImpulses">The res impulses.</param>
    public void AddResutlsDef(IStructuralModel structuralModel, IAnalysisModel analysisModel, IDictionary<int, IDictionary<float, IList<ResultVectorBeam>>> resImpulses)
    {
      // Nothing is added when resImpulses is empty. The two calls use index 0 and index 1, and the
      // first keyword of the first call is the second keyword of the second call.
      if (resImpulses.Keys.Any())
      {
        this.Add1Dmember2ResultParts(structuralModel, analysisModel, KeyWord.ID17_29, KeyWord.ID17_30, resImpulses, 0);
        this.Add1Dmember2ResultParts(structuralModel, analysisModel, KeyWord.ID17_28, KeyWord.ID17_29, resImpulses, 1);
      }
    }

         /// <summary>
         /// The add resutls 2D.
         /// </summary>
         /// <param name="structuralModel">The structural model.</param>
         /// <param name="analysisModel">The analysis model.</param>
         /// <param name="resImpulses">The res impulses.</param>
    public void AddResutls2D(IStructuralModel structuralModel, IAnalysisModel analysisModel, IDictionary<int, IList<IList<ResultVectorSurface>>> resImpulses)
    {
      BinaryWriter bwIndex = null;
      BinaryWriter bwData = null;

      // Writing into the file
      bwIndex = DumpOpen(KeyWord.ID17_57, structuralModel, analysisModel);
      bwData = DumpOpen(KeyWord.ID17_58, structuralModel, analysisModel);

      IContainer<ILoadCase> loadCases = structuralModel.GetContainer<ILoadCase>();
      // Load case names go into the data stream before any element record.
      this.DumpLoadCaseNames(analysisModel.Elements2D.ToArray(), loadCases.Items.ToArray(), bwData);

      // offset adds up the value WriteResult2Dimensions returns for each element written. Each
      // element's dump records the offset as it stood before its own results. For example, a first
      // element returning 120 is dumped at 0, and the next at 120.
      long pos = 0;
      long offset = 0;
      foreach (IFemElement2D memberMtChn1D in analysisModel.Elements2D)
      {
      IList<IList<ResultVectorSurface>> resultVectorsElem = null;
        // Elements with no entry in resImpulses write nothing and leave offset unchanged.
        if (resImpulses.TryGetValue(memberMtChn1D.Id, out resultVectorsElem))
        {
          memberMtChn1D.WriteDump(offset, bwData);

          pos = WriteResult2Dimensions(resultVectorsElem, bwIndex);
          offset += pos;
        }
      }

      DumpClose(bwIndex);
      DumpClose(bwData);
    }
  }
}
