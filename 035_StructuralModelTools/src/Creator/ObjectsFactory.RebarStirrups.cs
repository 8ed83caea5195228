/*
 * Fills a structural-model IRebarStirrups from its open-model counterpart. It resolves material,
 * shape and the two construction stages through GetSmReferenceObject, copies the diameter and
 * clears the label. Each position on the ramus becomes a Vector3D in the target's
 * RebarStirrupsPositionsOnRamus list.
 */
using SyneLin.OpenModel;
using SyneLin.OpenModel.Message;
using GALVENO.StructModel.Services;
using CI.DataModel;
using SyneLin.OpenModel.Model;
using GALVENO.StructModel.Libraries.Section;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Structure;
using CI.Geometry3D;
using CI.Geometry2D;
using StructuralModelTools.Creator;
using GALVENO.StructModel.Concrete;

namespace StructuralModelTools.Creator
{
  public partial class ObjectsFactory
	{

		#region Converters

    /// <summary>
    /// Returns true without changing anything when either object is not of the expected stirrups
    /// type.
    /// </summary>
    private bool ConvertRebarStirrups(StructuralModelCreator creator, object openObj, object smObj, OpenModel openModel, ReferenceElementMap refMap, OpenMessages messages)
    {
      var omRebarStirrups = openObj as SyneLin.OpenModel.Model.RebarStirrups;
      var smRebarStirrups = smObj as GALVENO.StructModel.Structure.IRebarStirrups;

      if (smRebarStirrups == null || omRebarStirrups == null)
      {
        return true;
      }

      // Material and shape are assigned even when resolution or the cast gives null, so an
      // unresolved reference clears them.
      var material = GetSmReferenceObject(creator, omRebarStirrups, nameof(omRebarStirrups.Material), omRebarStirrups.Material, openModel, refMap, messages) as GALVENO.StructModel.Libraries.Material.IMatReinforcement;
      smRebarStirrups.Material = material;
      smRebarStirrups.Diameter = omRebarStirrups.Diameter;
      smRebarStirrups.Label = null;
      GALVENO.StructModel.Structure.IRebarShape shape = null;
      shape = GetSmReferenceObject(creator, omRebarStirrups, nameof(omRebarStirrups.Shape), omRebarStirrups.Shape, openModel, refMap, messages) as GALVENO.StructModel.Structure.IRebarShape;
      smRebarStirrups.Shape = shape;


      var reinforcement = GetSmReferenceObject(creator, omRebarStirrups, nameof(omRebarStirrups.ConstructionStageOfCreation), omRebarStirrups.ConstructionStageOfCreation, openModel, refMap, messages) as CI.DataModel.IModelItem;
      // The creation stage is set only when resolved; a missing reference keeps whatever value the
      // target already has.
      if (reinforcement != null)
      {
        smRebarStirrups.ConstructionStageOfCreation = reinforcement;
      }

      // Positions are appended in source order and the list is not cleared first. For example, two
      // open positions added to an empty list give two entries in the same order.
      for (int i = 0; i < omRebarStirrups.PositionsOnRamus.Count; i++)
      {
        smRebarStirrups.RebarStirrupsPositionsOnRamus.Add(new Vector3D(omRebarStirrups.PositionsOnRamus[i].X, omRebarStirrups.PositionsOnRamus[i].Y, omRebarStirrups.PositionsOnRamus[i].Z));
      }

      reinforcement = GetSmReferenceObject(creator, omRebarStirrups, nameof(omRebarStirrups.ConstructionStageOfRemoving), omRebarStirrups.ConstructionStageOfRemoving, openModel, refMap, messages) as CI.DataModel.IModelItem;
      // The removal stage follows the same rule as the creation stage: it is set only when
      // resolved.
      if (reinforcement != null)
      {
        smRebarStirrups.ConstructionStageOfRemoving = reinforcement;
      }



      return true;

    }
    #endregion

  }
}
