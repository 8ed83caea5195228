/*
 * Turns one tendon at a section into analysis-model elements and returns each element's index,
 * reusing elements that were already built. Both index methods start the same way. The tendon's
 * material is taken, and for some walls it is swapped through materialPairs. Then the first
 * matching prestress and concrete diagrams of the case are picked. ComputeSectionResult builds a
 * bond element keyed by ConcreteMaterialKey in elementIndices. ComputeCrackIndex gets a bush from
 * FindOrCreateBush, which caches bushes in BushCache by BarHookSettings, and adds each bush to the
 * model and to bushIndices only once.
 */
using System;
using System.Linq;
using AnalysisModel;
using SyneLin.DRDesign;
using Singletons;

namespace SyneLin.DRDesignCalculator.AnalysisModelCreator
{
    public partial class StructuralAnalysisDispatchDRD
    {
        /// <summary>
        /// Returns the index stored in elementIndices for an equal key; otherwise it builds the
        /// bond, numbers it, adds it to the model, traces it and records its index.
        /// </summary>
        private int ComputeSectionResult(DRCalcCase decParamsCurr, MemberPart2D part, double width, ITendon2D tendon1, double xStressedTendon, double yStressedTendon)
        {
            var context = new SteelBondContext();
            context.Member = part;
            context.Material = InstanceHolder0352.Invoke(tendon1);

            if (context.Member is Wall2D)
            {
                // Only walls accepted by SingletonHolder36 look for a substitute material in
                // materialPairs.
                if (SingletonHolder36.Invoke(context.Member as Wall2D))
                {
                    if (!SingletonHolder0915.Invoke(materialPairs, InstanceHolder0352.Invoke(tendon1), ref context.Material))
                    {
                        // A failed lookup resets the ref argument to the tendon's own material,
                        // whatever the call left in it.
                        context.Material = InstanceHolder0352.Invoke(tendon1);
                    }
                }
            }

            // FirstOrDefault yields null when no diagram matches, and that null is passed on to
            // every later call.
            var materialPrestress = CaseDiagramSource.Invoke(decParamsCurr).OfType<IMaterialDiagramPrestressSteel>().FirstOrDefault(context.MatchesPrestressDiagram);
            var concreteMaterial = CaseDiagramSource.Invoke(decParamsCurr).OfType<IMaterialDiagramConcrete>().FirstOrDefault(context.MatchesConcreteDiagram);

            // The factor stays 1 when InstanceHolder0203 accepts xStressedTendon, or when
            // xStressedTendon is at or beyond secondLimit.
            double nonUsableThickness = 1;

            if (!InstanceHolder0203.Call(xStressedTendon))
            {
                var firstLimit = Holder0853.Invoke(concreteMaterial, InstanceHolder0352.Invoke(tendon1), width, materialPrestress);
                var secondLimit = SelfHolder007.Invoke(materialPrestress, InstanceHolder492.Invoke(tendon1), firstLimit, concreteMaterial as SyneLin.DRDesign.MaterialDiagram, width, yStressedTendon);

                var halfLimit = secondLimit / 2;
                // Piecewise linear: the SingletonHolder1374 value at x = 0, the
                // SingletonHolder0506 value at halfLimit, and 1.0 at secondLimit. With values 3
                // and 2 and secondLimit 10 (halfLimit 5), x = 2.5 gives 3 - 0.5 * 1 = 2.5, and x =
                // 7.5 gives 2 - 0.5 * 1 = 1.5.
                if (xStressedTendon < halfLimit)
                {
                    nonUsableThickness = SingletonHolder1374.Invoke(analysisSetup) - xStressedTendon / halfLimit * (SingletonHolder1374.Invoke(analysisSetup) - SingletonHolder0506.Invoke(analysisSetup));
                }
                else if (xStressedTendon < secondLimit)
                {
                    nonUsableThickness = SingletonHolder0506.Invoke(analysisSetup) - (xStressedTendon - halfLimit) / halfLimit * (SingletonHolder0506.Invoke(analysisSetup) - 1.0);
                }
            }

            var z = InstanceHolder492.Invoke(tendon1) * nonUsableThickness;
            // z is part of the key, so different factors for the same tendon produce separate bond
            // elements.
            var loc = new ConcreteMaterialKey(concreteMaterial, materialPrestress, z, width, MapperSentinel.Invoke(tendon1));

            int usedReinforcementBond = 0;
            if (InstanceHolder1293.Invoke(elementIndices, loc, ref usedReinforcementBond))
            {
                return usedReinforcementBond;
            }

            var bond = SingletonHolder0302.Call();
            // The force is z times the MapperSentinel value, the same value passed as count to
            // FindOrCreateBush.
            BondForceSetter.Invoke(bond, z * MapperSentinel.Invoke(tendon1));

            double effectiveMaterialTensionArea = InstanceHolder1229.Invoke(concreteMaterial, InstanceHolder0352.Invoke(tendon1), InstanceHolder492.Invoke(tendon1), width, materialPrestress);

            // The first InstanceHolder1052 write in this branch is replaced at the end of the
            // branch, after every other bond setter has run.
            if (IncludeTensionStiffening)
            {
                InstanceHolder1052.Invoke(bond, effectiveMaterialTensionArea * SteelAreaCalculator.Invoke(analysisSetup));
                Holder136.Invoke(bond, StaticHolder73.Invoke(concreteMaterial, InstanceHolder592.Invoke(analysisSetup), InstanceHolder492.Invoke(tendon1)));
                SingletonHolder0802.Invoke(bond, MultiSelectFlag.Invoke(materialPrestress) && SingletonHolder1002.Invoke(analysisSetup));
                SingletonHolder35.Invoke(bond, InstanceHolder1386.Invoke(materialPrestress, SingletonHolder22.Invoke(analysisSetup), InstanceHolder492.Invoke(tendon1), effectiveMaterialTensionArea, concreteMaterial));

                double stiffnessRatio = Holder012.Invoke(bond) / SingletonHolder22.Invoke(analysisSetup);
                double factor = InstanceHolder17.Invoke(analysisSetup);
                // When DefaultHolder04 accepts factor against 1.0 with tolerance 1e-10, factor is
                // stored unchanged; otherwise it is divided by the bond's EmptySentinel value.
                if (DefaultHolder04.Call(factor, 1.0, 1e-10))
                {
                    InstanceHolder1318.Invoke(bond, factor);
                }
                else
                {
                    InstanceHolder1318.Invoke(bond, factor / EmptySentinel.Invoke(bond));
                }

                // The value is (B - E * C * r) / (1 - C), with B from BondModulusLookup, E from
                // EmptySentinel, C from BondCoefficientLookup and r = stiffnessRatio. For example,
                // B = 10, E = 2, C = 0.5 and r = 4 give (10 - 4) / 0.5 = 12.
                InstanceHolder1052.Invoke(bond, (BondModulusLookup.Invoke(bond) - EmptySentinel.Invoke(bond) * BondCoefficientLookup.Invoke(bond) * stiffnessRatio) / (1.0 - BondCoefficientLookup.Invoke(bond)));
            }
            else
            {
                // Without tension stiffening, both stiffness inputs are scaled by 1000, the factor
                // is fixed at 1.0 and the flag is false.
                InstanceHolder1052.Invoke(bond, effectiveMaterialTensionArea * 1000 * SteelAreaCalculator.Invoke(analysisSetup));
                Holder136.Invoke(bond, StaticHolder73.Invoke(concreteMaterial, InstanceHolder592.Invoke(analysisSetup), InstanceHolder492.Invoke(tendon1)) * 1000);
                InstanceHolder1318.Invoke(bond, 1.0);
                SingletonHolder0802.Invoke(bond, false);
                // This passes BondModulusLookup of the bond where the other branch passes
                // effectiveMaterialTensionArea.
                SingletonHolder35.Invoke(bond, InstanceHolder1386.Invoke(materialPrestress, SingletonHolder22.Invoke(analysisSetup), InstanceHolder492.Invoke(tendon1), BondModulusLookup.Invoke(bond), concreteMaterial));
            }

            // The number is assigned before the bond is added and traced, and Holder0872 of the
            // bond is the index that is cached and returned.
            SingletonHolder0235.Invoke(bond, Tracer.NextNumber());
            InstanceHolder144.Invoke(StaticHolder012.Invoke(analysisModel), bond);
            Tracer.Trace(bond, Holder0872.Invoke(bond));
            // Recording the index under loc lets the next call with an equal key return early.
            IrisBeacon.Invoke(elementIndices, loc, Holder0872.Invoke(bond));

            return Holder0872.Invoke(bond);
        }

        /// <summary>
        /// Uses the same material and diagram resolution as ComputeSectionResult and passes height
        /// 0 to FindOrCreateBush. Cached bushes can come back as the same instance, so bushIndices
        /// decides whether the bush still needs numbering and adding to the model.
        /// </summary>
        private int ComputeCrackIndex(DRCalcCase decParamsCurr, MemberPart2D part, double width, bool cracked, ITendon2D tendon1, double slip)
        {
            var context = new CrackContext();
            context.Member = part;
            context.Material = InstanceHolder0352.Invoke(tendon1);

            if (context.Member is Wall2D)
            {
                if (SingletonHolder36.Invoke(context.Member as Wall2D))
                {
                    if (!SingletonHolder0915.Invoke(materialPairs, InstanceHolder0352.Invoke(tendon1), ref context.Material))
                    {
                        context.Material = InstanceHolder0352.Invoke(tendon1);
                    }
                }
            }

            var materialPrestress = CaseDiagramSource.Invoke(decParamsCurr).OfType<IMaterialDiagramPrestressSteel>().FirstOrDefault(context.MatchesPrestressDiagram);
            var concreteMaterial = CaseDiagramSource.Invoke(decParamsCurr).OfType<IMaterialDiagramConcrete>().FirstOrDefault(context.MatchesConcreteDiagram);

            int bushIndex = -1;
            var PBush20Current = FindOrCreateBush(materialPrestress, concreteMaterial, 0, InstanceHolder492.Invoke(tendon1), (double)MapperSentinel.Invoke(tendon1), width, slip, out _);

            // A miss means this bush instance has not yet been added to the model through this
            // method.
            if (!BushIndexLookup.Invoke(bushIndices, PBush20Current, ref bushIndex))
            {
                InstanceHolder0644.Invoke(PBush20Current, Tracer.NextNumber());
                InstanceHolder1405.Invoke(InstanceHolder1392.Invoke(analysisModel), PBush20Current);
                Tracer.Trace(PBush20Current as AnalysisElemBase, BushIndexLookup2.Invoke(PBush20Current));
                FjordSentinel.Invoke(bushIndices, PBush20Current, BushIndexLookup2.Invoke(PBush20Current));
                bushIndex = BushIndexLookup2.Invoke(PBush20Current);
            }

            return bushIndex;
        }

        /// <summary>
        /// Returns the bush cached in BushCache for equal BarHookSettings, or builds and caches a
        /// new one; dec is set in both cases.
        /// </summary>
        private IPBush20 FindOrCreateBush(IMaterialDiagramPrestressSteel diagramPrestress, IMaterialDiagramConcrete diagramConcrete, double height, double diameter, double count, double width, double slip, out BarHookSettings dec)
        {
            dec = new BarHookSettings(diagramConcrete, diagramPrestress, diameter, width, height, count, MultiSelectFlag.Invoke(diagramPrestress));
            IPBush20 PBush20Current = null;

            if (SingletonHolder0203.Invoke(BushCache, dec, ref PBush20Current))
            {
                return PBush20Current;
            }

            // The key in dec holds the raw height, and only the built bush uses the value adjusted
            // with Tolerance.
            height = InstanceHolder1446.Call(Tolerance, height);

            // If SecondaryTag is not a DRMaterialPrestressSteel, the as cast passes null.
            var effectiveMaterialTensionArea = InstanceHolder1229.Invoke(diagramConcrete, SecondaryTag.Invoke(diagramPrestress) as DRMaterialPrestressSteel, diameter, width, diagramPrestress);
            var reinforcementRatio = SingletonHolder0194.Invoke(diagramPrestress, diameter, effectiveMaterialTensionArea, diagramConcrete as SyneLin.DRDesign.MaterialDiagram, width);

            PBush20Current = InstanceHolder1126.Call();
            StaticHolder64.Invoke(PBush20Current, InstanceHolder1386.Invoke(diagramPrestress, SingletonHolder22.Invoke(analysisSetup), diameter, effectiveMaterialTensionArea, diagramConcrete));

            // Computed once before the branch and used only in the tension-stiffening formula.
            var stiffnessRatio = SingletonHolder0182.Invoke(PBush20Current) / SingletonHolder22.Invoke(analysisSetup);
            BushLimitSetter.Invoke(PBush20Current, double.PositiveInfinity);

            if (IncludeTensionStiffening)
            {
                SelfHolder083.Invoke(PBush20Current, height * diameter * reinforcementRatio * StaticHolder73.Invoke(diagramConcrete, InstanceHolder592.Invoke(analysisSetup), diameter) * count);
                // diameter * diameter * Math.PI / 4 is the area of one circle of that diameter,
                // 113.1 for diameter 12, scaled here by height, count and InstanceHolder0404.
                SingletonHolder0524.Invoke(PBush20Current, height * InstanceHolder0404.Invoke(diagramPrestress) * diameter * diameter * Math.PI / 4 * count);
                BushCurvatureSetter.Invoke(PBush20Current, StaticHolder02.Invoke(analysisSetup) * SingletonHolder1386.Invoke(PBush20Current) / SingletonHolder0182.Invoke(PBush20Current));
                InstanceHolder1179.Invoke(PBush20Current, 0.0);
                BushSlipSetter.Invoke(PBush20Current, 0.0);
                SingletonHolder1412.Invoke(PBush20Current, MultiSelectFlag.Invoke(diagramPrestress) && SingletonHolder1002.Invoke(analysisSetup));
                // Replaces the SingletonHolder0524 value set above with (a - b * r) / (c - b) * c,
                // where a comes from SingletonHolder1386, b from InstanceHolder1115, c from
                // FjordToken and r = stiffnessRatio. For example, a = 10, b = 2, r = 3 and c = 4
                // give (10 - 6) / 2 * 4 = 8.
                SingletonHolder0524.Invoke(PBush20Current, (SingletonHolder1386.Invoke(PBush20Current) - InstanceHolder1115.Invoke(PBush20Current) * stiffnessRatio) / (FjordToken.Invoke(PBush20Current) - InstanceHolder1115.Invoke(PBush20Current)) * FjordToken.Invoke(PBush20Current));
            }
            else
            {
                // Without tension stiffening, SelfHolder083 gets 1e-05, the related values are NaN
                // and the flag is false.
                SelfHolder083.Invoke(PBush20Current, 1e-05);
                SingletonHolder0524.Invoke(PBush20Current, double.NaN);
                BushCurvatureSetter.Invoke(PBush20Current, double.NaN);
                InstanceHolder1179.Invoke(PBush20Current, double.NaN);
                BushSlipSetter.Invoke(PBush20Current, double.NaN);
                SingletonHolder1412.Invoke(PBush20Current, false);
            }

            // These settings apply after either branch.
            SingletonHolder036.Invoke(PBush20Current, false);
            SingletonHolder0646.Invoke(PBush20Current, 0.0);
            BushForceSetter.Invoke(PBush20Current, double.NaN);
            PipelineStageToken.Invoke(PBush20Current, double.NaN);
            SingletonHolder85.Invoke(PBush20Current, 0.0);

            // Caching under dec makes later calls with equal settings return this same instance.
            IconAtlasTag.Invoke(BushCache, dec, PBush20Current);
            return PBush20Current;
        }
    }
}
