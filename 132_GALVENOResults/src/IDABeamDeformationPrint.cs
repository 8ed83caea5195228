/*
 * Serves beam deformation results: three displacements and three rotations along a member.
 * InitService registers six result properties with deflection or rotation converters and installs
 * a BeamInternalDeformationSettins as the final settings. UpdateSettings hands the selection
 * object to that settings object, which in a 2D scene picks the active property by matching its
 * ident. UpdateSettings dereferences the settings object that InitService assigns, so InitService
 * has to run first. Report output is delegated to Member1DDeformationPrint, and the
 * dangerous-combination methods translate property idents into DangerousItem values.
 */
using GALVENO.BasicConstructions;
using CI.BasicTypes;
using CI.Geometry3D;
using GALVENO.Results.Properties;
using GALVENO.StructModel;
using GALVENO.StructModel.GroupCmd;
using GALVENO.StructModel.SyneLin;
using GALVENO.StructModel.Interface.LoadingsForFBD;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.ModelersManagers;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.UI.Documents.Content;
using GALVENO.UI.ProjectData;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Resources;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace GALVENO.Results
{
  /// <summary>
  /// Chooses the active results property from the text of a selection object; NodeReactionsPrint
  /// uses this class too.
  /// </summary>
  public class BeamInternalDeformationSettins : IResultsSettingsFinal
  {
    public BeamInternalDeformationSettins()
    {
    }

    /// <summary>
    /// Acts only in a 2D scene; in 3D the active property is left as it is. obj is turned into text
    /// only inside that branch, so a null obj throws a NullReferenceException only in 2D.
    /// </summary>
    public void UpdateSettings(IStructuralModel structModel, IResultsSettings idaResultsSetings, Object obj)
    {
      if (idaResultsSetings.ResultsSettingsGlobal.Type2DScene3DScene == Type2DScene3DScene.Type2DScene)
      {
        string objstr = obj.ToString();
        foreach (ResultsProperty item in idaResultsSetings.ListResultsProp.MyList())
        {
          // Ordinal search for a dot followed by the ident, so "uz" matches text such as
          // "Results.uz". The first property in MyList order that matches becomes active and the
          // method returns; if none matches, ActResultsProp stays unchanged.
          int v = objstr.IndexOf("." + item.IdentString, StringComparison.Ordinal);
          if (v >= 0)
          {
            idaResultsSetings.ActResultsProp = item;
            return;
          }
        }
      }
    }
  }

  public class IDABeamDeformationPrint : IDABaseService, IResultsPresentationService, IResultsComparer
  {
    public IDABeamDeformationPrint() : base()
    {
    }

    public override string ToString()
    {
      return "Deformations on beam";
    }

    public bool IsItemAvailable(CI.DataModel.IModelItem item)
    {
      return true;
    }

    public override void InitService()
    {
      ResultsSettings.TypeResults = TypeResults.TR_Member;
      CI.Common.UnitConverters.DeflectConverter defc = new CI.Common.UnitConverters.DeflectConverter();
      CI.Common.UnitConverters.RotationConverter rotc = new CI.Common.UnitConverters.RotationConverter();
      // Each property gets an ident, a caption, an index from 0 to 5, a unit converter (rotation
      // for the fi entries, deflection for the u entries), a factor and a graph direction. The
      // entries are added from index 5 down to 0.
      ResultsSettings.ListResultsProp.AddProp(new ResultsProperty("fiz", "fiz", 5, rotc, 1f, GraphDirection.GDUp));
      ResultsSettings.ListResultsProp.AddProp(new ResultsProperty("fiy", "fiy", 4, rotc, 1, GraphDirection.GDDown));
      ResultsSettings.ListResultsProp.AddProp(new ResultsProperty("fix", "fix", 3, rotc, 1, GraphDirection.GDDown));
      ResultsSettings.ListResultsProp.AddProp(new ResultsProperty("uz", "z", 2, defc, 1, GraphDirection.GDDown));
      ResultsSettings.ListResultsProp.AddProp(new ResultsProperty("uy", "y", 1, defc, 1, GraphDirection.GDUp));
      ResultsSettings.ListResultsProp.AddProp(new ResultsProperty("ux", "x", 0, defc, 1, GraphDirection.GDDown));
      // The fourth entry that MyList returns becomes the initially active property.
      ResultsSettings.ActResultsProp = ResultsSettings.ListResultsProp.MyList()[3];
      ResultsSettings.ResultsSettingsGlobal.DeformationDirection = DeformationDirection.DeformationDirectionArrow;
      // UpdateSettings below calls into this object, so it must be in place before any settings
      // update.
      ResultsSettings.ResultsSettingsFinal = new BeamInternalDeformationSettins();
    }

    public void UpdateSettings(IStructuralModel structModel, ResultsSettings idaResultsSetings, Object obj)
    {
      idaResultsSetings.ResultsSettingsFinal.UpdateSettings(structModel, idaResultsSetings, obj);
    }

    public TypeResultsClass GetTypeClass(IResultClassProviderCore resClasspr)
    {
      // Combination results are used only when the provider's condition is NoRandom; any other
      // condition uses load-case results.
      if (resClasspr.TypeConditionRC == TypeConditionRC.NoRandom)
        return TypeResultsClass.CombiClass;
      else
        return TypeResultsClass.CaseClass;
    }

    public void PreparePrintObjectForDocument(ExtremeSelectionList extremeSelectionList, GALVENO.Services.Common.IServiceInputParam serviceInputParam, StringBuilder document, GALVENO.UI.StructModel.HtmlProtocol.ProtocolModel model, IResultClass resultClassSA)
    {
    }

    public void PreparePrintObjectForDocument(ExtremeSelectionList extremeSelectionList, GALVENO.Services.Common.IServiceInputParam serviceInputParam, BlockCollection document, IResultClass resultClassSA)
    {
      // The whole printout comes from Member1DDeformationPrint, using the extreme list and this
      // service's ResultsSettings.
      Member1DDeformationPrint.PreparePrintObjectForDocumentPD(extremeSelectionList.ListExt, serviceInputParam, document, ResultsSettings, resultClassSA);

    }

    public void FillDangerousCombiSetup3D(IResultsProperty resultsProperty, IDangerousCombiSetup setup)
    {
      // Starts at X displacement, so an ident that matches no case still adds that item. Matching
      // is exact and case-sensitive, and each call adds exactly one item.
      DangerousItem di = DangerousItem.MemberDiplacementX;
      switch (resultsProperty.IdentString)
      {
        case "ux":
          di = DangerousItem.MemberDiplacementX;
          break;
        case "uy":
          di = DangerousItem.MemberDiplacementY;
          break;
        case "uz":
          di = DangerousItem.MemberDiplacementZ;
          break;
        case "fix":
          di = DangerousItem.MemberRotationX;
          break;
        case "fiy":
          di = DangerousItem.MemberRotationY;
          break;
        case "fiz":
          di = DangerousItem.MemberRotationZ;
          break;
      }
      setup.Add(di);
    }

    public void FillDangerousCombiSetupReport(IResultsSettings resultsSettings, IDangerousCombiSetup setup)
    {
      // The report always requests all six deformation components, whatever resultsSettings holds.
      setup.Add(DangerousItem.MemberDiplacementX);
      setup.Add(DangerousItem.MemberDiplacementY);
      setup.Add(DangerousItem.MemberDiplacementZ);
      setup.Add(DangerousItem.MemberRotationX);
      setup.Add(DangerousItem.MemberRotationY);
      setup.Add(DangerousItem.MemberRotationZ);
    }



    #region Brief Report

    #region Summary of Results

    public IEnumerable<TableColumnDefinition> GetBriefColumnDefinition(CultureInfo cultureInfo, bool p)
    {
      return null;
    }
    public void GetHeaderTableHtml(StringBuilder sb, GALVENO.Services.Common.IServiceInputParam serviceInputParam, CultureInfo cultureInfo, IResultsSettings resultsSettings, IResultClass resultClassSA, ExtremeSelectionList extremeSelectionList)
    {
    }

    #endregion

    #endregion
  }
}
