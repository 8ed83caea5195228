/*
 * Checks converted EC2 materials of three kinds: concrete, reinforcement and steel. Each method
 * runs only when smObj has the ECEN material interface and openObj is the matching open Ec2 type.
 * It runs CheckMaterialThermalBase first, checks the user-defined diagram polygon only when the
 * diagram type selects it, and runs CheckMaterialBase last. All checks receive messages so they
 * can report problems. The return value only tells whether both type tests matched.
 */
using SyneLin.OpenModel;
using SyneLin.OpenModel.Material;
using SyneLin.OpenModel.Message;
using GALVENO.StructModel.Services;
using PrideZa.Diagnostics;

namespace StructuralModelTools.Creator
{
	public partial class ObjectsFactory
  {
    private bool CheckDataMatConcreteEc2(StructuralModelCreator creator, object openObj, object smObj, OpenModel openModel, OpenMessages messages)
    {
      var smMatConcreteEcen = smObj as GALVENO.StructModel.Libraries.Material.ECEN.IMatConcreteECEN;

      if (smMatConcreteEcen != null)
      {
        var omMatConcreteEc2 = openObj as MatConcreteEc2;
        if (omMatConcreteEc2 != null)
        {
          var waterAnchage = CheckMaterialThermalBase(smMatConcreteEcen, openObj as OpenObject, messages);
          // Only a UserDefined concrete diagram has user points to check; for other diagram types
          // this step is skipped.
          if (smMatConcreteEcen.DiagramType == GALVENO.StructModel.Libraries.Material.ConcDiagramType.UserDefined)
          {
            var userPoints = smMatConcreteEcen.UserDefinedDiagram;
            bool diagramInterpolationUserDefined = CheckUserDefinedDiagramPolygon2D(userPoints, openObj as OpenObject, messages);
          }
          bool materialCheck = CheckMaterialBase(smMatConcreteEcen, openObj as OpenObject, messages);
          return true;
        }
      }

      // Reached when either cast fails, so false means a type mismatch and no check was run.
      return false;
    }

    private bool CheckDataMatReinforcementEc2(StructuralModelCreator creator, object openObj, object smObj, OpenModel openModel, OpenMessages messages)
    {
      var smMatReinforcementEcen = smObj as GALVENO.StructModel.Libraries.Material.ECEN.IMatReinforcementECEN;

      if (smMatReinforcementEcen != null)
      {
        var omMatReinforcementEc2 = openObj as MatReinforcementEc2;
        if (omMatReinforcementEc2 != null)
        {
          CheckMaterialThermalBase(smMatReinforcementEcen, openObj as OpenObject, messages);
          // For reinforcement, the user-point polygon is checked only for the UserDefinedCurveCSN
          // diagram type.
          if (smMatReinforcementEcen.DiagramType == GALVENO.StructModel.Libraries.Material.ReinfDiagramType.UserDefinedCurveCSN)
          {
            var userPoints = smMatReinforcementEcen.UserDefinedDiagram;
            bool diagramInterpolationUserDefined = CheckUserDefinedDiagramPolygon2D(userPoints, openObj as OpenObject, messages);
          }
          bool materialCheck = CheckMaterialBase(smMatReinforcementEcen, openObj as OpenObject, messages);
          return true;
        }
      }

      return false;
    }

    private bool CheckDataMatSteelEc2(StructuralModelCreator creator, object openObj, object smObj, OpenModel openModel, OpenMessages messages)
    {
      var smMatSteelEcen = smObj as GALVENO.StructModel.Libraries.Material.ECEN.IMatSteelECEN;

      if (smMatSteelEcen != null)
      {
        var omMatSteelEc2 = openObj as MatSteelEc2;
        if (omMatSteelEc2 != null)
        {
          var waterAnchage = CheckMaterialThermalBase(smMatSteelEcen, openObj as OpenObject, messages);
          // For steel, the polygon check runs only for the TskV diagram type.
          if (smMatSteelEcen.DiagramType == GALVENO.StructModel.Libraries.Material.SteelDiagramType.TskV)
          {
            var userPoints = smMatSteelEcen.UserDefinedDiagram;
            bool diagramInterpolationUserDefined = CheckUserDefinedDiagramPolygon2D(userPoints, openObj as OpenObject, messages);
          }
          bool materialCheck = CheckMaterialBase(smMatSteelEcen, openObj as OpenObject, messages);
          return true;
        }
      }

      return false;
    }


  }
}
