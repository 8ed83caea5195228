/*
 * Answers ICodeBridge queries by forwarding bolt grade names, serialization IDs, connections and
 * weld data to the HKG helper. Most other members return a fixed 1.0, a passed-in default or a
 * constant selector. Bearing looks up a reference plate material from the connection, while
 * preload, shear and tension first derive a size factor and then make the main call. The weld
 * limit comes from HKG.WeldStrength, and no member keeps state between calls.
 */
using AnalysisModel;
using GALVENO.StructModel.Libraries.Material;
using SyneLin.ConnectionCalculator;
using SyneLin.Connections.Database;
using SyneLin.Connections.Model;
using System.Linq;

namespace AnalysisModelCreatorConnection
{
    public class CodeBridgeHKG : ICodeBridge
    {
        private IMeshSetup meshSetup;

        public CodeBridgeHKG(IMeshSetup meshSetup)
        {
            this.meshSetup = meshSetup;
        }

        public double BoltBearingResistance(BoltData boltData, double fup, double thp)
        {
            IMatSteel mat = null;
            // Plates are found by the grade's PrideZaSerializationID; if none are found, or the
            // first plate's material is not an IMatSteel, null is passed on as the material.
            if (boltData.Connection.GetPlates(boltData.BoltGrade.PrideZaSerializationID, out var connectedItems))
            {
                mat = connectedItems.FirstOrDefault()?.Material as IMatSteel; // there may be more plates, but  we need one reference material
            }
            return HKG.BoltBearingResistance(boltData.BoltGrade.NotNull().GradeName, thp, mat);
        }

        public double BoltPreloadForce(BoltData boltData, double firctionCoeff)
        {
            // BoltSizeFactor from the grade name feeds both the proof strength and the tensile
            // area, and those two results form the preload.
            return HKG.BoltPreloadForce(HKG.BoltProofStrength(HKG.BoltSizeFactor(boltData.BoltGrade.NotNull().GradeName)), HKG.BoltTensileArea(HKG.BoltSizeFactor(boltData.BoltGrade.NotNull().GradeName)));
        }

        public double BotlShearResistance(bool shearPlaneThread, BoltData boltData)
        {
            // Here the size factor comes from the connection and the serialization ID, not from
            // the grade name as in the preload.
            return HKG.BotlShearResistance(shearPlaneThread, boltData.BoltGrade.NotNull().GradeName, HKG.BoltSizeFactor(boltData.Connection, boltData.BoltGrade.PrideZaSerializationID), boltData.BoltGrade.Fu);
        }

        public double BoltTensionResistance(BoltData boltData)
        {
            // ft comes from the serialization ID and its size factor, and it feeds the
            // non-injection overload together with Fu.
            double ft = HKG.BoltUltimateTensileStrength(boltData.BoltGrade.PrideZaSerializationID, HKG.BoltSizeFactor(boltData.BoltGrade.PrideZaSerializationID));
            if (boltData.InstallWithInjections)
            {
                // Injection-installed bolts use the overload keyed by grade name only.
                return HKG.BoltTensionResistance(boltData.BoltGrade.NotNull().GradeName);
            }
            else
            {
                return HKG.BoltTensionResistance(boltData.BoltGrade.NotNull().Fu, ft);
            }
        }

        public double CapacityCoefficient(IMaterial mat, bool appOver, DissipativeZoneSetting dz)
        {
            // No overstrength scaling is applied, whatever the material or dissipative-zone
            // setting.
            return 1;
        }

        public double ConcreteFc(IMatConcrete matConcrete)
        {
            if (matConcrete == null)
                return 0;

            return matConcrete.E_Concrete_Fck;
        }

        public double FactorPreloadBoltFrictionSide(BoltData boltData, double frictionCoeff)
        {
            return 1.0;
        }

        public double FactorPreloadBolt(double factorPreloadBolt, BoltData boltData, double frictionCoeff)
        {
            return 1;
        }

        public IMaterial GetCriticalMaterial(IWeld wld)
        {
            return wld.GetCriticalMaterial();
        }

        public void GetFrictionFactors(out double alpha, out double gamma)
        {
            alpha = 1.0;
            gamma = 1.0;
        }

        public double GetInteractionCoeff()
        {
            return 1.0;
        }

        public double HardeningCoefficient(double defValue)
        {
            return defValue;
        }

        public double Mrd(double fy, double d)
        {
            // Returns a fixed 1.0, not the d³/6-based moment that the other bridges compute.
            return 1.0;
        }

        public int Mtype()
        {
            return (int)BetaMtype.Grupni;
        }

        public double SeismicHardening(IMaterial mat, double defValue, bool useCalcValue)
        {
            return defValue;
        }


        public double WeldClwFactor()
        {
            return 1.0;
        }

        public double WeldSigmaLimit(IWeldData weldData)
        {
            // The weld limit depends on weldData.T alone, not on the weld material.
            return HKG.WeldStrength(weldData.T);
        }

        public double WsMax(double sigmaY, double epl, double sigmaLim, double steelFu, double weldFu, double safetyFactor)
        {
            return 1.0;
        }

        public int Wtype(IWeldData weldData)
        {
            return (int)WeldCalcType.Ugloviya;
        }

        public double WtypeC1(IWeldData weldData)
        {
            return 1.0;
        }

        public double WtypeC2(IWeldData weldData)
        {
            return 1.0;
        }

        public double SizeFactorCoeff(double sizeFactor)
        {
            return 1;
        }
    }
}
