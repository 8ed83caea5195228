/*
 * Fills a structural-model RebarSingle from its open-model counterpart. Material, shape and the
 * two construction stages are resolved through GetSmReferenceObject. Diameter, area and start
 * point are copied directly, and the label is cleared.
 */
using SyneLin.OpenModel;
using SyneLin.OpenModel.Message;
using GALVENO.StructModel.Services;

namespace StructuralModelTools.Creator
{
	public partial class ObjectsFactory
	{
    /// <summary>
    /// Returns true without changing anything when either object is not the expected RebarSingle
    /// type.
    /// </summary>
    private bool ConvertRebarSingle(StructuralModelCreator creator, object openObj, object smObj, OpenModel openModel, ReferenceElementMap refMap, OpenMessages messages)
    {
      var omRebarSingle = openObj as SyneLin.OpenModel.Model.RebarSingle;
      var rebarSingle = smObj as GALVENO.StructModel.Structure.RebarSingle;

      if (rebarSingle == null || omRebarSingle == null)
      {
        return true;
      }

	  // If the reference cannot be resolved or is not an IMatReinforcement, the `as` cast leaves
	  // Material set to null.
	  var material = GetSmReferenceObject(creator, omRebarSingle, nameof(omRebarSingle.Material), omRebarSingle.Material, openModel, refMap, messages) as GALVENO.StructModel.Libraries.Material.IMatReinforcement;
	  rebarSingle.Material = material;
      rebarSingle.Diameter = omRebarSingle.Diameter;
      rebarSingle.Label = null;
      // The position is built from the open start point's X, Y and Z.
      rebarSingle.Position = new CI.Geometry3D.Vector3D( omRebarSingle.StartPoint.X, omRebarSingle.StartPoint.Y, omRebarSingle.StartPoint.Z ); 
      rebarSingle.Area = omRebarSingle.Area;

      GALVENO.StructModel.Structure.IRebarShape shape = null;
      // Shape is assigned even when resolution gives null, so an unresolved shape clears any
      // earlier value.
      shape = GetSmReferenceObject(creator, omRebarSingle, nameof(omRebarSingle.Shape), omRebarSingle.Shape, openModel, refMap, messages) as GALVENO.StructModel.Structure.IRebarShape;
      rebarSingle.Shape = shape;

      var reinforcement = GetSmReferenceObject(creator, omRebarSingle, nameof(omRebarSingle.ConstructionStageOfCreation), omRebarSingle.ConstructionStageOfCreation, openModel, refMap, messages) as CI.DataModel.IModelItem;
      // Unlike Material and Shape, the construction stages are set only when resolved, so an
      // existing value survives a missing reference.
      if (reinforcement != null)
      {
        rebarSingle.ConstructionStageOfCreation = reinforcement;
      }

      reinforcement = GetSmReferenceObject(creator, omRebarSingle, nameof(omRebarSingle.ConstructionStageOfRemoving), omRebarSingle.ConstructionStageOfRemoving, openModel, refMap, messages) as CI.DataModel.IModelItem;
      if (reinforcement != null)
      {
        rebarSingle.ConstructionStageOfRemoving = reinforcement;
      }

      return true;
    }
  }
}
