/*
 * Turns the material diagrams in a design case's input data into isotropic materials and material
 * nonlinearities in the analysis model for serviceability (SLS) analysis. It first marks diagrams
 * whose material no member part or reinforcement uses, so the conversion loop skips them. Next,
 * wall reinforcement materials that have no entry in materialPairs get a cloned material and a
 * cloned steel SLS diagram, which are appended to the input data before conversion. Each remaining
 * diagram then yields an isotropic material; concrete also gets SLS nonlinearities, and
 * reinforcing steel gets a point diagram and a nonlinearity. Results go into the shared fields
 * analysisModel, materialDiagrams, isoMaterials, materialPairs, concreteHelper and barRegistry.
 */
using AnalysisModel;
using CI.Geometry2D;
using GALVENO.StructModel.Libraries.Material;
using SyneLin.DRDesign;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using MaterialDiagram = SyneLin.DRDesign.MaterialDiagram;

namespace SyneLin.DRDesignCalculator.AnalysisModelCreator
{
    public partial class StructuralAnalysisDispatchDRD
    {
        /// <summary>
        /// Only the nonlinearity whose type equals sLSModelType enters analysisModel, while
        /// memberTypeToformulaToMatNonlin, when not null, receives the nonlinearity for every SLS
        /// model type, keyed by the isotropic material id.
        /// </summary>
        private void ComputeSlsNonlinearities(DRCalcCase dRDCalcCase, SLSModelType sLSModelType, IDictionary<int, IDictionary<SLSModelType, MaterialNonlinearityConcreteSLS>> memberTypeToformulaToMatNonlin)
        {
            // Holds diagrams whose material is used by no member part and no reinforcement, so
            // they create no analysis material.
            HashSet<MaterialDiagram> hashSet = new HashSet<MaterialDiagram>();
            foreach (MaterialDiagram item in from m in dRDCalcCase.DRDesignInputData.OfType<MaterialDiagram>()
                                             where m != null
                                             select m)
            {
                // Collects the member parts that have the diagram's material among their 2D
                // materials.
                List<MemberPart> list = (from mp in model2D.GetParts().MemberParts
                                         from mbr in mp.GetMaterial2D().Select(mu => mu.Material)
                                         where item.Material == mbr
                                         select mp).ToList();
                List<Reinforcement2D> source = (from r in model2D.GetParts().Reinforcements
                                                from mbr in r.GetMaterial2D().Select(mu => mu.Material)
                                                where item.Material == mbr
                                                select r).ToList();
                // A diagram is dropped only when both lists are empty, so one reinforcement using
                // the material is enough to keep it.
                if (!list.Any() && !source.Any())
                {
                    hashSet.Add(item);
                }
            }
            // The wall cloning step runs only when at least one wall has reinforcements.
            if (model2D.GetParts().MemberParts.OfType<Wall2D>().Any((Wall2D w) => w.Reinforcements.Any()))
            {
                foreach (IReinforcement2D item2 in model2D.GetParts().WallReinforcements)
                {
                    DRMaterial value;
                    // A material already in materialPairs has been cloned before, so it is not
                    // cloned twice.
                    if (!materialPairs.TryGetValue(item2.Material, out value))
                    {
                        // Only materials that have a steel SLS diagram in the input data are
                        // cloned, and the first such diagram is used.
                        MaterialDiagramReinfSteelSLS materialDiagramReinfSteelSLS = dRDCalcCase.DRDesignInputData.OfType<MaterialDiagramReinfSteelSLS>().FirstOrDefault((MaterialDiagramReinfSteelSLS td) => td.Source == item2.Material);
                        if (materialDiagramReinfSteelSLS != null)
                        {
                            value = item2.Material.Clone() as DRMaterial;
                            // Adding 1000000 gives the clone an id different from its source, and
                            // the cloned diagram gets the same offset.
                            value.Id = item2.Material.Id + 1000000;
                            materialPairs.Add(item2.Material, value);
                            MaterialDiagramReinfSteelSLS materialDiagramReinfSteelSLS2 = materialDiagramReinfSteelSLS.Clone() as MaterialDiagramReinfSteelSLS;
                            materialDiagramReinfSteelSLS2.Id = materialDiagramReinfSteelSLS.Id + 1000000;
                            // The cloned diagram points at the cloned material and is added to the
                            // input data, so the conversion loop below also converts it, since the
                            // query is evaluated again there.
                            materialDiagramReinfSteelSLS2.IsPartOfSTR = false;
                            materialDiagramReinfSteelSLS2.Source = value;
                            dRDCalcCase.DRDesignInputData.Add(materialDiagramReinfSteelSLS2);
                        }
                    }
                }
            }
            foreach (MaterialDiagram item3 in from m in dRDCalcCase.DRDesignInputData.OfType<MaterialDiagram>()
                                             where m != null
                                             select m)
            {
                // This set was filled before cloning, so cloned diagrams are never skipped here.
                if (hashSet.Contains(item3))
                {
                    continue;
                }
                bool isBeamTopReinst = item3.IsBeamTopReinst(nonConformities);
                DRMaterial dRMaterial = item3.Material as DRMaterial;
                // The first diagram seen for a material stays in materialDiagrams, and later ones
                // are not recorded.
                if (!materialDiagrams.ContainsKey(dRMaterial))
                {
                    materialDiagrams.Add(dRMaterial, item3);
                }
                // The isotropic material copies density, stiffness, Poisson ratio and yield
                // strength from the design material, with Alpha set to zero and a fresh id from
                // concreteHelper.
                MaterialIso materialIso = new MaterialIso();
                materialIso.Density = dRMaterial.Density;
                materialIso.E = dRMaterial.E;
                materialIso.Name = dRMaterial.Name;
                materialIso.Id = concreteHelper.GetNextId();
                materialIso.Nu = dRMaterial.Nu;
                materialIso.Fyd = dRMaterial.Fy;
                materialIso.Alpha = 0.0;
                // Concrete isotropic materials are left out of MatIsos but are still mapped,
                // cached and registered through concreteHelper below.
                if (!(dRMaterial is IMatConcrete))
                {
                    analysisModel.MatIsos.Add(materialIso);
                }
                // If a material has more than one diagram, each one creates a new isotropic
                // material, but the map keeps the id of the first.
                if (!analysisModel.MaterialIsoMap.ContainsKey(dRMaterial))
                {
                    analysisModel.MaterialIsoMap.Add(dRMaterial, materialIso.Id);
                }
                if (!isoMaterials.ContainsKey(dRMaterial))
                {
                    isoMaterials.Add(dRMaterial, materialIso);
                }
                concreteHelper.AddSteelMaterialIntoAnalysisModel(materialIso, materialIso.Id);
                if (dRMaterial is IMatConcrete)
                {
                    // One nonlinearity is built for each SLS model type, and each one references
                    // the isotropic material through Source.
                    foreach (SLSModelType item4 in Enum.GetValues(typeof(SLSModelType)))
                    {
                        MaterialNonlinearityConcreteSLS materialNonlinearityConcreteSLS = new MaterialNonlinearityConcreteSLS();
                        materialNonlinearityConcreteSLS.Source = materialIso.Id;
                        MaterialDiagramConcreteSLS materialDiagramConcreteSLS = item3 as MaterialDiagramConcreteSLS;
                        // If the diagram is not a concrete SLS diagram, the nonlinearity carries
                        // only Source and keeps default values in its other fields.
                        if (materialDiagramConcreteSLS != null)
                        {
                            if (item4 == SLSModelType.LongShort)
                            {
                                // Under LongShort the compressive value is reduced by 1 + CK, so
                                // FC 2.0 with CK 1.0 gives fc_z 1.0, while ft_z stays FC for both
                                // named types.
                                materialNonlinearityConcreteSLS.fc_z = materialDiagramConcreteSLS.FC / (1.0 + materialDiagramConcreteSLS.CK);
                                materialNonlinearityConcreteSLS.ft_z = materialDiagramConcreteSLS.FC;
                            }
                            else if (item4 == SLSModelType.ShortShort)
                            {
                                materialNonlinearityConcreteSLS.fc_z = materialDiagramConcreteSLS.FC;
                                materialNonlinearityConcreteSLS.ft_z = materialDiagramConcreteSLS.FC;
                            }
                            // Curve is the product Ecm × CT, so Ecm 30000 with CT 0.5 gives 15000,
                            // and CurvePoint is Fcm.
                            materialNonlinearityConcreteSLS.Curve = materialDiagramConcreteSLS.Ecm * materialDiagramConcreteSLS.CT;
                            materialNonlinearityConcreteSLS.CurvePoint = materialDiagramConcreteSLS.Fcm;
                        }
                        if (sLSModelType == item4)
                        {
                            analysisModel.MatNonlinsConcreteSLS.Add(materialNonlinearityConcreteSLS);
                        }
                        if (memberTypeToformulaToMatNonlin != null)
                        {
                            IDictionary<SLSModelType, MaterialNonlinearityConcreteSLS> value2;
                            if (!memberTypeToformulaToMatNonlin.TryGetValue(materialNonlinearityConcreteSLS.Source, out value2))
                            {
                                value2 = new Dictionary<SLSModelType, MaterialNonlinearityConcreteSLS>();
                                memberTypeToformulaToMatNonlin.Add(materialNonlinearityConcreteSLS.Source, value2);
                            }
                            // Entries are overwritten per model type, so a later diagram with the
                            // same isotropic id replaces earlier values.
                            value2[item4] = materialNonlinearityConcreteSLS;
                        }
                    }
                }
                else
                {
                    // Materials that are neither concrete nor reinforcement keep their isotropic
                    // material but get no nonlinearity.
                    if (!(dRMaterial is IMatReinforcement))
                    {
                        continue;
                    }
                    MaterialDiagramReinfSteelSLS materialDiagramReinfSteelSLS3 = item3 as MaterialDiagramReinfSteelSLS;
                    // A steel diagram without outline points produces no diagram and no
                    // nonlinearity.
                    if (materialDiagramReinfSteelSLS3 == null || materialDiagramReinfSteelSLS3.Outline == null || materialDiagramReinfSteelSLS3.Outline.Points == null || materialDiagramReinfSteelSLS3.Outline.Points.Count == 0)
                    {
                        continue;
                    }
                    AnalysisModel.MaterialDiagram materialDiagram = new AnalysisModel.MaterialDiagram();
                    materialDiagram.Id = barRegistry.GetNextId();
                    // The outline points are copied in polygon order into the analysis diagram,
                    // which takes its id from barRegistry.
                    IPolygon2D polygon2D = new Polygon2D(materialDiagramReinfSteelSLS3.Outline.Points);
                    foreach (Point item5 in polygon2D)
                    {
                        materialDiagram.DiagramPoints.Add(item5);
                    }
                    analysisModel.MatDiagrams.Add(materialDiagram);
                    if (!analysisModel.MaterialDiagramMap.ContainsKey(dRMaterial))
                    {
                        analysisModel.MaterialDiagramMap.Add(dRMaterial, materialDiagram.Id);
                    }
                    bool flag = barRegistry.AddSteelMaterialIntoAnalysisModel(materialDiagram, materialDiagram.Id);
                    MaterialNonlinearity materialNonlinearity = new MaterialNonlinearity();
                    materialNonlinearity.MaterialId = materialIso.Id;
                    materialNonlinearity.DiagramId = materialDiagram.Id;
                    // PlasticFraction is true only when the diagram uses the Pietrangelo MC option
                    // and the setup ignores confined steel expansion.
                    materialNonlinearity.PlasticFraction = materialDiagramReinfSteelSLS3.IsPietrangeloMC && analysisSetup.IgnoreConfinedSteelExpansion;
                    // MaxStrain takes the X of the last polygon point and MinStrain the X of the
                    // first, so X is read as strain.
                    Point pointValue = polygon2D.Last();
                    materialNonlinearity.MaxStrain = pointValue.X;
                    pointValue = polygon2D[0];
                    materialNonlinearity.MinStrain = pointValue.X;
                    analysisModel.MatNonlins.Add(materialNonlinearity);
                }
            }
        }
    }
}
