/*
 * Builds one PBush20 bolt element for the analysis model from a connector's cross-section and its
 * bolt grid. CreateBoltModel reads areas, strength and lengths from the cross-section and
 * substitutes a fixed default set when the area is near zero. It then fills a BoltData record that
 * feeds the shear and tension calls, and configures the element step by step: steel bolt
 * properties, coupling stiffness, tension/shear elasticity, hardening, prescribed tension, zone,
 * element type and ID. The two elasticity inputs come from closed-form expressions when the
 * cross-section has a positive yield strength. Otherwise they come from two parallel lookups keyed
 * on the first word of the cross-section name.
 */
namespace AnalysisModelCreator
{
  using System;
  using System.Linq;
  using AnalysisModel;
  using CI.DataModel;
  using CI.Geometry3D;
  using CI.StructuralElements;
  using SyneLin.Connections;
  using SyneLin.Connections.Data;
  using SyneLin.Connections.Model;
  using SyneLin.ConnectionCalculator;
  using PrideZa.ConnectionBasicTypes;
  using PrideZa.Diagnostics;

  /// <summary>
  /// The primary class for Analysis model creation
  /// </summary>
  public partial class ConnectionAnalysisDispatch : StructuralAnalysisDispatch
  {
    /// <summary>
    /// Creates a PBush20 bolt object.
    /// </summary>
    /// <param name="boltIndex">Bolt index</param>
    /// <param name="connector">Connector</param>
    /// <param name="boltGrid">Bolt grid</param>
    /// <param name="d0">d0</param>
    /// <param name="l20">l20</param>
    /// <returns>The bolt</returns>
    private IPBush20 CreateBoltModel(int boltIndex, IConnector connector, IBoltGrid boltGrid, double d0, double l20)
    {
      // Each missing input is reported through the logger with its own message code.
      if (connector == null)
      {
        this.logger.LogError("Toro001: Connector has not been set", null);
      }

      if (connector.CrossSection == null)
      {
        this.logger.LogError("Toro002: Cross section area was not set", null);
      }

      if (boltGrid == null)
      {
        this.logger.LogError("Toro003: BoltGrid was not set", null);
      }

      if (this.codeBridge == null)
      {
        this.logger.LogError("Toro004: internal error - clientUIFacade was not set", null);
      }

      double area = connector.CrossSection.Area;
      double area_also = connector.CrossSection.TensileArea;
      double area_shear = connector.CrossSection.UltimateStrength;
      double DBoltLen = boltGrid.SteelBoltLength;
      bool countedWithNuts = boltGrid.BoltApproximationLengthWithHeadAndNuts;

      // An area below 1e-8 gets a fixed substitute: with d = 0.014, area = π·0.014² ≈ 6.158e-4,
      // the tensile area takes the same value and area_shear becomes 0.8e9.
      if (area < 1e-8)
      {
        double d = 14.0E-03;
        area = Math.PI * d * d;
        area_also = area;
        area_shear = 0.8e9;
      }

      BoltData boltData = this.GetBoltData(connector, boltGrid, false, false);

      BoltWithPretension.GetBoltStiffnessAndResistanceFromData(boltData, connector);
      // Code settings and connection setup are copied onto boltData here, before boltData is
      // passed to the shear-resistance and prescribed-tension calls below.
      boltData.CodeSettings = this.connectionModel.CodeSettings;
      boltData.ConnectionSetup = this.connectionModel.ConnectionSetup;

      double boltElasticModulus = 210e+9;
      double l1eb = connector.CrossSection.ConnectorLength;
      double l2eb = connector.CrossSection.ThreadLength;
      // The third length is the connector length less 0.001, so it is always 0.001 shorter than
      // l1eb.
      double deltal1e = l1eb - 0.001;
      double d1 = connector.CrossSection.ShaftDiameter;
      // The second diameter argument is twice the cross-section's ActiveThreadedArea.
      double d2 = connector.CrossSection.ActiveThreadedArea * 2.0;
      double steelResistance = DBoltLen;
      double steelBufferStiffness = 0.0;
      IPBush20 bolt = new PBush20();
      bolt.SetSteelBolt(new SteelBoltProperties(boltElasticModulus, l1eb, l2eb, deltal1e, d1, d2, steelResistance, steelBufferStiffness, area, area_also));
      // Coupling stiffness is area_shear times the tensile area; with the fallback values that is
      // 0.8e9 · 6.158e-4 ≈ 4.93e5.
      bolt.SetCouplingStiffness(area_shear * area_also);
      // Spacing is one thousandth of the bolt's own length, so it must be set after SetSteelBolt
      // has given the bolt its geometry.
      bolt.SetBoltSpacingForMaxDisplacement(bolt.GetLength() * 0.001);
      double ts = this.CalculateSlipFactor(connector);
      double dt = this.CalculateStiffnessRatio(connector);

      double ss = BoltWithPretension.GetBoltShearResistance(this.codeBridge, boltData);
      // For interaction shear the resistance is scaled by 0.999, so 100000 becomes 99900; tension
      // gets the same scaling below.
      if (boltGrid.ShearType == BoltShearType.Interaction)
      {
        ss *= 0.999;
      }

      // Slip factor, stiffness ratio and shear resistance are combined here into the element's
      // tension and shear elasticity.
      this.SetTensionAndShearElasticity(bolt, ts, dt, ss);
      bolt.SetForceAtDisplacementOrRotationZero(0);
      bolt.SetElasticityForZeroDisplacementOrRotation(bolt.GetLength() * 1e-05);
      bolt.SetHardening(new HardeningProperties(boltElasticModulus, l1eb, area_shear, l20, d0));
      BoltWithPretension.GetQForShearInteraction(this.codeBridge, boltData, l20, d0);
      // countedWithNuts carries the grid's choice of whether the approximate length includes head
      // and nuts into the prescribed tension.
      double rt = BoltWithPretension.GetPrescribedForceInTension(this.codeBridge, countedWithNuts, boltData);
      if (boltGrid.ShearType == BoltShearType.Interaction)
      {
        rt *= 0.999;
      }

      bolt.SetBoltTensionTransportationDistribution(bolt.GetReferenceLength() * 0.001);
      bolt.SetBoltTensionPrescribedStress(rt);
      // The deformation-to-reference length ratio is tripled for the displacement limit; a ratio
      // of 0.002 gives 0.006.
      double ratio = bolt.GetDeformationLength() / bolt.GetReferenceLength();
      bolt.SetMaxDisplacementRatio(3 * ratio);
      // The zone is nonzero only for interaction shear, where it takes the code bridge's SS curve
      // type.
      bolt.SetZone(this.SelectShearFactor(boltGrid.ShearType == BoltShearType.Interaction));
      bolt.SetElementType(this.codeBridge.GetBoltElementType());
      bolt.SetID(boltIndex);
      return bolt;
    }

    /// <summary>
    /// Selects the shear factor.
    /// </summary>
    /// <param name="isFrictionSlipBolt">Flag isFrictionSlipBolt</param>
    /// <returns>double</returns>
    private double SelectShearFactor(bool isFrictionSlipBolt)
    {
      // The curve type returned by the code bridge is cast to double; any other shear type yields
      // 0.
      if (isFrictionSlipBolt)
      {
        return (double)this.codeBridge.GetSSCurveType();
      }

      return 0;
    }

    /// <summary>
    /// Calculates the slip factor.
    /// </summary>
    /// <param name="connector">The connector.</param>
    /// <returns>double.</returns>
    private double CalculateSlipFactor(IConnector connector)
    {
      // The closed form is used only when yield strength exceeds 1e-4; otherwise the factor comes
      // from the connector name.
      if (connector.CrossSection.YieldStrength > 0.0001)
      {
        double As = 0.25 * connector.CrossSection.YieldStrength;
        double Ni_Rk = connector.CrossSection.UltimateStrength;
        double Eb = connector.CrossSection.ElasticModulus;
        double DbolLen = connector.CrossSection.Length;
        // The denominator expands to As·L − Eb. In double arithmetic an equality of the two gives
        // infinity or NaN rather than an exception.
        double ts = (Ni_Rk - Eb) / ((As - (Eb / DbolLen)) * DbolLen);
        return ts;
      }

      // Without a usable yield strength, the value is looked up from the first word of the
      // cross-section name.
      return this.ParseThreadFactor(connector);
    }

    /// <summary>
    /// Calculates the stiffness ratio.
    /// </summary>
    /// <param name="connector">The connector.</param>
    /// <returns>double.</returns>
    private double CalculateStiffnessRatio(IConnector connector)
    {
      // Uses the same yield-strength threshold as CalculateSlipFactor, so both values come either
      // from formulas or from name lookups.
      if (connector.CrossSection.YieldStrength > 0.0001)
      {
        double fyb = connector.CrossSection.YieldStrength;
        double Eb = connector.CrossSection.ElasticModulus;
        double DbolLen = connector.CrossSection.Length;
        // For fyb = 640e6, L = 0.1 and Eb = 210e9: 0.25·640e6 = 160e6, times 0.1 = 16e6, divided
        // by 210e9 ≈ 7.62e-5.
        double dt = (0.25 * fyb) * DbolLen / Eb;
        return dt;
      }

      // The name-based fallback returns values on a different scale from the formula above; it
      // defaults to 8 rather than a small fraction.
      return this.ParseBoltDiameter(connector);
    }

    /// <summary>
    /// Parses the thread factor from the connector name.
    /// </summary>
    /// <param name="connector">The connector</param>
    /// <returns>The thread factor</returns>
    private double ParseThreadFactor(IConnector connector)
    {
      // Only the part before the first space is matched when the name has more than one word; a
      // single-word name is used whole.
      string[] splitted = connector.CrossSection.Name.Split(' ');
      string connectorType = connector.CrossSection.Name;
      if (splitted.Count() > 1)
      {
        connectorType = splitted[0];
      }

      // 0.030 is returned whenever no branch below matches, including tokens whose length is not 3
      // to 7.
      double dt = 0.030;
      if (connectorType != null)
      {
        // Matching is nested: first the token length, then one character position, then a
        // substring test; all three must agree to change the value.
        switch (connectorType.Length)
        {
          case 4:
            // Tokens of length 4 and 5 branch on their third character.
            switch (connectorType[2])
            {
              case '0':
                if (connectorType.Contains("4.6"))
                {
                  dt = 0.011;
                }

                break;
              case '2':
                if (connectorType.Contains("4.8"))
                {
                  dt = 0.030;
                }

                break;
              case '9':
                if (connectorType.Contains("5.6"))
                {
                  dt = 0.026;
                }

                break;
              case '.':
                if (connectorType.Contains("6.8"))
                {
                  dt = 0.026;
                }

                break;
            }

            break;
          case 5:
            switch (connectorType[2])
            {
              case '0':
                if (connectorType.Contains("8.8"))
                {
                  dt = 0.011;
                }

                break;
              case '2':
                if (connectorType.Contains("9.8"))
                {
                  dt = 0.030;
                }

                break;
              case '9':
                if (connectorType.Contains("M10.9"))
                {
                  dt = 0.026;
                }

                break;
            }

            break;
          case 3:
            // Three-character tokens branch on their first character instead.
            switch (connectorType[0])
            {
              case '4':
                // Either of two substrings selects the same value in this branch.
                if (connectorType.Contains("8.8") || connectorType.Contains("8.9"))
                {
                  dt = 0.011;
                }

                break;
              case '5':
                // The "10.6" test runs before "10.9", so a token containing both would take 0.020.
                if (connectorType.Contains("10.6"))
                {
                  dt = 0.020;
                }
                else if (connectorType.Contains("10.9"))
                {
                  dt = 0.021;
                }

                break;
              case '6':
                if (connectorType.Contains("12.1"))
                {
                  dt = 0.032;
                }

                break;
              case '8':
                if (connectorType.Contains("15.6"))
                {
                  dt = 0.030;
                }

                break;
            }

            break;
          case 6:
            // Tokens of length 6 and 7 branch on their second character.
            switch (connectorType[1])
            {
              case '4':
                if (connectorType.Contains("12.8"))
                {
                  dt = 0.011;
                }

                break;
              case '5':
                if (connectorType.Contains("17.2"))
                {
                  dt = 0.021;
                }

                break;
            }

            break;
          case 7:
            switch (connectorType[1])
            {
              case '4':
                if (connectorType.Contains("19.2"))
                {
                  dt = 0.011;
                }

                break;
              case '5':
                if (connectorType.Contains("26.5"))
                {
                  dt = 0.021;
                }

                break;
            }

            break;
        }
      }

      return dt;
    }

    /// <summary>
    /// Parses the bolt diameter from the connector name.
    /// </summary>
    /// <param name="connector">The connector.</param>
    /// <returns>The diameter.</returns>
    private double ParseBoltDiameter(IConnector connector)
    {
      // Uses the same first-word extraction as ParseThreadFactor, so a given name reaches the same
      // branch in both lookups.
      string[] splitted = connector.CrossSection.Name.Split(' ');
      string connectorDesignation = connector.CrossSection.Name;
      if (splitted.Count() > 1)
      {
        connectorDesignation = splitted[0];
      }

      // The default is 8 when no branch matches.
      double ts = 8;
      if (connectorDesignation != null)
      {
        // The branch structure, character positions and substring tests repeat ParseThreadFactor
        // exactly; only the assigned values differ, so a change to one table's keys needs the same
        // change in the other.
        switch (connectorDesignation.Length)
        {
          case 4:
            switch (connectorDesignation[2])
            {
              case '0':
                if (connectorDesignation.Contains("4.6"))
                {
                  ts = 21.6;
                }

                break;
              case '2':
                if (connectorDesignation.Contains("4.8"))
                {
                  ts = 9.5;
                }

                break;
              case '9':
                if (connectorDesignation.Contains("5.6"))
                {
                  ts = 5;
                }

                break;
              case '.':
                if (connectorDesignation.Contains("6.8"))
                {
                  ts = 5;
                }

                break;
            }

            break;
          case 5:
            switch (connectorDesignation[2])
            {
              case '0':
                if (connectorDesignation.Contains("8.8"))
                {
                  ts = 21.6;
                }

                break;
              case '2':
                if (connectorDesignation.Contains("9.8"))
                {
                  ts = 9.5;
                }

                break;
              case '9':
                if (connectorDesignation.Contains("M10.9"))
                {
                  ts = 5;
                }

                break;
            }

            break;
          case 3:
            switch (connectorDesignation[0])
            {
              case '4':
                if (connectorDesignation.Contains("8.8") || connectorDesignation.Contains("8.9"))
                {
                  ts = 21.6;
                }

                break;
              case '5':
                // As in the thread-factor table, "10.6" is tested before "10.9" for tokens
                // starting with '5'.
                if (connectorDesignation.Contains("10.6"))
                {
                  ts = 35;
                }
                else if (connectorDesignation.Contains("10.9"))
                {
                  ts = 12.5;
                }

                break;
              case '6':
                if (connectorDesignation.Contains("12.1"))
                {
                  ts = 8.8;
                }

                break;
              case '8':
                if (connectorDesignation.Contains("15.6"))
                {
                  ts = 9.5;
                }

                break;
            }

            break;
          case 6:
            switch (connectorDesignation[1])
            {
              case '4':
                if (connectorDesignation.Contains("12.8"))
                {
                  ts = 21.6;
                }

                break;
              case '5':
                if (connectorDesignation.Contains("17.2"))
                {
                  ts = 12.5;
                }

                break;
            }

            break;
          case 7:
            switch (connectorDesignation[1])
            {
              case '4':
                if (connectorDesignation.Contains("19.2"))
                {
                  ts = 21.6;
                }

                break;
              case '5':
                if (connectorDesignation.Contains("26.5"))
                {
                  ts = 12.5;
                }

                break;
            }

            break;
        }
      }

      // This value reaches CreateBoltModel as the stiffness ratio through CalculateStiffnessRatio.
      return ts;
    }
  }
}
