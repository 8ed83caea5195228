using CI.Geometry2D;
using CI.ReinforcedSection;
using GALVENO.StructModel.Libraries.CrossSection;
using SyneLin.OpenModel.CrossSection;
using System.Linq;

namespace StructuralModelTools.Creator
{
  public static partial class OpenModelCssFactory
  {


    public static void ConvertCompositeBeamShapeIT(CrossSectionParameter ooObj1, ICrossSection smObj1)
    {
      ooObj1.Name = smObj1.UserName;
      ooObj1.BoardColor = (smObj1.Color);
      ooObj1.CrossSectionType = (CrossSectionType.COMPOSITE_BEAM_SECTION);
      // First and Last throw if Items is empty; if a silhouette is not the expected shape, the
      // cast yields null and the parameter reads below throw.
      BeamShapeIHaunchChamfer shp1 = smObj1.Components.Items.First().SilhouetteOfBeams as BeamShapeIHaunchChamfer;
      ShapeTAssym shp2 = smObj1.Components.Items.Last().SilhouetteOfBeams as ShapeTAssym;
      // Parameters
      ooObj1.Parameters.Add(new ParameterDouble(45661, shp1.HeightTop));
      ooObj1.Parameters.Add(new ParameterDouble(45668, shp1.HeightBottom));
      ooObj1.Parameters.Add(new ParameterDouble(45675, shp1.ThicknessBottom));
      ooObj1.Parameters.Add(new ParameterDouble(45124, shp1.ThicknessWeb));
      ooObj1.Parameters.Add(new ParameterDouble(45599, shp1.WidthBottom));
      ooObj1.Parameters.Add(new ParameterDouble(45684, shp1.WidthTop));
      ooObj1.Parameters.Add(new ParameterDouble(45604, shp1.ChamferBottom));
      ooObj1.Parameters.Add(new ParameterDouble(45693, shp1.ChamferTop));

      ooObj1.Parameters.Add(new ParameterDouble(45753, shp1.ThicknessTop));
      ooObj1.Parameters.Add(new ParameterDouble(45700, shp2.TFlangeTop));
      ooObj1.Parameters.Add(new ParameterDouble(45705, shp2.BFlangeBottom2));
      ooObj1.Parameters.Add(new ParameterDouble(45053, shp2.BFlangeBottom1));
      // This stores a difference rather than a raw property, so BFlangeTop2 0.5 and TFlangeTop 0.2
      // give 0.3.
      ooObj1.Parameters.Add(new ParameterDouble(45708, shp2.BFlangeTop2 - shp2.TFlangeTop));
      ooObj1.Parameters.Add(new ParameterDouble(45713, shp2.TSlabTop));
    }



  }
}
