/*
 * Fills a CrossSectionParameter in place from an ICrossSection for two composite beam layouts,
 * returning nothing. Each method first applies three values to the target: two converted from the
 * source and one fixed CrossSectionType. It then converts the source's component list and casts
 * its first and last entries to specific shape types. Next it builds a fixed series of parameter
 * objects, each appended through SingletonHolder0135.Add to what SingletonHolder1439.Read returns
 * for the target. The parameters are appended in the order their blocks appear, so reordering
 * blocks changes their order in the target.
 */
using CI.Geometry2D;
using GALVENO.StructModel.Libraries.CrossSection;
using SyneLin.OpenModel.CrossSection;
using System;
using System.Linq;

namespace StructuralModelTools.Creator
{
    public static partial class OpenModelCssFactory
    {

        /// <summary>
        /// Appends twelve parameters: eleven read from the first component (cast to BeamShapeBox1)
        /// and one from the last (cast to BeamShapeRevU). Because First and Last are LINQ calls, an
        /// empty component sequence throws InvalidOperationException before any parameter is added,
        /// though the three Apply calls above have already changed ooObj1.
        /// </summary>
        public static void ConvertCompositeBeamBox1(CrossSectionParameter ooObj1, ICrossSection smObj1)
        {
            ModelAccessors.CameraManager.Apply(ooObj1, ModelAccessors.DuskValleyHolder.Convert(smObj1));
            ModelAccessors.CrossSectionMaterialWriter.Apply(ooObj1, ModelAccessors.InstanceHolder1206.Convert(smObj1));
            // The type is set from a constant, not read from smObj1, so it is written even if the
            // source's components do not match this layout.
            ModelAccessors.QuartzKeeper.Apply(ooObj1, SyneLin.OpenModel.CrossSection.CrossSectionType.CompositeBeamBox1);

            // The component list is fetched and converted separately for topFlange and
            // bottomFlange, so GetComponents must give the same order on both calls. With a single
            // component, First and Last return the same item. Because the cast uses "as", a
            // mismatched component gives null rather than an exception, and that null is passed to
            // every Get call below.
            var topFlange = ModelAccessors.ComponentCaster.Convert(ModelAccessors.InstanceHolder040.Convert(ModelAccessors.ValueHolder142.GetComponents(smObj1)).First()) as BeamShapeBox1;
            // The last component is cast to BeamShapeRevU. If it is not that type, bottomFlange is
            // null and only the twelfth block is affected.
            var bottomFlange = ModelAccessors.ComponentCaster.Convert(ModelAccessors.InstanceHolder040.Convert(ModelAccessors.ValueHolder142.GetComponents(smObj1)).Last()) as BeamShapeRevU;

            // Every block follows the same three steps: create a parameter, apply a decoded string
            // and a value read from one shape, then append it. The value and the string are set
            // before Add, so the parameter is complete when it reaches the target.
            var p1 = ModelAccessors.SingletonHolder1248.Create();
            // The integers are keys passed to ReadEncodedString. Several keys appear in both
            // methods (45124, 45599, 45604) but are paired there with different getters.
            ModelAccessors.LegendPanel.Apply(p1, ModelAccessors.ParameterIdFactory.ReadEncodedString(45124));
            ModelAccessors.InstanceHolder352.Apply(p1, ModelAccessors.Holder0664.Get(topFlange));
            // SingletonHolder1439.Read(ooObj1) is called again in each block rather than cached,
            // so each Add goes to whatever Read returns at that moment.
            ModelAccessors.SingletonHolder0135.Add(ModelAccessors.SingletonHolder1439.Read(ooObj1), p1);

            var p2 = ModelAccessors.SingletonHolder1248.Create();
            ModelAccessors.LegendPanel.Apply(p2, ModelAccessors.ParameterIdFactory.ReadEncodedString(45585));
            ModelAccessors.InstanceHolder352.Apply(p2, ModelAccessors.WaveformDrawer.Get(topFlange));
            ModelAccessors.SingletonHolder0135.Add(ModelAccessors.SingletonHolder1439.Read(ooObj1), p2);

            var p3 = ModelAccessors.SingletonHolder1248.Create();
            ModelAccessors.LegendPanel.Apply(p3, ModelAccessors.ParameterIdFactory.ReadEncodedString(45592));
            ModelAccessors.InstanceHolder352.Apply(p3, ModelAccessors.Sentinel0652.Get(topFlange));
            ModelAccessors.SingletonHolder0135.Add(ModelAccessors.SingletonHolder1439.Read(ooObj1), p3);

            var p4 = ModelAccessors.SingletonHolder1248.Create();
            ModelAccessors.LegendPanel.Apply(p4, ModelAccessors.ParameterIdFactory.ReadEncodedString(45599));
            ModelAccessors.InstanceHolder352.Apply(p4, ModelAccessors.SingletonHolder005.Get(topFlange));
            ModelAccessors.SingletonHolder0135.Add(ModelAccessors.SingletonHolder1439.Read(ooObj1), p4);

            var p5 = ModelAccessors.SingletonHolder1248.Create();
            ModelAccessors.LegendPanel.Apply(p5, ModelAccessors.ParameterIdFactory.ReadEncodedString(45604));
            ModelAccessors.InstanceHolder352.Apply(p5, ModelAccessors.StaticHolder128.Get(topFlange));
            ModelAccessors.SingletonHolder0135.Add(ModelAccessors.SingletonHolder1439.Read(ooObj1), p5);

            var p6 = ModelAccessors.SingletonHolder1248.Create();
            ModelAccessors.LegendPanel.Apply(p6, ModelAccessors.ParameterIdFactory.ReadEncodedString(45652));
            ModelAccessors.InstanceHolder352.Apply(p6, ModelAccessors.ServiceHolder017.Get(topFlange));
            ModelAccessors.SingletonHolder0135.Add(ModelAccessors.SingletonHolder1439.Read(ooObj1), p6);

            var p7 = ModelAccessors.SingletonHolder1248.Create();
            ModelAccessors.LegendPanel.Apply(p7, ModelAccessors.ParameterIdFactory.ReadEncodedString(45611));
            ModelAccessors.InstanceHolder352.Apply(p7, ModelAccessors.FrostCache.Get(topFlange));
            ModelAccessors.SingletonHolder0135.Add(ModelAccessors.SingletonHolder1439.Read(ooObj1), p7);

            var p8 = ModelAccessors.SingletonHolder1248.Create();
            ModelAccessors.LegendPanel.Apply(p8, ModelAccessors.ParameterIdFactory.ReadEncodedString(45616));
            ModelAccessors.InstanceHolder352.Apply(p8, ModelAccessors.StaticHolder03.Get(topFlange));
            ModelAccessors.SingletonHolder0135.Add(ModelAccessors.SingletonHolder1439.Read(ooObj1), p8);

            var p9 = ModelAccessors.SingletonHolder1248.Create();
            // Keys 30180 and 30211 come from a different numeric range than the 456xx keys around
            // them. They are still decoded the same way.
            ModelAccessors.LegendPanel.Apply(p9, ModelAccessors.ParameterIdFactory.ReadEncodedString(30180));
            ModelAccessors.InstanceHolder352.Apply(p9, ModelAccessors.KestrelDeltaHolder.Get(topFlange));
            ModelAccessors.SingletonHolder0135.Add(ModelAccessors.SingletonHolder1439.Read(ooObj1), p9);

            var p10 = ModelAccessors.SingletonHolder1248.Create();
            ModelAccessors.LegendPanel.Apply(p10, ModelAccessors.ParameterIdFactory.ReadEncodedString(45623));
            ModelAccessors.InstanceHolder352.Apply(p10, ModelAccessors.RavenVault2.Get(topFlange));
            ModelAccessors.SingletonHolder0135.Add(ModelAccessors.SingletonHolder1439.Read(ooObj1), p10);

            var p11 = ModelAccessors.SingletonHolder1248.Create();
            ModelAccessors.LegendPanel.Apply(p11, ModelAccessors.ParameterIdFactory.ReadEncodedString(30211));
            ModelAccessors.InstanceHolder352.Apply(p11, ModelAccessors.QuartzMarker.Get(topFlange));
            ModelAccessors.SingletonHolder0135.Add(ModelAccessors.SingletonHolder1439.Read(ooObj1), p11);

            // This is the only block in this method that reads bottomFlange, and it is appended
            // last.
            var p12 = ModelAccessors.SingletonHolder1248.Create();
            ModelAccessors.LegendPanel.Apply(p12, ModelAccessors.ParameterIdFactory.ReadEncodedString(45628));
            ModelAccessors.InstanceHolder352.Apply(p12, ModelAccessors.ServiceHolder54.Get(bottomFlange));
            ModelAccessors.SingletonHolder0135.Add(ModelAccessors.SingletonHolder1439.Read(ooObj1), p12);
        }

        /// <summary>
        /// Same flow as ConvertCompositeBeamBox1, but the components are cast to ShapeIBase and
        /// ShapeTAssym and thirteen parameters are appended. The first eight read the first
        /// component and the last five read the last one. An empty component sequence throws at
        /// First after the three Apply calls have run.
        /// </summary>
        public static void ConvertCompositeBeamIgenT(CrossSectionParameter ooObj1, ICrossSection smObj1)
        {
            ModelAccessors.CameraManager.Apply(ooObj1, ModelAccessors.DuskValleyHolder.Convert(smObj1));
            ModelAccessors.CrossSectionMaterialWriter.Apply(ooObj1, ModelAccessors.InstanceHolder1206.Convert(smObj1));
            // As in the Box1 method, the type is a fixed constant and differs only in its enum
            // member.
            ModelAccessors.QuartzKeeper.Apply(ooObj1, SyneLin.OpenModel.CrossSection.CrossSectionType.CompositeBeamIgenT);

            // The explicit ShapeIBase declaration with "as" means a component of another type
            // yields null, not a cast exception. Blocks one through eight then pass that null to
            // their getters.
            ShapeIBase topFlange = ModelAccessors.ComponentCaster.Convert(ModelAccessors.InstanceHolder040.Convert(ModelAccessors.ValueHolder142.GetComponents(smObj1)).First()) as ShapeIBase;
            // With one component, topFlange and bottomFlange are the same object cast to two
            // types, so at least one of them is null unless the object is both a ShapeIBase and a
            // ShapeTAssym.
            ShapeTAssym bottomFlange = ModelAccessors.ComponentCaster.Convert(ModelAccessors.InstanceHolder040.Convert(ModelAccessors.ValueHolder142.GetComponents(smObj1)).Last()) as ShapeTAssym;

            var p1 = ModelAccessors.SingletonHolder1248.Create();
            ModelAccessors.LegendPanel.Apply(p1, ModelAccessors.ParameterIdFactory.ReadEncodedString(45661));
            ModelAccessors.InstanceHolder352.Apply(p1, ModelAccessors.InstanceHolder0443.Get(topFlange));
            ModelAccessors.SingletonHolder0135.Add(ModelAccessors.SingletonHolder1439.Read(ooObj1), p1);

            var p2 = ModelAccessors.SingletonHolder1248.Create();
            ModelAccessors.LegendPanel.Apply(p2, ModelAccessors.ParameterIdFactory.ReadEncodedString(45668));
            ModelAccessors.InstanceHolder352.Apply(p2, ModelAccessors.SingletonHolder0247.Get(topFlange));
            ModelAccessors.SingletonHolder0135.Add(ModelAccessors.SingletonHolder1439.Read(ooObj1), p2);

            var p3 = ModelAccessors.SingletonHolder1248.Create();
            ModelAccessors.LegendPanel.Apply(p3, ModelAccessors.ParameterIdFactory.ReadEncodedString(45675));
            ModelAccessors.InstanceHolder352.Apply(p3, ModelAccessors.ServiceHolder132.Get(topFlange));
            ModelAccessors.SingletonHolder0135.Add(ModelAccessors.SingletonHolder1439.Read(ooObj1), p3);

            var p4 = ModelAccessors.SingletonHolder1248.Create();
            // Key 45124 is the first key used in ConvertCompositeBeamBox1. Here it is the fourth
            // parameter, and its value comes from InstanceHolder144 instead of Holder0664.
            ModelAccessors.LegendPanel.Apply(p4, ModelAccessors.ParameterIdFactory.ReadEncodedString(45124));
            ModelAccessors.InstanceHolder352.Apply(p4, ModelAccessors.InstanceHolder144.Get(topFlange));
            ModelAccessors.SingletonHolder0135.Add(ModelAccessors.SingletonHolder1439.Read(ooObj1), p4);

            var p5 = ModelAccessors.SingletonHolder1248.Create();
            // Key 45599 reappears, as the fifth parameter here and the fourth in the Box1 method,
            // each time with a different getter.
            ModelAccessors.LegendPanel.Apply(p5, ModelAccessors.ParameterIdFactory.ReadEncodedString(45599));
            ModelAccessors.InstanceHolder352.Apply(p5, ModelAccessors.ValueHolder137.Get(topFlange));
            ModelAccessors.SingletonHolder0135.Add(ModelAccessors.SingletonHolder1439.Read(ooObj1), p5);

            var p6 = ModelAccessors.SingletonHolder1248.Create();
            ModelAccessors.LegendPanel.Apply(p6, ModelAccessors.ParameterIdFactory.ReadEncodedString(45684));
            ModelAccessors.InstanceHolder352.Apply(p6, ModelAccessors.SingletonHolder0535.Get(topFlange));
            ModelAccessors.SingletonHolder0135.Add(ModelAccessors.SingletonHolder1439.Read(ooObj1), p6);

            var p7 = ModelAccessors.SingletonHolder1248.Create();
            // Key 45604 is shared with the Box1 method's fifth parameter. Here the value comes
            // from SingletonHolder0693.
            ModelAccessors.LegendPanel.Apply(p7, ModelAccessors.ParameterIdFactory.ReadEncodedString(45604));
            ModelAccessors.InstanceHolder352.Apply(p7, ModelAccessors.SingletonHolder0693.Get(topFlange));
            ModelAccessors.SingletonHolder0135.Add(ModelAccessors.SingletonHolder1439.Read(ooObj1), p7);

            var p8 = ModelAccessors.SingletonHolder1248.Create();
            ModelAccessors.LegendPanel.Apply(p8, ModelAccessors.ParameterIdFactory.ReadEncodedString(45693));
            ModelAccessors.InstanceHolder352.Apply(p8, ModelAccessors.SingletonHolder55.Get(topFlange));
            ModelAccessors.SingletonHolder0135.Add(ModelAccessors.SingletonHolder1439.Read(ooObj1), p8);

            // From here on, every value is read from bottomFlange, so these five blocks depend on
            // the last component being a ShapeTAssym.
            var p9 = ModelAccessors.SingletonHolder1248.Create();
            ModelAccessors.LegendPanel.Apply(p9, ModelAccessors.ParameterIdFactory.ReadEncodedString(45700));
            ModelAccessors.InstanceHolder352.Apply(p9, ModelAccessors.SingletonHolder102.Get(bottomFlange));
            ModelAccessors.SingletonHolder0135.Add(ModelAccessors.SingletonHolder1439.Read(ooObj1), p9);

            var p10 = ModelAccessors.SingletonHolder1248.Create();
            ModelAccessors.LegendPanel.Apply(p10, ModelAccessors.ParameterIdFactory.ReadEncodedString(45705));
            ModelAccessors.InstanceHolder352.Apply(p10, ModelAccessors.InstanceHolder1286.Get(bottomFlange));
            ModelAccessors.SingletonHolder0135.Add(ModelAccessors.SingletonHolder1439.Read(ooObj1), p10);

            var p11 = ModelAccessors.SingletonHolder1248.Create();
            // Key 45053 falls outside the run of 456xx and 457xx keys used around it, but it goes
            // through the same ReadEncodedString call.
            ModelAccessors.LegendPanel.Apply(p11, ModelAccessors.ParameterIdFactory.ReadEncodedString(45053));
            ModelAccessors.InstanceHolder352.Apply(p11, ModelAccessors.SingletonHolder1073.Get(bottomFlange));
            ModelAccessors.SingletonHolder0135.Add(ModelAccessors.SingletonHolder1439.Read(ooObj1), p11);

            var p12 = ModelAccessors.SingletonHolder1248.Create();
            ModelAccessors.LegendPanel.Apply(p12, ModelAccessors.ParameterIdFactory.ReadEncodedString(45708));
            ModelAccessors.InstanceHolder352.Apply(p12, ModelAccessors.Sentinel1373.Get(bottomFlange));
            ModelAccessors.SingletonHolder0135.Add(ModelAccessors.SingletonHolder1439.Read(ooObj1), p12);

            // This is the thirteenth and final append. Any parameter added to this layout later
            // lands after it unless a block is inserted earlier.
            var p13 = ModelAccessors.SingletonHolder1248.Create();
            ModelAccessors.LegendPanel.Apply(p13, ModelAccessors.ParameterIdFactory.ReadEncodedString(45713));
            ModelAccessors.InstanceHolder352.Apply(p13, ModelAccessors.SingletonHolder1178.Get(bottomFlange));
            ModelAccessors.SingletonHolder0135.Add(ModelAccessors.SingletonHolder1439.Read(ooObj1), p13);
        }

    }
}
