/*
 * Copies a GALVENO cross-section whose first component is a box geometry into a SyneLin OpenModel
 * CrossSectionParameter, with one method for BeamShapeBox and one for BeamShapeBox1. Each method
 * writes two values converted from the source onto the target, then reads the first component as
 * the box geometry and tags the target with the matching CrossSectionType. It then appends one
 * ParameterDouble per dimension to the list read from the target. Each parameter pairs a numeric
 * id from ParameterIdFactory with a value taken from the geometry, and both methods use the same
 * ids except that the second adds one more.
 */
using CI.Geometry2D;
using GALVENO.StructModel.Libraries.CrossSection;
using SyneLin.OpenModel.CrossSection;
using Singletons;
using System.Collections.Generic;
using System.Linq;

namespace StructuralModelTools.Creator
{
    public static partial class OpenModelCssFactory
    {
        /// <summary>
        /// Appends ten ParameterDouble entries in a fixed order for a source whose first component
        /// converts to a BeamShapeBox.
        /// </summary>
        public static void ConvertBeamShapeBox(SyneLin.OpenModel.CrossSection.CrossSectionParameter ooObj1, GALVENO.StructModel.Libraries.CrossSection.ICrossSection smObj1)
        {
            // These two writes take their values from smObj1 alone and run before the geometry is
            // read, so they have already been applied if a later step throws.
            CameraManager.Apply(ooObj1, DuskValleyHolder.Convert(smObj1));
            CrossSectionMaterialWriter.Apply(ooObj1, InstanceHolder1206.Convert(smObj1));

            // Only the first component is used. First throws InvalidOperationException when the
            // component sequence is empty. The as cast gives null instead of throwing when that
            // component is not a BeamShapeBox, and every getter below then receives that null.
            var css = ComponentCaster.Convert(InstanceHolder040.Convert(ValueHolder142.GetComponents(smObj1)).First()) as CI.Geometry2D.BeamShapeBox;

            // The type tag is written before the parameter list is read, and every block below
            // appends to the list that Read returns for ooObj1.
            QuartzKeeper.Apply(ooObj1, CrossSectionType.BeamShapeBox);
            List<Parameter> parameters = SingletonHolder1439.Read(ooObj1);

            // Each block follows the same steps: create a ParameterDouble, set its id from FromId,
            // set its value from one getter on css, then add it. Only the id and the getter differ
            // between blocks.
            var paramb = new SyneLin.OpenModel.CrossSection.ParameterDouble();
            LegendPanel.Apply(paramb, ParameterIdFactory.FromId(45124));
            InstanceHolder352.Apply(paramb, SingletonHolder0124.Get(css));
            parameters.Add(paramb);

            var paramb1 = new SyneLin.OpenModel.CrossSection.ParameterDouble();
            LegendPanel.Apply(paramb1, ParameterIdFactory.FromId(45585));
            InstanceHolder352.Apply(paramb1, Sentinel004.Get(css));
            parameters.Add(paramb1);

            var paramhslice = new SyneLin.OpenModel.CrossSection.ParameterDouble();
            LegendPanel.Apply(paramhslice, ParameterIdFactory.FromId(45592));
            InstanceHolder352.Apply(paramhslice, Cobalt.Get(css));
            parameters.Add(paramhslice);

            var paramt = new SyneLin.OpenModel.CrossSection.ParameterDouble();
            LegendPanel.Apply(paramt, ParameterIdFactory.FromId(45599));
            InstanceHolder352.Apply(paramt, SingletonHolder0664.Get(css));
            parameters.Add(paramt);

            // Entries are appended in block order rather than id order, so with an initially empty
            // list this entry, id 30180, lands at index 4.
            var sideBottom = new SyneLin.OpenModel.CrossSection.ParameterDouble();
            LegendPanel.Apply(sideBottom, ParameterIdFactory.FromId(30180));
            InstanceHolder352.Apply(sideBottom, Quill2.Get(css));
            parameters.Add(sideBottom);

            var param8 = new SyneLin.OpenModel.CrossSection.ParameterDouble();
            LegendPanel.Apply(param8, ParameterIdFactory.FromId(45623));
            InstanceHolder352.Apply(param8, Shoal.Get(css));
            parameters.Add(param8);

            var param9 = new SyneLin.OpenModel.CrossSection.ParameterDouble();
            LegendPanel.Apply(param9, ParameterIdFactory.FromId(45604));
            InstanceHolder352.Apply(param9, Fern.Get(css));
            parameters.Add(param9);

            var param10 = new SyneLin.OpenModel.CrossSection.ParameterDouble();
            LegendPanel.Apply(param10, ParameterIdFactory.FromId(45611));
            InstanceHolder352.Apply(param10, Holder0973.Get(css));
            parameters.Add(param10);

            // Id 59194 is the ninth entry here. In ConvertBeamShapeBox1 it is the tenth, because
            // id 45652 is inserted before it.
            var paramArs = new SyneLin.OpenModel.CrossSection.ParameterDouble();
            LegendPanel.Apply(paramArs, ParameterIdFactory.FromId(59194));
            InstanceHolder352.Apply(paramArs, ColorPalette.Get(css));
            parameters.Add(paramArs);

            // Id 30211 is appended last in both methods.
            var param12 = new SyneLin.OpenModel.CrossSection.ParameterDouble();
            LegendPanel.Apply(param12, ParameterIdFactory.FromId(30211));
            InstanceHolder352.Apply(param12, SelfInstanceHolder140.Get(css));
            parameters.Add(param12);
        }
        /// <summary>
        /// Follows the same steps as ConvertBeamShapeBox for a BeamShapeBox1 geometry. It uses a
        /// different getter behind each shared id and appends eleven entries instead of ten.
        /// </summary>
        public static void ConvertBeamShapeBox1(SyneLin.OpenModel.CrossSection.CrossSectionParameter ooObj1, GALVENO.StructModel.Libraries.CrossSection.ICrossSection smObj1)
        {
            CameraManager.Apply(ooObj1, DuskValleyHolder.Convert(smObj1));
            CrossSectionMaterialWriter.Apply(ooObj1, InstanceHolder1206.Convert(smObj1));

            // The cast targets BeamShapeBox1 here, so a first component of a different type yields
            // null.
            var css = ComponentCaster.Convert(InstanceHolder040.Convert(ValueHolder142.GetComponents(smObj1)).First()) as CI.Geometry2D.BeamShapeBox1;

            QuartzKeeper.Apply(ooObj1, CrossSectionType.BeamShapeBox1);
            List<Parameter> parameters = SingletonHolder1439.Read(ooObj1);

            var paramb = new SyneLin.OpenModel.CrossSection.ParameterDouble();
            LegendPanel.Apply(paramb, ParameterIdFactory.FromId(45124));
            InstanceHolder352.Apply(paramb, Holder0664.Get(css));
            parameters.Add(paramb);

            var paramb1 = new SyneLin.OpenModel.CrossSection.ParameterDouble();
            LegendPanel.Apply(paramb1, ParameterIdFactory.FromId(45585));
            InstanceHolder352.Apply(paramb1, WaveformDrawer.Get(css));
            parameters.Add(paramb1);

            var paramhslice = new SyneLin.OpenModel.CrossSection.ParameterDouble();
            LegendPanel.Apply(paramhslice, ParameterIdFactory.FromId(45592));
            InstanceHolder352.Apply(paramhslice, Sentinel0652.Get(css));
            parameters.Add(paramhslice);

            var paramt = new SyneLin.OpenModel.CrossSection.ParameterDouble();
            LegendPanel.Apply(paramt, ParameterIdFactory.FromId(45599));
            InstanceHolder352.Apply(paramt, SingletonHolder005.Get(css));
            parameters.Add(paramt);

            var sideBottom = new SyneLin.OpenModel.CrossSection.ParameterDouble();
            LegendPanel.Apply(sideBottom, ParameterIdFactory.FromId(30180));
            InstanceHolder352.Apply(sideBottom, KestrelDeltaHolder.Get(css));
            parameters.Add(sideBottom);

            var param8 = new SyneLin.OpenModel.CrossSection.ParameterDouble();
            LegendPanel.Apply(param8, ParameterIdFactory.FromId(45623));
            InstanceHolder352.Apply(param8, RavenVault2.Get(css));
            parameters.Add(param8);

            var param9 = new SyneLin.OpenModel.CrossSection.ParameterDouble();
            LegendPanel.Apply(param9, ParameterIdFactory.FromId(45604));
            InstanceHolder352.Apply(param9, StaticHolder128.Get(css));
            parameters.Add(param9);

            var param10 = new SyneLin.OpenModel.CrossSection.ParameterDouble();
            LegendPanel.Apply(param10, ParameterIdFactory.FromId(45611));
            InstanceHolder352.Apply(param10, FrostCache.Get(css));
            parameters.Add(param10);

            // Id 45652 is the only entry with no counterpart in ConvertBeamShapeBox.
            var param11 = new SyneLin.OpenModel.CrossSection.ParameterDouble();
            LegendPanel.Apply(param11, ParameterIdFactory.FromId(45652));
            InstanceHolder352.Apply(param11, ServiceHolder017.Get(css));
            parameters.Add(param11);

            var paramArs = new SyneLin.OpenModel.CrossSection.ParameterDouble();
            LegendPanel.Apply(paramArs, ParameterIdFactory.FromId(59194));
            InstanceHolder352.Apply(paramArs, StaticHolder03.Get(css));
            parameters.Add(paramArs);

            // As in the first method, the 30211 entry closes the list, here as the eleventh entry
            // appended.
            var param14 = new SyneLin.OpenModel.CrossSection.ParameterDouble();
            LegendPanel.Apply(param14, ParameterIdFactory.FromId(30211));
            InstanceHolder352.Apply(param14, QuartzMarker.Get(css));
            parameters.Add(param14);
        }
    }
}
