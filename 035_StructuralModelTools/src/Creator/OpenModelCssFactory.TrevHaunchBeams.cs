/*
 * Fills an OpenModel CrossSectionParameter (ooObj1) from a structural-model ICrossSection
 * (smObj1), with one method for each of three beam shapes. Every method runs the same sequence. It
 * first writes two values converted from smObj1 onto ooObj1. It then takes the first component of
 * smObj1 and casts it to the concrete shape, and stamps the matching CrossSectionType. Last comes
 * a series of identical blocks, each adding one numeric parameter. The methods keep no state of
 * their own; everything they produce goes into ooObj1.
 */
using System.Collections.Generic;
using System.Linq;
using GALVENO.StructModel.Libraries.CrossSection;
using SyneLin.OpenModel.CrossSection;
using CI.Geometry2D;
using Singletons;

namespace StructuralModelTools.Creator
{
    public static partial class OpenModelCssFactory
    {
        /// <summary>
        /// Copies a BeamShapeTrevChamferHaunchS onto ooObj1 as seven ParameterDouble entries, using
        /// the ids 45661, 45668, 45785, 45794, 45124, 45803 and 30057 in that order.
        /// </summary>
        public static void ConvertBeamShapeTrevChamferHaunchS(CrossSectionParameter ooObj1, ICrossSection smObj1)
        {
            // Both header writes take their value straight from smObj1, so they do not depend on
            // the component cast below and could run even if that cast produced null.
            CameraManager.Apply(ooObj1, DuskValleyHolder.Convert(smObj1));
            CrossSectionMaterialWriter.Apply(ooObj1, InstanceHolder1206.Convert(smObj1));
            // Only the first component counts, so any further components of smObj1 are ignored. If
            // First is the LINQ operator, an empty sequence throws InvalidOperationException here.
            // The as cast gives null instead of throwing when that component is another shape, and
            // temp0 is then handed to every getter below without a check.
            var temp0 = ComponentCaster.Convert(InstanceHolder040.Convert(ValueHolder142.GetComponents(smObj1)).First()) as BeamShapeTrevChamferHaunchS;
            // The type tag is written after the component has been read and before any parameter
            // is added. It uses the same enum member as the cast target, so the tag and the shape
            // stay paired.
            QuartzKeeper.Apply(ooObj1, CrossSectionType.BeamShapeTrevChamferHaunchS);

            // Each block reads the parameter list from ooObj1 again instead of keeping one
            // reference, so every block stands on its own and can be moved or removed without
            // touching the others.
            List<Parameter> parametersList2 = SingletonHolder1439.Read(ooObj1);
            ParameterDouble parameterNumeric3 = SingletonHolder1248.Create();
            // The id is applied before the value. Both are set before the Add call, so the entry
            // is complete by the time it is handed to the list.
            LegendPanel.Apply(parameterNumeric3, ParameterIdFactory.FromId(45661));
            // The value comes from a getter that is specific to this parameter, while
            // InstanceHolder352.Apply is the shared writer used for every numeric value in this
            // file.
            InstanceHolder352.Apply(parameterNumeric3, SentinelHolder143.Get(temp0));
            SingletonHolder0135.Add(parametersList2, parameterNumeric3);

            List<Parameter> parametersList5 = SingletonHolder1439.Read(ooObj1);
            ParameterDouble parameterNumeric6 = SingletonHolder1248.Create();
            LegendPanel.Apply(parameterNumeric6, ParameterIdFactory.FromId(45668));
            InstanceHolder352.Apply(parameterNumeric6, InstanceHolder0314.Get(temp0));
            SingletonHolder0135.Add(parametersList5, parameterNumeric6);

            List<Parameter> parametersList8 = SingletonHolder1439.Read(ooObj1);
            ParameterDouble parameterNumeric9 = SingletonHolder1248.Create();
            LegendPanel.Apply(parameterNumeric9, ParameterIdFactory.FromId(45785));
            InstanceHolder352.Apply(parameterNumeric9, EmberRelay.Get(temp0));
            SingletonHolder0135.Add(parametersList8, parameterNumeric9);

            List<Parameter> parametersList11 = SingletonHolder1439.Read(ooObj1);
            ParameterDouble parameterNumeric12 = SingletonHolder1248.Create();
            LegendPanel.Apply(parameterNumeric12, ParameterIdFactory.FromId(45794));
            InstanceHolder352.Apply(parameterNumeric12, StaticHolder086.Get(temp0));
            SingletonHolder0135.Add(parametersList11, parameterNumeric12);

            List<Parameter> parametersList14 = SingletonHolder1439.Read(ooObj1);
            ParameterDouble parameterNumeric15 = SingletonHolder1248.Create();
            // The id 45124 also appears in the other two methods. Shared ids are written by
            // different getters, one for each shape type.
            LegendPanel.Apply(parameterNumeric15, ParameterIdFactory.FromId(45124));
            InstanceHolder352.Apply(parameterNumeric15, SingletonHolder076.Get(temp0));
            SingletonHolder0135.Add(parametersList14, parameterNumeric15);

            List<Parameter> parametersList17 = SingletonHolder1439.Read(ooObj1);
            ParameterDouble parameterNumeric18 = SingletonHolder1248.Create();
            LegendPanel.Apply(parameterNumeric18, ParameterIdFactory.FromId(45803));
            InstanceHolder352.Apply(parameterNumeric18, Holder123.Get(temp0));
            SingletonHolder0135.Add(parametersList17, parameterNumeric18);

            List<Parameter> parametersList20 = SingletonHolder1439.Read(ooObj1);
            ParameterDouble parameterNumeric21 = SingletonHolder1248.Create();
            // The id 30057 sits outside the 45xxx range used by the other ids, yet all three
            // methods add it, and each uses a getter of its own.
            LegendPanel.Apply(parameterNumeric21, ParameterIdFactory.FromId(30057));
            InstanceHolder352.Apply(parameterNumeric21, Holder1062.Get(temp0));
            SingletonHolder0135.Add(parametersList20, parameterNumeric21);
        }

        /// <summary>
        /// Follows the same steps as the S variant but adds eight parameters. The extra one is
        /// 45821, placed second. The other seven ids keep the relative order they have in the S
        /// method.
        /// </summary>
        public static void ConvertBeamShapeTrevChamferHaunchD(CrossSectionParameter ooObj1, ICrossSection smObj1)
        {
            CameraManager.Apply(ooObj1, DuskValleyHolder.Convert(smObj1));
            CrossSectionMaterialWriter.Apply(ooObj1, InstanceHolder1206.Convert(smObj1));
            // The casting and null rules match the S variant, with BeamShapeTrevChamferHaunchD as
            // the target type and temp25 as the value every getter receives.
            var temp25 = ComponentCaster.Convert(InstanceHolder040.Convert(ValueHolder142.GetComponents(smObj1)).First()) as BeamShapeTrevChamferHaunchD;
            QuartzKeeper.Apply(ooObj1, CrossSectionType.BeamShapeTrevChamferHaunchD);

            List<Parameter> parametersList27 = SingletonHolder1439.Read(ooObj1);
            ParameterDouble parameterNumeric28 = SingletonHolder1248.Create();
            LegendPanel.Apply(parameterNumeric28, ParameterIdFactory.FromId(45661));
            InstanceHolder352.Apply(parameterNumeric28, InstanceHolder30.Get(temp25));
            SingletonHolder0135.Add(parametersList27, parameterNumeric28);

            List<Parameter> parametersList30 = SingletonHolder1439.Read(ooObj1);
            ParameterDouble parameterNumeric31 = SingletonHolder1248.Create();
            // This id is the only one not found in the S method. Dropping this block would bring
            // the parameter set back to the S layout.
            LegendPanel.Apply(parameterNumeric31, ParameterIdFactory.FromId(45821));
            InstanceHolder352.Apply(parameterNumeric31, PebbleSlot.Get(temp25));
            SingletonHolder0135.Add(parametersList30, parameterNumeric31);

            List<Parameter> parametersList33 = SingletonHolder1439.Read(ooObj1);
            ParameterDouble parameterNumeric34 = SingletonHolder1248.Create();
            LegendPanel.Apply(parameterNumeric34, ParameterIdFactory.FromId(45668));
            InstanceHolder352.Apply(parameterNumeric34, Sentinel80.Get(temp25));
            SingletonHolder0135.Add(parametersList33, parameterNumeric34);

            List<Parameter> parametersList36 = SingletonHolder1439.Read(ooObj1);
            ParameterDouble parameterNumeric37 = SingletonHolder1248.Create();
            LegendPanel.Apply(parameterNumeric37, ParameterIdFactory.FromId(45785));
            InstanceHolder352.Apply(parameterNumeric37, ServiceHolder058.Get(temp25));
            SingletonHolder0135.Add(parametersList36, parameterNumeric37);

            List<Parameter> parametersList39 = SingletonHolder1439.Read(ooObj1);
            ParameterDouble parameterNumeric40 = SingletonHolder1248.Create();
            LegendPanel.Apply(parameterNumeric40, ParameterIdFactory.FromId(45794));
            InstanceHolder352.Apply(parameterNumeric40, SingletonHolder0695.Get(temp25));
            SingletonHolder0135.Add(parametersList39, parameterNumeric40);

            List<Parameter> parametersList42 = SingletonHolder1439.Read(ooObj1);
            ParameterDouble parameterNumeric43 = SingletonHolder1248.Create();
            LegendPanel.Apply(parameterNumeric43, ParameterIdFactory.FromId(45124));
            InstanceHolder352.Apply(parameterNumeric43, ValueHolder052.Get(temp25));
            SingletonHolder0135.Add(parametersList42, parameterNumeric43);

            List<Parameter> parametersList45 = SingletonHolder1439.Read(ooObj1);
            ParameterDouble parameterNumeric46 = SingletonHolder1248.Create();
            LegendPanel.Apply(parameterNumeric46, ParameterIdFactory.FromId(45803));
            InstanceHolder352.Apply(parameterNumeric46, SingletonHolder1156.Get(temp25));
            SingletonHolder0135.Add(parametersList45, parameterNumeric46);

            List<Parameter> parametersList48 = SingletonHolder1439.Read(ooObj1);
            ParameterDouble parameterNumeric49 = SingletonHolder1248.Create();
            LegendPanel.Apply(parameterNumeric49, ParameterIdFactory.FromId(30057));
            InstanceHolder352.Apply(parameterNumeric49, SelfInstanceHolder134.Get(temp25));
            // Closes the D variant. Its last entry is 30057, as in the S variant, so both
            // chamfer-haunch methods end on the same id.
            SingletonHolder0135.Add(parametersList48, parameterNumeric49);
        }

        /// <summary>
        /// Copies a BeamShapeIrevDegen as seven parameters. It shares 45661, 45124, 45668 and 30057
        /// with the chamfer-haunch methods, but adds them in a different order. It also adds 45675,
        /// 45684 and 45693, which only this method uses.
        /// </summary>
        public static void ConvertBeamShapeIrevDegen(CrossSectionParameter ooObj1, ICrossSection smObj1)
        {
            CameraManager.Apply(ooObj1, DuskValleyHolder.Convert(smObj1));
            CrossSectionMaterialWriter.Apply(ooObj1, InstanceHolder1206.Convert(smObj1));
            // The same first-component extraction and as cast as above, so a component of another
            // type leaves temp50 null for every getter that follows.
            var temp50 = ComponentCaster.Convert(InstanceHolder040.Convert(ValueHolder142.GetComponents(smObj1)).First()) as BeamShapeIrevDegen;
            // Sets the BeamShapeIrevDegen type tag so that the tag matches the cast target on the
            // line above.
            QuartzKeeper.Apply(ooObj1, CrossSectionType.BeamShapeIrevDegen);

            List<Parameter> parametersList52 = SingletonHolder1439.Read(ooObj1);
            ParameterDouble parameterNumeric53 = SingletonHolder1248.Create();
            LegendPanel.Apply(parameterNumeric53, ParameterIdFactory.FromId(45661));
            InstanceHolder352.Apply(parameterNumeric53, ServiceHolder047.Get(temp50));
            SingletonHolder0135.Add(parametersList52, parameterNumeric53);

            List<Parameter> parametersList55 = SingletonHolder1439.Read(ooObj1);
            ParameterDouble parameterNumeric56 = SingletonHolder1248.Create();
            // Here 45124 comes second, whereas the chamfer-haunch methods add it fifth. The order
            // of the blocks decides the order of the Add calls, so a reader that relies on
            // position would see a different layout for this shape.
            LegendPanel.Apply(parameterNumeric56, ParameterIdFactory.FromId(45124));
            InstanceHolder352.Apply(parameterNumeric56, SentinelHolder097.Get(temp50));
            SingletonHolder0135.Add(parametersList55, parameterNumeric56);

            List<Parameter> parametersList58 = SingletonHolder1439.Read(ooObj1);
            ParameterDouble parameterNumeric59 = SingletonHolder1248.Create();
            LegendPanel.Apply(parameterNumeric59, ParameterIdFactory.FromId(45668));
            InstanceHolder352.Apply(parameterNumeric59, ServiceHolder062.Get(temp50));
            SingletonHolder0135.Add(parametersList58, parameterNumeric59);

            List<Parameter> parametersList61 = SingletonHolder1439.Read(ooObj1);
            ParameterDouble parameterNumeric62 = SingletonHolder1248.Create();
            // The first id specific to this shape. It follows the three ids this method shares
            // with the chamfer-haunch methods.
            LegendPanel.Apply(parameterNumeric62, ParameterIdFactory.FromId(45675));
            InstanceHolder352.Apply(parameterNumeric62, QuartzHolder.Get(temp50));
            SingletonHolder0135.Add(parametersList61, parameterNumeric62);

            List<Parameter> parametersList64 = SingletonHolder1439.Read(ooObj1);
            ParameterDouble parameterNumeric65 = SingletonHolder1248.Create();
            // In this method 30057 is not the last entry. Two shape-specific parameters are added
            // after it.
            LegendPanel.Apply(parameterNumeric65, ParameterIdFactory.FromId(30057));
            InstanceHolder352.Apply(parameterNumeric65, NectarBeacon.Get(temp50));
            SingletonHolder0135.Add(parametersList64, parameterNumeric65);

            List<Parameter> parametersList67 = SingletonHolder1439.Read(ooObj1);
            ParameterDouble parameterNumeric68 = SingletonHolder1248.Create();
            LegendPanel.Apply(parameterNumeric68, ParameterIdFactory.FromId(45684));
            InstanceHolder352.Apply(parameterNumeric68, Holder1.Get(temp50));
            SingletonHolder0135.Add(parametersList67, parameterNumeric68);

            List<Parameter> parametersList70 = SingletonHolder1439.Read(ooObj1);
            ParameterDouble parameterNumeric71 = SingletonHolder1248.Create();
            // The final block. The ids 45684 and 45693 close the IrevDegen parameter set, and
            // neither is used by the other methods.
            LegendPanel.Apply(parameterNumeric71, ParameterIdFactory.FromId(45693));
            InstanceHolder352.Apply(parameterNumeric71, BadgeRenderer.Get(temp50));
            SingletonHolder0135.Add(parametersList70, parameterNumeric71);
        }
    }
}
