/*
 * Checks a material's user-defined thermal properties. Each property is checked only when its
 * state is UserDefined. Conductivity, expansion, specific heat and strain go to
 * CheckUserDefinedDiagramValues, each with its own shared setting, value pair and step.
 * Stress-strain is checked as a 2D polygon. The method returns true whatever the checks find.
 */
using System;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Message;
using GALVENO.StructModel.Services;
using GALVENO.StructModel.Libraries.Material;
using CI.Geometry2D;

namespace StructuralModelTools.Creator
{
	public partial class ObjectsFactory
  { 
    private bool CheckMaterialThermalBase(GALVENO.StructModel.Libraries.Material.IMaterial material, OpenObject openObj, OpenMessages messages)
    {

      if (material.ThermalConductivityState == ThermalConductivityState.UserDefined)
      {
        // Conductivity is passed the pair (0.1, 1000.0) and 0.001; expansion, specific heat and
        // strain below each get their own pair and step.
        bool diagramInterpolation = CheckUserDefinedDiagramValues(material.ThermalConductivity, openObj as OpenObject, messages, sharedMaterialThermalConductivity,
          System.Tuple.Create(0.1, 1000.0), 0.001, false, UsedBelow);
      }

      if (material.ThermalExpansionState == ThermalExpansionState.UserDefined)
      {
        bool diagramInterpolation = CheckUserDefinedDiagramValues(material.ThermalExpansion, openObj as OpenObject, messages, sharedMaterialThermalExpansion,
          System.Tuple.Create(0.000001, 0.0001), 0.00000001, false, UsedBelow);

      }

      if (material.ThermalSpecificHeatState == ThermalSpecificHeatState.UserDefined)
      {
        bool diagramInterpolation = CheckUserDefinedDiagramValues(material.ThermalSpecificHeat, openObj, messages, sharedMaterialThermalSpecificHeat,
          System.Tuple.Create(100.0, 20000.0), 0.1, false, UsedBelow);
      }
      if (material.ThermalStrainState == ThermalStrainState.UserDefined)
      {
        // Strain is the only property here called with true instead of false for the boolean
        // argument.
        bool diagramInterpolation = CheckUserDefinedDiagramValues(material.ThermalStrain, openObj, messages, sharedMaterialThermalStrain,
          System.Tuple.Create(0.0, 0.1), 0.001, true, UsedBelow);
      }

      if (material.ThermalStressStrainState == ThermalStressStrainState.UserDefined)
      {
        // Stress-strain data is a polygon, so it goes to CheckUserDefinedDiagramPolygon2D with
        // only its shared setting, not a value pair and step.
        bool diagramInterpolation = CheckUserDefinedDiagramPolygon2D(material.ThermalStressStrain, openObj as OpenObject, messages, sharedMaterialThermalStressStrain);
      }

      return true;
    }
  }
}
