/*
 * Creates concrete wall members and ULS calculation cases in a 2D design model, using the model's
 * factory for every new object. CreateWall takes a wall from the factory for a group, fills in its
 * geometry, material and identity, and then attaches physical parameters to the model.
 * GetOrCreateCalcCase reuses the first existing case or builds one with no load case.
 * CreateCalcCase builds a load group from selected physical parameters, creates the case, copies
 * data from an optional load case and applies prestress to standalone tendons.
 */
using CI.Common.Geometry2D;
using CI.Geometry2D;
using CI.Math;
using CI.Units;
using SyneLin.DRDesignDRModel2DClearSript;
using System.Linq;

namespace SyneLin.DRDesign
{
    public static partial class Member2DHelper
    {
        /// <summary>
        /// Returns null when the factory result is not a Wall2D. The group and directrix are
        /// dereferenced, so neither may be null; the group's id becomes the wall's external ID.
        /// </summary>
        internal static Wall2D CreateWall(IScriptExecutionContext context, IDRModel2D drModel2D, Model2DGroup group, DRMaterialConcrete material, IPolyLine2D directrix, double thickness, string wallName, string concreteName, bool isComponentOfComposite = false)
        {
            var wall2D = drModel2D.GetFactory().CreateWall2D(context, group) as Wall2D;
            if (wall2D == null)
            {
                return null;
            }
            if(material == null)
            {
                // The concrete is looked up by concreteName. If the fallback is not a
                // DRMaterialConcrete, the as cast yields null and null is set as the material.
                material = MaterialHelper.GetConcreteMaterialFallback(context, drModel2D, concreteName) as DRMaterialConcrete;
            }

            wall2D.SetName(wallName);
            wall2D.SetThickness(thickness);
            wall2D.SetIsComponentOfComposite(isComponentOfComposite);
            wall2D.SetExternalID(group.GetId());
            wall2D.SetDirectrix(directrix.GetDirectrix());
            wall2D.SetMaterial(material);

            // This call takes the whole model, not the wall, so it runs only after the wall is
            // fully configured.
            MaterialHelper.AttachPhysicalParameters(drModel2D);
            
            return wall2D;
        }
        
        internal static DRCalcCase GetOrCreateCalcCase(IScriptExecutionContext context, IDRModel2D drModel2D)
        {
            // An empty collection gives null, and a new case is then created without a load case.
            var calcCase = drModel2D.GetConcreteSetDataCollection().Count > 0 ? drModel2D.GetConcreteSetDataCollection().FirstOrDefault() : null;
            if (calcCase == null)
            {
                calcCase = CreateCalcCase(context, drModel2D, null);
                if(calcCase == null)
                {
                    return null;
                }
            }
            return calcCase;
        }

        internal static DRCalcCase CreateCalcCase(IScriptExecutionContext context, IDRModel2D drModel2D, ILoadCaseParam loadCase)
        {
            // Without a load case, the new case is assigned to all; with one, only a main load
            // case is.
            var AssignCaseToAll = loadCase == null ? true : loadCase.GetIsMainCase();
            foreach (var memberPart in (from memberPart in drModel2D.GetAllMemberParts() where memberPart.GetMaterial() == MemberPartTypeSpecialized.Wall select memberPart))
            {
                if (drModel2D.GetPhysicalParameterDataCollection().OfType<MaterialDiagram>().Any(x => x.ConcreteId == memberPart.GetId()))
                {
                    continue;
                }
            }
            foreach (var memberPart in (from memberPart in drModel2D.GetAllMemberParts() where memberPart.GetMaterial() == MemberPartTypeSpecialized.Reinforcement select memberPart))
            {
                if (drModel2D.GetPhysicalParameterDataCollection().OfType<MaterialDiagram>().Any(x => x.ReinforcementId == memberPart.GetId()))
                {
                    continue;
                }
            }
            foreach (var reinforcement in drModel2D.GetAllMemberParts().OfType<IReinforcement2D>())
            {
                if (drModel2D.GetPhysicalParameterDataCollection().OfType<MaterialDiagram>().Any(x => x.ReinforcementId == reinforcement.GetId()))
                {
                    continue;
                }
            }
            foreach (var tendon in drModel2D.GetAllMemberParts().OfType<Tendon2D>())
            {
                if (drModel2D.GetPhysicalParameterDataCollection().OfType<MaterialDiagram>().Any(x => x.TendonId == tendon.GetId()))
                {
                    continue;
                }
            }
            // Only entries with an IrreversibleDeformationCoefficient above zero are kept. The
            // query is deferred, so the factory call and ToList below each enumerate it at their
            // own call time.
            var coeffs = from coeff in drModel2D.GetPhysicalParameterDataCollection() where coeff.IrreversibleDeformationCoefficient > 0 select coeff;
            if (coeffs != null)
            {
                var b = coeffs.Any();
            }

            var loadGroup = drModel2D.GetFactory().CreateLoadGroup(context, coeffs);
            if (loadCase != null)
            {
                loadGroup.SetLoadCase(loadCase);
            }
            var calcCase = drModel2D.GetFactory().CreateCalcCase(context, AssignCaseToAll, coeffs.ToList(), loadGroup);
            // Without a load case the name is empty, the member index keeps the factory value, the
            // external ID is 0, and both type fields take the enum's zero value. With one, its
            // purpose and input types are cast by number into the case's enums.
            calcCase.SetName(loadCase != null ? loadCase.GetName() : string.Empty);
            calcCase.SetCombinationType(CombinationType.ULS);
            calcCase.SetMemberIndex(loadCase != null ? loadCase.GetId() : calcCase.GetMemberIndex());
            calcCase.SetExternalID(loadCase != null ? loadCase.GetId() : 0);
            calcCase.SetCalcCaseType(loadCase != null ? (CalcCaseType)loadCase.GetLoadCasePurposeType() : 0);
            calcCase.SetLoadInputType(loadCase != null ? (LoadInputType)loadCase.GetLoadInputType() : 0);
            if(loadCase != null)
            {
                // A rheologic load case still yields a case, but the model's nonconformities
                // record an unsupported-load issue for it.
                if(loadCase.GetLoadCaseType() == LoadCaseType.Rheologic)
                {
                    calcCase.AddIssue(drModel2D.GetNonconformities(), typeof(Nonconformity.Issues.IssueLoadNotSupportedLoadCaseImport));
                }
            }
            // Tendons flagged as components of a composite are skipped, and each other tendon gets
            // a prestress factor of 1.0.
            var tendons = from tendon in drModel2D.GetAllMemberParts().OfType<Tendon2D>() where !tendon.GetIsComponentOfComposite() select tendon;
            foreach (var tendon in tendons)
            {
                calcCase.SetPrestress(tendon, 1.0);
            }
            return calcCase;
        }

    }
}
