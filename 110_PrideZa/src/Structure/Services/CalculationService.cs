/*
 * Runs the finite element analysis of a steel structure model and validates its connections, each
 * on a thread-pool task. CalculateInternal takes the four analysis models from the parameters or
 * creates them under the working directory, builds a MeshSetup from the mesh and design-code
 * settings, and runs the one Analyser step that the analysis type selects. A failed solver status
 * returns the models and status alone; success goes through CreateFemResults, which also spreads
 * integrated internal forces onto the 1D members of each design member. ValidateInternal runs
 * connection checks in a fixed order and prefixes the collected issues with the failing connection
 * point's name.
 */
using AnalysisModel;
using SyneLin.Common;
using SyneLin.Connections;
using SyneLin.Connections.Structure;
using SyneLin.Connections.Model;
using SyneLin.Connections.Commands;
using ConModeler.DataProviderService;
using CI.Geometry3D;
using CI.Geometry2D;
using GALVENO.StructModel.Structure;
using CI.Common.Extensions;
using CI.Common.Output;
using CI.Math;
using GALVENO.Results.Extensions;
using GALVENO.Services.CheckResults;
using ConModeler.ConnectionPlugIn.Service.Tools;
using PrideZa.Diagnostics;
using K2Carrier;
using K2Solver;
using MoreLinq;
using ResultsReader;
using ResultsProvider;
using CI.Common;
using GALVENO.Results;
using GALVENO.Results.Extendable;
using GALVENO.Results.Presenter;
using GALVENO.Services.CheckResults.Factories;
using GALVENO.StructModel.Loading;
using CI.Wrapper;
using PrideZa.Structure.Util;
using SyneLin.Connections.NonConformity;
using GALVENO.Services.NonConformity;
using CI.StructuralElements;
using PrideZa.ConnectionChecks;
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using UnitRepository;
using CI.CheckResultStorage;
using Unity;
using System.Windows;
using CI.Common.CheckMember;
using CI.Diagnostics;
using CI.Geometry3D.Extensions;
using CI.Geometry3D.Ifc4;
using CI.Loading;
using GALVENO.Results.Basic;
using PrideZa.Structure.Results;
using PrideZa.License;
using GALVENO.Services.PluginBase;
using GALVENO.Services.ResultsStorage;
using MaterialProperties;
using ReinforcedConcrete;
using CI.DataModel;
using GALVENO.Services.Common;

using GALVENO.Results.Calculation;
using PrideZa.Structure.Services.CalculationSettings;

namespace PrideZa.Structure.Services
{
  public class CalculationService : ICalculationService
  {
    /// <summary>
    /// Holds no state, so one instance can serve concurrent calls as long as each call gets its own
    /// parameters.
    /// </summary>
    public CalculationService()
    {
    }

    /// <summary>
    /// Runs CalculateInternal on a thread-pool task; any exception thrown during the analysis
    /// surfaces when the returned task is awaited.
    /// </summary>
    public Task<FemResults> CalculateAsync(ICalculationParameters parameters)
    {
      return Task.Run(() => CalculateInternal(parameters));
    }

    /// <summary>
    /// The task's result is null when no connection produced an issue, not an empty collection.
    /// </summary>
    public Task<INonConformityIssues> ValidateAsync(ICalculationParameters parameters)
    {
      return Task.Run(() => ValidateInternal(parameters));
    }

    private static FemResults CalculateInternal(ICalculationParameters parameters)
    {
      // The cast yields null when Model is not an ISteelStructureModel, and that null is passed on
      // to the Analyser and to the force integration.
      ISteelStructureModel steelStructure = parameters.Model as ISteelStructureModel;

      // Each model is taken from the parameters when set; otherwise a K2 model is created on a
      // path: the working directory itself for the main model, and its "Imported", "Linear" and
      // "Nla" subfolders for the others.
      AnalysisModel.IAnalysisModel analysisModel = parameters.AnalysisModel ?? AnalysisModelK2.GetInstance(parameters.WorkingDir);
      AnalysisModel.IAnalysisModel amImported = parameters.AnalysisModelImported ?? AnalysisModelK2.GetInstance(System.IO.Path.Combine(parameters.WorkingDir, "Imported"));
      AnalysisModel.IAnalysisModel analysisModelFrame = parameters.AnalysisModelFrame ?? AnalysisModelK2.GetInstance(System.IO.Path.Combine(parameters.WorkingDir, "Linear"));
      AnalysisModel.IAnalysisModel analysisModelFrameNla = parameters.AnalysisModelFrameNLA ?? AnalysisModelK2.GetInstance(System.IO.Path.Combine(parameters.WorkingDir, "Nla"));
            
      bool importedLinResults = false;
      // Only the main model's maps are cleared before the run; the frame and imported models are
      // used as they come.
      analysisModel.ClearMaps();
      // The member list and the NasPaths dictionaries start empty and are handed to the Analyser;
      // the same objects are later placed in FemResults, so whatever the run adds to them is what
      // the results expose.
      var structMembers2D = new List<GALVENO.StructModel.Structure.IMember2D>();
      NasPaths nasPaths = new NasPaths
      {
        MnaNasDirectories = new Dictionary<int, string>(),
        LbaNasDirectories = new Dictionary<int, string>(),
        GmniaNasDirectories = new Dictionary<int, string>(),
        FrameLinNasDirectories = new Dictionary<int, string>(),
        FrameNlaNasDirectories = new Dictionary<int, string>(),
        FrameGmniaNasDirectories = new Dictionary<int, string>(),
        ImportedNasDirectories = new Dictionary<int, string>(),
      };

      // Built before the Analyser because it is a constructor argument; this requires
      // CalculationSettings and its Mesh and Code to be set.
      MeshSetup meshSetup = CreateMeshSetup(parameters);

      using (Analyser analysis = new Analyser(steelStructure, analysisModel, analysisModelFrame , analysisModelFrameNla, parameters, structMembers2D, nasPaths, meshSetup))
      {
        // An analysis type missing from this switch calls no run step, so the outcome rests on
        // whatever SolverStatus the Analyser holds without a run.
        switch (parameters.AnalysisType)
        {
          case SolverAnalysisType.CHECK:
            analysis.RunPlasticity();
            break;
          case SolverAnalysisType.CBFEM_BUCKLING:
            analysis.RunBuckling();
            break;
          case SolverAnalysisType.CBFEM_GEOM:
            analysis.RunGeomNonlinearity();
            break;
          case SolverAnalysisType.FRAME:
            // Currently we prefer to only work with imported button since other forces can be calculated in concrete detailing
            if (analysis.ImportAvailable())
            {
              // This flag is set only on the import branch and is passed through to
              // FemResults.ImportedLinResults so consumers know the linear results came from the
              // imported model.
              importedLinResults = true;
              // The imported model is amImported, which falls back to its own model when the
              // caller supplies none.
              analysis.RunImportLIN(amImported);
            }
            else
              analysis.RunFrameLIN();
            break;
          case SolverAnalysisType.NLA:
            analysis.RunFrameNLA();
            break;
          case SolverAnalysisType.LBA:
            analysis.RunFrameLBA();
            break;
          case SolverAnalysisType.GMNIA:
            analysis.RunFrameGMNIA();
            break;
        }

        // A null status counts as failure. Returning from inside the using block still disposes
        // the Analyser, and the partial result carries no results data, 2D members or integrated
        // forces.
        if (analysis.SolverStatus == null || !analysis.SolverStatus.Result)
        {
          return new FemResults
          {
            SolverStatus = analysis.SolverStatus
            , LoadCaseName = analysis.LoadCaseName
            , AnalysisModel = analysisModel
            ,AnalysisModelFrame = analysisModelFrame
            ,AnalysisModelFrameNLA = analysisModelFrameNla
            ,AnalysisModelImported = amImported
          };
        }

        return CreateFemResults(steelStructure,analysisModel, amImported, analysisModelFrame, analysisModelFrameNla, structMembers2D, nasPaths, importedLinResults);
      }
    }

    /// <summary>
    /// Public and static, so results can be assembled from models and NAS directories without
    /// running an analysis. The status is a new default SolverStatus, not the Analyser's, and the
    /// integrated forces are computed from the MNA directories only.
    /// </summary>
    public static FemResults CreateFemResults(ISteelStructureModel steelStructure, IAnalysisModel analysisModel,
      IAnalysisModel amImported, IAnalysisModel analysisModelFrame, IAnalysisModel analysisModelFrameNLA,
      IList<IMember2D> structMembers2D,NasPaths nasPaths, bool importedLinResults)
    {
      IResultsData resultsData;
      ISolverResultManager solverManager;
      // Both objects are created fresh for each call and stored together so the results data and
      // its solver manager stay paired.
      ResultsTools.CreateResultsData(out resultsData, out solverManager);

      return new FemResults
      {
        SolverStatus = new SolverStatus(),
        AnalysisModel = analysisModel,
        AnalysisModelImported = amImported,
        AnalysisModelFrame = analysisModelFrame,
        AnalysisModelFrameNLA = analysisModelFrameNLA,
        ResultsData = resultsData,
        SolverManager = solverManager,
        StructMembers2D = structMembers2D,
        MnaNasDirectories = nasPaths.MnaNasDirectories,
        LbaNasDirectories = nasPaths.LbaNasDirectories,
        GmniaNasDirectories = nasPaths.GmniaNasDirectories,
        FrameLinNasDirectories = nasPaths.FrameLinNasDirectories,
        ImpNasDirectories = nasPaths.ImportedNasDirectories,
        FrameNlaNasDirectories = nasPaths.FrameNlaNasDirectories,
        FrameGmniaNasDirectories = nasPaths.FrameGmniaNasDirectories,
        IntegratedInternalForces = IntegrateInternalForces(steelStructure, analysisModel, nasPaths.MnaNasDirectories),
        ImportedLinResults = importedLinResults
      };
    }


    /// <summary>
    /// For each load case the calculator returns, the matching CI load case is found by Id, and for
    /// each beam the design member in the substructure is found by Id. Its 1D members are laid end
    /// to end to get start positions along the design member. Each force goes to the last member
    /// starting at or before its position and is shifted to that member's local position. Example:
    /// members of length 2.0 and 3.0 start at 0 and 2.0; a force at 2.5 goes to the second member
    /// at 0.5, and one at 2.0 goes to the second member at 0.
    /// </summary>
    internal static IList<ICheckResult1DKey> IntegrateInternalForces(ISteelStructureModel steelStructure,
      IAnalysisModel analysisModel, IDictionary<int, string> nasDirectories)
    {
      var result = new List<ICheckResult1DKey>();
      foreach (LoadCaseInternalForces lcforces in InternalForcesIntegrationCalculator
        .Calculate(steelStructure, analysisModel, nasDirectories))
      {
        // find corresponding CI load case
        ILoadCase ciLoadCase = steelStructure.Loading.LoadCases.Find(l => l.Id == lcforces.ID);

        // Load cases the calculator reports that have no CI counterpart are skipped without
        // notice.
        if (ciLoadCase != null)
        {
          foreach (BeamInternalForces beamForces in lcforces.BeamInternalForces)
          {
            // If several substructure members share the design member Id, only the first is used;
            // none found means the beam's forces are dropped.
            IMemberInSubstructureModel memberInSubstructureModelCluster = steelStructure.Geometry.MembersInSubstructure
              .FirstOrDefault(m => m.DesignMember.DesignMember.Id == beamForces.ID);

            if (memberInSubstructureModelCluster != null)
            {
              IDesignMember designMemberCluster = memberInSubstructureModelCluster.DesignMember.DesignMember;

              // extract 1d members from sub tree and calculate their start position XY
              List<Tuple<double, IMember1D>> memberStartPositions =
                new List<Tuple<double, IMember1D>>(designMemberCluster.Members.Count);

              var member1DsFromDesign = new Dictionary<int, IMember1D>();
              double startPosXY = 0;
              // Items that are not IMember1D add no length, so the following members start where
              // the previous 1D member ended. Dictionary.Add throws if two 1D members share an Id.
              for (int i = 0, cnt = designMemberCluster.Members.Count; i < cnt; i++)
              {
                if (designMemberCluster.Members[i] is IMember1D mc)
                {
                  memberStartPositions.Add(new Tuple<double, IMember1D>(startPosXY, mc));
                  startPosXY += GeomOperation.GetLength(mc.Geometry);
                  member1DsFromDesign.Add(mc.Id, mc);
                }
              }

              // distribute internal forces to 1d members of the design member based on start positions
              var forces = new Dictionary<int, List<InternalForcePosition>>();
              foreach (InternalForcePosition intForce in beamForces.InternalForces)
              {
                // find position of pos.Position
                Tuple<double, IMember1D> pos = null;
                // Scanning from the end finds the last start not greater than the position; this
                // relies on the start positions ascending, which holds because lengths are added
                // in order.
                for (int i = memberStartPositions.Count - 1; i >= 0; i--)
                {
                  Tuple<double, IMember1D> val = memberStartPositions[i];
                  if (val.Item1 <= intForce.Position)
                  {
                    pos = val;
                    break;
                  }
                }

                // pos stays null for a position below 0 or when the design member has no 1D
                // members, and that force is discarded.
                if (pos != null)
                {
                  // Forces are grouped per 1D member Id, so a member that receives no force gets
                  // no result key.
                  if (!forces.TryGetValue(pos.Item2.Id, out List<InternalForcePosition> member1dForcesPos))
                  {
                    member1dForcesPos = new List<InternalForcePosition>();
                    forces.Add(pos.Item2.Id, member1dForcesPos);
                  }

                  // pos("start position of CBFEM member") + relative position("0,1") == absolute position("XY")
                  InternalForcePosition forceP = new InternalForcePosition(intForce.InternalForce, (intForce.Position - pos.Item1));
                  member1dForcesPos.Add(forceP);
                }
              }

              // Create IntegratedInternalForces and CheckResultKey for 1d member
              foreach (KeyValuePair<int, List<InternalForcePosition>> member1dForces in forces)
              {
                // One integrated result and one key are produced per 1D member per load case, in
                // the dictionary's enumeration order.
                IntegratedInternalForces res = new IntegratedInternalForces
                {
                  InternalForces = member1dForces.Value,
                  CalculatorId = InternalForcesIntegrationCalculator.CalculatorID
                };
                                
                // The lookup cannot miss, because every key in forces came from a member that was
                // also added to member1DsFromDesign.
                ICheckResult1DKey key = CheckResultStorageFactory.CreateResultKey(member1DsFromDesign[member1dForces.Key], ciLoadCase, InternalForcesIntegrationCalculator.CalculatorID);
                key.Results.Add(res);

                result.Add(key);
              }
            }
          }
        }
      }

      return result;
    }
    
    /// <summary>
    /// Mixes values read from the mesh settings with fixed constants; ElementSize and MinSize are
    /// both taken from MinSize.
    /// </summary>
    private static MeshSetup CreateMeshSetup(ICalculationParameters connParam)
    {
      IMeshSettings meshSetting = connParam.CalculationSettings.Mesh;

      MeshSetup ms = new MeshSetup
      {
        AddBoreHoles =                   true,  //BoreHoles have no support in new settings
        AnalysisCheck =                  0,
        AnchorLengthForStiffness =       meshSetting.AnchorLengthForStiffness,
        ApplyGeneralDiagram =            false, //ApplyGeneralDiagram have no support in new settings
        ApplyPlasticWeldElements =       true, //ApplyPlasticWeldElements have no support in new settings
        BarDiv =                         5,
        BaseMetal =                      false,
        DesignCode =                     0,
        DesignSubcode =                  0,
        Divtoloned =                     0.000001,
        ElementSize =                    meshSetting.MinSize,
        FactorPreloadBolt =              meshSetting.FactorPreloadBolt,
        LimitStrain =                    meshSetting.LimitStrain,
        MaxSize =                        meshSetting.MaxSize,
        Mdiv =                           meshSetting.Mdiv,
        MeshMultiplier =                 1.0,
        MinSize =                        meshSetting.MinSize,
        NumEdgeElement =                 meshSetting.NumEdgeElement,
        NumEdgeElementRhs =              meshSetting.NumEdgeElementRhs,
        NumFemElem1D =                   3,
        NumFemElem1DVariable =           5,
        NumberIterations =               meshSetting.NumberIterations,
        PlateThicknessBoltCoeff =        0.5,
        PlateThicknessWeldCoeff =        0.5,
        RigidBP =                        false,
        RhsDivision =                    meshSetting.RhsDivision,
        RodDiv =                         3,
        ShearGapSize =                   1.0,
        SizeRefinement =                 2.0,
        StopAtLimitStrain =              meshSetting.StopAtLimitStrain,
        StageAnalysis =                  meshSetting.StageAnalysis,
        WeldEccFactor =                  0,
        WeldEpsFactor =                  0.8,
        WeldRefFactor =                  1,

        FireAnalysis =                   connParam.CalculationSettings.IsFireAnalysis,
        Nep =                            meshSetting.Nep
      };

      // Applied after the general values so the code-specific fields are layered on top of the
      // shared setup.
      SetCodeDependentValues(connParam.CalculationSettings.Code, ms);

      return ms;
    }

    /// <summary>
    /// The friction coefficient is copied for every code; the other fields depend on the first
    /// interface the settings object matches, in case order. Example for EN with GammaM2 1.25:
    /// FilletWelds becomes 0.8 and SafeFactor 1.25. CHN and unmatched codes leave FilletWelds at
    /// the MeshSetup default.
    /// </summary>
    private static void SetCodeDependentValues(ICodeSettings code, MeshSetup ms)
    {
      ms.FrictionCoefficientPbolt = code.FrictionCoefficientPbolt;

      switch (code)
      {
        case ICodeSettingsEN codeSettings:
          {
            ms.FilletWelds = 1.0 / codeSettings.GammaM2;
            ms.SafeFactor = codeSettings.GammaM2;
            break;
          }
        case ICodeSettingsAISC codeSettings:
          {
            ms.FilletWelds = codeSettings.FilletWelds_LRFD;
            break;
          }
        case ICodeSettingsAS codeSettings:
          {
            ms.FilletWelds = codeSettings.Weld_Fiw;
            break;
          }
        case ICodeSettingsCHN _:
          {
            break;
          }
        case ICodeSettingsCISC codeSettings:
          {
            ms.FilletWelds = codeSettings.Weld_Fiw;
            break;
          }
        // SP settings leave FilletWelds unset and instead fill the service factor and the two
        // enum-derived integer codes.
        case ICodeSettingsSP codeSettings:
          {
            ms.ServiceFactor = codeSettings.Structural_Fi;
            ms.WeldingType = (int)codeSettings.WeldingType;
            ms.PboltLoadType = (int)codeSettings.PreloadedBoltsLoadType;
            break;
          }
        default:
          {
            break;
          }

      }
    }

    /// <summary>
    /// Maps each plate's UniqueId to a display name; plates on connected beams get "-" and the beam
    /// name appended, while free parts keep the bare name. Dictionary.Add throws if a UniqueId
    /// occurs twice across beams and parts.
    /// </summary>
    private static IDictionary<int, string> PlatesNames(IConnectionModel connectionModel)
    {
      IDictionary<int, string> platesNames = new Dictionary<int, string>();

      foreach (KeyValuePair<int, IConnectedBeam> connectedBeam in connectionModel.Beams)
      {
        foreach (KeyValuePair<int, IPlate> plateItem in connectedBeam.Value.Plates)
        {
          string name = ConnectedBeamTools.GetPlateName(plateItem.Value) + "-" + connectedBeam.Value.Name;
          platesNames.Add(plateItem.Value.UniqueId, name);
        }
      }

      foreach (IPlate plate in connectionModel.Parts.Values)
      {
        string name = ConnectedBeamTools.GetPlateName(plate);
        platesNames.Add(plate.UniqueId, name);
      }

      return platesNames;
    }


    /// <summary>
    /// Requires Model to be an ISteelStructureModel, since Geometry is read from the cast directly.
    /// </summary>
    private static INonConformityIssues ValidateInternal(ICalculationParameters parameters)
    {
      INonConformityIssues nonConformity = new NonConformityIssues();

      IConnectionModel problemConnectionModel = null;
      foreach (IConnInSubstructModel connectionModel in (parameters.Model as ISteelStructureModel).Geometry.Connections)
      {
        // The plate names are built before any check so the grid and contact-plane checks can name
        // the plates they report.
        IDictionary<int, string> plateNamesDict = PlatesNames(connectionModel);

        // The seven checks run in a fixed order, and the first one that fails stops both the
        // remaining checks and the remaining connections, recording that connection for the
        // message prefix.
        if (!ConnectionModelChecker.CheckConnectionParts(connectionModel, nonConformity))
        {
          problemConnectionModel = connectionModel;
          break;
        }

        if (!ConnectionModelChecker.CheckConnectionGrids(connectionModel, null, plateNamesDict, nonConformity))
        {
          problemConnectionModel = connectionModel;
          break;
        }

        if (!ConnectionModelChecker.CheckMaterialProperty(connectionModel, nonConformity))
        {
          problemConnectionModel = connectionModel;
          break;
        }

        if (!ConnectionModelChecker.CheckContactPlanes(connectionModel, nonConformity, plateNamesDict))
        {
          problemConnectionModel = connectionModel;
          break;
        }

        if (!ConnectionModelChecker.CheckPlateProperty(connectionModel, nonConformity))
        {
          problemConnectionModel = connectionModel;
          break;
        }

        if (!ConnectionModelChecker.CheckWeldDuplicity(connectionModel, null, nonConformity))
        {
          problemConnectionModel = connectionModel;
          break;
        }

        if (!ConnectionModelChecker.CheckConcreteContact(connectionModel, null, nonConformity))
        {
          problemConnectionModel = connectionModel;
          break;
        }
      }

      // The null-conditional makes a null issue list compare as false, which leads to the null
      // return.
      if (nonConformity.NonConformity?.Count > 0)
      {
        // Only connection-model issues get the prefix. Example: a connection point named "C1"
        // turns a description "X" into "C1: X".
        if (problemConnectionModel is IConnInSubstructModel problemConnectionModelClust)
        {
          string genericErrorInfo = ((IModelItem)problemConnectionModelClust.ConnectionPoint).Name + ": ";

          foreach (INonConformityIssue item in nonConformity.NonConformity)
          {
            if (item is IConnectionModelNonconformity conn)
            {
              conn.NonConformityDescription = genericErrorInfo + conn.NonConformityDescription;
            }
          }
        }

        return nonConformity;
      }

      // Null signals that no issue was collected, which callers of ValidateAsync must test for.
      return null;
    }
  }
}
