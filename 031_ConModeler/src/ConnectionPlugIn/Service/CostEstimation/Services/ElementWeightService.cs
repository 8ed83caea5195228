/*
 * Computes steel weights by multiplying a volume by the density constant 7850. Plates use outline
 * area times thickness, bolts use shank, head, nut and washer volumes, and welds use an assumed
 * cross-section area times weld line length. The methods hold no state.
 */
using CI.Geometry2D;
using CI.Geometry2D.Characteristics;
using CI.Geometry3D;
using SyneLin.Connections.Model;
using System;

namespace ConModeler.ConnectionPlugIn.Service.CostEstimation.Services
{
  public class ElementWeightService : IElementWeightService
  {
    private const double steelDensity = 7850.0;

    public ElementWeightService()
    {
    }

    public bool CalculateSteelPlateWeight(IPlate plate, out double weight)
    {
      weight = 0.0;
      IPolyLine2D polyline = GeomOperation.ConvertTo2D(plate.LCS, plate.Geometry.Outline);
      if (polyline == null)
        return false;
      try
      {
        IRegion2D shape = new Region2D(polyline);
        double num = new Region2DCharacteristics().Calculate(shape).A;
        // For example, an area of 0.5 and a thickness of 0.01 give 0.5 × 0.01 × 7850 = 39.25.
        weight = num * plate.Thickness * steelDensity;
      }
      catch (Exception)
      {
        return false;
      }
      return true;
    }

    public double CalculateConnectorWeight(IConnector connector, double gripLength)
    {
      // Bolt length is the sum of the washers present, the grip, the nut and a fifth of the
      // diameter, rounded up to two decimal places. A sum of 0.051 becomes 0.06, while 0.05 stays
      // 0.05.
      double boltLength = Math.Ceiling(((connector.Properties.WasherAtHeat ? connector.Properties.WasherThickness : 0.0) + (connector.Properties.WasherAtNut ? connector.Properties.WasherThickness : 0.0) + gripLength + connector.Properties.NutThickness + connector.Properties.Diameter / 5.0) * 100.0) / 100.0;
      // Two thirds of the length are weighed at the gross area and one third at the tensile area.
      double grossLength = boltLength * 2.0 / 3.0;
      double tensileLength = boltLength / 3.0;
      double shankVolume = connector.Properties.ConnectorGrossArea * grossLength + connector.Properties.ConnectorTensileArea * tensileLength;
      // Hexagon area for the head diameter taken across flats: 3d²/(2√3), equal to (√3/2)d².
      double headArea = 3.0 * Math.Pow(connector.Properties.HeadDiameter, 2.0) / 2.0 / Math.Sqrt(3.0);
      double headThickness = connector.Properties.HeadThickness;
      double headVolume = headArea * headThickness;
      // Radius of a circle whose area equals the tensile area; the nut volume subtracts this hole
      // from its hexagon.
      double x = Math.Sqrt(connector.Properties.ConnectorTensileArea / Math.PI);
      double nutVolume = (3.0 * Math.Pow(connector.Properties.NutDiameter, 2.0) / 2.0 / Math.Sqrt(3.0) - Math.Pow(x, 2.0) * Math.PI) * connector.Properties.NutThickness;
      double washerVolume = (Math.Pow(connector.Properties.WasherDiameter / 2.0, 2.0) - Math.Pow(connector.Properties.Diameter / 2.0, 2.0)) * Math.PI * connector.Properties.WasherThickness;
      double headFactor = 0.83;
      return (headVolume * headFactor + shankVolume + (connector.Properties.WasherAtHeat ? washerVolume : 0.0) + (connector.Properties.WasherAtNut ? washerVolume : 0.0) + nutVolume) * steelDensity;
    }

    public double CalculateFilletWeldWeight(IWeld weld)
    {
      // The cross-section is taken as the weld size squared. For example, size 0.005 and length
      // 0.2 give 0.03925, doubled to 0.0785 for a double fillet.
      double sectionArea = Math.Pow(weld.Size, 2.0);
      double length = GeomOperation.GetLength(weld.Geometry.Line1);
      double weldWeight = sectionArea * length * steelDensity;
      if (weld.WeldType == SyneLin.Connections.Data.WeldTypeCode.FilletDouble)
        weldWeight *= 2.0;
      return weldWeight;
    }

    public double CalculateBevelWeldWeight(IWeld weld, double plateTh)
    {
      // With plateTh 0.02 and length 0.5, this gives 0.6 × 0.0004 × 0.5 × 7850 = 0.942, while the
      // double-bevel factor 0.35 gives 0.5495.
      double sectionArea = 0.6 * Math.Pow(plateTh, 2.0);
      double length = GeomOperation.GetLength(weld.Geometry.Line1);
      return sectionArea * length * steelDensity;
    }

    public double CalculateDoubleBevelWeldWeight(IWeld weld, double plateTh)
    {
      double sectionArea = 0.35 * Math.Pow(plateTh, 2.0);
      double length = GeomOperation.GetLength(weld.Geometry.Line1);
      return sectionArea * length * steelDensity;
    }
  }
}
