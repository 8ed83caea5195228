/*
 * Wraps one opening polyline of a cross section as a list row. It picks an opening editor by the
 * polyline's runtime type and names the row from its number.
 */
using CI.Geometry2D;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.UI.Geometry;

namespace GALVENO.UI.StructModel.Libraries.CrossSection
{
  public class CssOpeningViewModel
  {
    private OpeningGeneralShapeVM openingVM;

    private string name;

    public OpeningGeneralShapeVM Opening
    {
      get
      {
        return this.openingVM;
      }
    }

    public string Name
    {
      get
      {
        return this.name;
      }
    }

    public CssOpeningViewModel(ICrossSection crossSection, IPolyLine2D opening, int id, double cover)
    {
      // The id comes from the caller's running count across components, so id 3 gives "O3".
      this.name = "O" + id.ToString();
      // RectanglePoly is tested before ShapeOPoly. Any other type, and a null opening, fall
      // through to OpeningGeneralShapeVM.
      if (opening != null && opening is RectanglePoly)
        this.openingVM = new OpeningRectangleVM(crossSection, cover, opening);
      else if (opening != null && opening is ShapeOPoly)
        this.openingVM = new OpeningShapeOVM(crossSection, cover, opening);
      else
        this.openingVM = new OpeningGeneralShapeVM(crossSection, cover, opening);
    }

    public void ChangeActualOpening()
    {
      // Selection uses the component and opening indices held by the opening editor, not the row
      // number.
      this.openingVM.CrossSectionOrig.ActualSelectedComponentEvent(this.openingVM.ComponentIndex, this.openingVM.OpeningIndex);
    }
  }
}
