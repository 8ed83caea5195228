/*
 * Registers every cross-section component and reinforcement with the imperfection map. Each
 * component's material and creep coefficient go to CastComponentAddition, and the result, with the
 * cross-section and component index, goes to CastComponentCreation. With creep enabled, the
 * coefficient comes from a calculator that first receives each cross-section's components and any
 * directly entered coefficients. Components without a creep data item, reinforcements, and
 * everything when creep is off use a coefficient of 0.
 */
using GALVENO.Services.Setup.Concrete.Ec2;
using System.Collections.Generic;
using System.Reflection;
using CI.BasicTypes;
using CI.DataModel;
using CI.Geometry2D;
using CI.Geometry3D;
using CI.Numerics;
using CI.ServiceTypes;
using GALVENO.Services.Concrete.Mathematics;
using GALVENO.Services.Concrete.ServicePoint.Calculations;
using GALVENO.Services.Setup;
using GALVENO.Services.Setup.Concrete;
using GALVENO.StructModel;
using GALVENO.StructModel.Builders;
using GALVENO.StructModel.Innovations;
using GALVENO.StructModel.Innovations.Metadata;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.CrossSection.Metadata;
using GALVENO.StructModel.Libraries.CrossSection.Store;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.PlaneCrossSection;
using GALVENO.StructModel.Services.CrossSection;
using GALVENO.StructModel.Services.Materials;
using Singletons;

      using GALVENO.StructModel.Settings;      using GALVENO.StructModel.Services.MemberPrimitive;

namespace AnalysisModelCreator
{
    public partial class StructuralAnalysisDispatch
    {
        private void FillAnalysisResults(ImperfectionMap imperfectionMap, IAnalysisModelSetup analysisModelSetup, IList<ICrossSection> crossSections, IList<IMatReinforcement> reinforcements)
        {
            if (analysisModelSetup.ConcreteTimeSetup.IncludeCreep)
            {
                // The calculator is resolved by reflection as a static method call with the EC2
                // code type and the default national annex, then cast to
                // ICreepAndShrinkageCoeffCalculator; it is created once and shared by all
                // cross-sections.
                var calculator = Assembly.Load(StringPool.ReadPooledString(397)).GetType(StringPool.ReadPooledString(442)).GetMethod(StringPool.ReadPooledString(616), BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy).Invoke(null, new object[] { EC2CodeType.EN2004_1_1_2005, default(NationalAnnexCode) }) as ICreepAndShrinkageCoeffCalculator;

                Region2DCharacteristics ccCharacteristics = new Region2DCharacteristics();

                foreach (var crossSection in crossSections)
                {
                    // When the cross-section has no such attribute, creepAttVal is null, so no
                    // component of this section gets a dictionary entry or a computed coefficient.
                    var creepAttVal = ((IMemberAttributes)crossSection).GetAttribute<IComponentsCreepCoefficientAttribute>();

                    // Holds only items whose input type is CreepCoefficient, mapped to their
                    // DataRow and keyed by the component object rather than its index.
                    Dictionary<ICssComponent, double> cssComponentsCreepKLR = new Dictionary<ICssComponent, double>();

                    for (int i = 0; i < crossSection.CrossSectionComponent.Components.Count; i++)
                    {
                        IComponentCreepCoefficientDataItem creepCoeffItem = null;
                        // Attribute items are keyed by component index, so item i belongs to
                        // Components[i].
                        if (creepAttVal != null && creepAttVal.Items.TryGetValue(i, out creepCoeffItem))
                        {
                            if (creepCoeffItem.InputValueType == InputValueType.CreepCoefficient)
                            {
                                cssComponentsCreepKLR.Add(crossSection.CrossSectionComponent.Components[i], creepCoeffItem.DataRow);
                            }
                        }

                        // A component without a primitive gets its characteristics computed from
                        // its Shape before the components are handed to the calculator below.
                        if (crossSection.CrossSectionComponent.Components[i].CssPrimitive == null)
                        {
                            crossSection.CrossSectionComponent.Components[i].CssCharacteristics = (ICssCharacteristics)ccCharacteristics.Get(crossSection.CrossSectionComponent.Components[i].Shape);
                        }
                    }

                    // Called once per cross-section, after the loop above has collected all
                    // directly entered coefficients for it.
                    calculator.SetComponentCreepCoefficients(crossSection.CrossSectionComponent.Components, cssComponentsCreepKLR, 0);

                    for (int i = 0; i < crossSection.CrossSectionComponent.Components.Count; i++)
                    {
                        var material = crossSection.CrossSectionComponent.Components[i].Material;

                        // Stays 0 for an index with no attribute item, e.g. a two-component
                        // section with an item only for index 0 gives 0 for index 1.
                        double cNn = 0;
                        IComponentCreepCoefficientDataItem creepCoeffItem = null;
                        if (creepAttVal != null && creepAttVal.Items.TryGetValue(i, out creepCoeffItem))
                        {
                            // Unlike the dictionary above, this runs for an item of any input
                            // type.
                            cNn = CalculateComponentCreepCoefficient(calculator, analysisModelSetup.ConcreteTimeSetup, crossSection, i, creepCoeffItem);
                        }

                        StructuralAnalysisDispatch.ComponentResult componentAddition = imperfectionMap.CastComponentAddition(material, cNn);

                        imperfectionMap.CastComponentCreation(crossSection, i, componentAddition);
                    }
                }

                // Reinforcement materials pass through CastComponentAddition with a fixed
                // coefficient of 0.
                foreach (var item in reinforcements)
                {
                    StructuralAnalysisDispatch.ComponentResult componentAddition = imperfectionMap.CastComponentAddition(item, 0);
                }
            }
            else
            {
                // Without creep there is no calculator and no characteristics assignment; each
                // component is added with coefficient 0 and then created.
                foreach (var crossSection in crossSections)
                {
                    for (int i = 0; i < crossSection.CrossSectionComponent.Components.Count; i++)
                    {
                        var material = crossSection.CrossSectionComponent.Components[i].Material;

                        StructuralAnalysisDispatch.ComponentResult componentAddition = imperfectionMap.CastComponentAddition(material, 0);

                        StructuralAnalysisDispatch.ReinforcementResult tempVar = imperfectionMap.CastComponentCreation(crossSection, i, componentAddition);
                    }
                }

                foreach (var item in reinforcements)
                {
                    StructuralAnalysisDispatch.ComponentResult componentAddition = imperfectionMap.CastComponentAddition(item, 0);
                }
            }
        }
    }
}
