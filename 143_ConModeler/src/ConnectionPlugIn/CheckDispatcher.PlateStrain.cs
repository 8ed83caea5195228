/*
 * Collects per-plate strain check results from finite element output into PlateCheckResData
 * records. The records live in a caller-owned dictionary keyed by plate UniqueId and are reused
 * across load cases. SetCheckResultsStrainPlate and SetCheckResultsStrainPlateUncoiled create a
 * record the first time a plate is seen, then fold each load case's maxima into it through
 * SetPlateCheckResData, which keeps the governing load case. CapacityAdaptation changes only
 * records that already exist, so it has effect only after a plate has been recorded.
 * SetCheckResultsStrainInfo then condenses the records into distinct material info entries and
 * renames materials to keep those entries apart.
 */
using System;
using System.Linq;
using System.Windows;
using System.Collections.Generic;
using SyneLin.Connections.Model;
using GALVENO.Results;
using CI.DataModel;
using GALVENO.StructModel.Libraries.Material.American;
using static GALVENO.Extension;
using SyneLin.WsLibCssService;
using CI.SteelSetup;
using CI.SteelSetup.American;
using GALVENO.Services.Setup.Steel;
using GALVENO.Services.Setup.Steel.American;
using GALVENO.StructModel.Libraries.Material.IND;
using GALVENO.Services.Setup.Steel.IND;
using GALVENO.StructModel.Libraries.Material;
using AnalysisModelCreatorConnection;

namespace ConModeler.ConnectionPlugIn
{
  public partial class CheckDispatcher
  {
    /// <summary>
    /// CapacityAdaptation
    /// </summary>
    /// <param name="plateCheckDatas"></param>
    /// <param name="plateData"></param>
    /// <param name="dz"></param>
    /// <param name="cb"></param>
    private void CapacityAdaptation(Dictionary<int, PlateCheckResData> plateCheckDatas, IPlate plateData, Tuple<IPlate, DissipativeZoneSetting> dz, AnalysisModelCreatorConnection.ICodeBridge cb)
    {
      PlateCheckResData plateCheckResData;
      // Nothing happens without a dissipative zone setting or before the plate has a record, so
      // this must follow the call that created the record.
      if (dz != null && plateCheckDatas.TryGetValue(plateData.UniqueId, out plateCheckResData))
      {
        // The " *" marker is appended only once; a name already ending in '*' is left as is, so
        // repeated calls over load cases do not stack markers.
        if (!plateCheckResData.MaterialName[plateCheckResData.MaterialName.Length - 1].Equals('*'))
          plateCheckResData.MaterialName += " *";

        // The overstrength factor comes from the code bridge for this material and zone setting;
        // for example Fy 355 with gammaov 1.25 stores MaterialFyGammaOv 443.75.
        double gammaov = cb.CapacityCoefficient(plateData.Material, true, dz.Item2);
        double materialFy = AnalysisModelCreatorOperations.GetMaterialFy(plateData.Material, plateData.Thickness);
        double materialDesignFy = AnalysisModelCreatorOperations.GetMaterialFyDesignRUS(plateData.Material, plateData.Thickness);

        plateCheckResData.MaterialFy = materialFy;
        plateCheckResData.Gammaov = gammaov;
        // The hardening factor depends on the zone's StrainHardeningFactor and on whether
        // hardening is applied at all.
        plateCheckResData.Gammash = cb.SeismicHardening(plateData.Material, dz.Item2.StrainHardeningFactor, dz.Item2.ApplyStrainHardening);
        plateCheckResData.MaterialFyGammaOv = materialFy * gammaov;
        // The dissipative flag is what later makes SetCheckResultsStrainInfo use Fy times gammaov
        // instead of phi or omega.
        plateCheckResData.IsDissipativeItem = true;
        plateCheckResData.CheckStatus = true;
      }
    }

    private void SetCheckResultsStrainPlateUncoiled(IConnectedBeam beam, string loadCaseName, int loadCaseId, SolverK2Files resFiles, Dictionary<int, PlateCheckResData> plateCheckDatas, double limitPlasticStrain)
    {
      // All plates of the beam share one record, keyed by the first plate's id, and every plate id
      // is listed in Items.
      var plateData = beam.Plates.Values.FirstOrDefault();
      PlateCheckResData plateCheckResData;
      if (!plateCheckDatas.TryGetValue(plateData.UniqueId, out plateCheckResData))
      {
        plateCheckResData = new PlateCheckResData();
        plateCheckResData.LimitPlasticStrain = limitPlasticStrain;
        plateCheckResData.Name = beam.Name;
        plateCheckResData.Id = plateData.UniqueId;
        plateCheckResData.Thickness = plateData.Thickness;
        plateCheckResData.MaterialName = plateData.Material.Name;
        // Design yield is taken with a factor of 1.0 here, whereas SetCheckResultsStrainPlate
        // passes the IND gammaM0.
        plateCheckResData.MaterialDesignFy = AnalysisModelCreatorOperations.GetMaterialDesignFy(plateData.Material, 1.0);
        plateCheckResData.MaterialFy = AnalysisModelCreatorOperations.GetMaterialFy(plateData.Material, plateData.Thickness);
        plateCheckResData.MaterialFu = AnalysisModelCreatorOperations.GetMaterialFu(plateData.Material, plateData.Thickness);

        // The record is added only on first encounter, and later load cases reuse it.
        plateCheckDatas.Add(plateData.UniqueId, plateCheckResData);
        foreach (var item in beam.Plates)
        {
          plateCheckResData.Items.Add(item.Value.UniqueId);
        }
      }

      // Each plate is read separately, but all values fold into the one shared record, so it ends
      // with the governing values over every plate and load case.
      foreach (var item in beam.Plates)
      {
        float maxStress = 0, maxStrain = 0;
        resFiles.GetMaxCriteriaValues(conItemFEM.AnalysisModel, item.Value.UniqueId, ref maxStress, ref maxStrain);
        SetPlateCheckResData(loadCaseName, loadCaseId, maxStress, maxStrain, plateCheckResData, limitPlasticStrain);
      }

    }

    private void SetCheckResultsStrainPlate(IPlate plateData, double flangeThickness, string plateName, string loadCaseName, int loadCaseId, SolverK2Files resFiles, Dictionary<int, PlateCheckResData> plateCheckDatas, double limitPlasticStrain)
    {
      // Timber plates get no strain record at all.
      if (plateData.Material is GALVENO.StructModel.Libraries.Material.IMatTimber)
        return;
      PlateCheckResData plateCheckResData;
      if (!plateCheckDatas.TryGetValue(plateData.UniqueId, out plateCheckResData))
      {
        plateCheckResData = new PlateCheckResData();
        plateCheckResData.LimitPlasticStrain = limitPlasticStrain;
        plateCheckResData.Name = plateName;
        plateCheckResData.Id = plateData.UniqueId;
        plateCheckResData.Thickness = plateData.Thickness;
        plateCheckResData.MaterialName = plateData.Material.Name;
        // For American design a given flange thickness, rather than the plate thickness, selects
        // the thickness-dependent Fy and Fu.
        double matThickness = MaterialThickness(plateData.Thickness, flangeThickness);
        // gammaM0 is read only when the steel setup is the IND kind; any other setup passes 1.0.
        double gammaM0 = (connectionSetup.SteelSetup as ISteelSetupIND)?.GammaM0 ?? 1.0;
        plateCheckResData.MaterialDesignFy = AnalysisModelCreatorOperations.GetMaterialDesignFy(plateData.Material, gammaM0);
        plateCheckResData.MaterialFy = AnalysisModelCreatorOperations.GetMaterialFy(plateData.Material, matThickness);
        plateCheckResData.MaterialFu = AnalysisModelCreatorOperations.GetMaterialFu(plateData.Material, matThickness);
        plateCheckResData.MaterialFyGammaOv = plateCheckResData.MaterialFy * plateCheckResData.Gammash;
        // For IND steel the product is divided by gammaM0; for example 250 with gammaM0 1.1 gives
        // about 227.3.
        if (plateData.Material is IMatSteelIND )
          plateCheckResData.MaterialFyGammaOv = plateCheckResData.MaterialFyGammaOv/ gammaM0;
        plateCheckDatas.Add(plateData.UniqueId, plateCheckResData);
      }
      
      // GetMaxCriteriaValues overwrites these zero starting values with the plate's maxima from
      // the results of conItemFEM's analysis model.
      float maxStress = 0, maxStrain = 0;
      resFiles.GetMaxCriteriaValues(conItemFEM.AnalysisModel, plateData.UniqueId, ref maxStress, ref maxStrain);

      SetPlateCheckResData(loadCaseName, loadCaseId, maxStress, maxStrain, plateCheckResData, limitPlasticStrain);
    }

    private double MaterialThickness(double thickness, double flangeThickness)
    {
      // The 0.0001 cutoff treats a zero flange thickness as absent. With American design and
      // thickness 20, a flange of 0 returns 20 and a flange of 25 returns 25.
      if (DesignCode == CodeType.AmericanDesign && flangeThickness > 0.0001)
        return flangeThickness;

      return thickness;
    }

    /// <summary>
    /// SetPlateCheckResData
    /// </summary>
    /// <param name="loadCaseName"></param>
    /// <param name="loadCaseId"></param>
    /// <param name="maxStrain"></param>
    /// <param name="maxStress"></param>
    /// <param name="plateCheckResData"></param>
    private void SetPlateCheckResData(string loadCaseName, int loadCaseId, double maxStrain, double maxStress, PlateCheckResData plateCheckResData, double limitStrain)
    {
      // A strictly larger maxStrain replaces the stored values and load case and resets the status
      // to passing, then fails it if above the limit; for example limit 0.05, stored 0.01, new
      // 0.06 updates the record and fails.
      if(plateCheckResData.MaxStrain < maxStrain)
      {
        plateCheckResData.MaxStrain = maxStrain;
        plateCheckResData.MaxStress = maxStress;
        plateCheckResData.LoadCase = loadCaseName;
        plateCheckResData.LoadCaseId = loadCaseId;
        plateCheckResData.CheckStatus = true;

        if (plateCheckResData.MaxStrain > limitStrain)
          plateCheckResData.CheckStatus = false;
      }
      else if(plateCheckResData.MaxStrain.IsEqual(0.0 , 1e-10) && maxStrain.IsEqual(0.0, 1e-10) && plateCheckResData.MaxStress <= maxStress)
      {
        // When both the stored and new strain are zero within 1e-10, stress decides the governing
        // load case instead, and ties go to the later call, so elastic plates still report their
        // worst case.
        plateCheckResData.MaxStrain = maxStrain;
        plateCheckResData.MaxStress = maxStress;
        plateCheckResData.LoadCase = loadCaseName;
        plateCheckResData.LoadCaseId = loadCaseId;
        plateCheckResData.CheckStatus = true;
      }
      // LimitCheckStatus is recomputed on every call and is true only while the stored max strain
      // stays within 0.0001 of zero.
      plateCheckResData.LimitCheckStatus = plateCheckResData.MaxStrain.IsEqual(0, 0.0001);
    }

    public void SetCheckResultsStrainInfo(Dictionary<int, PlateCheckResData> plateCheckDatas, Dictionary<int, PlateCheckResDataInfo> plateCheckInfoDatas, double limitPlasticStrain)
    {
      // One counter serves all materials in this call, so suffixes run 1, 2, 3 no matter which
      // base name repeats.
      int uniqCount = 1;

      foreach (var item in plateCheckDatas)
      {
        PlateCheckResDataInfo plateCheckResDataInfo = new PlateCheckResDataInfo();
        plateCheckResDataInfo.OriginName = item.Value.MaterialName; //Set OriginName
        plateCheckResDataInfo.Name = item.Value.MaterialName; //Set Name
        plateCheckResDataInfo.MaterialFy = item.Value.MaterialFy;
        plateCheckResDataInfo.MaterialFu = item.Value.MaterialFu;
        plateCheckResDataInfo.LimitPlasticStrain = limitPlasticStrain;
        plateCheckResDataInfo.Gammaov = item.Value.Gammaov;
        plateCheckResDataInfo.Gammash = item.Value.Gammash;

        // Resistance-adjusted Fy is set only for an AISC steel setup; with any other setup
        // MaterialFyFEM and ResSafetyFactor are not set.
        var connectionSetupAISC = connectionSetup.SteelSetup as ISteelSetupAISC;
        if (connectionSetupAISC != null)
        {
          if (item.Value.IsDissipativeItem)
          {
            plateCheckResDataInfo.MaterialFyFEM = item.Value.MaterialFy * item.Value.Gammaov;
            plateCheckResDataInfo.Gammash = item.Value.Gammash;

            plateCheckResDataInfo.IsDissipativeItem = true;
          }
          else if(DesignSubcode == AmericanSubcode.LRFD || DesignSubcode == AmericanSubcode.AdoptedLRFD)
          {
            plateCheckResDataInfo.ResSafetyFactor = connectionSetupAISC.MaterialFy_Phi;
            // LRFD multiplies by phi, for example 345 × 0.9 = 310.5; other subcodes divide by
            // omega, for example 345 / 1.67 ≈ 206.6.
            plateCheckResDataInfo.MaterialFyFEM = item.Value.MaterialFy * connectionSetupAISC.MaterialFy_Phi;
          }
          else
          {
            plateCheckResDataInfo.ResSafetyFactor = connectionSetupAISC.MaterialFy_Omega;
            plateCheckResDataInfo.MaterialFyFEM = item.Value.MaterialFy / connectionSetupAISC.MaterialFy_Omega;
          }
            
        }

        if (plateCheckInfoDatas.Any())
        {
          // PlateCheckResDataInfo.Equals decides sameness. When an equal entry already exists, no
          // entry is added and the plate record takes that entry's name instead.
          if (!Contains(plateCheckInfoDatas, plateCheckResDataInfo))
          {
            // A new entry whose name clashes gets a numbered suffix. The plate record's
            // MaterialName is renamed too, so plates and entries stay matched by name.
            if (plateCheckInfoDatas.Any(p => p.Value.Name.Equals(item.Value.MaterialName)))
              item.Value.MaterialName += string.Format(" - {0}", uniqCount++);

            plateCheckResDataInfo.Name = item.Value.MaterialName;
            // Entries are keyed by the id of the plate record that first introduced them.
            plateCheckInfoDatas.Add(item.Key, plateCheckResDataInfo);
          }
          else
            item.Value.MaterialName = plateCheckInfoDatas.First(p => p.Value.Equals(plateCheckResDataInfo)).Value.Name;
        }
        else
          plateCheckInfoDatas.Add(item.Key, plateCheckResDataInfo);
      }
    }
    
    /// <summary>
    /// A linear scan that compares each stored entry with Equals.
    /// </summary>
    private bool Contains(Dictionary<int, PlateCheckResDataInfo> plateCheckInfoDatas, PlateCheckResDataInfo plateCheckResDataInfo)
    {
      foreach (var item in plateCheckInfoDatas)
      {
        if(item.Value.Equals(plateCheckResDataInfo))
          return true;
      }
      return false;
    }

    public static void ReactionResultant(AnalysisModel.IAnalysisModel analysisModel, ref float[] vecr)
    {
      // Each call uses its own result reader, which opens the reaction files before AllReactions
      // fills vecr by reference and closes them afterwards.
      GALVENO.Results.SolverK2Files resFiles = new GALVENO.Results.SolverK2Files();
      resFiles.OpenReactionFiles(analysisModel);
      resFiles.AllReactions(ref vecr, analysisModel);
      resFiles.CloseReactionFiles();
    }

  }
}
