/*
 * Builds and deduplicates the spring-like bond properties (PBush20) that tie reinforcement to
 * concrete in the analysis model. ResolveBushIndex picks the steel and concrete material diagrams
 * of the calculation case and a lever distance for the bar or stirrup, then asks CreateBush for a
 * property. CreateBush caches properties in BushCache by their BarHookSettings key.
 * ResolveBushIndex then registers each new property once in analysisModel.Properties through
 * bushIndices and returns its Id. Both dictionaries, the Tracer id counter and the analysis model
 * are shared state across calls.
 */
using AnalysisModel;
using CI.Geometry2D;
using SyneLin.DRDesign;
using PrideZa.Diagnostics;
using Singletons;
using System;
using System.Collections.Generic;
using System.Linq;
using Unity;

namespace SyneLin.DRDesignCalculator.AnalysisModelCreator
{
    public partial class StructuralAnalysisDispatchDRD
    {
        /// <summary>
        /// Returns the Id of the bond property for one reinforcement in one direction. It returns
        /// -100 for a bar whose end in that direction is welded, and -1 when reinf is neither an
        /// IBar2D nor a Stirrup2D.
        /// </summary>
        private int ResolveBushIndex(DRCalcCase calcCase, MemberPart2D member, double cminmin, bool isHorizontal, IReinforcement2D reinf)
        {
            int propertiesIndex = -1;
            DRMaterial reinfMaterial = reinf.Material;

            // A wall with a reinforcement override swaps in the paired material from
            // materialPairs, or keeps the reinforcement's own material when no pair is stored.
            if(member is Wall2D)
            {
                if ((member as Wall2D).UseReinforcementOverride)
                {
                    if (!materialPairs.TryGetValue(reinf.Material, out reinfMaterial))
                    {
                        reinfMaterial = reinf.Material;
                    }
                }
            }

            // Diagrams are matched by the _key of the SLS diagram, so a missing match leaves the
            // diagram null.
            var steelMaterialDiagram = calcCase.Materials
                .OfType<IMaterialDiagramReinfSteel>()
                .FirstOrDefault(d => d._key.Equals(reinfMaterial.MaterialDiagramSls._key));

            var concreteMaterialDiagram = calcCase.Materials
                .OfType<IMaterialDiagramConcrete>()
                .FirstOrDefault(d => d._key.Equals(member.Material.MaterialDiagramSls._key));

            double distanceOfExteriorFibre;
            double zTensileSideDist;
            TryGetReinforcementSize(reinf, out distanceOfExteriorFibre, out zTensileSideDist);

            // Horizontal reinforcement uses the exterior fibre distance and vertical reinforcement
            // the tensile-side distance. This value is the default that the stirrup branch may
            // overwrite.
            double zDist = 0.0;
            if (isHorizontal)
            {
                zDist = distanceOfExteriorFibre;
            }
            else
            {
                zDist = zTensileSideDist;
            }

            if (reinf is IBar2D)
            {
                var barReinf = reinf as IBar2D;

                // The end type is read for the direction being resolved, so a bar can be welded
                // horizontally but bonded vertically.
                if (((isHorizontal) ? barReinf.HDirLongReinfEndType : barReinf.VDirLongReinfEndType) == LongReinfEndType.Welded)
                {
                    propertiesIndex = -100;
                }
                else
                {
                    BarHookSettings crackWidthPropHashKey;
                    IPBush20 barBushExt = CreateBush(steelMaterialDiagram, concreteMaterialDiagram, zDist, barReinf.TensileDiameter, barReinf.SpacingInSecondDirection, cminmin, out crackWidthPropHashKey);

                    // CreateBush returns the cached instance for an equal key, so repeated bars
                    // with the same settings hit this lookup and share one Id. A new property gets
                    // a fresh Tracer id, is added to the model and is remembered here.
                    if (!(bushIndices.TryGetValue(barBushExt, out propertiesIndex)))
                    {
                        barBushExt.Id = Tracer.GetNextId();
                        analysisModel.Properties.Add(barBushExt);
                        Tracer.TryRegister(barBushExt as AnalysisElemBase, barBushExt.Id);
                        bushIndices[barBushExt] = barBushExt.Id;
                        propertiesIndex = barBushExt.Id;
                    }
                }
            }
            else if (reinf is Stirrup2D)
            {
                BarHookSettings crackWidthPropHashKey = null;
                IPBush20 stirrupBush = null;
                // A stirrup carrying 3D shape data is treated as a composite of its shapes, each
                // with its own lever distance.
                Reinforcement3D reinfData = (reinf as Stirrup2D).GetAttribute<Reinforcement3D>();

                if (reinfData != null)
                {
                    IList<Tuple<BarHookSettings, IPBush20>> list = new List<Tuple<BarHookSettings, IPBush20>>();

                    // Composite stirrups
                    foreach (var stirrupData in reinfData.ShapeData)
                    {
                        StirrupShapeData3D stirrup = stirrupData as StirrupShapeData3D;

                        // Horizontal resolution uses the stirrup centre length and vertical
                        // resolution its vertical length. After the loop, zDist holds the last
                        // shape's value.
                        if(isHorizontal)
                            zDist = InverseNaDistanceCalculator.Calculate(analysisSetup, stirrup.StirrupCentreLen); 
                        else
                            zDist = InverseNaDistanceCalculator.Calculate(analysisSetup, stirrup.StirrupVerticalLen);

                        BarHookSettings stirrupKey;
                        // Each shape is evaluated with a spacing factor of 1.0, so GA11 and EA11
                        // are per shape and not scaled by stirrup spacing.
                        IPBush20 stirrupPBush = CreateBush(steelMaterialDiagram, concreteMaterialDiagram, zDist, stirrup.Diameter, 1.0, cminmin, out stirrupKey);

                        list.Add(Tuple.Create(stirrupKey, stirrupPBush));
                    }

                    stirrupBush = new PBush20();

                    // HookeG11 is an average weighted by effective area. For example, areas 2 and
                    // 1 with G11 of 30 and 60 give (60+60)/3 = 40.
                    stirrupBush.HookeG11 = list.Sum(x => x.Item1.AreaEffOk * x.Item2.HookeG11) / list.Sum(x => x.Item1.AreaEffOk);
                    stirrupBush.dc = double.PositiveInfinity;

                    if (IncludeTensionStiffening)
                    {
                        // GA11 and EA11 are area-weighted sums with no division, while EI11 is a
                        // weighted average like G11.
                        stirrupBush.HookeGA11 = list.Sum(x => x.Item1.AreaEffOk * x.Item2.HookeGA11);
                        stirrupBush.HookeEA11 = list.Sum(x => x.Item1.AreaEffOk * x.Item2.HookeEA11);
                        stirrupBush.HookeEI11 = list.Sum(x => x.Item1.AreaEffOk * x.Item2.HookeEI11) / list.Sum(x => x.Item1.AreaEffOk);
                        stirrupBush.HookeOmegaAY = 0.0;
                        stirrupBush.HookeOmegaAZ = 0.0;
                        stirrupBush.HookeNonLin = steelMaterialDiagram.IsNonlinear && analysisSetup.NonlinearBond;
                    }
                    else
                    {
                        // Without tension stiffening, the tangential stiffness is a near-zero 1e-5
                        // and the other stiffness terms are NaN, matching CreateBush.
                        stirrupBush.HookeGA11 = 1e-5;
                        stirrupBush.HookeEA11 = double.NaN;
                        stirrupBush.HookeEI11 = double.NaN;
                        stirrupBush.HookeOmegaAY = double.NaN;
                        stirrupBush.HookeOmegaAZ = double.NaN;
                        stirrupBush.HookeNonLin = false;
                    }

                    stirrupBush.Compressible = false;
                    // Unlike CreateBush, which uses 0.0, the composite property copies EA11 into
                    // HookeOmegaV.
                    stirrupBush.HookeOmegaV = stirrupBush.HookeEA11;
                    stirrupBush.HookeOmegaVY = double.NaN;
                    stirrupBush.HookeOmegaVZ = double.NaN;
                    stirrupBush.lstar = 0.0;

                    crackWidthPropHashKey = new BarHookSettings(concreteMaterialDiagram, steelMaterialDiagram, reinf.TensileDiameter, cminmin, zDist, reinf.SpacingInSecondDirection, steelMaterialDiagram.IsNonlinear);
                }
                else
                {
                    stirrupBush = CreateBush(steelMaterialDiagram, concreteMaterialDiagram, zDist, reinf.TensileDiameter, reinf.SpacingInSecondDirection, cminmin, out crackWidthPropHashKey);
                }

                // The composite is a freshly built instance, so whether it matches an earlier
                // entry depends on how PBush20 instances compare as dictionary keys.
                if (!(bushIndices.TryGetValue(stirrupBush, out propertiesIndex)))
                {
                    stirrupBush.Id = Tracer.GetNextId();
                    analysisModel.Properties.Add(stirrupBush);
                    Tracer.TryRegister(stirrupBush as AnalysisElemBase, stirrupBush.Id);
                    bushIndices[stirrupBush] = stirrupBush.Id;
                    propertiesIndex = stirrupBush.Id;
                }
            }
            return propertiesIndex;
        }

        private IPBush20 CreateBush(IMaterialDiagramReinfSteel steelMaterialDiagram, IMaterialDiagramConcrete concreteMaterialDiagram, double zDist, double diameter, double stirrupSpacing, double cminmin, out BarHookSettings crackWidthPropHashKey)
        {
            // The cache key is built from the unclamped zDist, before the Tolerance floor below is
            // applied.
            crackWidthPropHashKey = new BarHookSettings(concreteMaterialDiagram, steelMaterialDiagram, diameter, cminmin, zDist, stirrupSpacing, steelMaterialDiagram.IsNonlinear);

            IPBush20 bush;
            if (!BushCache.TryGetValue(crackWidthPropHashKey, out bush))
            {
                // The floor keeps zDist at least Tolerance, so a zero or negative distance cannot
                // make GA11 and EA11 zero or negative.
                zDist = Math.Max(Tolerance, zDist);

                double reinforcementRatio = concreteMaterialDiagram.GetEffectiveReinforcementRatio(steelMaterialDiagram.Material as DRMaterialReinforcement, diameter, cminmin, steelMaterialDiagram);
                double stiffeningFactor = steelMaterialDiagram.GetTensionStiffeningFactor(diameter, reinforcementRatio, concreteMaterialDiagram as SyneLin.DRDesign.MaterialDiagram, cminmin);

                bush = new PBush20();
                bush.HookeG11 = steelMaterialDiagram.GetBondStiffness(analysisSetup.ElasticModulus, diameter, reinforcementRatio, concreteMaterialDiagram);
                // This is the bond stiffness as a fraction of the setup's elastic modulus, used in
                // the EA11 rescaling below.
                double relativeStiffness = bush.HookeG11 / analysisSetup.ElasticModulus;
                bush.dc = double.PositiveInfinity;

                if (IncludeTensionStiffening)
                {
                    // GA11 scales with lever distance, diameter, stiffening factor, bond strength
                    // and spacing.
                    bush.HookeGA11 = zDist * diameter * stiffeningFactor * concreteMaterialDiagram.GetBondStrength(analysisSetup.BondQuality, diameter) * stirrupSpacing;
                    // EA11 starts as the bar area times the steel modulus times lever distance and
                    // spacing. For a 10 mm bar the area is π·0.01²/4 ≈ 7.854e-5.
                    bush.HookeEA11 = zDist * steelMaterialDiagram.ElasticModulus * diameter * diameter * Math.PI / 4.0 * stirrupSpacing;
                    bush.HookeEI11 = analysisSetup.StiffnessFactor * bush.HookeGA11 / bush.HookeG11;
                    bush.HookeOmegaAY = 0.0;
                    bush.HookeOmegaAZ = 0.0;
                    bush.HookeNonLin = steelMaterialDiagram.IsNonlinear && analysisSetup.NonlinearBond;
                    // Rescales EA11 by (GA11 − EA22·relativeStiffness)/(EA11 − EA22), using the
                    // unscaled EA11 from above and the EA22 value already held by the new
                    // instance.
                    bush.HookeEA11 = (bush.HookeGA11 - bush.HookeEA22 * relativeStiffness) / (bush.HookeEA11 - bush.HookeEA22) * bush.HookeEA11;
                }
                else
                {
                    bush.HookeGA11 = 1e-5;
                    bush.HookeEA11 = double.NaN;
                    bush.HookeEI11 = double.NaN;
                    bush.HookeOmegaAY = double.NaN;
                    bush.HookeOmegaAZ = double.NaN;
                    bush.HookeNonLin = false;
                }

                bush.Compressible = false;
                bush.HookeOmegaV = 0.0;
                bush.HookeOmegaVY = double.NaN;
                bush.HookeOmegaVZ = double.NaN;
                bush.lstar = 0.0;

                // The stored instance is the one returned to callers for equal keys, so the Id
                // that ResolveBushIndex assigns stays on the cached object.
                BushCache[crackWidthPropHashKey] = bush;
            }

            return bush;
        }
    }
}
