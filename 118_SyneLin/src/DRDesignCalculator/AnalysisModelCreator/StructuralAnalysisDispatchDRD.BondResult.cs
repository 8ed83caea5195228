/*
 * Finds or creates the concrete-to-reinforcement bond element for one reinforcement layer in a
 * member part, and returns its id. For cut-edge walls the steel material may first be swapped
 * through materialPairs. Matching steel and concrete material diagrams are then looked up in the
 * calculation case. Bond ids are cached in elementIndices under a key built from both diagrams,
 * the effective reinforcement, the position and the count. A new bond gets its gradients and
 * spring settings from those diagrams, is added to the model's bond list, and is traced.
 */
using AnalysisModel;
using System;
using System.Linq;
using SyneLin.DRDesign;
using Singletons;

namespace SyneLin.DRDesignCalculator.AnalysisModelCreator
{
    /// <summary>
    /// Creates the structural analysis model.
    /// </summary>
    public partial class StructuralAnalysisDispatchDRD
    {
        private int ResolveBondResult(DRCalcCase calcCase, MemberPart2D memberPart, double position, IReinforcement2D reinforcement)
        {
            DRMaterial material = reinforcement.Material;
            if (memberPart is Wall2D)
            {
                // For a cut-edge wall, the paired material replaces the reinforcement's own
                // material; when no pair exists, the own material is kept.
                if (DRComparer.isWallCutEdge(memberPart as Wall2D))
                {
                    if (!this.materialPairs.TryGetValue(reinforcement.Material, out material))
                        material = reinforcement.Material;
                }
            }

            IMaterialDiagramReinfSteel mds = (from materialDiagramSteel in calcCase.MaterialDiagrams.OfType<IMaterialDiagramReinfSteel>()
                                              where materialDiagramSteel.Material == material
                                              select materialDiagramSteel).FirstOrDefault();

            IMaterialDiagramConcrete materialConc = (from materialDiagramConcrete in calcCase.MaterialDiagrams.OfType<IMaterialDiagramConcrete>()
                                              where materialDiagramConcrete.Material == memberPart.Assignment.Material
                                                      select materialDiagramConcrete).FirstOrDefault();

            // Position and count are part of the key, so the same materials at another position
            // get a separate bond.
            ConcreteMaterialKey bondKey = new ConcreteMaterialKey(materialConc, mds, reinforcement.ReinforcementEff, position, reinforcement.Count);
            if (this.elementIndices.TryGetValue(bondKey, out int value))
            {
                return value;
            }

            ConcreteReinforcementBond bond = new ConcreteReinforcementBond();
            // The value stored is effective reinforcement times pi times count, for example 0.01
            // with count 4 gives about 0.1257.
            bond.Concrete.Diameter = reinforcement.ReinforcementEff * Math.PI * reinforcement.Count;

            if (this.IncludeTensionStiffening)
            {
                bond.Concrete.MaximumGradient 
                    = materialConc.GetMaxSlope(reinforcement.Material, reinforcement.ReinforcementEff, position, mds) 
                    * this.analysisSetup.Geometry.UnitT;

                bond.Concrete.MinimumGradient = materialConc.GetMinTensionGradient(this.analysisSetup.AnalysisSettings, reinforcement.ReinforcementEff);

                bond.SoilSpring.Slide = mds.AllowSlide && this.analysisSetup.AnalysisSettings.AllowSlide;

                // This uses MaximumGradient before its adjustment below, so keeping this order
                // matters.
                bond.SoilSpring.UserMaximum = mds.GetUserMaximum(this.analysisSetup.Geometry.UnitE, reinforcement.ReinforcementEff, bond.Concrete.MaximumGradient, materialConc);

                double relativeMinimum = bond.Concrete.MinimumGradient / this.analysisSetup.Geometry.UnitE;
                double scale = this.analysisSetup.AnalysisSettings.TensionStiffeningScale;
                // A scale within 1e-10 of one is kept as is; any other scale is divided by the
                // exponent, so scale 2 with exponent 4 gives 0.5.
                if (Math.Abs(scale - 1d) < 1e-10)
                {
                    bond.SoilSpring.Scale = scale;
                }
                else
                {
                    bond.SoilSpring.Scale = scale / bond.SoilSpring.Exponent;
                }

                // This uses the spring's Exponent and Ratio as they stand, for example maximum 10,
                // exponent 2, ratio 0.5 and relative minimum 1 give (10 - 1) / 0.5 = 18.
                bond.Concrete.MaximumGradient 
                    = (bond.Concrete.MaximumGradient - bond.SoilSpring.Exponent * bond.SoilSpring.Ratio * relativeMinimum) 
                    / (1d - bond.SoilSpring.Ratio);
            }
            else
            {
                // Without tension stiffening, both gradients are multiplied by 1000, the scale is
                // fixed at one, and sliding is off.
                bond.Concrete.MaximumGradient 
                    = materialConc.GetMaxSlope(reinforcement.Material, reinforcement.ReinforcementEff, position, mds) * 1000 * this.analysisSetup.Geometry.UnitT;

                bond.Concrete.MinimumGradient = materialConc.GetMinTensionGradient(this.analysisSetup.AnalysisSettings, reinforcement.ReinforcementEff) * 1000.0;

                bond.SoilSpring.Scale = 1;

                bond.SoilSpring.Slide = false;

                bond.SoilSpring.UserMaximum = mds.GetUserMaximum(this.analysisSetup.Geometry.UnitE, reinforcement.ReinforcementEff, bond.Concrete.MaximumGradient, materialConc);
            }

            bond.Slip = this.Tracer.GetSlip();
            this.analysisModel.GeometryData.Bonds.Add(bond);
            this.Tracer.TraceBond(bond, bond.Id);
            // The id is cached only after the bond is added, so later calls with an equal key
            // return this bond.
            this.elementIndices[bondKey] = bond.Id;

            return bond.Id;
        }
    }
}
