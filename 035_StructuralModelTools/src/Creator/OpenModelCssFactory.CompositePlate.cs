/*
 * Copies a structural-model cross-section into an OpenModel CrossSectionParameter for three kinds
 * of composite beam. Each method copies the name and id and sets the matching composite type. It
 * then casts the first and last workpoint components to particular shapes. Their dimensions are
 * appended to the target's Parameters as ParameterDouble entries, each named by
 * ConvertModelTypes.ToItemString of a numeric code. The methods share no state, and none of them
 * clears Parameters before adding to it.
 */
using CI.CrossSection;
using CI.Geometry2D;
using CI.Geometry3D;
using CI.StructuralElements;
using GALVENO.StructModel.Libraries.CrossSection;
using SyneLin.OpenModel;
using SyneLin.OpenModel.CrossSection;
using SyneLin.OpenModel.Geometry3D;
using System;
using System.CodeDom;
using System.Linq;


namespace StructuralModelTools.Creator
{
    public static partial class OpenModelCssFactory
    {
        /// <summary>
        /// Expects both the first and the last workpoint component to be a Rectangle2D; with a
        /// single component, both reads return the same rectangle.
        /// </summary>
        public static void ConvertCompositeBeamPlate(CrossSectionParameter ooObj1, ICrossSection smObj1)
        {
            ooObj1.Name = smObj1.Name;
            ooObj1.Id = smObj1.Id;
            ooObj1.Type = CrossSectionType.CompositeBeamPlate;

            // An empty LocalCssComponents makes First throw. A component of another type makes the
            // as-cast yield null, and the later Width or Height read then throws
            // NullReferenceException.
            var rectangle1 = smObj1.Workpoint.LocalCssComponents.First() as Rectangle2D;
            var rectangle2 = smObj1.Workpoint.LocalCssComponents.Last() as Rectangle2D;

            var p = ooObj1.Parameters;

            // The first rectangle's width and height go under codes 363 and 361, while the last
            // rectangle adds only its height, under 362.
            var z363 = new ParameterDouble();
            z363.Name = ConvertModelTypes.ToItemString(363);
            z363.Value = rectangle1.Width;
            p.Add(z363);  //363

            var z361 = new ParameterDouble();
            z361.Name = ConvertModelTypes.ToItemString(361);
            z361.Value = rectangle1.Height;
            p.Add(z361);  //361

            var z362 = new ParameterDouble();
            z362.Name = ConvertModelTypes.ToItemString(362);
            z362.Value = rectangle2.Height;
            p.Add(z362);  //362
        }

        /// <summary>
        /// Pairs a Rectangle2D first component with a ShapeTAssym last component; the rectangle
        /// height here is written under 360, not 361 as in ConvertCompositeBeamPlate.
        /// </summary>
        public static void ConvertCompositeBeamRT(CrossSectionParameter ooObj1, ICrossSection smObj1)
        {
            ooObj1.Name = smObj1.Name;
            ooObj1.Id = smObj1.Id;
            ooObj1.Type = CrossSectionType.CompositeBeamRT;

            var rectangle1 = smObj1.Workpoint.LocalCssComponents.First() as Rectangle2D;
            var shapeTAssym1 = smObj1.Workpoint.LocalCssComponents.Last() as ShapeTAssym;

            var p = ooObj1.Parameters;

            var z363 = new ParameterDouble();
            z363.Name = ConvertModelTypes.ToItemString(363);
            z363.Value = rectangle1.Width;
            p.Add(z363);  //363

            var z360 = new ParameterDouble();
            z360.Name = ConvertModelTypes.ToItemString(360);
            z360.Value = rectangle1.Height;
            p.Add(z360);  //360

            // The five ShapeTAssym dimensions follow the two rectangle values, appended in code
            // order 373, 374, 375, 377, 376.
            var z373 = new ParameterDouble();
            z373.Name = ConvertModelTypes.ToItemString(373);
            z373.Value = shapeTAssym1.BottomFlangeHeight;
            p.Add(z373);  //373

            var z374 = new ParameterDouble();
            z374.Name = ConvertModelTypes.ToItemString(374);
            z374.Value = shapeTAssym1.BottomFlangeWidth;
            p.Add(z374);  //374

            var z375 = new ParameterDouble();
            z375.Name = ConvertModelTypes.ToItemString(375);
            z375.Value = shapeTAssym1.Height;
            p.Add(z375);  //375

            var z377 = new ParameterDouble();
            z377.Name = ConvertModelTypes.ToItemString(377);
            z377.Value = shapeTAssym1.TopFlangeTickness;
            p.Add(z377);  //377

            var z376 = new ParameterDouble();
            z376.Name = ConvertModelTypes.ToItemString(376);
            z376.Value = shapeTAssym1.TopFlangeWidth;
            p.Add(z376);  //376

        }

        /// <summary>
        /// Reverses the component order of the other two methods: the BeamShapeIHaunchChamfer is
        /// read from the first component and the Rectangle2D from the last.
        /// </summary>
        public static void ConvertCompositeBeamShapeChamf(CrossSectionParameter ooObj1, ICrossSection smObj1)
        {
            ooObj1.Name = smObj1.Name;
            ooObj1.Id = smObj1.Id;
            ooObj1.Type = CrossSectionType.CompositeBeamIHaunchChamfer;

            // The same preconditions as in the other methods hold: an empty component list makes
            // First throw, and a mismatched type leaves ishape1 or rectangle1 null so the first
            // property read throws.
            var ishape1 = smObj1.Workpoint.LocalCssComponents.First() as BeamShapeIHaunchChamfer;
            var rectangle1 = smObj1.Workpoint.LocalCssComponents.Last() as Rectangle2D;

            var p = ooObj1.Parameters;

            var z367 = new ParameterDouble();
            z367.Name = ConvertModelTypes.ToItemString(367);
            z367.Value = ishape1.BottomFlangeWidth;
            p.Add(z367);  //367

            var z368 = new ParameterDouble();
            z368.Name = ConvertModelTypes.ToItemString(368);
            z368.Value = ishape1.HaunchHeight;
            p.Add(z368);  //368

            var z369 = new ParameterDouble();
            z369.Name = ConvertModelTypes.ToItemString(369);
            z369.Value = ishape1.HaunchWidth;
            p.Add(z369); //369

            var z370 = new ParameterDouble();
            z370.Name = ConvertModelTypes.ToItemString(370);
            z370.Value = ishape1.Height;
            p.Add(z370);  //370

            var z371 = new ParameterDouble();
            z371.Name = ConvertModelTypes.ToItemString(371);
            z371.Value = ishape1.TopFlangeTickness;
            p.Add(z371);  //371

            // Code 361 carries the I-shape top flange width here, whereas
            // ConvertCompositeBeamPlate uses 361 for a rectangle height.
            var z361 = new ParameterDouble();
            z361.Name = ConvertModelTypes.ToItemString(361);
            z361.Value = ishape1.TopFlangeWidth;
            p.Add(z361);  //361

            var z365 = new ParameterDouble();
            z365.Name = ConvertModelTypes.ToItemString(365);
            z365.Value = ishape1.TopChamferAngle;
            p.Add(z365);  //365

            var z364 = new ParameterDouble();
            z364.Name = ConvertModelTypes.ToItemString(364);
            z364.Value = ishape1.HaunchAngle;
            p.Add(z364); //364

            var z366 = new ParameterDouble();
            z366.Name = ConvertModelTypes.ToItemString(366);
            z366.Value = ishape1.BottomChamferAngle;
            p.Add(z366);  //366

            // The rectangle values are added after all nine shape values, using 360 for height and
            // 363 for width as in ConvertCompositeBeamRT.
            var z360 = new ParameterDouble();
            z360.Name = ConvertModelTypes.ToItemString(360);
            z360.Value = rectangle1.Height;
            p.Add(z360); //360

            var z363 = new ParameterDouble();
            z363.Name = ConvertModelTypes.ToItemString(363);
            z363.Value = rectangle1.Width;
            p.Add(z363);  //363

            // Code 372 is not read from either component, so every section converted here gets the
            // constant 0.25.
            var z372 = new ParameterDouble();
            z372.Name = ConvertModelTypes.ToItemString(372);
            z372.Value = 0.25;
            p.Add(z372);  //372
        }

    }
}
