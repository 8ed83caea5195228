/*
 * Turns the 2D model's ultimate-limit-state material diagrams into analysis-model materials. Each
 * used concrete or reinforcing-steel diagram gets an isotropic material. Concrete then adds a
 * nonlinearity record built from the diagram's parameters, and steel adds a piecewise
 * stress–strain diagram copied from its characteristic. UpdateAnalysisModel first collects the
 * steel diagrams that nothing refers to, then handles the rest once per material. Ids and lookups
 * are shared through concreteHelper, barRegistry, materialDiagrams, isoMaterials and
 * analysisModel. BuildConcreteUlsPolygon samples a concrete ULS curve as a polygon, with
 * compression as negative strain and negative stress.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using CI.Geometry2D;
using GALVENO.StructModel.Libraries.Material;
using SyneLin.DRDesign;
using Singletons;

namespace SyneLin.DRDesignCalculator.AnalysisModelCreator
{
    public partial class StructuralAnalysisDispatchDRD
    {
        private IPolygon2D BuildConcreteUlsPolygon(MaterialDiagramConcreteULS materialDiagramConcreteULS)
        {
            double fcd = materialDiagramConcreteULS.GetFcd();
            // Strains are read as magnitudes, so the sign is applied when the points are placed:
            // compression points get a negative x.
            double epsC2 = Math.Abs(materialDiagramConcreteULS.GetEpsC2());
            double epsCu2 = Math.Abs(materialDiagramConcreteULS.GetEpsCu2());
            double epsC3 = Math.Abs(materialDiagramConcreteULS.GetEpsC3());
            double n = materialDiagramConcreteULS.GetN();
            double lambda1 = materialDiagramConcreteULS.GetLambda1();
            double kFi = materialDiagramConcreteULS.GetKFi();

            IPolygon2D resultCurve = new Polygon2D();

            ConcrDiagramType materialDiagramType = materialDiagramConcreteULS.GetMaterialDiagramType();

            switch (materialDiagramType)
            {
                case ConcrDiagramType.StandardPreAnnexA:
                    {
                        // AA is the curve's slope at the origin. CC below makes the parabola reach
                        // fcd at epsC2: CC·epsC2² + AA·epsC2 = fcd(n−1)/(1+n) + 2fcd/(1+n) = fcd.
                        double AA = 2 * fcd / (epsC2 * (1 + n));
                        double AA1 = lambda1 * AA;
                        double BB = n * AA;
                        double epsilonC1 = kFi * fcd;

                        // The segment from this point to (-epsC2, -fcd) has slope BB = n·AA, so n
                        // sets how the stress moves beyond the peak strain.
                        resultCurve.AddPoint(new Point(-epsCu2, -fcd - BB * (epsCu2 - epsC2)));
                        resultCurve.AddPoint(new Point(-epsC2, -fcd));

                        double CC = fcd / (epsC2 * epsC2) / (1 + n) * (-1 + n);

                        double step1 = epsC2 / 10;

                        // For i from 10 down to 2, x runs -0.9·epsC2, -0.8·epsC2 … -0.1·epsC2,
                        // giving nine points in ascending strain. The value i = 1 would give x =
                        // 0, and the origin is added separately.
                        for (int i = 10; i > 1; i--)
                        {
                            double x = -(epsC2 - step1 * (10 - i + 1));

                            // The slope of -y at the origin is AA, the same as the initial slope
                            // of the tension branch, so the two sides join without a kink.
                            double y = CC * x * x - AA * x;

                            resultCurve.AddPoint(new Point(x, -y));
                        }

                        resultCurve.AddPoint(new Point(0, 0));

                        // Five fine points from epsC3/50 to epsC3/10 cover the start of the
                        // tension curve, where tanh bends most.
                        double step2 = epsC3 / 10;
                        step1 = step2 / 5;
                        for (int i = 1; i < 6; i++)
                        {
                            double x = step1 * i;
                            // This curve starts with slope (AA − AA1) + AA1 = AA. For large x its
                            // slope tends to AA1, and the curve sits about epsilonC1 above the
                            // line AA1·x.
                            double y = epsilonC1 * Math.Tanh((AA - AA1) / epsilonC1 * x) + AA1 * x;
                            resultCurve.AddPoint(new Point(x, y));
                        }

                        // Three coarser steps of 0.3·epsC3 place points at 0.4, 0.7 and 1.0·epsC3,
                        // so the curve ends exactly at epsC3.
                        step1 = (epsC3 - step2) / 3;
                        for (int i = 1; i < 4; i++)
                        {
                            double x = step2 + step1 * i;
                            double y = epsilonC1 * Math.Tanh((AA - AA1) / epsilonC1 * x) + AA1 * x;

                            resultCurve.AddPoint(new Point(x, y));
                        }
                        break;
                    }
                case ConcrDiagramType.Rectangle:
                    {
                        // Here AA is the secant slope, so compression is a straight line from the
                        // origin to (-epsC2, -fcd).
                        double AA = fcd / epsC2;
                        double AA1 = lambda1 * AA;
                        double BB = n * AA;
                        double epsilonC1 = kFi * fcd;
                        // epsCu1 is the strain where the tension line of slope AA reaches stress
                        // epsilonC1. Beyond it the curve continues with slope AA1 up to epsC3.
                        double epsCu1 = epsilonC1 / AA;

                        resultCurve.AddPoint(new Point(-epsCu2, -fcd - BB * (epsCu2 - epsC2)));
                        resultCurve.AddPoint(new Point(-epsC2, -fcd));
                        resultCurve.AddPoint(new Point(0, 0));
                        resultCurve.AddPoint(new Point(epsCu1, epsilonC1));
                        resultCurve.AddPoint(new Point(epsC3, epsilonC1 + (epsC3 - epsCu1) * AA1));

                        break;
                    }
                // Any other diagram type returns an empty polygon.
                default:
                    break;
            }

            return resultCurve;
        }

        private void UpdateAnalysisModel()
        {
            // Collects the steel ULS diagrams that no member part's parent part and no 2D
            // reinforcement uses, so the loop below does not create analysis materials for them.
            HashSet<MaterialDiagram> ignoreMDs = new HashSet<MaterialDiagram>();
            foreach (var member in model2D.GetMaterialDiagrams().OfType<MaterialDiagram>().Where(md => md is MaterialDiagramReinfSteelULS))
            {
                if (!model2D.GetModel().GetMemberParts().Any(p => p.GetParentPart().GetMaterialDiagram() == member))
                {
                    if (!model2D.GetModel().GetReinforcement2Ds().Any(r => r.Material == member))
                    {
                        var res = ignoreMDs.Add(member);
                    }
                }
            }

            // Only concrete and steel ULS diagrams reach the analysis model. Each one is matched
            // to its material, and the material decides which branch runs below.
            foreach (var drDMaterialDiagram in model2D.GetMaterialDiagrams().OfType<MaterialDiagram>().Where(md => md is MaterialDiagramConcreteULS || md is MaterialDiagramReinfSteelULS))
            {
                if (ignoreMDs.Contains(drDMaterialDiagram))
                {
                    continue;
                }

                bool hasNonConformity = drDMaterialDiagram.HaveNonconformity(nonConformities);

                DRMaterial drMaterial = drDMaterialDiagram.Material;

                // materialDiagrams is keyed by material, so only the first diagram met for a
                // material is converted and later ones are skipped.
                if (materialDiagrams.ContainsKey(drMaterial))
                {
                    continue;
                }

                materialDiagrams.Add(drMaterial, drDMaterialDiagram);

                // The isotropic id comes from concreteHelper's sequence and is used for both
                // concrete and steel materials.
                AnalysisModel.MaterialIso isotrope = new AnalysisModel.MaterialIso()
                {
                    MaterialFactorM = drMaterial.GetFactor(),
                    EpsilonUk = drMaterial.GetEpsilonUk(),
                    E = drMaterial.E,
                    Id = concreteHelper.GetNextId(),
                    G = drMaterial.G,
                    Poisson = drMaterial.Poisson,
                    EpsilonUlt = 0, // converted to nonlinear diagram
                };

                analysisModel.MaterialsIso.Add(isotrope);

                // If a map already holds the material, its earlier id is kept rather than
                // replaced.
                if (!analysisModel.MaterialIsoMap.ContainsKey(drMaterial))
                {
                    analysisModel.MaterialIsoMap.Add(drMaterial, isotrope.Id);
                }

                if (!isoMaterials.ContainsKey(drMaterial))
                {
                    isoMaterials.Add(drMaterial, isotrope);
                }

                concreteHelper.Register(isotrope, isotrope.Id);

                // The branch is chosen by the material's interface, not by the diagram's type.
                if (drMaterial is IMatConcrete)
                {
                    AnalysisModel.MaterialNonlinearityConcrete materialNonlinearity = new AnalysisModel.MaterialNonlinearityConcrete();
                    materialNonlinearity.MaterialId = isotrope.Id;

                    var materialDiagramConcreteULS = drDMaterialDiagram as MaterialDiagramConcreteULS;
                    if (materialDiagramConcreteULS != null)
                    {
                        materialNonlinearity.Fc = materialDiagramConcreteULS.GetFcd();
                        materialNonlinearity.EpsC2 = Math.Abs(materialDiagramConcreteULS.GetEpsC2());
                        materialNonlinearity.EpsCu2 = Math.Abs(materialDiagramConcreteULS.GetEpsCu2());
                        materialNonlinearity.EpsC3 = Math.Abs(materialDiagramConcreteULS.GetEpsC3());
                        materialNonlinearity.ExponentN = materialDiagramConcreteULS.GetN();
                        materialNonlinearity.Lambda1 = materialDiagramConcreteULS.GetLambda1();
                        materialNonlinearity.KFi = materialDiagramConcreteULS.GetKFi();

                        // Diagram types other than these two leave DiagramType at its default.
                        switch (materialDiagramConcreteULS.GetMaterialDiagramType())
                        {
                            case ConcrDiagramType.StandardPreAnnexA:
                                materialNonlinearity.DiagramType = AnalysisModel.ConcreteDiagramType.StandardPreAnnexA;
                                break;
                            case ConcrDiagramType.Rectangle:
                                materialNonlinearity.DiagramType = AnalysisModel.ConcreteDiagramType.Rectangle;
                                break;
                        }
                        materialNonlinearity.IncludeCraking = false;

                    }

                    // Beta is true only when the diagram asks for it and the analysis setup
                    // enables cracking stress.
                    materialNonlinearity.Beta = materialDiagramConcreteULS.GetBeta() && analysisSetup.GetCrackingStress();

                    analysisModel.MaterialsNonlinearityConcrete.Add(materialNonlinearity);
                }
                else if (drMaterial is IMatReinforcement)
                {
                    var mr = drDMaterialDiagram as MaterialDiagramReinfSteelULS;
                    // When a steel diagram has no usable characteristic, the loop continues. The
                    // isotropic material added above stays in the model, but it gets no diagram
                    // and no nonlinearity record.
                    if (mr == null || mr.GetActual() == null)
                    {
                        continue;
                    }
                    if (mr.GetActual().GetStressStrainCharacteristicList() == null)
                    {
                        continue;
                    }
                    if (mr.GetActual().GetStressStrainCharacteristicList().GetCount() == 0)
                    {
                        continue;
                    }
                    AnalysisModel.MaterialDiagram materialDiagram = new AnalysisModel.MaterialDiagram();
                    // Diagram ids come from barRegistry, a sequence separate from the isotropic
                    // material ids.
                    materialDiagram.Id = barRegistry.GetNextId();

                    // The characteristic's points are copied in their stored order. MaxStrain and
                    // MinStrain below depend on that order.
                    IPolygon2D resultCurve = new Polygon2D(mr.GetActual().GetStressStrainCharacteristicList());

                    foreach (Point point in resultCurve)
                    {
                        materialDiagram.DiagramPoints.Add(point);
                    }

                    analysisModel.MaterialDiagrams.Add(materialDiagram);

                    if (!analysisModel.MaterialDiagramMap.ContainsKey(drMaterial))
                    {
                        analysisModel.MaterialDiagramMap.Add(drMaterial, materialDiagram.Id);
                    }

                    barRegistry.Register(materialDiagram, materialDiagram.Id);

                    // The nonlinearity links the isotropic material to its diagram through the two
                    // ids. Cracking uses the same two-flag rule as the concrete Beta.
                    AnalysisModel.MaterialNonlinearity materialNonlinearity = new AnalysisModel.MaterialNonlinearity()
                    {
                        MaterialId = isotrope.Id,
                        DiagramId = materialDiagram.Id,
                        IncludeCraking = mr.GetBeta() && analysisSetup.GetCrackingStress()
                    };

                    // MaxStrain is taken from the last point and MinStrain from the first, so the
                    // order of the characteristic list decides both values.
                    Point tempPoint = resultCurve.Last();
                    materialNonlinearity.MaxStrain = tempPoint.X;
                    tempPoint = resultCurve[0];
                    materialNonlinearity.MinStrain = tempPoint.X;

                    analysisModel.MaterialsNonlinearity.Add(materialNonlinearity);
                }
            }
        }
    }
}
