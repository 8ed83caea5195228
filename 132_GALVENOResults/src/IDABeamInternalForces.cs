/*
 * Serves member internal-force results: axial force, two shears, torsion and two bending moments.
 * InitService registers the six components with force or bending-moment converters and installs
 * BeamInternalForcesSettings. In a 2D scene, that settings class picks the active component from
 * the text of the selection object. Printing goes to Member1DInternalForcesPrint, choosing the
 * fatigue or the standard routine from the global fatigue mode. The brief report writes an HTML
 * chapter header and defines localized table columns whose value columns follow the same 0 to 5
 * order as the registered properties.
 */
using System;
using System.Collections.Generic;
using System.Text;
using GALVENO.StructModel;
using CI.BasicTypes;
using GALVENO.BasicConstructions;
using CI.Geometry3D;
using System.Globalization;
using GALVENO.Results.Properties;
using GALVENO.StructModel.Loading;
using CI.Common.UnitConverters;
using System.Windows;
using GALVENO.StructModel.SyneLin;
using GALVENO.UI.StructModel.HtmlProtocol;
using System.Windows.Documents;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.StructModel.Interface.LoadingsForFBD;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using StructuralModelTools.RCSectionGenerator;
using GALVENO.UI.ProjectData;
using GALVENO.StructModel.GroupCmd;
using GALVENO.UI.Documents.Content;
using GALVENO.StructModel.ModelersManagers;
using GALVENO.Services.Common;

namespace GALVENO.Results
{
  /// <summary>
  /// Settings internal forces
  /// </summary>
  public class BeamInternalForcesSettings : IResultsSettingsFinal
  {
    public BeamInternalForcesSettings() : base()
    {
    }

    /// <summary>
    /// Matches idents the same way as the deformation settings. Here, though, obj.ToString() runs
    /// before the scene check, so a null obj throws a NullReferenceException in 2D and in 3D alike.
    /// </summary>
    public void UpdateSettings(IStructuralModel structModel, IResultsSettings idaResultsSetings, Object obj)
    {
      string objstr = obj.ToString();
      if (idaResultsSetings.ResultsSettingsGlobal.Type2DScene3DScene == Type2DScene3DScene.Type2DScene)
      {
        foreach (ResultsProperty item in idaResultsSetings.ListResultsProp.MyList())
        {
          // With obj text "X.My", the search for ".Mz" fails and the search for ".My" finds a
          // match, so My becomes active. The first match in MyList order wins, and no match leaves
          // the current property.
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

  public class IDABeamInternalForces : IDABaseService, IResultsPresentationService, IResultsComparer
  {
    /// <summary>
    /// Supplies the localized "Position" and "Combination" captions in GetBriefColumnDefinition for
    /// the requested culture.
    /// </summary>
    System.Resources.ResourceManager Res = GALVENO.Results.Properties.Resources.ResourceManager;

    public IDABeamInternalForces() : base()
    {
    }

    public override string ToString()
    {
      return "Internal forces";
    }

    public bool IsItemAvailable(CI.DataModel.IModelItem item)
    {
      return true;
    }

    public override void InitService()
    {
      ResultsSettings.TypeResults = TypeResults.TR_Rod;

      CI.Common.UnitConverters.ForceConverter fcc = new CI.Common.UnitConverters.ForceConverter();
      CI.Common.UnitConverters.BendMomentConverter mcc = new CI.Common.UnitConverters.BendMomentConverter();


      // Indices 0 to 5 run N, Vy, Vz, Mx, My, Mz. Forces use the force converter and moments the
      // bending-moment converter. Only the My and Mz entries pass -1 as the factor; the rest pass
      // 1.
      ResultsSettings.ListResultsProp.AddProp(new ResultsProperty("Mz", "Mz", 5, mcc, -1, GraphDirection.GDUp));
      ResultsSettings.ListResultsProp.AddProp(new ResultsProperty("My", "My", 4, mcc, -1, GraphDirection.GDDown));
      ResultsSettings.ListResultsProp.AddProp(new ResultsProperty("Mx", "Mx", 3, mcc, 1, GraphDirection.GDDown));
      ResultsSettings.ListResultsProp.AddProp(new ResultsProperty("Vz", "Vz", 2, fcc, 1, GraphDirection.GDDown));
      ResultsSettings.ListResultsProp.AddProp(new ResultsProperty("Vy", "Vy", 1, fcc, 1, GraphDirection.GDUp));
      ResultsSettings.ListResultsProp.AddProp(new ResultsProperty("N", "N", 0, fcc, 1, GraphDirection.GDDown));

      // The second entry that MyList returns becomes the initially active property.
      ResultsSettings.ActResultsProp = ResultsSettings.ListResultsProp.MyList()[1];

      ResultsSettings.ResultsSettingsFinal = new BeamInternalForcesSettings();
    }

    public void UpdateSettings(IStructuralModel structModel, ResultsSettings resultsSettings, object obj)
    {
      resultsSettings.ResultsSettingsFinal.UpdateSettings(structModel, resultsSettings, obj);
    }

    public TypeResultsClass GetTypeClass(IResultClassProviderCore resClasspr)
    {
      // Unlike the deformation service, this always reports combination results, whatever the
      // provider's condition.
      return TypeResultsClass.CombiClass;
    }

    public void PreparePrintObjectForDocument(ExtremeSelectionList extremeSelectionList, GALVENO.Services.Common.IServiceInputParam serviceInputParam, StringBuilder document, ProtocolModel model, IResultClass resultClassSA)
    {
    }

    public void PreparePrintObjectForDocument(ExtremeSelectionList extremeSelectionList, GALVENO.Services.Common.IServiceInputParam serviceInputParam, BlockCollection document, IResultClass resultClassSA)
    {
      // Any of the three stress-based fatigue modes routes to the fatigue printout; every other
      // TypeCalcFatigue value uses the standard internal-force printout.
      if (ResultsSettings.ResultsSettingsGlobal.TypeCalcFatigue == TypeCalcFatigue.Stress_MAXMAX ||
          ResultsSettings.ResultsSettingsGlobal.TypeCalcFatigue == TypeCalcFatigue.Stress_MINMIN ||
          ResultsSettings.ResultsSettingsGlobal.TypeCalcFatigue == TypeCalcFatigue.Stress_Range)
      {
        Member1DInternalForcesPrint.PreparePrintObjectForDocumentPDFatigue(extremeSelectionList.ListExt, serviceInputParam, document, ResultsSettings, resultClassSA);
      }
      else
      {
        Member1DInternalForcesPrint.PreparePrintObjectForDocumentPD(extremeSelectionList.ListExt, serviceInputParam, document, ResultsSettings, resultClassSA);
      }
    }

    public void FillDangerousCombiSetup3D(IResultsProperty resultsProperty, IDangerousCombiSetup setup)
    {
      // Starts at axial force, so an ident that matches no case still adds that item. Matching is
      // exact and case-sensitive, and one item is added per call.
      DangerousItem di = DangerousItem.MemberLoadAxialForce;
      switch (resultsProperty.IdentString)
      {
        case "Mz":
          di = DangerousItem.MemberLoadBendingMomentZ;
          break;
        case "My":
          di = DangerousItem.MemberLoadBendingMomentY;
          break;
        case "Mx":
          di = DangerousItem.MemberLoadTorsionalMoment;
          break;
        case "Vz":
          di = DangerousItem.MemberLoadShearZ;
          break;
        case "Vy":
          di = DangerousItem.MemberLoadShearY;
          break;
        case "N":
          di = DangerousItem.MemberLoadAxialForce;
          break;
      }
      setup.Add(di);
    }

    public void FillDangerousCombiSetupReport(IResultsSettings resultsSettings, IDangerousCombiSetup setup)
    {
      setup.Add(DangerousItem.MemberLoadAxialForce);
      setup.Add(DangerousItem.MemberLoadShearY);
      setup.Add(DangerousItem.MemberLoadShearZ);
      setup.Add(DangerousItem.MemberLoadTorsionalMoment);
      setup.Add(DangerousItem.MemberLoadBendingMomentY);
      setup.Add(DangerousItem.MemberLoadBendingMomentZ);


      // An extra node support item is requested only when extremes are evaluated at nodes.
      if (resultsSettings.ResultsSettingsGlobal.Extreme == ResultsExtreme.ExtremeNode)
        setup.Add(DangerousItem.NodeSupportForceUnSet);
    }


    #region Brief Report

    #region Summary of Results

    public void GetHeaderTableHtml(StringBuilder sb, GALVENO.Services.Common.IServiceInputParam serviceInputParam, CultureInfo cultureInfo, IResultsSettings resultsSettings, IResultClass resultClassSA, ExtremeSelectionList extremeSelectionList)
    {
      HeaderTableOfResults header = new HeaderTableOfResults(GALVENO.Results.Properties.Resources.InternalForces, serviceInputParam.StructuralModel.ContainerStorage, resultsSettings, extremeSelectionList.ListExt, true, resultClassSA);
      // A fresh GUID suffix gives each call its own chapter id; both chapter headers below share
      // it.
      string chapterId = "InternalForces" + Guid.NewGuid().ToString();

      // Writes the header name through AddHeader, then appends a level-3 chapter header carrying
      // the name and a level-5 one carrying the header text.
      ProtocolHelpersCs.AddHeader(sb, header.HeaderName);

      string chapterName = header.HeaderName;
      sb.Append((ProtocolHelpersCs.WriteChapterHeader(3, chapterName, chapterId)));
      sb.Append((ProtocolHelpersCs.WriteChapterHeader(5, header.Text, chapterId)));
    }

    public IEnumerable<TableColumnDefinition> GetBriefColumnDefinition(CultureInfo cultureInfo, bool member)
    {
      CI.Common.UnitConverters.ForceConverter fcc = new CI.Common.UnitConverters.ForceConverter();
      CI.Common.UnitConverters.GLConverter glc = new CI.Common.UnitConverters.GLConverter();
      CI.Common.UnitConverters.BendMomentConverter mcc = new CI.Common.UnitConverters.BendMomentConverter();

      IList<TableColumnDefinition> def = new List<TableColumnDefinition>();
      // The Beam column, fixed at width 30, appears only when member is true, so callers get nine
      // columns instead of eight.
      if (member)
      {
        def.Add(new TableColumnDefinition("Beam", "Member", null) { Width = new GridLength(30.0) });
      }
      def.Add(new TableColumnDefinition("Dx", Res.GetString("Position", cultureInfo), glc));
      def.Add(new TableColumnDefinition("Lc", Res.GetString("Combination", cultureInfo), null));
      // Val0 to Val5 follow the same 0 to 5 numbering that InitService gives N through Mz, and
      // each ConverterParameter repeats the component name.
      def.Add(new TableColumnDefinition("Val0", "N", fcc) { ConverterParameter = "N" });
      def.Add(new TableColumnDefinition("Val1", "Vy", fcc) { ConverterParameter = "Vy" });
      def.Add(new TableColumnDefinition("Val2", "Vz", fcc) { ConverterParameter = "Vz" });
      def.Add(new TableColumnDefinition("Val3", "Mx", mcc) { ConverterParameter = "Mx" });
      def.Add(new TableColumnDefinition("Val4", "My", mcc) { ConverterParameter = "My" });
      def.Add(new TableColumnDefinition("Val5", "Mz", mcc) { ConverterParameter = "Mz" });
      return def;
    }

    #endregion


    #endregion
  }


}
