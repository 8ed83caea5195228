/*
 * Works out an effective-length factor k for one part of a system length from finite-element
 * results near the part's two ends. UpdateKFactorCalculate first picks the bending plane and a
 * sway flag, then loads internal forces and displacements for two combinations, one built from the
 * mass-source earthquake case and one from the acceleration-per-mass case. Each combination's end
 * moments and displacements, plus GetEI's stiffness at each end, go through FactorK. The two k
 * values are merged and capped by a configured limit. GetPrevNextIndex finds the run of member
 * sections around a position, bounded by sections where AreCodePropertiesDifferent reports a
 * change.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using CI.DataModel;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;

using GALVENO.Results;
using GALVENO.SWCCCheckData;

namespace GALVENO.Services.Common.ServiceOne
{
  public partial class SystemLengthProvider : ISystemLengthProvider
  {
    /// <summary>
    /// Writes the result into kk only when every step succeeds; any early return leaves the
    /// caller's kk unchanged.
    /// </summary>
    private void UpdateKFactorCalculate(ISystemLength1D sl, BucklingDirection Direction, int partInx, IMember1D begID, double BegPos, IMember1D endID, double EndPos, ref double kk, double sysLength)
    {
      FEMIdent id = new FEMIdent();
      float[] valueIntF = null, valueIntL = null, valueDefF = null, valueDefL = null;
      double Ma1, Fa1;
      double E1 = 0;
      double I1 = 0;
      double Mb1, Fb1;
      double E2 = 0;
      double I2 = 0;
      double k, kShift;
      double Ma1Temp, Fa1Temp, Mb1Temp, Fb1Temp;

      // Defaults are for the Z direction: axe 0 makes GetEI read I33, and component 5 is read from
      // the result arrays; direction Y switches to I22 and component 4.
      short axe = 0;
      int componentX = 5;

      IDesignOptionSteelData optionData = SteelDataProvider.GetDataForMember(this.serviceInputParam.Project, sl.MemberSection[partInx].MemberIndex);

      if (this.systemLengthProviderData == null)
        return;
      // The sway flag passed to FactorK comes from the global plane setting when bracing is
      // enabled or no member options exist, and otherwise from the member's own sway-bending
      // option for that plane.
      bool switchSuportsTypes = true;
      switchSuportsTypes = this.systemLengthProviderData.GetIncludeSlendernessXY();

      if (Direction == BucklingDirection.Y)
      {
        axe = 1;
        componentX = 4;

        if (optionData != null)
        {
          if (optionData.IsBracingEnabled)
          {
            switchSuportsTypes = this.systemLengthProviderData.GetIncludeSlendernessXZ();
          }
          else
          {
            switchSuportsTypes = optionData.IsSwayMaxBendingXZ;
          }

        }
        else
        {
          switchSuportsTypes = this.systemLengthProviderData.GetIncludeSlendernessXZ();
        }
      }
      else
      {
        if (optionData != null)
        {
          if (optionData.IsBracingEnabled)
          {
            switchSuportsTypes = this.systemLengthProviderData.GetIncludeSlendernessXY();
          }
          else
          {
            switchSuportsTypes = optionData.IsSwayMaxBendingXY;
          }
        }
        else
        {
          switchSuportsTypes = this.systemLengthProviderData.GetIncludeSlendernessXY();
        }
      }

      if (this.serviceInputParam.ServiceResults == null)
        return;
      // The offset of 0.00001 samples stiffness just inside each end of the part rather than on
      // the boundary.
      GetEI(begID, BegPos + 0.00001, ref E1, ref I1, axe);
      GetEI(endID, EndPos - 0.00001, ref E2, ref I2, axe);

      GALVENO.Results.ResultsSettings resultData1 = new ResultsSettings();

      GALVENO.Results.ResultsSettings resultData2 = new ResultsSettings();

      ISolverResultManager resAnalyzers = this.serviceInputParam.ServiceResults.GetResAnalyzerManager();
      if (resAnalyzers == null)
        return;

      IFemResultsProviderNew InternalResultManager = resAnalyzers.GetResultValues(this.serviceInputParam);

      IFemResultsProviderNew DisplacementResultManager = resAnalyzers.GetResultValues(this.serviceInputParam);

      IResultsStoragesDict storages = resAnalyzers.GetStorages();
      IResultsLocation ls = resAnalyzers.GetResultsLocation(TypeResults.TotalInternalForces);
      // TQF, time-history and modal results give no usable combinations, so no k is computed for
      // them.
      if (ls.SolverType == SolverType.TQF || ls.SolverType == SolverType.TimeHistory || ls.SolverType == SolverType.ModalAnalysis)
      {
        return;
      }

      IContainer<ILoadCase> loadCases = this.serviceInputParam.Project.StructuralModel.GetContainer<ILoadCase>();
      bool seismicFound = false;

      // A direct solve goes on only if an earthquake-calculated case with a mass-source or
      // acceleration-per-mass subtype exists.
      if (ls.SolverType == SolverType.Direct)
      {
        foreach (ILoadCase lc in loadCases)
        {
          if (lc.Type == LoadCaseType.EarthquakeCalculated)
            if (lc.SubType == LoadCaseSubType.MassSource || lc.SubType == LoadCaseSubType.AccelPerMass)
            {
              seismicFound = true;
              break;
            }
        }

        if (seismicFound == false)
          return;

        resultData1.SelectLoadCombi(LoadCombiSelection.All());
        resultData1.Components.InternalForces.SetResultsComponent(InternalForceDirection.F3L);
        resultData1.Components.SetResultsComponent(DeformationDirection.U3L);

        resultData2.SelectLoadCombi(LoadCombiSelection.All());
        resultData2.Components.InternalForces.SetResultsComponent(InternalForceDirection.F3L);
        resultData2.Components.SetResultsComponent(DeformationDirection.U3L);
      }
      if (ls.SolverType == SolverType.NewMark)
      {
        foreach (ILoadCase lc in loadCases)
        {
          if (lc.Type == LoadCaseType.EarthquakeCalculated)
          {
            seismicFound = true;
            break;
          }
        }

        if (seismicFound == false)
        {
          // Under Newmark, when no earthquake-calculated case exists, one case of each needed
          // subtype is created through the project's load-case factory.
          ILoadCase massSource = this.serviceInputParam.Project.LoadCaseFactory.CreateLoadCase();
          massSource.SetType(LoadCaseType.EarthquakeCalculated);
          massSource.SetSubType(LoadCaseSubType.MassSource);
          massSource.NotifyItemChanged();
          ILoadCase accelPerMass = this.serviceInputParam.Project.LoadCaseFactory.CreateLoadCase();
          accelPerMass.SetType(LoadCaseType.EarthquakeCalculated);
          accelPerMass.SetSubType(LoadCaseSubType.AccelPerMass);
          accelPerMass.NotifyItemChanged();
        }
      }
      resultData1.SetTypeResults(TypeResults.TotalInternalForces);
      resultData1.Elements.Add(begID);
      resultData1.Elements.Add(endID);

      InternalResultManager.Load(storages, resultData1, TypeResults.TotalInternalForces);

      resultData2.SetTypeResults(TypeResults.TotalDisplacements);
      resultData2.Elements.Add(begID);
      resultData2.Elements.Add(endID);
      DisplacementResultManager.Load(storages, resultData2, TypeResults.TotalDisplacements);

      // The same identifier is passed to every result query below.
      id = new FEMIdent(false, -1);

      ILoadCase maSourceLc = null;
      ILoadCase accPerMassLc = null;
      foreach (ILoadCase cl in loadCases)
      {
        if (cl.Type == LoadCaseType.EarthquakeCalculated && cl.SubType == LoadCaseSubType.MassSource)
          maSourceLc = cl;

        if (cl.Type == LoadCaseType.EarthquakeCalculated)
          if (cl.SubType == LoadCaseSubType.AccelPerMass)
            accPerMassLc = cl;
      }

      // The first combination tied to each earthquake case is used, so both lists must hold at
      // least one entry; comb2 belongs to acceleration-per-mass and comb to mass source.
      List<CombiDescription> comb01 = this.serviceInputParam.Project.GetCombiDescription().GetCombi(this.serviceInputParam.Project.StructuralModel, maSourceLc);
      List<CombiDescription> comb02 = this.serviceInputParam.Project.GetCombiDescription().GetCombi(this.serviceInputParam.Project.StructuralModel, accPerMassLc);
      CombiDescription comb = comb01[0];
      CombiDescription comb2 = comb02[0];

      // The four internal-force queries fill the begin and end arrays for both combinations;
      // despite their names, valueDefF and valueDefL hold end-of-part forces here and are refilled
      // with displacements further down.
      InternalResultManager.GetDataForOneFEMComponent(
        storages,
        resultData1,
        TypeResults.TotalInternalForces,
        begID,
        id,
        BegPos + 0.00001,
        ref comb2,
        ref valueIntF);
      InternalResultManager.GetDataForOneFEMComponent(
        storages,
        resultData1,
        TypeResults.TotalInternalForces,
        begID,
        id,
        BegPos + 0.00001,
        ref comb,
        ref valueIntL);
      // Clamping EndPos keeps the end query position, EndPos minus 0.00001, from going below zero.
      if (EndPos < 0.00001)
        EndPos = 0.00001;
      InternalResultManager.GetDataForOneFEMComponent(
        storages,
        resultData1,
        TypeResults.TotalInternalForces,
        endID,
        id,
        EndPos - 0.00001,
        ref comb2,
        ref valueDefF);
      InternalResultManager.GetDataForOneFEMComponent(
        storages,
        resultData1,
        TypeResults.TotalInternalForces,
        endID,
        id,
        EndPos - 0.00001,
        ref comb,
        ref valueDefL);

      if (valueIntF == null || valueDefF == null || valueIntL == null || valueDefL == null)
        return;

      // Moments are read first, because the same arrays are overwritten by the displacement
      // queries that follow.
      Ma1 = valueIntF[componentX];
      Ma1Temp = valueIntL[componentX];
      Mb1 = valueDefF[componentX];
      Mb1Temp = valueDefL[componentX];

      DisplacementResultManager.GetDataForOneFEMComponent(
      storages,
      resultData2,
      TypeResults.TotalDisplacements,
      begID,
      id,
      BegPos + 0.00001,
      ref comb2,
      ref valueIntF);
      if (valueIntF == null)
        return;
      DisplacementResultManager.GetDataForOneFEMComponent(
        storages,
        resultData2,
        TypeResults.TotalDisplacements,
        begID,
        id,
        BegPos + 0.00001,
        ref comb,
        ref valueIntL);
      if (valueIntL == null)
        return;
      DisplacementResultManager.GetDataForOneFEMComponent(
        storages,
        resultData2,
        TypeResults.TotalDisplacements,
        endID,
        id,
        EndPos - 0.00001,
        ref comb2,
        ref valueDefF);
      if (valueDefF == null)
        return;
      DisplacementResultManager.GetDataForOneFEMComponent(
        storages,
        resultData2,
        TypeResults.TotalDisplacements,
        endID,
        id,
        EndPos - 0.00001,
        ref comb,
        ref valueDefL);
      if (valueDefL == null)
        return;

      // The values named Fa1 and Fb1 come from the displacement results, at the same component
      // index as the moments.
      Fa1 = valueIntF[componentX];
      Fa1Temp = valueIntL[componentX];
      Fb1 = valueDefF[componentX];
      Fb1Temp = valueDefL[componentX];

      // k uses the acceleration-per-mass combination and kShift the mass-source one.
      FactorK(Ma1, Mb1, Fa1, Fb1, E1, E2, I1, I2, sysLength, switchSuportsTypes, out k);
      FactorK(Ma1Temp, Mb1Temp, Fa1Temp, Fb1Temp, E1, E2, I1, I2, sysLength, switchSuportsTypes, out kShift);

      // When both are below 1.5 the larger wins, otherwise the smaller: k=1.2, kShift=1.1 gives
      // 1.2, while k=2.0, kShift=1.3 gives 1.3.
      if (kShift < 1.5 && k < 1.5)
      {
        if (k > kShift)
          kShift = k;
      }
      else
      {
        if (k < kShift)
          kShift = k;
      }

      kk = kShift;

      if (kk > this.systemLengthProviderData.GetLimitForT1FactorK())
        kk = this.systemLengthProviderData.GetLimitForT1FactorK();

      return;
    }

    private void GetEI(IMember1D lBeam, double pos, ref double E, ref double I, short axe)
    {
      bool withDefBeh = false;

      GALVENO.StructModel.Libraries.CrossSection.ICrossSection lM = CrossSectionProvider.GetCrossSection(lBeam, pos, null, ref withDefBeh, null);

      if (lM == null)
      {
        // With no cross-section found, unit values keep the ratios in FactorK finite.
        I = 1;
        E = 1;
      }
      else
      {
        switch (axe)
        {
        case (short)0:
          I = lM.Properties.GetI33();
          break;
        case (short)1:
          I = lM.Properties.GetI22();
          break;
        }
        E = lM.GetComponents().ToList()[0].Material.E;
      }

    }

    /// <summary>
    /// Each end gets a ratio g = |M·L0 / (E·I·F)|, and k comes from closed-form sway or non-sway
    /// expressions. The return value is 1 only in the sway case where both ratios sit at the lower
    /// clamp, and 0 otherwise.
    /// </summary>
    private int FactorK(double Ma1, double Mb1, double Fa1, double Fb1, double E1, double E2, double I1, double I2, double L0, bool sway, out double k)
    {
      k = 0;
      double ga, gb, k1;
      double p = 9.869604401089358; //Math.Pi * Math.Pi

      // Moments below 1 in magnitude count as zero, which drives the ratio for that end to 0.
      if (Ma1.GetAbs() < 1)
      {
        Ma1 = 0;
      }

      if (Mb1.GetAbs() < 1)
      {
        Mb1 = 0;
      }

      // A near-zero denominator gives a ratio of 0 when the moment is zero and 1000 when it is
      // not; 1000 is then clamped to 100.
      if ((E1 * I1 * Fa1).GetAbs() > 0.0000000001)
        ga = (Ma1 * L0 / (E1 * I1 * Fa1)).GetAbs();
      else
      {
        if (Ma1 == 0)
          ga = 0;
        else
          ga = 1000;
      }

      if ((E2 * I2 * Fb1).GetAbs() > 0.0000000001)
        gb = (Mb1 * L0 / (E2 * I2 * Fb1)).GetAbs();
      else
      {
        if (Mb1 == 0)
          gb = 0;
        else
          gb = 1000;
      }

      // Swapping so that ga ≥ gb makes the result independent of which end is which.
      if (ga < gb)
      {
        double temp = ga;
        ga = gb;
        gb = temp;
      }

      // Clamping both ratios to the range 0.00001 to 100 keeps the sway formula free of division
      // by zero.
      if (ga < 0.00001)
        ga = 0.00001;

      if (gb < 0.00001)
        gb = 0.00001;

      if (ga > 100)
        ga = 100;
      if (gb > 100)
        gb = 100;

      // Sway example with ga=gb=1: k1 = (4+π²)/(2π²+8) = 0.5, so k = 0.5·√(π²/0.5+4) ≈ 2.44.
      if (sway)
      {
        k1 = (4 * ga * gb + p * ga) / (p * (ga + gb) + 8 * ga * gb);
        // When both ends hit the lower clamp, k is set to exactly 1 without evaluating the
        // formula.
        if (ga == 0.00001 && gb == 0.00001)
        {
          k = 1;
          return 1;
        }
        k = k1 * Math.Sqrt(p / (ga * k1) + 4);
      }
      else
      {
        // Non-sway example with ga=gb=1: (35·21·2)/(42·42) = 1470/1764 ≈ 0.83; as both ratios
        // approach 0.00001 the expression approaches 576/576 = 1.
        k = (ga * gb + 5 * ga + 5 * gb + 24) * (ga * gb + 4 * ga + 4 * gb + 12) * 2.0;
        k = k / ((2 * ga * gb + 11 * ga + 5 * gb + 24) * (2 * ga * gb + 5 * ga + 11 * gb + 24));
        if (ga >= 1000 && gb < 0.34)
          k = 0.7;
      }
      return 0;
    }

    /// <summary>
    /// Searches back from LIBPos and forward from LIBPos for sections whose code properties differ.
    /// Example: with 5 sections, LIBPos 2 and differences at indices 1 and 3, it gives begPartInx 1
    /// and endPartInx 4. If nothing is found, the defaults are 0 and Count−1.
    /// </summary>
    public bool GetPrevNextIndex(ISystemLength1D SL, int LIBPos, BucklingDirection _Direction, ref int begPartInx, ref int endPartInx)
    {
      // A position equal to Count is moved to the last section for the backward search; the
      // forward loop then runs zero times.
      int lp = LIBPos;
      if (lp == SL.MemberSection.Count)
        lp = LIBPos - 1;
      begPartInx = 0;
      endPartInx = SL.MemberSection.Count - 1;

      // The backward search includes the starting section itself, so a difference there sets
      // begPartInx to that index.
      for (int i = lp; i >= 0; i--)
      {
        if (AreCodePropertiesDifferent(SL.MemberSection[i].MemberIndex, _Direction))
        {
          begPartInx = i;
          break;
        }
      }

      int start = LIBPos;
      long end = SL.MemberSection.Count;
      for (int i = start; i < end; i++)
      {
        if (AreCodePropertiesDifferent(SL.MemberSection[i].MemberIndex, _Direction))
        {
          // The end index is one past the section where the difference was found.
          endPartInx = i + 1;
          break;
        }
      }

      // Always returns true; the outcome is carried only by the two ref indices.
      return true;
    }
  }
}
