/*
 * Builds a combination calculation case from a 2D design model and selects a concrete material
 * diagram for a given combination type. CreateCalcCase takes the model's force survey parameters,
 * builds the model group with its combinations, and creates a case from it. It then stamps the
 * combination's parameters, type, name and id onto that case. CreateSimpleMaterial routes SLS
 * requests to a reduced builder and sends everything else, with derived tensile values, to the
 * extended builder.
 */
using System.Linq;
using System.Collections.Generic;
using GALVENO.StructModel.Exceptions;
using GALVENO.StructModel.Entities;
using GALVENO.StructModel.Entities.Modeller;
using GALVENO.StructModel.Entities.Analyser;
using GALVENO.StructModel.Components;
using CI.Algebra.Vector2D;
using CI.Algebra.Vector3D;
using GALVENO.StructModel.Libraries.Settings;
using GALVENO.StructModel.Libraries.Combination;
using GALVENO.StructModel.Libraries.Profile;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.OutParams;
using GALVENO.StructModel.Interfaces;
using StructModel.InParams;
using GALVENO.StructModel.Interfaces.Modeller;
using GALVENO.StructModel.Geometry2D;
using GALVENO.StructModel.Geometry3D;
using GALVENO.StructModel.Culture;

using SyneLin.DRDesignDRModel2DClearSript;
using GALVENO.StructModel.Libraries.Profile.Snappers;
using StructModel;
using StructModel.Entities.Combination;

namespace SyneLin.DRDesign
{
    public static partial class Member2DHelper
    {
        internal static DRCalcCase CreateCalcCase(IScriptExecutionContext context, IDRModel2D mdr, ICombinationParam combParam)
        {
            // Only a combination reporting IsULS becomes ULS; every other combination is treated
            // as SLS.
            CombinationType type = (combParam.IsULS()) ? CombinationType.ULS : CombinationType.SLS;

            // get result in the drawing
            IEnumerable<PhysicalParameter> calcCase = mdr.SurveyPhysicalParams.Where(p => p.Phys == PhysicalType.FORCE);

            // create model and seth loadInputs/ResultLoads
            Model2DGroup model2D = mdr.GetModel(context, calcCase);

            if (combParam != null)
                model2D.CreateCombinationsInModel(combParam);

            // calcCase is a deferred LINQ query, so ToList runs the force filter again here and
            // passes the case a fixed list.
            DRCalcCase drCalcCase = mdr.CreateModelCase(context, combParam.IntoLoadInputs(), calcCase.ToList(), model2D);

            // The case gets both the combination parameters and the type chosen above, so it holds
            // ULS/SLS alongside the parameter set.
            drCalcCase.SetCombinationParams(combParam.IntoCombinationParams());
            drCalcCase.SetCombinationType(type);
            // Name and Description both come from the combination name, and CombinationId links
            // the case back to its source combination.
            drCalcCase.Name = combParam.Name;
            drCalcCase.Description = combParam.Name;
            drCalcCase.CaseType = CalcCaseType.Combination;
            drCalcCase.LoadingInputType = LoadInputType.LoadCaseStandard;
            drCalcCase.CombinationId = combParam.Id;

            return drCalcCase;
        }

        internal static MaterialDiagram CreateSimpleMaterial(
            IScriptExecutionContext context,
            IDRModel2D mdr,
            DRMaterial concreteMaterial,
            CombinationType type,
            IConcreteMaterialDiagramParam combParams,
            bool isCylinderConcreteGrade)
        {
            // SLS returns early and passes only the elastic-plastic, size, parabola-descent and
            // fiber flags, so the tension, confinement and reduction settings apply only to other
            // types.
            if (type == CombinationType.SLS)
                return CreateSimpleMaterialSls(context, mdr,
                    concreteMaterial,
                    type,
                    combParams.IsElasticPlasticEnabled(),
                    combParams.ConcreteSize(),
                    combParams.IsDefaultParabolaStrainBasedDescEnabled(),
                    combParams.IsDefaultParabolaStressBasedDescEnabled(),
                    combParams.IsFiberArmature());

            // When ConcreteModel is the enum's default value, the maximum tensile stress is used;
            // any other model uses the tensile strength.
            double tensileStress = combParams.ConcreteModel() == default(GALVENO.StructModel.Libraries.Material.ConcDiagramType)
                ? combParams.MaxTensileStress()
                : combParams.TensileStrength();
            double tensionStiffening = combParams.TensionStiffening();

            GALVENO.StructModel.Libraries.Material.ConcDiagramType localType = combParams.ConcreteModel();
            // For cylinder concrete grades the diagram type comes from the material, while
            // tensileStress above keeps the choice made from the parameter's own model.
            if (isCylinderConcreteGrade)
            {
                localType = GetConcDiagramType(concreteMaterial);
            }

            // A null long-term-effect setting is passed as false.
            return CreateSimpleMaterialExtended(context, mdr,
                concreteMaterial,
                type,
                localType,
                combParams.CompressionStrainLimit(),
                combParams.TensionStrainLimit(),
                combParams.IsTensionStiffeningEnabled(),
                combParams.IsConfinementEnabled(),
                combParams.ConfinementFactor(),
                combParams.IsLongTermEffectEnabled().GetValueOrDefault(false),
                combParams.ConcreteSize(),
                combParams.ReductionFactor(),
                combParams.IsDefaultParabolaStrainBasedDescEnabled(),
                combParams.IsDefaultParabolaStressBasedDescEnabled(),
                tensileStress,
                tensionStiffening,
                combParams.IsFiberArmature());
        }

    }
}
