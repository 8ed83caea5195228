using GALVENO.StructModel.Libraries.Material;

namespace SyneLin.ConnectionCalculator
{
    /// <summary>
    /// The code's resistance formulas that the connection checks call for bolts, anchors, welds and
    /// the concrete block. Forces in N, stresses in Pa, lengths in m.
    /// </summary>
    public interface ICalculator
    {
        /// <summary>Partial safety factor of the yield strength.</summary>
        double SafetyFactorFy();

        /// <summary>Partial safety factor of concrete.</summary>
        double GammaC();

        double BoltTensionResistance(BoltData boltData);

        double BotlShearResistance(BoltData boltData);

        /// <summary>Shear resistance of an anchor (a base plate's anchors shear over their length).</summary>
        double CompBotlShearResistance(BoltData boltData);

        double CompressionResistance(BoltData boltData);

        double MomentResistance(BoltData boltData);

        double PunchingShearResistance(BoltData boltData, double plateFu, double plateThickness);

        double InteractionTensionShear(double shearForce, double shearResistance, double tensionForce, double tensionResistance, BoltData boltData);

        double PreloadBoltPretesionForce(double factorPreloadBolt, BoltData boltData, double factor);

        double PreloadBoltShearResistance(bool oversizedHoles, double resistanceFactor, double frictionCoefficient, double preloadForce, double tensionForce, double gammaM3);

        double BoltBearingResistance(double d, double plateFu, double t, double alfab, double alfab1, double k1, bool slottedHole);

        /// <summary>Bearing of a bolt in a plate thinner than 3 mm.</summary>
        double BoltBearingResistance3mm(double d, double plateFu, double t, double k1, double alfab, double kt);

        /// <summary>Least distance between two bolts.</summary>
        double DistanceDiameterBetween(double diameter, double boreHole, double coefficient);

        /// <summary>Least distance of a bolt to the plate's edge.</summary>
        double DistanceDiameterEdge(double diameter, double boreHole, double coefficient);

        /// <summary>Shear resistance by friction under the base plate.</summary>
        double ShearFrictionResistance(double compressionForce, double frictionCoefficient);

        /// <summary>Design bearing strength of the joint under the base plate.</summary>
        double Fjd(double betaj, double kj, IMatConcrete concrete, double alphaCC);

        double EquivalentStress(double sigmaPerpendicular, double tauParallel, double tauPerpendicular);

        double WeldEquivalentStressResistance(double weldFu);

        double WeldPerpendicularResistance(double weldFu);

        double GetCorelationCoeff(double weldFu);

        /// <summary>Nominal stress of a weld loaded at angleRad to its axis.</summary>
        double WeldNominalStress(double weldFu, double angleRad);

        double WeldResistance(double nominalStress, double weldLength, double weldThickness, double weldLegSize, ref double cantedLegSize, ref double alphaC);
    }
}
