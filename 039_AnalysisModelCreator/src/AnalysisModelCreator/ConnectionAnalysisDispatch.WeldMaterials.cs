/*
 * Turns the welds of a connection model into nonlinear glue materials for the analysis model.
 * AddWeldMaterials gives each weld an isotropic material with the next id from lastMaterialId, and
 * records both the weld's material and that isotropic material under the weld id in this.materials
 * and this.isoMaterials. PopulateConnectionAnalysis then walks this.materials and handles only
 * entries whose key is a weld id. For each one it derives strengths through GetWeldThicknesses,
 * fills a WeldData and builds a MaterialGlueNonlinearity. That glue material refers to the weld's
 * isotropic material when one is recorded, so those entries must be added beforehand.
 */
using AnalysisModel;
using CI.Geometry3D.Vector;
using CI.Material;
using CI.StructElements;
using CI.StructElements.Common;
using GALVENO.StructModel;
using GALVENO.StructModel.Helpers;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Materials;
using SyneLin.Connections.Model;
using SyneLin.ConnectionCalculator;
using PrideZa.ConnectionBasicTypes;
using System.Collections.Generic;
using System.Linq;
using System;

namespace AnalysisModelCreator
{
    public partial class ConnectionAnalysisDispatch : StructuralAnalysisDispatch
    {
        /// <summary>
        /// Each glue material is added to both the Plates and Elements lists, so the analysis model
        /// must be an AnalysisModelK2 or the casts at the end throw.
        /// </summary>
        private void PopulateConnectionAnalysis(AnalysisModel.IAnalysisModel analysisModel, IConnectionModel connectionModel)
        {
            double meshLength = meshSetup.ApproxNumberOfElements;
            double meshedWeldLength = meshSetup.ApproxMeshedWeldLength;

            // Distribute N to shear
            double beta_w = codeBridge.GetBetaW(analysisModel.Project.SteelSteelCategory);

            // Get welds from the Connection model
            ICollection<IWeld> welds = connectionModel.Welds.Values;
            // ToDictionary throws if two welds share an Id.
            IDictionary<int, IWeld> idxWeldPairs = welds.ToDictionary(weld => weld.Id);

            // These values are looked up by weld id, and only analysis type 6 uses them, to
            // override CoefficientX.
            IDictionary<int, double> matIdsMaterialId = connectionModel.GetMaterialIdYieldStrengthPairs();

            foreach (var item in this.materials)
            {
                double weldPlateThick = 0;
                double yieldStrWeldPlate = 0;
                if (item.Value is IMatSteel analyMatSteel)
                {
                    // default value 
                    weldPlateThick = yieldStrWeldPlate = analyMatSteel.LimitStrength;
                }

                // Entries of this.materials whose key is not a weld id are skipped, so non-weld
                // materials get no glue material.
                if (idxWeldPairs.TryGetValue(item.Key, out IWeld weld))
                {
                    GetWeldThicknesses(weld, out weldPlateThick, out yieldStrWeldPlate);
                }
                else
                {
                    continue;
                }

                IWeldData wd = new WeldData();
                wd.WeldType = (int)weld.Type;
                wd.Thickness = weld.Thickness;
                wd.In = yieldStrWeldPlate;
                wd.PartialFactor = weld.Material.PartialFactorM0;
                wd.PlateThick = weldPlateThick;
                wd.MeshedWeldLength = meshedWeldLength;
                wd.CoefficientX = (double)weld.Element.Coefficient;
                wd.WeldedParts = weld.WeldedParts;

                // Add information for welds with defined Coefficient
                double coeff;
                // For analysis type 6, a value found for the weld id replaces the coefficient
                // copied from the weld element.
                if (analysisModel.Project.AnalysisType == 6 && matIdsMaterialId.TryGetValue(weld.Id, out coeff))
                {
                    wd.CoefficientX = coeff;
                }

                double effectiveAreaCoefficient = codeBridge.GetEffectiveAreaCoefficient(wd);

                // With an effective area coefficient of 0.8 and beta_w of 0.9, Aeff is 0.72, and
                // KL below is 0.8 × 0.1 / meshLength.
                double Aeff = effectiveAreaCoefficient * beta_w;
                int weldAnalysisModelMaterialId = item.Value.Id;

                // Check the material is weld                 
                if (isoMaterials.TryGetValue(item.Key, out MaterialIso analisisModelMaterialIso))
                {
                    // A recorded isotropic material takes the place of the source material's id,
                    // so the glue refers to the analysis-model material.
                    weldAnalysisModelMaterialId = analisisModelMaterialIso.Id;
                }

                MaterialGlueNonlinearity glueMaterial = new MaterialGlueNonlinearity() { Id = weldAnalysisModelMaterialId };

                // always apply the isotropic model, because otherwise orthotropic definition will override MatSteel for generated weld- calculate based on Eule
                glueMaterial.DisableBiaxialAction = true;

                // Nonlinear relative displacement of the weld (before the strength is fully exterted).
                glueMaterial.KL = effectiveAreaCoefficient * (1.0 - beta_w) / meshLength;

                // Transverse direction in the plane of welds (the weld thickness is assumed as a reference).
                glueMaterial.KT = Aeff;

                // Ultimate relative strain.
                glueMaterial.SetMaxStrain(meshSetup.RelativeDisplacement);

                glueMaterial.SetMeshSize(meshSetup.ApproxNumberOfElements);

                // The plate value and yield strength from GetWeldThicknesses feed the stiffness
                // coefficient together with Aeff and meshLength.
                glueMaterial.SetStiffnessCoefficient(codeBridge.GetWeldStrength(Aeff, meshLength, effectiveAreaCoefficient, weldPlateThick, yieldStrWeldPlate, 1.25));
                glueMaterial.SetLongitudinalStrength(codeBridge.GetLongitudinalStrength(wd));
                glueMaterial.SetTransverseStrength(codeBridge.GetTransverseStrength(wd));
                glueMaterial.SetNormalStrength(codeBridge.GetNormalStrength(wd));

                // Add elements to the result project to the appropriate categories
                ((AnalysisModelK2)analysisModel).Plates.Add(glueMaterial);
                ((AnalysisModelK2)analysisModel).Elements.Add(glueMaterial);
            }
        }

        /// <summary>
        /// Fills both outputs from the weld material and the yield strengths of the welded plates,
        /// starting from zero. WeldedParts is read at index 0 and 1, so it needs at least two
        /// entries.
        /// </summary>
        private void GetWeldThicknesses(IWeld weld, out double weldPlateThick, out double yieldStrWeldPlate)
        {
            weldPlateThick = yieldStrWeldPlate = 0;

            GALVENO.StructModel.Libraries.Material.IWeldingMaterial weldingMaterial = weld.Material as GALVENO.StructModel.Libraries.Material.IWeldingMaterial;

            // Weld material has the yield strength direct
            if (weldingMaterial != null)
            {
                yieldStrWeldPlate = weldingMaterial.YieldStrength;
                // Both outputs start at the welding material's yield strength.
                weldPlateThick = weldingMaterial.YieldStrength;

                IPlate weldPlate1 = weld.WeldedParts[0] as IPlate;
                IPlate weldPlate2 = weld.WeldedParts[1] as IPlate;

                // If either part is not an IPlate, the plate value falls back to the weld
                // material's LimitStrength when that material is also an IMatSteel; otherwise it
                // keeps the yield strength.
                if (weldPlate2 == null || weldPlate1 == null)
                {
                    if (weld.Material is IMatSteel weldSteel)
                    {
                        weldPlateThick = weldSteel.LimitStrength;
                    }
                    return;
                }

                double th1 = weldPlate1.Material.GetYieldStrength(weldPlate1.Thickness);
                double th2 = weldPlate2.Material.GetYieldStrength(weldPlate2.Thickness);
                // This keeps the weaker plate: with 355 and 275 the result is 275.
                weldPlateThick = th2 < th1 ? th2 : th1;
                return;
            }

            // Weld material has the strength derived form plate 
            yieldStrWeldPlate = weldPlateThick = weld.Material.GetYieldStrength(0.01);

            IPlate weldPlate3 = weld.WeldedParts[0] as IPlate;
            IPlate weldPlate4 = weld.WeldedParts[1] as IPlate;

            if (weldPlate4 != null && weldPlate3 != null)
            {
                double th1 = weldPlate3.Material.GetYieldStrength(weldPlate3.Thickness);
                double th2 = weldPlate4.Material.GetYieldStrength(weldPlate4.Thickness);
                double yieldStrWeld = weld.Material.GetYieldStrength(weld.Thickness);
                weldPlateThick = th2 < th1 ? th2 : th1;
                // The weld strength is capped by both plates: with plates at 355 and 275 and the
                // weld at 420, both outputs become 275.
                yieldStrWeldPlate = Math.Min(th1, Math.Min(th2, yieldStrWeld));
                return;
            }

            // Only one plate can be present here. Its yield strength at its thickness replaces the
            // plate value, and yieldStrWeldPlate keeps the 0.01 value. With no plates, both keep
            // that value.
            if (weldPlate4 != null)
            {
                weldPlateThick = weldPlate4.Material.GetYieldStrength(weldPlate4.Thickness);
            }

            if (weldPlate3 != null)
            {
                weldPlateThick = weldPlate3.Material.GetYieldStrength(weldPlate3.Thickness);
            }
        }

        /// <summary>
        /// Must run before PopulateConnectionAnalysis for these welds to be found in this.materials
        /// and this.isoMaterials.
        /// </summary>
        private void AddWeldMaterials(AnalysisModelK2 analysisModel, IDictionary<int, IWeld> weldIdPairs)
        {
            foreach (IWeld weld in weldIdPairs.Values)
            {
                GALVENO.StructModel.Libraries.Material.IMaterial material = codeBridge.CreateMaterialNonlinear(weld);
                MaterialIso analysisModelMaterialIso = new MaterialIso();
                analysisModelMaterialIso.SetYoungsModulus(material.E);
                analysisModelMaterialIso.SetShearModulus(material.G);
                analysisModelMaterialIso.SetPoissonsRatio(material.NiuXY);

                if (material is GALVENO.StructModel.Libraries.Material.IMatPrestressSteel)
                {
                    // Prestress steel gets G recomputed from E and the Poisson ratio: E = 200000
                    // and ν = 0.3 give 200000 / 2.6 ≈ 76923.
                    analysisModelMaterialIso.SetShearModulus(material.E / (2 * (1.0 + material.NiuXY)));
                }

                // Post-increment takes the current id and advances lastMaterialId, so each weld
                // gets a distinct id.
                analysisModelMaterialIso.Id = lastMaterialId++;
                analysisModelMaterialIso.SetThermalExpansionCoefficient(material.Alpha);
                analysisModel.Materials.Add(analysisModelMaterialIso);

                // Dictionary.Add throws if this weld id is already a key, so each weld can be
                // added only once.
                this.materials.Add(weld.Id, material);
                this.isoMaterials.Add(weld.Id, analysisModelMaterialIso);
            }
        }
    }
}
