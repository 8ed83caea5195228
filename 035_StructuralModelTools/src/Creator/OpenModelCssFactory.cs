/*
 * Fills an open-model cross-section parameter object from a structural-model cross-section, with
 * one static method for each profile shape. Each method runs the same sequence: it writes material
 * data through CrossSectionMaterialWriter, sets the cross-section type code, takes the first
 * converted component and casts its contour to the expected shape class. It then appends one
 * ParameterDouble for each dimension to Parameters. Parameter names come from ParameterIdFactory
 * by numeric id, so the id chosen for a dimension decides its name in the output. The methods only
 * add entries to Parameters and never remove any.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SyneLin.OpenModel;
using SyneLin.OpenModel.CrossSection;
using GALVENO.StructModel.Libraries.CrossSection;
using Singletons;


namespace StructuralModelTools.Creator
{
    public static partial class OpenModelCssFactory
    {
        /// <summary>
        /// Maps a section whose first component contour is a Rectangle2D to type SPR, adding two
        /// parameters in order: width, then depth.
        /// </summary>
        public static void GetRectangle2DParams(CrossSectionParameter ooObj1, GALVENO.StructModel.Libraries.CrossSection.ICrossSection smObj1)
        {
            // Material is written before any geometry is read, so the target already carries
            // material data if a later step throws.
            CrossSectionMaterialWriter.Apply(ooObj1, InstanceHolder1206.Convert(smObj1));

            ooObj1.Type = CrossSectionType.SPR;

            // Only the first component is read and any further components are ignored; First
            // throws InvalidOperationException when the converted sequence is empty.
            var circleComp1 = ((IEnumerable<ICssComponent>)InstanceHolder040.Convert(ValueHolder142.GetComponents(smObj1))).First();
            // Because of the as cast, a contour of another shape gives null here, and reading
            // Width below then throws NullReferenceException instead of an invalid cast error.
            var circle1 = circleComp1.Contour as CI.Geometry2D.Rectangle2D;
            
            List<Parameter> listOfShapeParam = ooObj1.Parameters;

            ParameterDouble width = new ParameterDouble();
            width.Name = ParameterIdFactory.ReadEncodedString(45453);
            // Width and Depth are copied exactly as read from the contour, with no unit conversion
            // and no check for zero or negative size.
            width.Value = circle1.Width;
            listOfShapeParam.Add(width);

            List<Parameter> listOfShapeParam2 = ooObj1.Parameters;

            ParameterDouble depth = new ParameterDouble();
            depth.Name = ParameterIdFactory.ReadEncodedString(45440);
            depth.Value = circle1.Depth;
            listOfShapeParam2.Add(depth);
        }

        /// <summary>
        /// Runs the same sequence for a Trapezoid1 contour, giving type SLAB and three parameters
        /// in order: B1, B2, Height.
        /// </summary>
        public static void GetTrapezoid1Params(CrossSectionParameter ooObj1, GALVENO.StructModel.Libraries.CrossSection.ICrossSection smObj1)
        {
            CrossSectionMaterialWriter.Apply(ooObj1, InstanceHolder1206.Convert(smObj1));

            ooObj1.Type = CrossSectionType.SLAB;

            // As in GetRectangle2DParams, an empty component sequence throws in First, and a
            // contour that is not a Trapezoid1 becomes null on the next line.
            var circleComp1 = ((IEnumerable<ICssComponent>)InstanceHolder040.Convert(ValueHolder142.GetComponents(smObj1))).First();
            var circle1 = circleComp1.Contour as CI.Geometry2D.Trapezoid1;

            List<Parameter> listOfShapeParam = ooObj1.Parameters;

            ParameterDouble b1 = new ParameterDouble();
            // This name uses id 30057, the same id the two I-shape methods use for their B value,
            // so both shape families write this first width under one name.
            b1.Name = ParameterIdFactory.ReadEncodedString(30057);
            b1.Value = circle1.B1;
            listOfShapeParam.Add(b1);

            List<Parameter> listOfShapeParam2 = ooObj1.Parameters;

            ParameterDouble b2 = new ParameterDouble();
            b2.Name = ParameterIdFactory.ReadEncodedString(30226);
            b2.Value = circle1.B2;
            listOfShapeParam2.Add(b2);

            List<Parameter> listOfShapeParam3 = ooObj1.Parameters;

            ParameterDouble height = new ParameterDouble();
            height.Name = ParameterIdFactory.ReadEncodedString(45119);
            height.Value = circle1.Height;
            listOfShapeParam3.Add(height);
        }

        /// <summary>
        /// Handles a ShapeI contour as type SHI, adding six values in order: B, B1, T, T1, T2, B2.
        /// </summary>
        public static void GetShapeIParams(CrossSectionParameter ooObj1, GALVENO.StructModel.Libraries.CrossSection.ICrossSection smObj1)
        {
            CrossSectionMaterialWriter.Apply(ooObj1, InstanceHolder1206.Convert(smObj1));

            var circleComp1 = ((IEnumerable<ICssComponent>)InstanceHolder040.Convert(ValueHolder142.GetComponents(smObj1))).First();
            var circle1 = circleComp1.Contour as CI.Geometry2D.ShapeI;

            ooObj1.Type = CrossSectionType.SHI;

            List<Parameter> listOfShapeParam = ooObj1.Parameters;

            ParameterDouble b_top = new ParameterDouble();
            // The six ids used from here through B2 match the ones GetShapeIBaseParams uses for
            // the same properties, so the shared dimensions of both shapes get identical names.
            b_top.Name = ParameterIdFactory.ReadEncodedString(30057);
            b_top.Value = circle1.B;
            listOfShapeParam.Add(b_top);

            List<Parameter> listOfShapeParam2 = ooObj1.Parameters;

            ParameterDouble B12_2 = new ParameterDouble();
            B12_2.Name = ParameterIdFactory.ReadEncodedString(30069);
            B12_2.Value = circle1.B1;
            listOfShapeParam2.Add(B12_2);

            List<Parameter> listOfShapeParam3 = ooObj1.Parameters;

            ParameterDouble B15_3 = new ParameterDouble();
            B15_3.Name = ParameterIdFactory.ReadEncodedString(30074);
            B15_3.Value = circle1.T;
            listOfShapeParam3.Add(B15_3);


            List<Parameter> listOfShapeParam4 = ooObj1.Parameters;

            ParameterDouble OTB16_4 = new ParameterDouble();
            OTB16_4.Name = ParameterIdFactory.ReadEncodedString(49405);
            OTB16_4.Value = circle1.T1;
            listOfShapeParam4.Add(OTB16_4);

            List<Parameter> listOfShapeParam5 = ooObj1.Parameters;

            ParameterDouble OTB16_5 = new ParameterDouble();
            OTB16_5.Name = ParameterIdFactory.ReadEncodedString(49410);
            OTB16_5.Value = circle1.T2;
            listOfShapeParam5.Add(OTB16_5);

            List<Parameter> listOfShapeParam6 = ooObj1.Parameters;

            ParameterDouble b2_6 = new ParameterDouble();
            b2_6.Name = ParameterIdFactory.ReadEncodedString(30271);
            b2_6.Value = circle1.B2;
            listOfShapeParam6.Add(b2_6);
        }

        /// <summary>
        /// Handles a ShapeIBase contour as type BTI. It writes the same six parameters as
        /// GetShapeIParams in the same order, then appends EB3 and MB3, for eight in total.
        /// </summary>
        public static void GetShapeIBaseParams(CrossSectionParameter ooObj1, GALVENO.StructModel.Libraries.CrossSection.ICrossSection smObj1)
        {
            CrossSectionMaterialWriter.Apply(ooObj1, InstanceHolder1206.Convert(smObj1));

            // An empty component sequence throws here, and a contour that is not a ShapeIBase
            // leaves the variable on the next line null, so the first property read throws.
            var circleComp1 = ((IEnumerable<ICssComponent>)InstanceHolder040.Convert(ValueHolder142.GetComponents(smObj1))).First();
            var circle1 = circleComp1.Contour as CI.Geometry2D.ShapeIBase;

            ooObj1.Type = CrossSectionType.BTI;

            List<Parameter> listOfShapeParam = ooObj1.Parameters;

            ParameterDouble b_top = new ParameterDouble();
            b_top.Name = ParameterIdFactory.ReadEncodedString(30057);
            b_top.Value = circle1.B;
            listOfShapeParam.Add(b_top);

            List<Parameter> listOfShapeParam2 = ooObj1.Parameters;

            ParameterDouble B12_2 = new ParameterDouble();
            B12_2.Name = ParameterIdFactory.ReadEncodedString(30069);
            B12_2.Value = circle1.B1;
            listOfShapeParam2.Add(B12_2);

            List<Parameter> listOfShapeParam3 = ooObj1.Parameters;

            ParameterDouble B15_3 = new ParameterDouble();
            B15_3.Name = ParameterIdFactory.ReadEncodedString(30074);
            B15_3.Value = circle1.T;
            listOfShapeParam3.Add(B15_3);


            List<Parameter> listOfShapeParam4 = ooObj1.Parameters;

            ParameterDouble OTB16_4 = new ParameterDouble();
            OTB16_4.Name = ParameterIdFactory.ReadEncodedString(49405);
            OTB16_4.Value = circle1.T1;
            listOfShapeParam4.Add(OTB16_4);

            List<Parameter> listOfShapeParam5 = ooObj1.Parameters;

            ParameterDouble OTB16_5 = new ParameterDouble();
            OTB16_5.Name = ParameterIdFactory.ReadEncodedString(49410);
            OTB16_5.Value = circle1.T2;
            listOfShapeParam5.Add(OTB16_5);

            List<Parameter> listOfShapeParam6 = ooObj1.Parameters;

            ParameterDouble b2_6 = new ParameterDouble();
            b2_6.Name = ParameterIdFactory.ReadEncodedString(30271);
            b2_6.Value = circle1.B2;
            listOfShapeParam6.Add(b2_6);

            List<Parameter> listOfShapeParam7 = ooObj1.Parameters;

            // EB3 and MB3 are the only values here with no counterpart in GetShapeIParams, and
            // they come last, after B2, so the first six entries line up with the SHI list.
            ParameterDouble eB3_7 = new ParameterDouble();
            eB3_7.Name = ParameterIdFactory.ReadEncodedString(59201);
            eB3_7.Value = circle1.EB3;
            listOfShapeParam7.Add(eB3_7);

            List<Parameter> listOfShapeParam8 = ooObj1.Parameters;

            ParameterDouble mB3_8 = new ParameterDouble();
            mB3_8.Name = ParameterIdFactory.ReadEncodedString(59208);
            mB3_8.Value = circle1.MB3;
            listOfShapeParam8.Add(mB3_8);
        }
    }
}
