/*
 * Fills an open-model cross-section parameter object from a library cross-section for three
 * degenerate beam shapes, with one static method per shape that all follow the same steps. Each
 * method first passes values derived from the whole source to CameraManager and
 * CrossSectionMaterialWriter. It then takes the first component of the source as the shape object,
 * sets the cross-section type, and appends one ParameterDouble per block. Every block reads the
 * target's parameter list, creates a parameter, gives it an id from ParameterIdFactory and a value
 * read from the shape object, and adds it to the list. The Z, IZ and L variants append eight, nine
 * and six parameters.
 */
using System.Collections.Generic;
using System.Linq;
using CI.Geometry2D;
using GALVENO.StructModel.Libraries.CrossSection;
using SyneLin.OpenModel.CrossSection;
using SyneLin.OpenModel;
using GALVENO.StructModel.Libraries;
using SyneLin.OpenModel.Geometry3D;
using Singletons;

namespace StructuralModelTools.Creator
{
	/// <summary>
	/// Factory for converting crossection library to open model crosssections
	/// </summary>
	public static partial class OpenModelCssFactory
	{
		/// <summary>
		/// Convert CrossSection BeamShapeZDegen 
		/// </summary>
		public static void ConvertBeamShapeZDegen(SyneLin.OpenModel.CrossSection.CrossSectionParameter ooObj1, GALVENO.StructModel.Libraries.CrossSection.ICrossSection smObj1)
		{
			// These two steps read from the whole source cross-section, not from its first
			// component. They run before the component lookup, so if First below throws, the
			// target has already received both values.
			CameraManager.Apply(ooObj1, DuskValleyHolder.Convert(smObj1));
			CrossSectionMaterialWriter.Apply(ooObj1, InstanceHolder1206.Convert(smObj1));

			// The source's components pass through InstanceHolder040 and only the first result is
			// used. First throws if that sequence is empty. Because of the as-cast, a first
			// component of another shape gives a null smobj, which is then passed to every getter
			// below.
			BeamShapeZDegen smobj = ComponentCaster.Convert(InstanceHolder040.Convert(ValueHolder142.GetComponents(smObj1)).First()) as BeamShapeZDegen;
			// The type written here matches the shape cast on the line above, BeamShapeZDegen in
			// both places. The IZ and L methods keep the same pairing.
			QuartzKeeper.Apply(ooObj1, SyneLin.OpenModel.CrossSection.CrossSectionType.BeamShapeZDegen);

			// Each block calls SingletonHolder1439.Read again instead of reusing an earlier list,
			// then appends one parameter. The blocks run in this fixed sequence, so the parameters
			// are added in the order written.
			List<SyneLin.OpenModel.CrossSection.Parameter> lst1 = SingletonHolder1439.Read(ooObj1);
			SyneLin.OpenModel.CrossSection.ParameterDouble ooPar1 = SingletonHolder1248.Create();
			// The id comes from ParameterIdFactory.ReadEncodedString with a numeric key. The same
			// key 45713 also opens ConvertBeamShapeIZDegen, so a change to a shared key should be
			// checked against both methods.
			LegendPanel.Apply(ooPar1, ParameterIdFactory.ReadEncodedString(45713));
			// The getter named in the call reads the value from smobj, and InstanceHolder352.Apply
			// stores it on the new parameter before the parameter is added.
			InstanceHolder352.Apply(ooPar1, ValueHolder003.Get(smobj));
			// Adding only after both Apply calls means the parameter enters the list with its id
			// and value already set.
			SingletonHolder0135.Add(lst1, ooPar1);
			List<SyneLin.OpenModel.CrossSection.Parameter> lst2 = SingletonHolder1439.Read(ooObj1);
			SyneLin.OpenModel.CrossSection.ParameterDouble ooPar2 = SingletonHolder1248.Create();
			LegendPanel.Apply(ooPar2, ParameterIdFactory.ReadEncodedString(45708));
			InstanceHolder352.Apply(ooPar2, Nectar.Get(smobj));
			SingletonHolder0135.Add(lst2, ooPar2);
			List<SyneLin.OpenModel.CrossSection.Parameter> lst3 = SingletonHolder1439.Read(ooObj1);
			SyneLin.OpenModel.CrossSection.ParameterDouble ooPar3 = SingletonHolder1248.Create();
			LegendPanel.Apply(ooPar3, ParameterIdFactory.ReadEncodedString(45700));
			InstanceHolder352.Apply(ooPar3, SingletonHolder1044.Get(smobj));
			SingletonHolder0135.Add(lst3, ooPar3);
			List<SyneLin.OpenModel.CrossSection.Parameter> lst4 = SingletonHolder1439.Read(ooObj1);
			SyneLin.OpenModel.CrossSection.ParameterDouble ooPar4 = SingletonHolder1248.Create();
			LegendPanel.Apply(ooPar4, ParameterIdFactory.ReadEncodedString(45705));
			InstanceHolder352.Apply(ooPar4, StaticHolder0082.Get(smobj));
			SingletonHolder0135.Add(lst4, ooPar4);
			List<SyneLin.OpenModel.CrossSection.Parameter> lst5 = SingletonHolder1439.Read(ooObj1);
			SyneLin.OpenModel.CrossSection.ParameterDouble ooPar5 = SingletonHolder1248.Create();
			LegendPanel.Apply(ooPar5, ParameterIdFactory.ReadEncodedString(45732));
			InstanceHolder352.Apply(ooPar5, InstanceHolder0685.Get(smobj));
			SingletonHolder0135.Add(lst5, ooPar5);
			List<SyneLin.OpenModel.CrossSection.Parameter> lst6 = SingletonHolder1439.Read(ooObj1);
			SyneLin.OpenModel.CrossSection.ParameterDouble ooPar6 = SingletonHolder1248.Create();
			LegendPanel.Apply(ooPar6, ParameterIdFactory.ReadEncodedString(45739));
			InstanceHolder352.Apply(ooPar6, SingletonHolder1255.Get(smobj));
			SingletonHolder0135.Add(lst6, ooPar6);
			List<SyneLin.OpenModel.CrossSection.Parameter> lst7 = SingletonHolder1439.Read(ooObj1);
			SyneLin.OpenModel.CrossSection.ParameterDouble ooPar7 = SingletonHolder1248.Create();
			LegendPanel.Apply(ooPar7, ParameterIdFactory.ReadEncodedString(45746));
			InstanceHolder352.Apply(ooPar7, SingletonHolder075.Get(smobj));
			SingletonHolder0135.Add(lst7, ooPar7);
			List<SyneLin.OpenModel.CrossSection.Parameter> lst8 = SingletonHolder1439.Read(ooObj1);
			SyneLin.OpenModel.CrossSection.ParameterDouble ooPar8 = SingletonHolder1248.Create();
			LegendPanel.Apply(ooPar8, ParameterIdFactory.ReadEncodedString(45053));
			InstanceHolder352.Apply(ooPar8, SingletonHolder1308.Get(smobj));
			SingletonHolder0135.Add(lst8, ooPar8);
		}

		/// <summary>
		/// Convert CrossSection BeamShapeIZDegen 
		/// </summary>
		public static void ConvertBeamShapeIZDegen(SyneLin.OpenModel.CrossSection.CrossSectionParameter ooObj1, GALVENO.StructModel.Libraries.CrossSection.ICrossSection smObj1)
		{
			// Same opening steps as ConvertBeamShapeZDegen, here for the IZ shape.
			CameraManager.Apply(ooObj1, DuskValleyHolder.Convert(smObj1));
			CrossSectionMaterialWriter.Apply(ooObj1, InstanceHolder1206.Convert(smObj1));

			// As in the Z method, a first component that is not a BeamShapeIZDegen leaves smobj
			// null.
			BeamShapeIZDegen smobj = ComponentCaster.Convert(InstanceHolder040.Convert(ValueHolder142.GetComponents(smObj1)).First()) as BeamShapeIZDegen;
			QuartzKeeper.Apply(ooObj1, SyneLin.OpenModel.CrossSection.CrossSectionType.BeamShapeIZDegen);

			// Seven of the nine keys here repeat the Z method's keys in the same relative order.
			// Keys 45725 and 45814 appear only in this method, in second and eighth place.
			List<SyneLin.OpenModel.CrossSection.Parameter> lst1 = SingletonHolder1439.Read(ooObj1);
			SyneLin.OpenModel.CrossSection.ParameterDouble ooPar1 = SingletonHolder1248.Create();
			LegendPanel.Apply(ooPar1, ParameterIdFactory.ReadEncodedString(45713));
			InstanceHolder352.Apply(ooPar1, Holder1245.Get(smobj));
			SingletonHolder0135.Add(lst1, ooPar1);
			List<SyneLin.OpenModel.CrossSection.Parameter> lst2 = SingletonHolder1439.Read(ooObj1);
			SyneLin.OpenModel.CrossSection.ParameterDouble ooPar2 = SingletonHolder1248.Create();
			// Inserting this block second moves each later shared key one place further than in
			// the Z list. For example, 45708 is second in the Z list and third here.
			LegendPanel.Apply(ooPar2, ParameterIdFactory.ReadEncodedString(45725));
			InstanceHolder352.Apply(ooPar2, Anchor3.Get(smobj));
			SingletonHolder0135.Add(lst2, ooPar2);
			List<SyneLin.OpenModel.CrossSection.Parameter> lst3 = SingletonHolder1439.Read(ooObj1);
			SyneLin.OpenModel.CrossSection.ParameterDouble ooPar3 = SingletonHolder1248.Create();
			LegendPanel.Apply(ooPar3, ParameterIdFactory.ReadEncodedString(45708));
			InstanceHolder352.Apply(ooPar3, SentinelHolder049.Get(smobj));
			SingletonHolder0135.Add(lst3, ooPar3);
			List<SyneLin.OpenModel.CrossSection.Parameter> lst4 = SingletonHolder1439.Read(ooObj1);
			SyneLin.OpenModel.CrossSection.ParameterDouble ooPar4 = SingletonHolder1248.Create();
			LegendPanel.Apply(ooPar4, ParameterIdFactory.ReadEncodedString(45700));
			InstanceHolder352.Apply(ooPar4, Oriel.Get(smobj));
			SingletonHolder0135.Add(lst4, ooPar4);
			List<SyneLin.OpenModel.CrossSection.Parameter> lst5 = SingletonHolder1439.Read(ooObj1);
			SyneLin.OpenModel.CrossSection.ParameterDouble ooPar5 = SingletonHolder1248.Create();
			LegendPanel.Apply(ooPar5, ParameterIdFactory.ReadEncodedString(45705));
			InstanceHolder352.Apply(ooPar5, SingletonHolder0627.Get(smobj));
			SingletonHolder0135.Add(lst5, ooPar5);
			List<SyneLin.OpenModel.CrossSection.Parameter> lst6 = SingletonHolder1439.Read(ooObj1);
			SyneLin.OpenModel.CrossSection.ParameterDouble ooPar6 = SingletonHolder1248.Create();
			LegendPanel.Apply(ooPar6, ParameterIdFactory.ReadEncodedString(45732));
			InstanceHolder352.Apply(ooPar6, SingletonHolder0918.Get(smobj));
			SingletonHolder0135.Add(lst6, ooPar6);
			List<SyneLin.OpenModel.CrossSection.Parameter> lst7 = SingletonHolder1439.Read(ooObj1);
			SyneLin.OpenModel.CrossSection.ParameterDouble ooPar7 = SingletonHolder1248.Create();
			LegendPanel.Apply(ooPar7, ParameterIdFactory.ReadEncodedString(45746));
			InstanceHolder352.Apply(ooPar7, ShapeOffsetReaderI.Get(smobj));
			SingletonHolder0135.Add(lst7, ooPar7);
			List<SyneLin.OpenModel.CrossSection.Parameter> lst8 = SingletonHolder1439.Read(ooObj1);
			SyneLin.OpenModel.CrossSection.ParameterDouble ooPar8 = SingletonHolder1248.Create();
			// 45814 comes just before the closing 45053 block, which also ends the Z list.
			LegendPanel.Apply(ooPar8, ParameterIdFactory.ReadEncodedString(45814));
			InstanceHolder352.Apply(ooPar8, Sardonyx.Get(smobj));
			SingletonHolder0135.Add(lst8, ooPar8);
			List<SyneLin.OpenModel.CrossSection.Parameter> lst9 = SingletonHolder1439.Read(ooObj1);
			SyneLin.OpenModel.CrossSection.ParameterDouble ooPar9 = SingletonHolder1248.Create();
			LegendPanel.Apply(ooPar9, ParameterIdFactory.ReadEncodedString(45053));
			InstanceHolder352.Apply(ooPar9, SingletonHolder0604.Get(smobj));
			SingletonHolder0135.Add(lst9, ooPar9);
		}

		/// <summary>
		/// Convert CrossSection BeamShapeLDegen 
		/// </summary>
		public static void ConvertBeamShapeLDegen(SyneLin.OpenModel.CrossSection.CrossSectionParameter ooObj1, GALVENO.StructModel.Libraries.CrossSection.ICrossSection smObj1)
		{
			// Same opening steps again; only the cast target and the type set below differ.
			CameraManager.Apply(ooObj1, DuskValleyHolder.Convert(smObj1));
			CrossSectionMaterialWriter.Apply(ooObj1, InstanceHolder1206.Convert(smObj1));

			// A first component other than BeamShapeLDegen gives null here, as in the other two
			// methods.
			BeamShapeLDegen smobj = ComponentCaster.Convert(InstanceHolder040.Convert(ValueHolder142.GetComponents(smObj1)).First()) as BeamShapeLDegen;
			QuartzKeeper.Apply(ooObj1, SyneLin.OpenModel.CrossSection.CrossSectionType.BeamShapeLDegen);

			// None of the six keys used for the L shape appear in the Z or IZ methods. One of
			// them, 30057, lies outside the 45000 range that all the other keys in these methods
			// share.
			List<SyneLin.OpenModel.CrossSection.Parameter> lst1 = SingletonHolder1439.Read(ooObj1);
			SyneLin.OpenModel.CrossSection.ParameterDouble ooPar1 = SingletonHolder1248.Create();
			LegendPanel.Apply(ooPar1, ParameterIdFactory.ReadEncodedString(45124));
			InstanceHolder352.Apply(ooPar1, SingletonHolder0978.Get(smobj));
			SingletonHolder0135.Add(lst1, ooPar1);
			List<SyneLin.OpenModel.CrossSection.Parameter> lst2 = SingletonHolder1439.Read(ooObj1);
			SyneLin.OpenModel.CrossSection.ParameterDouble ooPar2 = SingletonHolder1248.Create();
			LegendPanel.Apply(ooPar2, ParameterIdFactory.ReadEncodedString(30057));
			InstanceHolder352.Apply(ooPar2, InstanceHolder108.Get(smobj));
			SingletonHolder0135.Add(lst2, ooPar2);
			List<SyneLin.OpenModel.CrossSection.Parameter> lst3 = SingletonHolder1439.Read(ooObj1);
			SyneLin.OpenModel.CrossSection.ParameterDouble ooPar3 = SingletonHolder1248.Create();
			LegendPanel.Apply(ooPar3, ParameterIdFactory.ReadEncodedString(45599));
			InstanceHolder352.Apply(ooPar3, SelfInstanceHolder010.Get(smobj));
			SingletonHolder0135.Add(lst3, ooPar3);
			List<SyneLin.OpenModel.CrossSection.Parameter> lst4 = SingletonHolder1439.Read(ooObj1);
			SyneLin.OpenModel.CrossSection.ParameterDouble ooPar4 = SingletonHolder1248.Create();
			LegendPanel.Apply(ooPar4, ParameterIdFactory.ReadEncodedString(45585));
			InstanceHolder352.Apply(ooPar4, SingletonHolder0505.Get(smobj));
			SingletonHolder0135.Add(lst4, ooPar4);
			List<SyneLin.OpenModel.CrossSection.Parameter> lst5 = SingletonHolder1439.Read(ooObj1);
			SyneLin.OpenModel.CrossSection.ParameterDouble ooPar5 = SingletonHolder1248.Create();
			LegendPanel.Apply(ooPar5, ParameterIdFactory.ReadEncodedString(45592));
			InstanceHolder352.Apply(ooPar5, Holder1153.Get(smobj));
			SingletonHolder0135.Add(lst5, ooPar5);
			// This is the sixth and last block. The L list ends with key 45846 rather than the
			// 45053 key that closes the other two lists.
			List<SyneLin.OpenModel.CrossSection.Parameter> lst6 = SingletonHolder1439.Read(ooObj1);
			SyneLin.OpenModel.CrossSection.ParameterDouble ooPar6 = SingletonHolder1248.Create();
			LegendPanel.Apply(ooPar6, ParameterIdFactory.ReadEncodedString(45846));
			InstanceHolder352.Apply(ooPar6, InstanceHolder0754.Get(smobj));
			SingletonHolder0135.Add(lst6, ooPar6);
		}
	}
}
