namespace SyneLin.Connections.Param
{
  /// <summary>
  /// Connector (bolt, anchor) properties held as plain values; a script context hands out an
  /// empty one for a name it does not know, and the caller fills it.
  /// </summary>
  public class ConnectorProperties : SyneLin.Connections.Model.IConnectorProperties
  {
    public string BoltAssemblyName { get; set; }

    public string GradeName { get; set; }

    public double Diameter { get; set; }

    public double DiameterDesign { get; set; }

    public double BoreHole { get; set; }

    public double HoleDiameter { get; set; }

    public double DiameterHoleMin { get; set; }

    public double DiameterHoleMax { get; set; }

    public double WasherDiameter { get; set; }

    public double SizeFactor { get; set; }

    public double SlottedHoleAngle { get; set; }

    public double ConnectorTensileArea { get; set; }

    public double ConnectorGrossArea { get; set; }

    public double A { get; set; }

    public double E { get; set; }

    public double StressYield { get; set; }

    public double StressUltimate { get; set; }

    public double fu => StressUltimate;

    public double fy => StressYield;

    public double StressHardening { get; set; }

    public double StrainUltimate { get; set; }

    public double MatElongationA { get; set; }

    public double WasherThickness { get; set; }

    public bool WasherAtHeat { get; set; }

    public bool WasherAtNut { get; set; }

    public double HeadDiameter { get; set; }

    public double HeadThickness { get; set; }

    public double NutDiameter { get; set; }

    public double NutThickness { get; set; }
  }
}
