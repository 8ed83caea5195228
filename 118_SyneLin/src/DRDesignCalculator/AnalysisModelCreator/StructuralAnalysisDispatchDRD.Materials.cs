/*
 * Turns the materials of the 2D model's parts, and one reinforcement material, into isotropic
 * analysis materials. Each new material gets an id from concreteHelper, is added to
 * analysisModel.Materials, and is recorded in both MaterialIds and isoMaterials under its source
 * material. After that it is passed to EditMaterial. Both methods check MaterialIds before adding,
 * so a material that one method has registered is skipped by the other.
 */
using System.Linq;

namespace SyneLin.DRDesignCalculator.AnalysisModelCreator
{
    public partial class StructuralAnalysisDispatchDRD
    {
        private void ProcessMaterials()
        {
            foreach (var material in model2D.Parts.Select(part => part.Material))
            {
                // Parts without a material are skipped, and a material shared by several parts is
                // converted only once, because the first conversion puts it in MaterialIds.
                if (material != null && !analysisModel.MaterialIds.ContainsKey(material))
                {
                    var isoMaterial = new AnalysisModel.MaterialIso();
                    isoMaterial.Name = material.Name;
                    isoMaterial.Poisson = material.Poisson;
                    // UCompression holds the id created here, and that id is used as the value in
                    // MaterialIds.
                    isoMaterial.FY = material.Fy;
                    isoMaterial.UCompression = concreteHelper.CreateMaterialId();
                    isoMaterial.FCD = material.FCD;
                    isoMaterial.Tension = material.Tension;
                    isoMaterial.ShearRetentionFactor = 0;
                    analysisModel.Materials.Add(isoMaterial);
                    analysisModel.MaterialIds.Add(material, isoMaterial.UCompression);
                    if (!isoMaterials.ContainsKey(material))
                    {
                        isoMaterials.Add(material, isoMaterial);
                    }

                    bool canEditMaterial = concreteHelper.EditMaterial(isoMaterial, isoMaterial.UCompression);
                }
            }
        }

        private int ProcessReinforcementMaterial()
        {
            // Only the first reinforcement-steel diagram counts; if there is none, or it has no
            // material, the standard reinforcement material below is used instead.
            var reinfSteel = model2D.Reinforcement.OfType<SyneLin.DRDesign.IMaterialDiagramReinfSteel>().FirstOrDefault();
            SyneLin.DRDesign.DRMaterial material = null;
            if (reinfSteel != null)
            {
                material = reinfSteel.Material;
            }

            if (material == null)
            {
                material = new SyneLin.DRDesign.DRMaterial(DRDesign.Data.MaterialType.Reinforcement, DRDesign.Resources.Resources.DRModelFactory_StdReinforc);
            }

            if (material != null)
            {
                if (!analysisModel.MaterialIds.ContainsKey(material))
                {
                    var isoMaterial = new AnalysisModel.MaterialIso();
                    isoMaterial.Name = material.Name;
                    isoMaterial.Poisson = material.Poisson;
                    isoMaterial.FY = material.Fy;
                    isoMaterial.UCompression = concreteHelper.CreateMaterialId();
                    isoMaterial.FCD = material.FCD;
                    isoMaterial.Tension = material.Tension;
                    isoMaterial.ShearRetentionFactor = 0;
                    analysisModel.Materials.Add(isoMaterial);
                    analysisModel.MaterialIds.Add(material, isoMaterial.UCompression);
                    if (!isoMaterials.ContainsKey(material))
                    {
                        isoMaterials.Add(material, isoMaterial);
                    }

                    concreteHelper.EditMaterial(isoMaterial, isoMaterial.UCompression);
                    return isoMaterial.UCompression;
                }
            }

            // This is reached when the material already has an entry in MaterialIds, so 0 is
            // returned rather than that entry's id.
            return 0;
        }
    }
}
