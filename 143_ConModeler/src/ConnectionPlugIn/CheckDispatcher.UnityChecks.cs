/*
 * Gathers connection check results and reduces them to summaries. Static helpers fold per-item
 * unity checks from a dictionary into one governing value and format that value as a comparison
 * message. Instance methods fill a CheckResultsData with project info, move timber-grid bolt
 * results into their own dictionary, and evaluate weld stresses for each load case. The per-case
 * methods share one pattern: for each filtered calc case that has a result path, they point
 * conItemFEM.AnalysisModel.Directory at that path's folder, go on only if SolverStatus succeeds,
 * read forces, and replace a stored result only when the new case is more critical. Weld
 * evaluation builds its groups, resistance entries and node divider once, before the load-case
 * loop.
 */
using AnalysisModel;
using AnalysisModelCreatorConnection;
using GALVENO;
using CI.Common.UnitConverters;
using CI.Geometry2D;
using CI.Geometry3D;
using CI.Std;
using GALVENO.StructModel;
using GALVENO.StructModel.Libraries.Material;
using ConModeler.ConnectionPlugIn.Service.Tools;
using ConModeler.Properties;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.ConnectionCalculator;
using SyneLin.WsLibCssService;
using PrideZa.ConnectionBasicTypes;
using Loads;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Data;
using CI.DataModel;

namespace ConModeler.ConnectionPlugIn
{
  public partial class CheckDispatcher
  {
    /// <summary>
    /// Returns the smallest AppliedLoadPercentage over all analysis results, using SetUnityCheckMin
    /// with a zero seed that means "unset". For example, 0.8 and then 0.5 give 0.5. An empty
    /// dictionary returns 0.
    /// </summary>
    public static double GetUnityCheck(IDictionary<int, AnalysisCheckResData> anls)
    {
      double unityCheck = 0.0;
      foreach (KeyValuePair<int, AnalysisCheckResData> analysi in anls)
        CheckDispatcher.SetUnityCheckMin(ref unityCheck, analysi.Value.AppliedLoadPercentage);
      return unityCheck;
    }

    /// <summary>
    /// Returns the largest MaxUnityCheck over the weld results. It skips entries whose value is NaN
    /// (double.Equals treats NaN as equal to NaN), so one NaN weld cannot take over the result. An
    /// empty dictionary returns 0.
    /// </summary>
    public static double GetUnityCheck(IDictionary<int, WeldCheckResData> items)
    {
      double unityCheck = 0.0;
      if (items.Any<KeyValuePair<int, WeldCheckResData>>())
      {
        foreach (KeyValuePair<int, WeldCheckResData> weldCheckResData in (IEnumerable<KeyValuePair<int, WeldCheckResData>>) items)
        {
          if (!weldCheckResData.Value.MaxUnityCheck.Equals(double.NaN))
            CheckDispatcher.SetUnityCheckMax(ref unityCheck, weldCheckResData.Value.MaxUnityCheck);
        }
      }
      return unityCheck;
    }

    /// <summary>
    /// Builds a "value &lt; limit unit" text for strain results. The values are converted through
    /// StrainConverter using the culture of the WPF dispatcher thread. Without a running
    /// Application the result is an empty string.
    /// </summary>
    public static string GetUnityCheckMessageStrain(double maxUnityCheck, double limit)
    {
      string unityCheckMessage = string.Empty;
      if (System.Windows.Application.Current != null)
      {
        StrainConverter strainConverter = new StrainConverter();
        string valueText = ((StraightConverter) strainConverter).Convert((object) maxUnityCheck, typeof (string), (object) null, System.Windows.Application.Current.Dispatcher.Thread.CurrentCulture).ToString();
        string limitText = ((StraightConverter) strainConverter).Convert((object) limit, typeof (string), (object) null, System.Windows.Application.Current.Dispatcher.Thread.CurrentCulture).ToString();
        string unitSign = CheckDispatcher.Sign((IValueConverter) strainConverter);
        // Equal values print with "<". Only a strictly larger value prints ">".
        unityCheckMessage = maxUnityCheck > limit ? string.Format("{0} > {1}{2}", (object) valueText, (object) limitText, (object) unitSign) : string.Format("{0} < {1}{2}", (object) valueText, (object) limitText, (object) unitSign);
      }
      return unityCheckMessage;
    }

    /// <summary>
    /// Scales both ratios to percent and formats the value right-aligned in five characters with
    /// one decimal. For example, 0.853 against 1.0 gives " 85.3 &lt; 100%". Equal values print with
    /// "&lt;".
    /// </summary>
    public static string GetUnityCheckMessage(double maxUnityCheck, double limit)
    {
      maxUnityCheck *= 100.0;
      limit *= 100.0;
      return maxUnityCheck > limit ? string.Format("{0,5:0.0} > {1}%", (object) maxUnityCheck, (object) limit) : string.Format("{0,5:0.0} < {1}%", (object) maxUnityCheck, (object) limit);
    }

    /// <summary>
    /// Formats one value through the given converter in the dispatcher thread's culture. Without a
    /// WPF Application it returns an empty string instead of touching Application.Current.
    /// </summary>
    private static string UnitConvert(double value, IValueConverter unitConverter)
    {
      return System.Windows.Application.Current != null ? unitConverter.Convert((object) value, typeof (string), (object) null, System.Windows.Application.Current.Dispatcher.Thread.CurrentCulture).ToString() : string.Empty;
    }

    /// <summary>
    /// Gets a unit suffix by converting 1.0 with the "htmlSign" parameter. A result of "-" is
    /// turned into an empty suffix, so messages then show no unit.
    /// </summary>
    private static string Sign(IValueConverter unitConverter)
    {
      if (System.Windows.Application.Current == null)
        return string.Empty;
      string str = unitConverter.Convert((object) 1.0, typeof (string), (object) "htmlSign", System.Windows.Application.Current.Dispatcher.Thread.CurrentCulture).ToString();
      if (str == "-")
        str = "";
      return str;
    }

    /// <summary>
    /// Same percent formatting as GetUnityCheckMessage: for example, maxCheck 1.2 and limit 1.0
    /// give "120.0 &gt; 100%".
    /// </summary>
    public static string GetUnityCheckMessageLen(double maxCheck, double limit)
    {
      maxCheck *= 100.0;
      limit *= 100.0;
      return maxCheck > limit ? string.Format("{0,5:0.0} > {1}%", (object) maxCheck, (object) limit) : string.Format("{0,5:0.0} < {1}%", (object) maxCheck, (object) limit);
    }

    /// <summary>
    /// Returns the largest MaxUnityCheck over all bolts. A NaN can become the result only when it
    /// replaces the zero seed. The check after the loop turns any NaN result into 0.
    /// </summary>
    public static double GetUnityCheckMax(IDictionary<int, BoltCheckResData> Bolts)
    {
      double unityCheck = 0.0;
      if (Bolts.Any<KeyValuePair<int, BoltCheckResData>>())
      {
        foreach (KeyValuePair<int, BoltCheckResData> bolt in (IEnumerable<KeyValuePair<int, BoltCheckResData>>) Bolts)
          CheckDispatcher.SetUnityCheckMax(ref unityCheck, bolt.Value.MaxUnityCheck);
      }
      if (unityCheck.Equals(double.NaN))
        unityCheck = 0.0;
      return unityCheck;
    }

    /// <summary>
    /// Takes the maximum over the four per-bolt checks (tension, shear and the two tension–shear
    /// interactions). It then compares that with the largest MaxUnityCheck. Math.Max returns NaN if
    /// either argument is NaN, and the final check maps a NaN result to 0.
    /// </summary>
    public static double GetUnityCheck(IDictionary<int, BoltCheckResData> Bolts)
    {
      double unityCheck = 0.0;
      if (Bolts.Any<KeyValuePair<int, BoltCheckResData>>())
      {
        foreach (KeyValuePair<int, BoltCheckResData> bolt in (IEnumerable<KeyValuePair<int, BoltCheckResData>>) Bolts)
        {
          CheckDispatcher.SetUnityCheckMax(ref unityCheck, bolt.Value.UnityCheckTension);
          CheckDispatcher.SetUnityCheckMax(ref unityCheck, bolt.Value.UnityCheckShear);
          CheckDispatcher.SetUnityCheckMax(ref unityCheck, bolt.Value.InteractionTensionShear);
          CheckDispatcher.SetUnityCheckMax(ref unityCheck, bolt.Value.InteractionTensionShearAnchor);
        }
        // Values.Max() is safe here only because the Any() check above guarantees at least one
        // bolt; on an empty sequence it would throw.
        unityCheck = Math.Max(unityCheck, Bolts.Values.Select<BoltCheckResData, double>((Func<BoltCheckResData, double>) (b => b.MaxUnityCheck)).Max());
      }
      if (unityCheck.Equals(double.NaN))
        unityCheck = 0.0;
      return unityCheck;
    }

    /// <summary>
    /// Raises mmmUnityCheck to unityCheck. A current value within 1e-10 of zero counts as unset and
    /// is overwritten without comparison. Returns true only when an already set value was raised,
    /// so the first assignment returns false. A value not near zero is never replaced by NaN,
    /// because comparisons with NaN are false.
    /// </summary>
    public static bool SetUnityCheckMax(ref double mmmUnityCheck, double unityCheck)
    {
      bool flag = false;
      if (mmmUnityCheck.IsEqual(0.0, 1E-10))
        mmmUnityCheck = unityCheck;
      else if (mmmUnityCheck < unityCheck)
      {
        mmmUnityCheck = unityCheck;
        flag = true;
      }
      return flag;
    }

    /// <summary>
    /// Lowers mmmUnityCheck to unityCheck. A current value within 1e-10 of zero counts as unset and
    /// is replaced outright, so a genuine zero result gets overwritten by the next value.
    /// </summary>
    public static void SetUnityCheckMin(ref double mmmUnityCheck, double unityCheck)
    {
      if (mmmUnityCheck.IsEqual(0.0, 1E-10))
        mmmUnityCheck = unityCheck;
      else
        mmmUnityCheck = Math.Min(mmmUnityCheck, unityCheck);
    }

    /// <summary>
    /// Adds three info rows (design code, weld evaluation mode, analysis type) to
    /// checkData.ProjectItem. Each row's text comes from one of the private lookups below.
    /// </summary>
    public void SetCheckResultProject(CheckResultsData checkData, IConnectionSetup connectionSetup)
    {
      int key = 1;
      ProjectCheckResData codeItem = new ProjectCheckResData()
      {
        Name = (Resources.DesignCode),
        Item = (Resources.DesignCode),
        CheckContext = ProjectCheckResData.Context.Code,
        ItemInfo = this.GetCodeName(),
        Id = key++
      };
      // Id takes key before the post-increment, so the rows are stored under keys 2, 3 and 4 while
      // their Ids are 1, 2 and 3. The next two Add calls follow the same pattern.
      checkData.ProjectItem.Add(key, codeItem);
      ProjectCheckResData weldItem = new ProjectCheckResData()
      {
        Name = (Resources.WeldStressEvaluation),
        Item = (Resources.WeldStressEvaluation),
        CheckContext = ProjectCheckResData.Context.WeldModel,
        ItemInfo = this.GetWeldEvaluation(connectionSetup),
        Id = key++
      };
      checkData.ProjectItem.Add(key, weldItem);
      ProjectCheckResData analysisItem = new ProjectCheckResData()
      {
        Name = (Resources.Analysis),
        Item = (Resources.Analysis),
        CheckContext = ProjectCheckResData.Context.Nothing,
        ItemInfo = this.GetAnalysisType(),
        Id = key++
      };
      checkData.ProjectItem.Add(key, analysisItem);
    }

    /// <summary>
    /// Maps the header's analysis check type to its localized label. Any other value gives an empty
    /// string.
    /// </summary>
    private string GetAnalysisType()
    {
      switch (this.connectionWsData.HeaderData.AnalysisCheck)
      {
        case ConnectionHeaderData.AnalysisCheckType.eStiffness:
          return Resources.AnalysisType_Stiffness;
        case ConnectionHeaderData.AnalysisCheckType.eStress:
          return Resources.AnalysisType_StresStrain;
        case ConnectionHeaderData.AnalysisCheckType.eMaxCapacity:
          return Resources.AnalysisType_MaxCapacity;
        case ConnectionHeaderData.AnalysisCheckType.eTotalCapacity:
          return Resources.AnalysisType_TotalCapacity;
        default:
          return string.Empty;
      }
    }

    /// <summary>
    /// Maps the weld evaluation setting to display text. MaxForce and ForceResultant add the
    /// plastic-weld recommendation in parentheses on new lines. Any value not listed,
    /// LinearInterpolation among them, gives an empty string.
    /// </summary>
    private string GetWeldEvaluation(IConnectionSetup connectionSetup)
    {
      switch (connectionSetup.WeldEvaluationData)
      {
        case WeldEvaluation.PlasticRedistribution:
          return Resources.ApplyPlasticWeldElements;
        case WeldEvaluation.MaxForce:
          return Resources.MaxForceElement + "\n(" + Resources.ApplyPlasticWeldElements + "\n" + Resources.PlasticRecommended + ")";
        case WeldEvaluation.ForceResultant:
          return Resources.ForceResultant + "\n(" + Resources.ApplyPlasticWeldElements + "\n" + Resources.PlasticRecommended + ")";
        default:
          return string.Empty;
      }
    }

    /// <summary>
    /// Builds a short design-code label. For AISC, a subcode other than LRFD or ASD leaves the
    /// label empty. Every code not matched explicitly (CSA, AISC, AS 4100, SP16, CHN) falls through
    /// to "EN".
    /// </summary>
    private string GetCodeName()
    {
      string codeName = string.Empty;
      if (this.DesignCode == CodeType.cadCSA_S16_CAN_14)
        codeName = "CSA - S16";
      else if (this.DesignCode == CodeType.cadAISC_2010_US)
      {
        switch (this.DesignSubcode)
        {
          case AmericanSubcode.cas1_AISC_LRFD_US:
            codeName = "AISC - LRFD";
            break;
          case AmericanSubcode.cas2_AISC_ASD_US:
            codeName = "AISC - ASD";
            break;
        }
      }
      else
        codeName = this.DesignCode == CodeType.cadAS_4100_14_1998_AUS ? "AS - 4100" : (this.DesignCode != CodeType.cadEN_SP16 ? (this.DesignCode == CodeType.cadCHN ? "CHN" : "EN") : "SP16");
      return codeName;
    }

    /// <summary>
    /// Math.Min returns NaN if any input is NaN, so one NaN argument makes the result NaN.
    /// </summary>
    private double MinValue(double p1, double p2, double p3, double p4)
    {
      return Math.Min(Math.Min(Math.Min(p1, p2), p3), p4);
    }

    /// <summary>
    /// Math.Max likewise propagates NaN from any input.
    /// </summary>
    private double MaxValue(double p1, double p2, double p3, double p4)
    {
      return Math.Max(Math.Max(Math.Max(p1, p2), p3), p4);
    }

    /// <summary>
    /// Returns the smallest argument greater than 1, starting from max(p1, p2). For example, (0.5,
    /// 3, 2) starts at 3 and ends at 2. If no argument exceeds 1, the result is max(p1, p2), and p3
    /// then has no effect.
    /// </summary>
    private double MinimalValue(double p1, double p2, double p3)
    {
      double lowest = Math.Max(p1, p2);
      if (p1 > 1.0)
        lowest = Math.Min(lowest, p1);
      if (p2 > 1.0)
        lowest = Math.Min(lowest, p2);
      if (p3 > 1.0)
        lowest = Math.Min(lowest, p3);
      return lowest;
    }

    /// <summary>
    /// Same rule with a fourth value: for example, (0.4, 0.9, 1.5, 1.2) starts at 0.9, then 1.5 and
    /// 1.2 are both above 1 but not below 0.9, so 0.9 is returned.
    /// </summary>
    private double MinimalValue(double p1, double p2, double p3, double p4)
    {
      double lowest = Math.Max(p1, p2);
      if (p1 > 1.0)
        lowest = Math.Min(lowest, p1);
      if (p2 > 1.0)
        lowest = Math.Min(lowest, p2);
      if (p3 > 1.0)
        lowest = Math.Min(lowest, p3);
      if (p4 > 1.0)
        lowest = Math.Min(lowest, p4);
      return lowest;
    }

    /// <summary>
    /// Moves the results of every fastener in a timber bolt grid from checkData.Bolts into
    /// checkData.BoltCheckResDataTimbers. Only the listed fields are copied. The entry is removed
    /// from Bolts, so the later bolt summaries no longer see timber fasteners.
    /// </summary>
    public void SetCheckResultsBoltsTimber(CheckResultsData checkData, IDictionary<int, ConnectionCalcCase> calcCasesFiltered, IConnectionSetup connectionSetup)
    {
      foreach (IBoltGrid iboltGrid in this.ConnectionModel.ConnectorGrids.Values.OfType<IBoltGrid>())
      {
        if (AnalysisModelCreatorOperations.IsTimberGrid(iboltGrid))
        {
          foreach (IConnector fastener in iboltGrid.Fasteners)
          {
            IConnector bolt = fastener;
            BoltCheckResData boltCheckResData;
            // Fasteners that have no entry in Bolts are skipped and get no timber entry here.
            if (checkData.Bolts.TryGetValue(bolt.UniqueId, out boltCheckResData))
            {
              BoltCheckResDataTimber boltCheckResDataTimber1 = new BoltCheckResDataTimber()
              {
                Name = boltCheckResData.Name,
                BoltAssemblyName = boltCheckResData.BoltAssemblyName,
                LoadCaseId = boltCheckResData.LoadCaseId,
                LoadCase = boltCheckResData.LoadCase,
                BoltTensionForce = boltCheckResData.BoltTensionForce,
                BoltTensionResistance = boltCheckResData.BoltTensionResistance,
                NumberShearPlate = boltCheckResData.NumberShearPlate,
                BoltBearingResistance = boltCheckResData.BoltBearingResistance,
                BoltShearResistance = boltCheckResData.BoltShearResistance,
                BoltShearForces = boltCheckResData.BoltShearForces,
                BoltShearForce = boltCheckResData.BoltShearForce,
                ForcesAllLoadCases = boltCheckResData.ForcesAllLoadCases,
                CheckStatus = boltCheckResData.CheckStatus
              };
              checkData.BoltCheckResDataTimbers.Add(bolt.UniqueId, boltCheckResDataTimber1);
              checkData.Bolts.Remove(bolt.UniqueId);
            }
          }
        }
      }
    }

    /// <summary>
    /// For each filtered load case, reads per-bolt member forces from that case's result folder and
    /// builds a timber result for every fastener in a timber grid. The first case creates the
    /// entry. Later cases change it through BoltCheckResDataTimber.Copy only when their shear force
    /// is larger.
    /// </summary>
    public void SetCheckResultsBoltsTimberForces(CheckResultsData checkData, IDictionary<int, ConnectionCalcCase> calcCasesFiltered, IConnectionSetup connectionSetup)
    {
      foreach (KeyValuePair<int, ConnectionCalcCase> keyValuePair in (IEnumerable<KeyValuePair<int, ConnectionCalcCase>>) calcCasesFiltered)
      {
        ConnectionCalcCase connectionCalcCase = keyValuePair.Value;
        string str = keyValuePair.Value.Name;
        int key = keyValuePair.Key;
        string path;
        if (this.nasPaths.TryGetValue(key, out path))
        {
          // The analysis model reads results from its Directory, so this must be set to the case's
          // result folder before SolverStatus and the force reads.
          this.conItemFEM.AnalysisModel.Directory = Path.GetDirectoryName(path);
          AnalysisModel.ISolverStatus pnStatus;
          if (this.conItemFEM.AnalysisModel.SolverStatus(out pnStatus))
          {
            IDictionary<int, IList<float[]>> boltMemberForces = this.GetBoltMemberForces(this.conItemFEM.AnalysisModel);
            foreach (IBoltGrid iboltGrid in this.ConnectionModel.ConnectorGrids.Values.OfType<IBoltGrid>())
            {
              if (AnalysisModelCreatorOperations.IsTimberGrid(iboltGrid))
              {
                foreach (IConnector fastener in iboltGrid.Fasteners)
                {
                  BoltCheckResDataTimber boltCheckResDataTimber1 = this.GetBoltCheckResDataTimber(boltMemberForces, fastener, key, str, iboltGrid);
                  BoltCheckResDataTimber boltCheckResDataTimber2;
                  if (checkData.BoltCheckResDataTimbers.TryGetValue(fastener.UniqueId, out boltCheckResDataTimber2))
                  {
                    if (boltCheckResDataTimber2.BoltShearForce < boltCheckResDataTimber1.BoltShearForce)
                      BoltCheckResDataTimber.Copy(boltCheckResDataTimber1, boltCheckResDataTimber2);
                  }
                  else
                    checkData.BoltCheckResDataTimbers.Add(fastener.UniqueId, boltCheckResDataTimber1);
                }
              }
            }
          }
        }
      }
    }

    /// <summary>
    /// Builds one timber bolt result for one load case. If the bolt has no member forces, the
    /// object holds only an empty ForcesAllLoadCases dictionary, and its zero shear force does not
    /// replace a stored result in the caller.
    /// </summary>
    private BoltCheckResDataTimber GetBoltCheckResDataTimber(IDictionary<int, IList<float[]>> boltMemberForces, IConnector bolt, int loadCaseId, string loadCaseName, IBoltGrid grid)
    {
      BoltCheckResDataTimber boltCheckResDataTimber = new BoltCheckResDataTimber()
      {
        ForcesAllLoadCases = ((IDictionary<int, float[]>) new Dictionary<int, float[]>())
      };
      IList<float[]> floatArrayList;
      if (boltMemberForces.TryGetValue(bolt.UniqueId, out floatArrayList))
      {
        // The list holds one force array per shear plane; SteelPartInx selects which plane's array
        // supplies the tension force and the stored forces.
        int index = this.SteelPartInx(grid);
        float[] numArray = floatArrayList[index];
        boltCheckResDataTimber.Name = string.Format("{0}{1}", (object) ConnectionBasicConstants.BoltLabel, (object) ConnectionModelTools.MaskNodeId(bolt.UniqueId));
        boltCheckResDataTimber.BoltAssemblyName = bolt.Properties.BoltAssemblyName;
        boltCheckResDataTimber.LoadCase = loadCaseName;
        boltCheckResDataTimber.LoadCaseId = loadCaseId;
        boltCheckResDataTimber.CheckStatus = true;
        boltCheckResDataTimber.NumberShearPlate = floatArrayList.Count;
        boltCheckResDataTimber.ForcesAllLoadCases.Add(loadCaseId, numArray);
        boltCheckResDataTimber.BoltTensionForce = (double) numArray[0];
        boltCheckResDataTimber.BoltTensionForceLoadcase = loadCaseName;
        boltCheckResDataTimber.BoltTensionForceLoadcaseId = loadCaseId;
        boltCheckResDataTimber.BoltShearForce = (double) this.MaxResShearForce(floatArrayList);
        this.ResShearForceBearing(floatArrayList);
        this.SetDataShearPlanes(boltCheckResDataTimber, floatArrayList);
      }
      return boltCheckResDataTimber;
    }

    /// <summary>
    /// Adds one resistance info entry per distinct weld resistance. Welds whose equivalent stress
    /// resistance matches an existing entry within 10.0 (by IsEqual) are skipped. Only steel weld
    /// materials produce an entry.
    /// </summary>
    public void SetCheckResultsWeldsInfo(Dictionary<int, WeldCheckResDataInfo> weldCheckDatas, ICalculator connectionCalculator)
    {
      int num = 0;
      foreach (KeyValuePair<int, IWeld> keyValuePair in this.ConnectionModel.Welds)
      {
        if (keyValuePair.Value != null)
        {
          // num counts non-null welds. Each new entry is keyed by the running count of its weld,
          // so the keys are distinct but need not be consecutive.
          ++num;
          string name = ((IModelItem) keyValuePair.Value.Material).Name;
          double weldFu = ConnectionModelHelper.WeldFu(keyValuePair.Value);
          double weldEquivalentStressResistance = connectionCalculator.WeldEquivalentStressResistance(weldFu);
          if (!weldCheckDatas.Any<KeyValuePair<int, WeldCheckResDataInfo>>((Func<KeyValuePair<int, WeldCheckResDataInfo>, bool>) (wld => wld.Value.EquivalentStressResistance.IsEqual(weldEquivalentStressResistance, 10.0))))
          {
            WeldCheckResDataInfo resDataInfo = new WeldCheckResDataInfo();
            if (keyValuePair.Value.Material is IMatSteel)
            {
              resDataInfo.ItemName = ConnectionModelHelper.GetCriticalMaterialName(keyValuePair.Value);
              resDataInfo.SigmaPerpendicularResistance = connectionCalculator.WeldPerpendicularResistance(weldFu);
              resDataInfo.EquivalentStressResistance = weldEquivalentStressResistance;
              resDataInfo.BetaW = connectionCalculator.GetCorelationCoeff(weldFu);
              weldCheckDatas.Add(num, resDataInfo);
            }
          }
        }
      }
    }

    /// <summary>
    /// Maps each analysis-model node of a weld to the number of weld segments that meet there. An
    /// end point of a weld polyline adds 1 and an interior point adds 2. For example, points A, B,
    /// C give A=1, B=2, C=1, and a second weld starting at C raises C to 2.
    /// </summary>
    private IDictionary<int, double> WeldForceDivider(IAnalysisModel analysisModel, IConnectionModel ConnectionModel)
    {
      IDictionary<int, double> dictionary = (IDictionary<int, double>) new Dictionary<int, double>();
      foreach (KeyValuePair<int, IWeld> keyValuePair in ConnectionModel.Welds)
      {
        IList<IPoint3D> iPoint3DList;
        if (keyValuePair.Value != null && analysisModel.MapWeldPoints.TryGetValue(keyValuePair.Value.UniqueId, out iPoint3DList))
        {
          for (int index = 0; index < iPoint3DList.Count; ++index)
          {
            double num;
            int id = ((IModelItem) iPoint3DList[index]).Id;
            if (dictionary.TryGetValue(id, out num))
            {
              num = index != 0 && index != iPoint3DList.Count - 1 ? num + 2.0 : num + 1.0;
              dictionary[id] = num;
            }
            else
            {
              num = index == 0 || index == iPoint3DList.Count - 1 ? 1.0 : 2.0;
              dictionary.Add(id, num);
            }
          }
        }
      }
      return dictionary;
    }

    /// <summary>
    /// Elastic weld check over all filtered load cases. Weld–beam pairs, per-beam grouped check
    /// entries and node dividers are computed once. Then, for each case with a readable result,
    /// single welds are evaluated and, unless the setting is MaxForce, welds grouped on uncoiled or
    /// cold-formed beams are evaluated as summed forces. Butt-weld blanking and, for non-AISC
    /// codes, the status pass run after all cases.
    /// </summary>
    public void SetCheckResultsWeldsElastic(Dictionary<int, WeldCheckResData> weldCheckDatas, IDictionary<int, ConnectionCalcCase> calcCasesFiltered, ICalculator connectionCalculator, IConnectionSetup connectionSetup, ICalculatorFormulas calculatorFormulas)
    {
      IDictionary<IWeld, IConnectedBeam> weldBeamPairs = ConnectionModelHelper.GetWeldBeamPairs(this.ConnectionModel);
      IDictionary<IConnectedBeam, IDictionary<int, WeldCheckResData>> beamWeldChecks = this.CalculateWeldResistances(weldCheckDatas, weldBeamPairs, connectionCalculator, calculatorFormulas);
      IDictionary<int, double> weldForces = this.WeldForceDivider(this.conItemFEM.AnalysisModel, this.ConnectionModel);
      foreach (KeyValuePair<int, ConnectionCalcCase> calcCase in (IEnumerable<KeyValuePair<int, ConnectionCalcCase>>) calcCasesFiltered)
      {
        ConnectionCalcCase connectionCalcCase = calcCase.Value;
        string analysisCase = calcCase.Value.Name;
        int key = calcCase.Key;
        string path;
        if (this.NasPaths.TryGetValue(key, out path))
        {
          this.conItemFEM.AnalysisModel.Directory = Path.GetDirectoryName(path);
          AnalysisModel.ISolverStatus pnStatus;
          if (this.conItemFEM.AnalysisModel.SolverStatus(out pnStatus))
          {
            // Weld element forces are read per load case, keyed by weld UniqueId; the group stage
            // below reuses the same dictionary.
            IDictionary<int, IDictionary<int, float[]>> destWelds = this.conItemChecks.ReadWeldForces(this.conItemFEM.AnalysisModel, this.ConnectionModel);
            foreach (KeyValuePair<int, IWeld> welde in this.ConnectionModel.Welds)
            {
              if (welde.Value != null)
              {
                // Welds to rods use their own evaluation path and skip the plate-frame logic
                // below.
                if (ConnectionModelHelper.RodWelded(welde.Value))
                {
                  this.SetCheckResultsWeldsElasticRod(this.conItemFEM.AnalysisModel, welde.Value, destWelds, connectionCalculator, weldCheckDatas, analysisCase, key);
                }
                else
                {
                  IWeld weldIn = welde.Value;
                  // Only MPC welds are checked one by one. A weld that can be collected into a
                  // group on an averaged uncoiled beam is left to the group stage below.
                  if (weldIn.UseMPC)
                  {
                    if (!this.conItemChecks.CanCollect(weldIn, weldBeamPairs) || !this.conItemChecks.AverageUncoiled(connectionSetup, welde.Value, weldBeamPairs))
                    {
                      bool beamUncoiled = this.conItemChecks.BeamUncoiled(welde.Value, weldBeamPairs);
                      WeldCheckResData weldCheckResData;
                      if (this.WeldCheckDatasTryGetValue(weldCheckDatas, weldIn.UniqueId, out weldCheckResData))
                      {
                        Vector3D axisZ1 = ((weldIn.ConnectedParts[0] as IPlate).LCS as Matrix44).AxisZ;
                        Vector3D axisZ2 = ((weldIn.ConnectedParts[1] as IPlate).LCS as Matrix44).AxisZ;
                        // The angle between the two plate normals sets the rotation of the plus
                        // and minus frames. Parallel normals (angle 0) are treated as 90°, so the
                        // frames still split by ±45°.
                        double plateAngle = GeomOperation.GetAngle(axisZ1, axisZ2);
                        IPolyLine3D line1 = weldIn.Geometry.Line1;
                        if (plateAngle.IsEqual(0.0, 0.0001))
                          plateAngle = Math.PI / 2.0;
                        // Welds whose first line is shorter than 0.0001 are skipped, since no
                        // local frame can be built along them.
                        if (!(GeomOperation.GetLength(line1) < 0.0001))
                        {
                          IMatrix44 weldLcs1 = this.GetWeldLCS(line1, (weldIn.ConnectedParts[0] as IPlate).LCS);
                          IMatrix44 plusFrame = (IMatrix44) new Matrix44(weldLcs1);
                          IMatrix44 minusFrame = (IMatrix44) new Matrix44(weldLcs1);
                          if (plusFrame != null)
                          {
                            // The plus and minus frames are copies of the weld frame turned by
                            // plus and minus half the plate angle about its X axis, one for each
                            // side of the weld.
                            plusFrame.Rotate(plateAngle * 0.5, plusFrame.AxisX);
                            minusFrame.Rotate(-plateAngle * 0.5, minusFrame.AxisX);
                            IDictionary<int, float[]> weldElementForces;
                            if (destWelds.TryGetValue(welde.Value.UniqueId, out weldElementForces))
                            {
                              // LinearInterpolation and ForceResultant have their own actions.
                              // Every other setting, MaxForce and PlasticRedistribution included,
                              // goes to ForceMaximumAction.
                              if (connectionSetup.WeldEvaluationData == WeldEvaluation.LinearInterpolation)
                                this.LinearInterpolationAction(this.conItemFEM.AnalysisModel, destWelds, weldElementForces, weldForces, weldLcs1, plusFrame, minusFrame, connectionCalculator, weldIn, beamUncoiled, analysisCase, key, weldCheckResData);
                              else if (connectionSetup.WeldEvaluationData == WeldEvaluation.ForceResultant)
                                this.ForceAverageAction(this.conItemFEM.AnalysisModel, destWelds, weldElementForces, weldForces, weldLcs1, plusFrame, minusFrame, connectionCalculator, weldIn, beamUncoiled, analysisCase, key, weldCheckResData);
                              else
                                this.ForceMaximumAction(this.conItemFEM.AnalysisModel, destWelds, weldElementForces, weldForces, weldLcs1, plusFrame, minusFrame, connectionCalculator, weldIn, beamUncoiled, analysisCase, key, weldCheckResData);
                            }
                          }
                        }
                      }
                    }
                  }
                }
              }
            }
            if (connectionSetup.WeldEvaluationData != WeldEvaluation.MaxForce)
            {
              // Group stage: for each beam, its grouped weld check entries are evaluated from
              // summed element forces instead of weld by weld. Only uncoiled or cold-formed beams
              // are evaluated.
              foreach (KeyValuePair<IConnectedBeam, IDictionary<int, WeldCheckResData>> beamWelds in (IEnumerable<KeyValuePair<IConnectedBeam, IDictionary<int, WeldCheckResData>>>) beamWeldChecks)
              {
                foreach (KeyValuePair<int, WeldCheckResData> weldEntry in (IEnumerable<KeyValuePair<int, WeldCheckResData>>) beamWelds.Value)
                {
                  WeldCheckResData weldData = weldEntry.Value;
                  IConnectedBeam compoundPart = beamWelds.Key;
                  if (compoundPart.IsUncoiled || this.conItemChecks.IsColdFormed(compoundPart))
                  {
                    WeldSumaForce weldSumaForce1 = new WeldSumaForce();
                    WeldSumaForce weldSumaForce2 = new WeldSumaForce();
                    // Two sums are built over the same weld items, differing only in the last
                    // flag. The code below picks the governing one through SumaCriticall or
                    // GetWeldValues.
                    this.CreateSumaForce(weldSumaForce1, weldData.Items, destWelds, weldForces, false);
                    this.CreateSumaForce(weldSumaForce2, weldData.Items, destWelds, weldForces, true);
                    // The frames come from the first weld in the group. If none is found, the
                    // frames stay null, and the non-AISC branch then skips SetWeldForces.
                    int firstWeldId = weldData.Items.FirstOrDefault<int>();
                    IWeld weld = this.ConnectionModel.Welds.Values.Where<IWeld>((Func<IWeld, bool>) (dd => dd != null && dd.UniqueId == firstWeldId)).FirstOrDefault<IWeld>();
                    IMatrix44 rotatedFrame = (IMatrix44) null;
                    IMatrix44 weldFrame = (IMatrix44) null;
                    if (weld != null)
                    {
                      IPolyLine3D line1 = weld.Geometry.Line1;
                      rotatedFrame = this.GetWeldLCS(line1, (weld.ConnectedParts[0] as IPlate).LCS);
                      // weldFrame is copied before rotatedFrame is rotated. It therefore stays the
                      // unrotated weld frame, while only rotatedFrame is turned by half the plate
                      // angle.
                      weldFrame = (IMatrix44) new Matrix44(rotatedFrame);
                      Vector3D axisZ1 = ((weld.ConnectedParts[0] as IPlate).LCS as Matrix44).AxisZ;
                      Vector3D axisZ2 = ((weld.ConnectedParts[1] as IPlate).LCS as Matrix44).AxisZ;
                      double angle = GeomOperation.GetAngle(axisZ1, axisZ2);
                      if (angle.IsEqual(0.0, 0.0001))
                        angle = Math.PI / 2.0;
                      rotatedFrame.Rotate(angle * 0.5, rotatedFrame.AxisX);
                    }
                    if (this.DesignCode == CodeType.cadAISC_2010_US)
                    {
                      // When SumaCriticall returns false, the second sum becomes the governing one
                      // for the AISC check.
                      if (!this.SumaCriticall(connectionCalculator, weldSumaForce1, weldSumaForce2))
                        weldSumaForce1 = weldSumaForce2;
                      double weldThickness = this.GetWeldThickness(weld);
                      double weldLegSizeElastic = this.GetWeldLegSizeElastic(weld);
                      weldSumaForce1.CalcIntensity();
                      Vector3D forcePlus = new Vector3D(weldSumaForce1.ForcePlus.X, weldSumaForce1.ForcePlus.Y, weldSumaForce1.ForcePlus.Z);
                      Vector3D forceMinus = new Vector3D(weldSumaForce1.ForceMinus.X, weldSumaForce1.ForceMinus.Y, weldSumaForce1.ForceMinus.Z);
                      // Both sides are checked against the unrotated weld frame, each with its own
                      // side length.
                      bool plusSideGoverns = this.WeldResistanceForces(forcePlus, weldThickness, weldLegSizeElastic, weldSumaForce1.LengthPlus, weld.Material, connectionCalculator, weldData, weldFrame);
                      bool minusSideGoverns = this.WeldResistanceForces(forceMinus, weldThickness, weldLegSizeElastic, weldSumaForce1.LengthMinus, weld.Material, connectionCalculator, weldData, weldFrame);
                      // The non-short-circuit | makes both WeldResistanceForces calls run even if
                      // the plus side already returns true.
                      if (plusSideGoverns | minusSideGoverns)
                      {
                        weldData.DesignedThickness = weld.Size;
                        weldData.LegSize = weldLegSizeElastic;
                        weldData.Length = weldSumaForce1.LengthPlus + weldSumaForce1.LengthMinus;
                        weldData.LoadCase = analysisCase;
                        weldData.LoadCaseId = key;
                        this.SetWeldForces(weldData, weld, destWelds, weldFrame, rotatedFrame, weldForces, connectionCalculator, true);
                      }
                    }
                    else
                    {
                      double criticalValue = 0.0;
                      double sigmaPerpendicular = 0.0;
                      double taux = 0.0;
                      double tauy = 0.0;
                      double weldArea = 0.0;
                      this.GetWeldValues(connectionCalculator, weldSumaForce1, weldSumaForce2, ref criticalValue, ref sigmaPerpendicular, ref taux, ref tauy, ref weldArea);
                      // Non-AISC codes keep the load case with the largest equivalent stress; a
                      // new case must strictly exceed the stored value to replace it.
                      if (weldData.MaxEquivalentStress < criticalValue)
                      {
                        weldData.SigmaPerpendicular = sigmaPerpendicular;
                        weldData.MaxEquivalentStress = criticalValue;
                        weldData.LoadCase = analysisCase;
                        weldData.LoadCaseId = key;
                        weldData.Taux = taux;
                        weldData.Tauy = tauy;
                        weldData.WeldArea = weldArea;
                        if (rotatedFrame != null)
                        {
                          this.SetWeldForces(weldData, weld, destWelds, weldFrame, rotatedFrame, weldForces, connectionCalculator, true);
                          this.SetAverageValue(weldData, criticalValue);
                        }
                      }
                    }
                  }
                }
              }
            }
          }
        }
      }
      // Runs once after all load cases, so butt-weld results end up blanked whatever the case loop
      // wrote.
      this.SetButtWelds(weldCheckDatas);
      // AISC results skip the final WeldCheckStatus pass.
      if (this.DesignCode == CodeType.cadAISC_2010_US)
        return;
      this.WeldCheckStatus(weldCheckDatas, calcCasesFiltered, connectionSetup);
    }

    /// <summary>
    /// For welds whose WeldType2 has the partial-penetration transverse butt flag, sets all stress
    /// results to NaN and clears Form. Other weld entries are left untouched.
    /// </summary>
    private void SetButtWelds(Dictionary<int, WeldCheckResData> weldCheckDatas)
    {
      foreach (KeyValuePair<int, WeldCheckResData> weldCheckData in weldCheckDatas)
      {
        if (weldCheckData.Value.WeldType2.HasFlag((Enum) WeldTypeCode.bpt_Butt_PP_Transverse))
        {
          weldCheckData.Value.PlasticStrain = double.NaN;
          weldCheckData.Value.MaxEquivalentStress = double.NaN;
          weldCheckData.Value.SigmaPerpendicularResistance = double.NaN;
          weldCheckData.Value.SigmaPerpendicular = double.NaN;
          weldCheckData.Value.Taux = double.NaN;
          weldCheckData.Value.Tauy = double.NaN;
          weldCheckData.Value.UnityCheckStress = double.NaN;
          weldCheckData.Value.PlasticCapacity = double.NaN;
          weldCheckData.Value.Fn = double.NaN;
          weldCheckData.Value.Form = string.Empty;
        }
      }
    }
  }
}
