/*
 * Copies a structural-model cross-section into an OpenModel cross-section parameter object. Each
 * method reads the shape model of the section's first component, copies the name (and, for the
 * hollow and angle shapes, the id), sets the input type, and then appends named parameters in a
 * fixed order. Each parameter name is looked up by a numeric key through
 * ParameterIdFactory.ReadEncodedString. The same key is reused wherever two shapes share a
 * dimension. The parameters are added to the list that GetAllParameters returns and nothing else
 * stores them, so the methods depend on that list belonging to the target.
 */
using System.Collections.Generic;

using CI.Geometry2D;
using CI.Geometry2D.Shapes.Steel;
using GALVENO.StructModel.Libraries.CrossSection.ShapeLib;
using GALVENO.StructModel.Libraries.CrossSection;
using SyneLin.OpenModel.CrossSection;
using System.Linq;
using Singletons;

namespace StructuralModelTools.Creator
{
    public static partial class OpenModelCssFactory
    {
        /// <summary>
        /// Copies the name and sets the type ShapeTrev2, then adds five doubles. RangeZ entries 0
        /// and 1 give the start and end heights. SubRangeZ entries 3 and 4 give the two flange
        /// thicknesses, and entry 0 gives the web thickness. So RangeZ must hold at least two
        /// entries and SubRangeZ at least five. No id is copied here.
        /// </summary>
        public static void GetShapeTrev2Params(CrossSectionParameter ooObj1, ICrossSection smObj1)
        {
            ooObj1.SetName(smObj1.GetName());
            ShapeTrev2 TModel = smObj1.GetAllComponents().First().ShapeModel as ShapeTrev2;

            ooObj1.SetInputType(CrossSectionType.ShapeTrev2);
            // Only the first parameter goes through this local. The later ones fetch the list
            // again, and they reach the same target only if GetAllParameters returns the same list
            // each time.
            List<SyneLin.OpenModel.CrossSection.Parameter> parameters = ooObj1.GetAllParameters();

            // USER PARAMETER, GEOMETRIC SHAPE CROSS SECTION TAPERED, hi1
            ParameterDouble hi = new ParameterDouble();
            hi.SetName(ParameterIdFactory.ReadEncodedString(45440));
            hi.SetValue(TModel.RangeZ[0]);
            // Výška profilu na začátku úseku
            parameters.Add(hi);

            // USER PARAMETER, GEOMETRIC SHAPE CROSS SECTION TAPERED, hi2
            ParameterDouble hj = new ParameterDouble();
            hj.SetName(ParameterIdFactory.ReadEncodedString(45453));
            hj.SetValue(TModel.RangeZ[1]);
            // Výška profilu na konci úseku
            ooObj1.GetAllParameters().Add(hj);

            // USER PARAMETER, GEOMETRIC SHAPE CROSS SECTION TAPERED, tfi1
            ParameterDouble tfi = new ParameterDouble();
            tfi.SetName(ParameterIdFactory.ReadEncodedString(49415));
            tfi.SetValue(TModel.SubRangeZ[3]);
            // Tloušťka pásnice na začátku úseku
            ooObj1.GetAllParameters().Add(tfi);

            // USER PARAMETER, GEOMETRIC SHAPE CROSS SECTION TAPERED, tfj1
            ParameterDouble tfj = new ParameterDouble();
            tfj.SetName(ParameterIdFactory.ReadEncodedString(49444));
            tfj.SetValue(TModel.SubRangeZ[4]);
            // Tloušťka pásnice na konci úseku
            ooObj1.GetAllParameters().Add(tfj);

            // USER PARAMETER, GEOMETRIC SHAPE CROSS SECTION TAPERED, twi
            ParameterDouble twi = new ParameterDouble();
            twi.SetName(ParameterIdFactory.ReadEncodedString(49573));
            twi.SetValue(TModel.SubRangeZ[0]);
            // Tloušťka středníku na začátku úseku
            ooObj1.GetAllParameters().Add(twi);
        }

        /// <summary>
        /// Sets id, name and the RolledRHS type, then appends six doubles in order: height, width,
        /// wall thickness, inner radius, outer radius and Tkf. Code that reads these back by
        /// position relies on this order.
        /// </summary>
        public static void GetRectangularHollow(CrossSectionParameter ooObj1, ICrossSection smObj1)
        {
            ooObj1.SetId(smObj1.GetId());
            ooObj1.SetName(smObj1.GetName());
            ooObj1.SetInputType(CrossSectionType.RolledRHS);
            CssSteelRectangularHollow TModel = smObj1.GetAllComponents().First().ShapeModel as CssSteelRectangularHollow;

            ParameterDouble hi = new ParameterDouble();
            // Key 30105 also names the angle's height, 7559 the width in both shapes and 1014 the
            // thickness in both. A change to one of these keys changes that name for both shapes.
            hi.SetName(ParameterIdFactory.ReadEncodedString(30105));
            hi.SetValue(TModel.Heightp);
            // Výška profilu
            ooObj1.GetAllParameters().Add(hi);

            ParameterDouble w = new ParameterDouble();
            w.SetName(ParameterIdFactory.ReadEncodedString(7559));
            w.SetValue(TModel.Width);
            // Šířka profilu
            ooObj1.GetAllParameters().Add(w);

            ParameterDouble t = new ParameterDouble();
            t.SetName(ParameterIdFactory.ReadEncodedString(1014));
            t.SetValue(TModel.T);
            // Tloušťka stěny "t"
            ooObj1.GetAllParameters().Add(t);

            ParameterDouble ri = new ParameterDouble();
            ri.SetName(ParameterIdFactory.ReadEncodedString(45023));
            ri.SetValue(TModel.Ri);
            // Rádius vnitřní
            ooObj1.GetAllParameters().Add(ri);

            ParameterDouble re = new ParameterDouble();
            // Key 45003 is also used by GetAngle, where it carries R1 rather than Re. The same
            // parameter name therefore holds a different property depending on the shape.
            re.SetName(ParameterIdFactory.ReadEncodedString(45003));
            re.SetValue(TModel.Re);
            // Rádius vnější
            ooObj1.GetAllParameters().Add(re);

            ParameterDouble tk = new ParameterDouble();
            tk.SetName(ParameterIdFactory.ReadEncodedString(45099));
            tk.SetValue(TModel.Tkf);
            // Rádius při kořeni svaru
            ooObj1.GetAllParameters().Add(tk);
        }

        /// <summary>
        /// Sets id, name and the RolledAngle type, then appends five doubles and one bool in order:
        /// width, height, thickness, Ri, R1 and E. Unlike the hollow shape, width comes before
        /// height.
        /// </summary>
        public static void GetAngle(CrossSectionParameter ooObj1, ICrossSection smObj1)
        {
            ooObj1.SetId(smObj1.GetId());
            ooObj1.SetName(smObj1.GetName());
            ooObj1.SetInputType(CrossSectionType.RolledAngle);
            CssSteelAngle TModel = smObj1.GetAllComponents().First().ShapeModel as CssSteelAngle;

            ParameterDouble w = new ParameterDouble();
            w.SetName(ParameterIdFactory.ReadEncodedString(7559));
            w.SetValue(TModel.Width);
            // Šířka
            ooObj1.GetAllParameters().Add(w);

            ParameterDouble hi = new ParameterDouble();
            hi.SetName(ParameterIdFactory.ReadEncodedString(30105));
            hi.SetValue(TModel.Heightp);
            // Výška
            ooObj1.GetAllParameters().Add(hi);

            ParameterDouble t = new ParameterDouble();
            t.SetName(ParameterIdFactory.ReadEncodedString(1014));
            t.SetValue(TModel.T);
            // Tloušťka
            ooObj1.GetAllParameters().Add(t);

            ParameterDouble r = new ParameterDouble();
            // Ri is stored under key 45028 here, while the hollow shape stores its Ri under 45023,
            // so the two inner radii get different names.
            r.SetName(ParameterIdFactory.ReadEncodedString(45028));
            r.SetValue(TModel.Ri);
            // Poloměr zaoblení
            ooObj1.GetAllParameters().Add(r);

            ParameterDouble r1 = new ParameterDouble();
            r1.SetName(ParameterIdFactory.ReadEncodedString(45003));
            r1.SetValue(TModel.R1);
            // Poloměr špička
            ooObj1.GetAllParameters().Add(r1);

            // E is the only non-numeric value these methods copy. It goes into a ParameterBool
            // instead of a ParameterDouble, with its value unchanged.
            ParameterBool libracal = new ParameterBool();
            libracal.SetName(ParameterIdFactory.ReadEncodedString(45033));
            libracal.SetValue(TModel.E);
            // E, Booleovský typ
            ooObj1.GetAllParameters().Add(libracal);
        }
    }
}
