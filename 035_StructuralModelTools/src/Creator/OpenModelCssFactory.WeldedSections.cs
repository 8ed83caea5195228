/*
 * Fills an OpenModel CrossSectionParameter from a source ICrossSection, with one method each for
 * welded asymmetric I, welded T and composite box sections. Each method first writes two values
 * from the source through CameraManager and CrossSectionMaterialWriter, then tags the target with
 * its CrossSectionType. It then appends a run of ParameterDouble entries. Every entry takes the
 * same steps: read the parameter list from the target, create a ParameterDouble, give it an id
 * from ParameterIdFactory.FromId, set its value from a getter on the source, and add it to the
 * list. The methods share no state, and all data flows from the source into ooObj1.
 */
using CI.Geometry2D;
using GALVENO.StructModel.Libraries.CrossSection;
using SyneLin.OpenModel.CrossSection;
using Singletons;
using System;
using System.Collections.Generic;
using System.Linq;

namespace StructuralModelTools.Creator
{
  public static partial class OpenModelCssFactory
  {

    /// <summary>
    /// Adds six ParameterDouble entries, each pairing a fixed id with one getter on the
    /// CrossSectionWeldedIAsym; the id and getter in a block belong together, so changing one
    /// without the other puts a value under the wrong id.
    /// </summary>
    public static void ConvertCrossSectionWeldedIAsym(
      CrossSectionParameter ooObj1,
      ICrossSection smObj)
    {
      // The `as` cast yields null instead of throwing when smObj is some other type, so a
      // mismatched section reaches every getter below as null rather than failing here.
      CrossSectionWeldedIAsym weldedIasym = smObj as CrossSectionWeldedIAsym;
      CameraManager.Apply(ooObj1, SingletonHolder0777.Get(weldedIasym));
      CrossSectionMaterialWriter.Apply(ooObj1, SingletonHolder0519.Get(weldedIasym));
      QuartzKeeper.Apply(ooObj1, CrossSectionType.CrossSectionWeldedIAsym);
      // The list is read from ooObj1 again before each entry rather than held once, so each block
      // reads, creates, tags, fills and adds on its own and can be removed or moved without
      // touching its neighbours.
      List<Parameter> parameter1 = SingletonHolder1439.Read(ooObj1);
      ParameterDouble parameterDouble1 = SingletonHolder1248.Create();
      LegendPanel.Apply(parameterDouble1, ParameterIdFactory.FromId(45167));
      InstanceHolder352.Apply(parameterDouble1, InstanceHolder129.Get(weldedIasym));
      SingletonHolder0135.Add(parameter1, parameterDouble1);
      List<Parameter> parameter2 = SingletonHolder1439.Read(ooObj1);
      ParameterDouble parameterDouble2 = SingletonHolder1248.Create();
      LegendPanel.Apply(parameterDouble2, ParameterIdFactory.FromId(45200));
      InstanceHolder352.Apply(parameterDouble2, InstanceHolder0510.Get(weldedIasym));
      SingletonHolder0135.Add(parameter2, parameterDouble2);
      List<Parameter> parameter3 = SingletonHolder1439.Read(ooObj1);
      ParameterDouble parameterDouble3 = SingletonHolder1248.Create();
      LegendPanel.Apply(parameterDouble3, ParameterIdFactory.FromId(45235));
      // Ids 45235 and 45277 also appear in ConvertCrossSectionWeldedT, where that class's own
      // getters fill them, so the two section kinds share these ids.
      InstanceHolder352.Apply(parameterDouble3, Sentinel13.Get(weldedIasym));
      SingletonHolder0135.Add(parameter3, parameterDouble3);
      List<Parameter> parameter4 = SingletonHolder1439.Read(ooObj1);
      ParameterDouble parameterDouble4 = SingletonHolder1248.Create();
      LegendPanel.Apply(parameterDouble4, ParameterIdFactory.FromId(45277));
      InstanceHolder352.Apply(parameterDouble4, InstanceHolder0505.Get(weldedIasym));
      SingletonHolder0135.Add(parameter4, parameterDouble4);
      List<Parameter> parameter5 = SingletonHolder1439.Read(ooObj1);
      ParameterDouble parameterDouble5 = SingletonHolder1248.Create();
      LegendPanel.Apply(parameterDouble5, ParameterIdFactory.FromId(45302));
      InstanceHolder352.Apply(parameterDouble5, InstanceHolder04.Get(weldedIasym));
      SingletonHolder0135.Add(parameter5, parameterDouble5);
      List<Parameter> parameter6 = SingletonHolder1439.Read(ooObj1);
      ParameterDouble parameterDouble6 = SingletonHolder1248.Create();
      LegendPanel.Apply(parameterDouble6, ParameterIdFactory.FromId(45343));
      InstanceHolder352.Apply(parameterDouble6, Sentinel142.Get(weldedIasym));
      SingletonHolder0135.Add(parameter6, parameterDouble6);
    }

    public static void ConvertCrossSectionWeldedT(
      CrossSectionParameter ooObj1,
      ICrossSection smObj)
    {
      // As above, a section of another type gives null here rather than an exception at the cast.
      CrossSectionWeldedT crossSectionT = smObj as CrossSectionWeldedT;
      CameraManager.Apply(ooObj1, SingletonHolder0777.Get(crossSectionT));
      CrossSectionMaterialWriter.Apply(ooObj1, SingletonHolder0519.Get(crossSectionT));
      QuartzKeeper.Apply(ooObj1, CrossSectionType.CrossSectionWeldedT);
      List<Parameter> parameter1 = SingletonHolder1439.Read(ooObj1);
      ParameterDouble parameterDouble1 = SingletonHolder1248.Create();
      LegendPanel.Apply(parameterDouble1, ParameterIdFactory.FromId(45386));
      InstanceHolder352.Apply(parameterDouble1, StaticHolder98.Get(crossSectionT));
      SingletonHolder0135.Add(parameter1, parameterDouble1);
      List<Parameter> parameter2 = SingletonHolder1439.Read(ooObj1);
      ParameterDouble parameterDouble2 = SingletonHolder1248.Create();
      LegendPanel.Apply(parameterDouble2, ParameterIdFactory.FromId(45235));
      InstanceHolder352.Apply(parameterDouble2, InstanceHolder0252.Get(crossSectionT));
      SingletonHolder0135.Add(parameter2, parameterDouble2);
      List<Parameter> parameter3 = SingletonHolder1439.Read(ooObj1);
      ParameterDouble parameterDouble3 = SingletonHolder1248.Create();
      LegendPanel.Apply(parameterDouble3, ParameterIdFactory.FromId(45277));
      InstanceHolder352.Apply(parameterDouble3, DuskRidgeHolder.Get(crossSectionT));
      SingletonHolder0135.Add(parameter3, parameterDouble3);
      List<Parameter> parameter4 = SingletonHolder1439.Read(ooObj1);
      ParameterDouble parameterDouble4 = SingletonHolder1248.Create();
      LegendPanel.Apply(parameterDouble4, ParameterIdFactory.FromId(45409));
      InstanceHolder352.Apply(parameterDouble4, SingletonHolder1154.Get(crossSectionT));
      SingletonHolder0135.Add(parameter4, parameterDouble4);
    }

    /// <summary>
    /// Unlike the two welded methods, the source is not cast as a whole. Its components are
    /// fetched, and the first and last ones supply the entries, while the header values come from
    /// the Convert helpers applied to smObj1 directly.
    /// </summary>
    public static void ConvertCompositeBeamBox(
      CrossSectionParameter ooObj1,
      ICrossSection smObj1)
    {
      CameraManager.Apply(ooObj1, DuskValleyHolder.Convert(smObj1));
      CrossSectionMaterialWriter.Apply(ooObj1, InstanceHolder1206.Convert(smObj1));
      QuartzKeeper.Apply(ooObj1, CrossSectionType.CompositeBeamBox);
      // Enumerable.First throws InvalidOperationException on an empty sequence, so smObj1 needs at
      // least one component; the component chain is built separately for this line and the next.
      BeamShapeBox beamShapeBox = ComponentCaster.Convert(Enumerable.First<ICssComponent>(InstanceHolder040.Convert(ValueHolder142.GetComponents(smObj1)))) as BeamShapeBox;
      // Last takes the final component. With a single component, both lines start from the same
      // element, so at most one of the two `as` casts can succeed unless that element is of both
      // types; for example, one BeamShapeBox component leaves beamShapeRevU null.
      BeamShapeRevU beamShapeRevU = ComponentCaster.Convert(Enumerable.Last<ICssComponent>(InstanceHolder040.Convert(ValueHolder142.GetComponents(smObj1)))) as BeamShapeRevU;
      // Ten entries, from here through parameter10, read from beamShapeBox; only the eleventh uses
      // beamShapeRevU.
      List<Parameter> parameter1 = SingletonHolder1439.Read(ooObj1);
      ParameterDouble parameterDouble1 = SingletonHolder1248.Create();
      LegendPanel.Apply(parameterDouble1, ParameterIdFactory.FromId(45124));
      InstanceHolder352.Apply(parameterDouble1, SingletonHolder0124.Get(beamShapeBox));
      SingletonHolder0135.Add(parameter1, parameterDouble1);
      List<Parameter> parameter2 = SingletonHolder1439.Read(ooObj1);
      ParameterDouble parameterDouble2 = SingletonHolder1248.Create();
      LegendPanel.Apply(parameterDouble2, ParameterIdFactory.FromId(45585));
      InstanceHolder352.Apply(parameterDouble2, Sentinel004.Get(beamShapeBox));
      SingletonHolder0135.Add(parameter2, parameterDouble2);
      List<Parameter> parameter3 = SingletonHolder1439.Read(ooObj1);
      ParameterDouble parameterDouble3 = SingletonHolder1248.Create();
      LegendPanel.Apply(parameterDouble3, ParameterIdFactory.FromId(45592));
      InstanceHolder352.Apply(parameterDouble3, Cobalt.Get(beamShapeBox));
      SingletonHolder0135.Add(parameter3, parameterDouble3);
      List<Parameter> parameter4 = SingletonHolder1439.Read(ooObj1);
      ParameterDouble parameterDouble4 = SingletonHolder1248.Create();
      LegendPanel.Apply(parameterDouble4, ParameterIdFactory.FromId(45599));
      InstanceHolder352.Apply(parameterDouble4, SingletonHolder0664.Get(beamShapeBox));
      SingletonHolder0135.Add(parameter4, parameterDouble4);
      List<Parameter> parameter5 = SingletonHolder1439.Read(ooObj1);
      ParameterDouble parameterDouble5 = SingletonHolder1248.Create();
      LegendPanel.Apply(parameterDouble5, ParameterIdFactory.FromId(45604));
      InstanceHolder352.Apply(parameterDouble5, Fern.Get(beamShapeBox));
      SingletonHolder0135.Add(parameter5, parameterDouble5);
      List<Parameter> parameter6 = SingletonHolder1439.Read(ooObj1);
      ParameterDouble parameterDouble6 = SingletonHolder1248.Create();
      LegendPanel.Apply(parameterDouble6, ParameterIdFactory.FromId(45611));
      InstanceHolder352.Apply(parameterDouble6, Holder0973.Get(beamShapeBox));
      SingletonHolder0135.Add(parameter6, parameterDouble6);
      List<Parameter> parameter7 = SingletonHolder1439.Read(ooObj1);
      ParameterDouble parameterDouble7 = SingletonHolder1248.Create();
      LegendPanel.Apply(parameterDouble7, ParameterIdFactory.FromId(45616));
      InstanceHolder352.Apply(parameterDouble7, ColorPalette.Get(beamShapeBox));
      SingletonHolder0135.Add(parameter7, parameterDouble7);
      List<Parameter> parameter8 = SingletonHolder1439.Read(ooObj1);
      ParameterDouble parameterDouble8 = SingletonHolder1248.Create();
      // Ids 30180 and 30211 lie outside the 45xxx run used for the other entries in this method;
      // each stays paired with the getter in its own block.
      LegendPanel.Apply(parameterDouble8, ParameterIdFactory.FromId(30180));
      InstanceHolder352.Apply(parameterDouble8, Quill2.Get(beamShapeBox));
      SingletonHolder0135.Add(parameter8, parameterDouble8);
      List<Parameter> parameter9 = SingletonHolder1439.Read(ooObj1);
      ParameterDouble parameterDouble9 = SingletonHolder1248.Create();
      LegendPanel.Apply(parameterDouble9, ParameterIdFactory.FromId(45623));
      InstanceHolder352.Apply(parameterDouble9, Shoal.Get(beamShapeBox));
      SingletonHolder0135.Add(parameter9, parameterDouble9);
      List<Parameter> parameter10 = SingletonHolder1439.Read(ooObj1);
      ParameterDouble parameterDouble10 = SingletonHolder1248.Create();
      LegendPanel.Apply(parameterDouble10, ParameterIdFactory.FromId(30211));
      InstanceHolder352.Apply(parameterDouble10, SelfInstanceHolder140.Get(beamShapeBox));
      SingletonHolder0135.Add(parameter10, parameterDouble10);
      List<Parameter> parameter11 = SingletonHolder1439.Read(ooObj1);
      ParameterDouble parameterDouble11 = SingletonHolder1248.Create();
      LegendPanel.Apply(parameterDouble11, ParameterIdFactory.FromId(45628));
      // This is the only entry that comes from the final component. If that component was not a
      // BeamShapeRevU, ServiceHolder54.Get receives null here.
      InstanceHolder352.Apply(parameterDouble11, ServiceHolder54.Get(beamShapeRevU));
      SingletonHolder0135.Add(parameter11, parameterDouble11);
    }
  }
}
