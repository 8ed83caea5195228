/*
 * Declares the operations one kind of material library item provides: defining its library item,
 * validating item data, copying data to and from a structural model material, building element
 * data and supplying a help picture.
 */
using SyneLin.OpenModel.Geometry2D;
using SyneLin.OpenModel.Material;
using SyneLin.WsBasicTypes;
using SyneLin.WsLib;
using System.Windows.Media.Imaging;
using GALVENO.StructModel.Libraries.Material;
using SyneLin.MprlModel.DataContract;

namespace SyneLin.WsLibCssService.Mat
{
  public interface IMaterialItem
  {
    WsLib.LibItemDefine Define();
    ValidateResult Validate(LibItemData data);
    void UpdateToSM(WsLib.LibItemData libData, GALVENO.StructModel.Libraries.Material.IMaterial matSM);
    void UpdateFromSM(WsLib.LibItemData libData, GALVENO.StructModel.Libraries.Material.IMaterial matSM);
    MprlElementData CreateMprlElementData(LibItemData data);
    BitmapImage HelpPicture();
  }
}
