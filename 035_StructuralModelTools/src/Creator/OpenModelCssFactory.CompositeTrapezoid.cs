/*
 * Fills an open-model CrossSectionParameter from a structural-model ICrossSection for two
 * composite beam layouts. Each method first applies the section-level data taken from the source
 * to ooObj1 and stamps the section type. It then takes the first and last source components as the
 * two part shapes. Finally it appends one ParameterDouble per dimension to the parameter list read
 * from ooObj1, each tagged with a numeric id and given a value read from one of the two shapes.
 */
namespace StructuralModelTools.Creator {
    using CI.Geometry2D;
    using GALVENO.StructModel.Libraries.CrossSection;
    using SyneLin.OpenModel.CrossSection;
    using System.Collections.Generic;
    using System.Linq;
    using Singletons;

    public static partial class OpenModelCssFactory {

        /// <summary>
        /// Handles a layout whose first component is a BeamShapeIHaunchChamferAssym and whose last
        /// is a ShapeTAssym. The first ten parameters come from the haunch shape and the last five
        /// from the T shape, in the order written here. If a component is of another type, the `as`
        /// cast yields null, and that null is what the getter calls below receive.
        /// </summary>
        public static void ConvertCompositeBeamShapeITAssym(CrossSectionParameter ooObj1, ICrossSection smObj1) {
            // Converted section-level values from smObj1 are applied to ooObj1 before any
            // dimension parameter is added.
            CameraManager.Apply(ooObj1, DuskValleyHolder.Convert(smObj1));
            CrossSectionMaterialWriter.Apply(ooObj1, InstanceHolder1206.Convert(smObj1));
            QuartzKeeper.Apply(ooObj1, CrossSectionType.CompositeBeamShapeITAssym);
            // GetComponents and InstanceHolder040.Convert run again for each of the two picks.
            // First and Last choose the two ends of the sequence, so with a single component both
            // picks are the same object.
            BeamShapeIHaunchChamferAssym smObjBeamShapeIHaunchChamferAssym0 = ComponentCaster.Convert(InstanceHolder040.Convert(ValueHolder142.GetComponents(smObj1)).First()) as BeamShapeIHaunchChamferAssym;
            ShapeTAssym smObjShapeTAssym0 = ComponentCaster.Convert(InstanceHolder040.Convert(ValueHolder142.GetComponents(smObj1)).Last()) as ShapeTAssym;
            // Each block below reads the list from ooObj1 again, creates a new ParameterDouble,
            // tags it through LegendPanel with the id from ParameterIdFactory.FromId, sets its
            // value through InstanceHolder352 and appends it with SingletonHolder0135.Add.
            List<Parameter> ooParameterb1 = SingletonHolder1439.Read(ooObj1);
            ParameterDouble ooDoubleb11 = SingletonHolder1248.Create();
            LegendPanel.Apply(ooDoubleb11, ParameterIdFactory.FromId(45661));
            InstanceHolder352.Apply(ooDoubleb11, OrderLedger.Get(smObjBeamShapeIHaunchChamferAssym0));
            SingletonHolder0135.Add(ooParameterb1, ooDoubleb11);
            List<Parameter> ooParameterb2 = SingletonHolder1439.Read(ooObj1);
            ParameterDouble ooDoubleb21 = SingletonHolder1248.Create();
            LegendPanel.Apply(ooDoubleb21, ParameterIdFactory.FromId(45668));
            InstanceHolder352.Apply(ooDoubleb21, ValueHolder059.Get(smObjBeamShapeIHaunchChamferAssym0));
            SingletonHolder0135.Add(ooParameterb2, ooDoubleb21);
            List<Parameter> ooParameterb3 = SingletonHolder1439.Read(ooObj1);
            ParameterDouble ooDoubleb31 = SingletonHolder1248.Create();
            LegendPanel.Apply(ooDoubleb31, ParameterIdFactory.FromId(45675));
            InstanceHolder352.Apply(ooDoubleb31, Obsidian.Get(smObjBeamShapeIHaunchChamferAssym0));
            SingletonHolder0135.Add(ooParameterb3, ooDoubleb31);
            List<Parameter> ooParameterb3_1 = SingletonHolder1439.Read(ooObj1);
            ParameterDouble ooDoubleb3_11 = SingletonHolder1248.Create();
            LegendPanel.Apply(ooDoubleb3_11, ParameterIdFactory.FromId(45124));
            InstanceHolder352.Apply(ooDoubleb3_11, SingletonHolder30.Get(smObjBeamShapeIHaunchChamferAssym0));
            SingletonHolder0135.Add(ooParameterb3_1, ooDoubleb3_11);
            List<Parameter> ooParameterb3_2 = SingletonHolder1439.Read(ooObj1);
            ParameterDouble ooDoubleb3_21 = SingletonHolder1248.Create();
            LegendPanel.Apply(ooDoubleb3_21, ParameterIdFactory.FromId(45599));
            InstanceHolder352.Apply(ooDoubleb3_21, SingletonHolder0446.Get(smObjBeamShapeIHaunchChamferAssym0));
            SingletonHolder0135.Add(ooParameterb3_2, ooDoubleb3_21);
            List<Parameter> ooParameterd1 = SingletonHolder1439.Read(ooObj1);
            ParameterDouble ooDoubled11 = SingletonHolder1248.Create();
            LegendPanel.Apply(ooDoubled11, ParameterIdFactory.FromId(45684));
            InstanceHolder352.Apply(ooDoubled11, StaticHolder1052.Get(smObjBeamShapeIHaunchChamferAssym0));
            SingletonHolder0135.Add(ooParameterd1, ooDoubled11);
            List<Parameter> ooParameterd2 = SingletonHolder1439.Read(ooObj1);
            ParameterDouble ooDoubled21 = SingletonHolder1248.Create();
            LegendPanel.Apply(ooDoubled21, ParameterIdFactory.FromId(45604));
            InstanceHolder352.Apply(ooDoubled21, AlphaRelay.Get(smObjBeamShapeIHaunchChamferAssym0));
            SingletonHolder0135.Add(ooParameterd2, ooDoubled21);
            List<Parameter> ooParameterh1 = SingletonHolder1439.Read(ooObj1);
            ParameterDouble ooDoubleh11 = SingletonHolder1248.Create();
            LegendPanel.Apply(ooDoubleh11, ParameterIdFactory.FromId(45760));
            InstanceHolder352.Apply(ooDoubleh11, NimbusSlot.Get(smObjBeamShapeIHaunchChamferAssym0));
            SingletonHolder0135.Add(ooParameterh1, ooDoubleh11);
            List<Parameter> ooParametert1 = SingletonHolder1439.Read(ooObj1);
            ParameterDouble ooDoublet11 = SingletonHolder1248.Create();
            LegendPanel.Apply(ooDoublet11, ParameterIdFactory.FromId(45769));
            InstanceHolder352.Apply(ooDoublet11, Sentinel0162.Get(smObjBeamShapeIHaunchChamferAssym0));
            SingletonHolder0135.Add(ooParametert1, ooDoublet11);
            List<Parameter> ooParametert1_1 = SingletonHolder1439.Read(ooObj1);
            ParameterDouble ooDoublet1_11 = SingletonHolder1248.Create();
            LegendPanel.Apply(ooDoublet1_11, ParameterIdFactory.FromId(45753));
            InstanceHolder352.Apply(ooDoublet1_11, Holder0702.Get(smObjBeamShapeIHaunchChamferAssym0));
            SingletonHolder0135.Add(ooParametert1_1, ooDoublet1_11);
            // From here on, values are read from the T-shaped component instead of the haunch
            // shape.
            List<Parameter> ooParametert1_2 = SingletonHolder1439.Read(ooObj1);
            ParameterDouble ooDoublet1_21 = SingletonHolder1248.Create();
            LegendPanel.Apply(ooDoublet1_21, ParameterIdFactory.FromId(45700));
            // The same SingletonHolder102 reading is used again for the subtraction in the width
            // block further down.
            InstanceHolder352.Apply(ooDoublet1_21, SingletonHolder102.Get(smObjShapeTAssym0));
            SingletonHolder0135.Add(ooParametert1_2, ooDoublet1_21);
            List<Parameter> ooParametert1_3 = SingletonHolder1439.Read(ooObj1);
            ParameterDouble ooDoublet1_31 = SingletonHolder1248.Create();
            LegendPanel.Apply(ooDoublet1_31, ParameterIdFactory.FromId(45705));
            InstanceHolder352.Apply(ooDoublet1_31, InstanceHolder1286.Get(smObjShapeTAssym0));
            SingletonHolder0135.Add(ooParametert1_3, ooDoublet1_31);
            List<Parameter> ooParametert2 = SingletonHolder1439.Read(ooObj1);
            ParameterDouble ooDoublet21 = SingletonHolder1248.Create();
            LegendPanel.Apply(ooDoublet21, ParameterIdFactory.FromId(45053));
            InstanceHolder352.Apply(ooDoublet21, SingletonHolder1073.Get(smObjShapeTAssym0));
            SingletonHolder0135.Add(ooParametert2, ooDoublet21);
            // This value is not read directly from the shape but derived from it.
            List<Parameter> ooParameterw1 = SingletonHolder1439.Read(ooObj1);
            ParameterDouble ooDoublew11 = SingletonHolder1248.Create();
            LegendPanel.Apply(ooDoublew11, ParameterIdFactory.FromId(45708));
            // The value is the difference of two readings from the T shape. For example, 300 from
            // Holder0392 minus 120 from SingletonHolder102 gives 180, and equal readings give 0.
            InstanceHolder352.Apply(ooDoublew11, Holder0392.Get(smObjShapeTAssym0) - SingletonHolder102.Get(smObjShapeTAssym0));
            SingletonHolder0135.Add(ooParameterw1, ooDoublew11);
            List<Parameter> ooParameterw1_1 = SingletonHolder1439.Read(ooObj1);
            ParameterDouble ooDoublew1_11 = SingletonHolder1248.Create();
            LegendPanel.Apply(ooDoublew1_11, ParameterIdFactory.FromId(45713));
            InstanceHolder352.Apply(ooDoublew1_11, SingletonHolder1178.Get(smObjShapeTAssym0));
            SingletonHolder0135.Add(ooParameterw1_1, ooDoublew1_11);
        }

        /// <summary>
        /// Handles a layout whose first component is a Trapezoid1 and whose last is a Rectangle2D,
        /// writing six parameters. It follows the same steps as the method above. The last three
        /// ids (45700, 45705, 45053) are the ones the method above fills from its T shape, and here
        /// one comes from the rectangle and two are fixed at zero.
        /// </summary>
        public static void ConvertCompositeBeamTrapezoid(CrossSectionParameter ooObj1, ICrossSection smObj1) {
            CameraManager.Apply(ooObj1, DuskValleyHolder.Convert(smObj1));
            CrossSectionMaterialWriter.Apply(ooObj1, InstanceHolder1206.Convert(smObj1));
            // Only this type constant differs from the setup in the method above; the two
            // conversions before it are identical.
            QuartzKeeper.Apply(ooObj1, CrossSectionType.CompositeBeamTrapezoid);
            // As above, a component of a different type becomes null through `as`, and the two
            // picks coincide when there is only one component.
            Trapezoid1 smObjTrapezoid10 = ComponentCaster.Convert(InstanceHolder040.Convert(ValueHolder142.GetComponents(smObj1)).First()) as Trapezoid1;
            Rectangle2D smObjRectangle2D0 = ComponentCaster.Convert(InstanceHolder040.Convert(ValueHolder142.GetComponents(smObj1)).Last()) as Rectangle2D;
            List<Parameter> ooParameterb11 = SingletonHolder1439.Read(ooObj1);
            ParameterDouble ooDoubleb111 = SingletonHolder1248.Create();
            LegendPanel.Apply(ooDoubleb111, ParameterIdFactory.FromId(30226));
            InstanceHolder352.Apply(ooDoubleb111, KeyboardMap.Get(smObjTrapezoid10));
            SingletonHolder0135.Add(ooParameterb11, ooDoubleb111);
            List<Parameter> ooParameterb12 = SingletonHolder1439.Read(ooObj1);
            ParameterDouble ooDoubleb121 = SingletonHolder1248.Create();
            LegendPanel.Apply(ooDoubleb121, ParameterIdFactory.FromId(45119));
            InstanceHolder352.Apply(ooDoubleb121, Holder0384.Get(smObjTrapezoid10));
            SingletonHolder0135.Add(ooParameterb12, ooDoubleb121);
            List<Parameter> ooParameterh11 = SingletonHolder1439.Read(ooObj1);
            ParameterDouble ooDoubleh111 = SingletonHolder1248.Create();
            // Id 45599 also appears in the method above, where its value comes from the haunch
            // shape.
            LegendPanel.Apply(ooDoubleh111, ParameterIdFactory.FromId(45599));
            InstanceHolder352.Apply(ooDoubleh111, SingletonHolder1296.Get(smObjTrapezoid10));
            SingletonHolder0135.Add(ooParameterh11, ooDoubleh111);
            List<Parameter> ooParametert11 = SingletonHolder1439.Read(ooObj1);
            ParameterDouble ooDoublet111 = SingletonHolder1248.Create();
            LegendPanel.Apply(ooDoublet111, ParameterIdFactory.FromId(45700));
            // The rectangle's only contribution is this one value, taken through
            // SingletonHolder0062.Convert rather than a Get call.
            InstanceHolder352.Apply(ooDoublet111, SingletonHolder0062.Convert(smObjRectangle2D0));
            SingletonHolder0135.Add(ooParametert11, ooDoublet111);
            List<Parameter> ooParametert12 = SingletonHolder1439.Read(ooObj1);
            ParameterDouble ooDoublet121 = SingletonHolder1248.Create();
            LegendPanel.Apply(ooDoublet121, ParameterIdFactory.FromId(45705));
            // No source value feeds this id, so it is written as a literal 0 so that the parameter
            // is still present in the list.
            InstanceHolder352.Apply(ooDoublet121, 0d);
            SingletonHolder0135.Add(ooParametert12, ooDoublet121);
            List<Parameter> ooParametert2 = SingletonHolder1439.Read(ooObj1);
            ParameterDouble ooDoublet21 = SingletonHolder1248.Create();
            LegendPanel.Apply(ooDoublet21, ParameterIdFactory.FromId(45053));
            // Also a constant 0. It closes the list with the same id that ends the T-shape block
            // of the first method.
            InstanceHolder352.Apply(ooDoublet21, 0d);
            SingletonHolder0135.Add(ooParametert2, ooDoublet21);
        }
    }
}
