/*
 * Translates single-shape structural-model cross-sections of four T-like shape kinds into
 * parametric cross-section records. Each method first stamps identifiers derived from the source
 * model's GUID onto the target. It then reads the first component's shape as one concrete shape
 * type and sets the target's section type. Finally it appends one named double parameter per shape
 * dimension, in a fixed order. The methods share no state, and each only touches the two objects
 * passed in.
 */
using CI.Geometry2D;
using CI.Geometry3D;
using CI.ReinforcedSection;
using GALVENO.StructModel;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using SyneLin.OpenModel.CrossSection;
using SyneLin.OpenModel.Geometry3D;
using System;
using System.Collections.Generic;
using System.Linq;

namespace StructuralModelTools.Creator
{
    public static partial class OpenModelCssFactory
    {
        /// <summary>
        /// Maps a ShapeTChamfer1 onto I_CHAMFER_PLATE with six parameters. If Parameters starts
        /// empty, the order H, HC, TW, TF, TFC, B puts H at index 0 and B at index 5.
        /// </summary>
        public static void GetShapeTChamfer1Params(CrossSectionParameter ooObj1, ICrossSection smObj1)
        {

            // Identifiers are set before any shape data is read. They therefore land on the target
            // even if the shape cast below yields null and a later dimension access throws.
            StructuralModelTools.Helpers.OpenModelTemplatesIds.SetIds(ooObj1, Identifier.GetModelGuid(smObj1));


            // First() throws InvalidOperationException when the section has no components. The
            // 'as' cast gives null for any other shape type, so the first DimH1 access below then
            // throws NullReferenceException. Any components after the first are ignored.
            ShapeTChamfer1 smObj2 = smObj1.ICssComponents.First().Shape as ShapeTChamfer1;
            ooObj1.Type = CrossSectionType.I_CHAMFER_PLATE;
            // Every lN variable below is read from the same Parameters property, and Add appends.
            // Entries already present stay in place, and a second call adds a second set of names.
            List<Parameter> l2 = ooObj1.Parameters;

            ParameterDouble l2a = new ParameterDouble();
            l2a.Name = ParameterNames.H;
            // DimH1 is written under the name H. The same pairing appears in all four methods.
            l2a.Value = System.Convert.ToDouble(smObj2.DimH1.Value);
            l2.Add(l2a);

            List<Parameter> l3 = ooObj1.Parameters;

            ParameterDouble l3a = new ParameterDouble();
            l3a.Name = ParameterNames.HC;
            l3a.Value = System.Convert.ToDouble(smObj2.DimHC.Value);
            l3.Add(l3a);

            List<Parameter> l4 = ooObj1.Parameters;

            ParameterDouble l4a = new ParameterDouble();
            l4a.Name = ParameterNames.TW;
            l4a.Value = System.Convert.ToDouble(smObj2.DimTW.Value);
            l4.Add(l4a);

            List<Parameter> l5 = ooObj1.Parameters;

            ParameterDouble l5a = new ParameterDouble();
            l5a.Name = ParameterNames.TF;
            l5a.Value = System.Convert.ToDouble(smObj2.DimTF.Value);
            l5.Add(l5a);

            List<Parameter> l6 = ooObj1.Parameters;

            ParameterDouble l6a = new ParameterDouble();
            l6a.Name = ParameterNames.TFC;
            l6a.Value = System.Convert.ToDouble(smObj2.DimTFC.Value);
            l6.Add(l6a);

            List<Parameter> l7 = ooObj1.Parameters;

            ParameterDouble l7a = new ParameterDouble();
            l7a.Name = ParameterNames.B;
            l7a.Value = System.Convert.ToDouble(smObj2.DimB.Value);
            l7.Add(l7a);
        }

        /// <summary>
        /// Same steps as the Chamfer1 mapping, but the target type is I_CHAMFER_PLATE_2. One extra
        /// entry is added, giving seven in the order H, HC, TW, TF, TFC, TWC, B.
        /// </summary>
        public static void GetShapeTChamfer2Params(CrossSectionParameter ooObj1, ICrossSection smObj1)
        {

            StructuralModelTools.Helpers.OpenModelTemplatesIds.SetIds(ooObj1, Identifier.GetModelGuid(smObj1));


            // A section whose first shape is a ShapeTChamfer1 fails here with a null reference
            // when DimH1 is read, since the cast targets ShapeTChamfer2 only.
            ShapeTChamfer2 smObj2 = smObj1.ICssComponents.First().Shape as ShapeTChamfer2;
            ooObj1.Type = CrossSectionType.I_CHAMFER_PLATE_2;
            List<Parameter> l2 = ooObj1.Parameters;

            ParameterDouble l2a = new ParameterDouble();
            l2a.Name = ParameterNames.H;
            l2a.Value = System.Convert.ToDouble(smObj2.DimH1.Value);
            l2.Add(l2a);

            List<Parameter> l3 = ooObj1.Parameters;

            ParameterDouble l3a = new ParameterDouble();
            l3a.Name = ParameterNames.HC;
            l3a.Value = System.Convert.ToDouble(smObj2.DimHC.Value);
            l3.Add(l3a);

            List<Parameter> l4 = ooObj1.Parameters;

            ParameterDouble l4a = new ParameterDouble();
            l4a.Name = ParameterNames.TW;
            l4a.Value = System.Convert.ToDouble(smObj2.DimTW.Value);
            l4.Add(l4a);

            List<Parameter> l5 = ooObj1.Parameters;

            ParameterDouble l5a = new ParameterDouble();
            l5a.Name = ParameterNames.TF;
            l5a.Value = System.Convert.ToDouble(smObj2.DimTF.Value);
            l5.Add(l5a);

            List<Parameter> l6 = ooObj1.Parameters;

            ParameterDouble l6a = new ParameterDouble();
            l6a.Name = ParameterNames.TFC;
            l6a.Value = System.Convert.ToDouble(smObj2.DimTFC.Value);
            l6.Add(l6a);

            List<Parameter> l7 = ooObj1.Parameters;

            ParameterDouble l7a = new ParameterDouble();
            // TWC is inserted before B, so B sits at index 6 rather than 5 when the list starts
            // empty.
            l7a.Name = ParameterNames.TWC;
            l7a.Value = System.Convert.ToDouble(smObj2.DimTWC.Value);
            l7.Add(l7a);

            List<Parameter> l8 = ooObj1.Parameters;

            ParameterDouble l8a = new ParameterDouble();
            l8a.Name = ParameterNames.B;
            l8a.Value = System.Convert.ToDouble(smObj2.DimB.Value);
            l8.Add(l8a);
        }

        /// <summary>
        /// Maps a ShapeT2 onto T2D with five entries: H, HC, TW, TF, B1.
        /// </summary>
        public static void GetShapeT2Params(CrossSectionParameter ooObj1, ICrossSection smObj1)
        {

            StructuralModelTools.Helpers.OpenModelTemplatesIds.SetIds(ooObj1, Identifier.GetModelGuid(smObj1));


            ShapeT2 smObj2 = smObj1.ICssComponents.First().Shape as ShapeT2;
            ooObj1.Type = CrossSectionType.T2D;
            List<Parameter> l2 = ooObj1.Parameters;

            ParameterDouble l2a = new ParameterDouble();
            l2a.Name = ParameterNames.H;
            l2a.Value = System.Convert.ToDouble(smObj2.DimH1.Value);
            l2.Add(l2a);

            List<Parameter> l3 = ooObj1.Parameters;

            ParameterDouble l3a = new ParameterDouble();
            l3a.Name = ParameterNames.HC;
            l3a.Value = System.Convert.ToDouble(smObj2.DimHC.Value);
            l3.Add(l3a);

            List<Parameter> l4 = ooObj1.Parameters;

            ParameterDouble l4a = new ParameterDouble();
            l4a.Name = ParameterNames.TW;
            l4a.Value = System.Convert.ToDouble(smObj2.DimTW.Value);
            l4.Add(l4a);

            List<Parameter> l5 = ooObj1.Parameters;

            ParameterDouble l5a = new ParameterDouble();
            l5a.Name = ParameterNames.TF;
            l5a.Value = System.Convert.ToDouble(smObj2.DimTF.Value);
            l5.Add(l5a);

            List<Parameter> l6 = ooObj1.Parameters;

            ParameterDouble l6a = new ParameterDouble();
            // Unlike the chamfer mappings, the last entry uses the name B1 and is read from DimB1.
            // There is no B entry.
            l6a.Name = ParameterNames.B1;
            l6a.Value = System.Convert.ToDouble(smObj2.DimB1.Value);
            l6.Add(l6a);
        }

        /// <summary>
        /// Maps a ShapeTrev1 onto T_REV_SYMM with five entries: H, HC, TW, TF, TW2.
        /// </summary>
        public static void GetShapeTrev1Params(CrossSectionParameter ooObj1, ICrossSection smObj1)
        {

            StructuralModelTools.Helpers.OpenModelTemplatesIds.SetIds(ooObj1, Identifier.GetModelGuid(smObj1));


            ShapeTrev1 smObj2 = smObj1.ICssComponents.First().Shape as ShapeTrev1;
            ooObj1.Type = CrossSectionType.T_REV_SYMM;
            List<Parameter> l2 = ooObj1.Parameters;

            ParameterDouble l2a = new ParameterDouble();
            l2a.Name = ParameterNames.H;
            l2a.Value = System.Convert.ToDouble(smObj2.DimH1.Value);
            l2.Add(l2a);

            List<Parameter> l3 = ooObj1.Parameters;

            ParameterDouble l3a = new ParameterDouble();
            l3a.Name = ParameterNames.HC;
            l3a.Value = System.Convert.ToDouble(smObj2.DimHC.Value);
            l3.Add(l3a);

            List<Parameter> l4 = ooObj1.Parameters;

            ParameterDouble l4a = new ParameterDouble();
            l4a.Name = ParameterNames.TW;
            l4a.Value = System.Convert.ToDouble(smObj2.DimTW.Value);
            l4.Add(l4a);

            List<Parameter> l5 = ooObj1.Parameters;

            ParameterDouble l5a = new ParameterDouble();
            l5a.Name = ParameterNames.TF;
            l5a.Value = System.Convert.ToDouble(smObj2.DimTF.Value);
            l5.Add(l5a);

            List<Parameter> l6 = ooObj1.Parameters;

            ParameterDouble l6a = new ParameterDouble();
            l6a.Name = ParameterNames.TW2;
            // The value stored under TW2 is read from DimC. A reader matching parameter names to
            // shape properties has to follow this pairing rather than the names.
            l6a.Value = System.Convert.ToDouble(smObj2.DimC.Value);
            l6.Add(l6a);
        }
    }
}
