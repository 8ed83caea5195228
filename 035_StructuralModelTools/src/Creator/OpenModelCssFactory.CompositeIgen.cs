/*
 * Fills an open-model cross-section parameter object from a structural-model cross-section that is
 * built as a group of components. Both methods follow the same path. They copy the overall height
 * and width, set a fixed section type, take the group's first component as the I-shaped beam and
 * its last as the slab rectangle, then append named double parameters one at a time. Most names
 * are literals. A few come from ParameterIdFactory.FromId, with values from helper Get or Convert
 * calls. The order of the Add calls fixes the order of entries in the Parameters list.
 */
using Singletons;
using System.Collections.Generic;

namespace StructuralModelTools.Creator
{
	public static partial class OpenModelCssFactory
	{

		/// <summary>
		/// Converts the open model composite beam shape chamfer assymetric.
		/// </summary>
		/// <param name="ooObj1">The object1.</param>
		/// <param name="smObj1">The object2.</param>
		public static void ConvertCompositeBeamShapeChamfAssym(SyneLin.OpenModel.CrossSection.CrossSectionParameter ooObj1, @GALVENO.StructModel.Libraries.CrossSection.@ICrossSection smObj1)
		{
			// The overall dimensions come from the whole section, not from its components, so
			// smObj1 must be a StructuralCssBase or this cast throws InvalidCastException.
			ooObj1.Height = ((@CI.Geometry2D.@StructuralCssBase)smObj1).Height;
			ooObj1.Width = ((@CI.Geometry2D.@StructuralCssBase)smObj1).Width;
			// The type is set to the chamfered asymmetric composite value without checking what
			// the components actually are.
			ooObj1.Type = global::SyneLin.OpenModel.@CrossSection.@CrossSectionType.@CompositeBeamShapeChamfAssym;
			// Shape must be a Group or the cast throws. The `as` gives null if the first component
			// is of another type, and the first property read below then throws
			// NullReferenceException rather than InvalidCastException.
			var smPar1 = ((@CI.Geometry2D.@Group<@GALVENO.StructModel.Libraries.CrossSection.ICssComponent>)smObj1.@Shape).@Components.@First() as @CI.Geometry2D.@BeamShapeIHaunchChamferAssym;
			// The last component is taken as the slab rectangle, with the same null behaviour as
			// the beam component above.
			var smPar2 = ((@CI.Geometry2D.@Group<@GALVENO.StructModel.Libraries.CrossSection.ICssComponent>)smObj1.@Shape).@Components.@Last() as @CI.Geometry2D.@Rectangle2D;
			// Each block reads Parameters and casts it to List<Parameter>, which throws
			// InvalidCastException if the object holds another collection type. Add appends, so
			// entries already present are kept and a second call on the same object adds every
			// name again.
			var ooParsLi1 = ooObj1.Parameters;
			var ooPar1 = new global::SyneLin.OpenModel.@CrossSection.@ParameterDouble();
			ooPar1.Name = @"webHeight";
			// The flange and web dimensions are read through the base I-shape type. The haunch
			// values further down need the concrete chamfer type.
			ooPar1.Value = ((@CI.Geometry2D.@BeamShapeIBase)smPar1).@WebHeight;
			((global::System.Collections.Generic.@List<global::SyneLin.OpenModel.@CrossSection.@Parameter>)ooParsLi1).@Add(ooPar1);
			var ooParsLi2 = ooObj1.Parameters;
			var ooPar2 = new global::SyneLin.OpenModel.@CrossSection.@ParameterDouble();
			ooPar2.Name = @"topFlangeWidth";
			ooPar2.Value = ((@CI.Geometry2D.@BeamShapeIBase)smPar1).@TopFlangeWidth;
			((global::System.Collections.Generic.@List<global::SyneLin.OpenModel.@CrossSection.@Parameter>)ooParsLi2).@Add(ooPar2);
			var ooParsLi3 = ooObj1.Parameters;
			var ooPar3 = new global::SyneLin.OpenModel.@CrossSection.@ParameterDouble();
			ooPar3.Name = @"topFlangeThickness";
			ooPar3.Value = ((@CI.Geometry2D.@BeamShapeIBase)smPar1).@TopFlangeThickness;
			((global::System.Collections.Generic.@List<global::SyneLin.OpenModel.@CrossSection.@Parameter>)ooParsLi3).@Add(ooPar3);
			var ooParsLi4 = ooObj1.Parameters;
			var ooPar4 = new global::SyneLin.OpenModel.@CrossSection.@ParameterDouble();
			ooPar4.Name = @"bottomFlangeThickness";
			ooPar4.Value = ((@CI.Geometry2D.@BeamShapeIBase)smPar1).@BottomFlangeThickness;
			((global::System.Collections.Generic.@List<global::SyneLin.OpenModel.@CrossSection.@Parameter>)ooParsLi4).@Add(ooPar4);
			var ooParsLi5 = ooObj1.Parameters;
			var ooPar5 = new global::SyneLin.OpenModel.@CrossSection.@ParameterDouble();
			// This name is produced from a numeric id rather than a literal. Its value comes from
			// Holder0702.Get applied to the beam component.
			ooPar5.Name = ParameterIdFactory.FromId(45753);
			ooPar5.Value = Holder0702.Get(smPar1);
			((global::System.Collections.Generic.@List<global::SyneLin.OpenModel.@CrossSection.@Parameter>)ooParsLi5).@Add(ooPar5);
			var ooParsLi6 = ooObj1.Parameters;
			var ooPar6 = new global::SyneLin.OpenModel.@CrossSection.@ParameterDouble();
			ooPar6.Name = @"bottomFlangeWidth";
			ooPar6.Value = ((@CI.Geometry2D.@BeamShapeIBase)smPar1).@BottomFlangeWidth;
			((global::System.Collections.Generic.@List<global::SyneLin.OpenModel.@CrossSection.@Parameter>)ooParsLi6).@Add(ooPar6);
			var ooParsLi7 = ooObj1.Parameters;
			var ooPar7 = new global::SyneLin.OpenModel.@CrossSection.@ParameterDouble();
			ooPar7.Name = @"haunchHeight";
			// The haunch height and width are read through the concrete chamfer type, which the
			// base I-shape cast above does not need.
			ooPar7.Value = ((@CI.Geometry2D.@BeamShapeIHaunchChamferAssym)smPar1).@HaunchHeight;
			((global::System.Collections.Generic.@List<global::SyneLin.OpenModel.@CrossSection.@Parameter>)ooParsLi7).@Add(ooPar7);
			var ooParsLi8 = ooObj1.Parameters;
			var ooPar8 = new global::SyneLin.OpenModel.@CrossSection.@ParameterDouble();
			ooPar8.Name = @"haunchWidth";
			ooPar8.Value = ((@CI.Geometry2D.@BeamShapeIHaunchChamferAssym)smPar1).@HaunchWidth;
			((global::System.Collections.Generic.@List<global::SyneLin.OpenModel.@CrossSection.@Parameter>)ooParsLi8).@Add(ooPar8);
			var ooParsLi9 = ooObj1.Parameters;
			var ooPar9 = new global::SyneLin.OpenModel.@CrossSection.@ParameterDouble();
			// Another id-based name, valued by NimbusSlot.Get on the beam component.
			ooPar9.Name = ParameterIdFactory.FromId(45760);
			ooPar9.Value = NimbusSlot.Get(smPar1);
			((global::System.Collections.Generic.@List<global::SyneLin.OpenModel.@CrossSection.@Parameter>)ooParsLi9).@Add(ooPar9);
			var ooParsLi10 = ooObj1.Parameters;
			var ooPar10 = new global::SyneLin.OpenModel.@CrossSection.@ParameterDouble();
			// Another id-based name, valued by Sentinel0162.Get on the beam component.
			ooPar10.Name = ParameterIdFactory.FromId(45769);
			ooPar10.Value = Sentinel0162.Get(smPar1);
			((global::System.Collections.Generic.@List<global::SyneLin.OpenModel.@CrossSection.@Parameter>)ooParsLi10).@Add(ooPar10);
			var ooParsLi11 = ooObj1.Parameters;
			var ooPar11 = new global::SyneLin.OpenModel.@CrossSection.@ParameterDouble();
			ooPar11.Name = @"slabEffectiveWidth";
			// The value stored under slabEffectiveWidth is the slab rectangle's Height.
			ooPar11.Value = ((@CI.Geometry2D.@Rectangle2D)smPar2).@Height;
			((global::System.Collections.Generic.@List<global::SyneLin.OpenModel.@CrossSection.@Parameter>)ooParsLi11).@Add(ooPar11);
			var ooParsLi12 = ooObj1.Parameters;
			var ooPar12 = new global::SyneLin.OpenModel.@CrossSection.@ParameterDouble();
			// The id 45705 with Holder0114.Convert on the slab is the same pairing the Igen method
			// uses, so both types get this slab entry the same way.
			ooPar12.Name = ParameterIdFactory.FromId(45705);
			ooPar12.Value = Holder0114.Convert(smPar2);
			((global::System.Collections.Generic.@List<global::SyneLin.OpenModel.@CrossSection.@Parameter>)ooParsLi12).@Add(ooPar12);
			var ooParsLi13 = ooObj1.Parameters;
			var ooPar13 = new global::SyneLin.OpenModel.@CrossSection.@ParameterDouble();
			ooPar13.Name = @"asvc";
			// asvc is the constant 0.25 and does not depend on the input section.
			ooPar13.Value = 0.25;
			((global::System.Collections.Generic.@List<global::SyneLin.OpenModel.@CrossSection.@Parameter>)ooParsLi13).@Add(ooPar13);
		}

		/// <summary>
		/// Converts the open model composite beam shape Igen.
		/// </summary>
		/// <param name="ooObj1">The object1.</param>
		/// <param name="smObj1">The object2.</param>
		public static void ConvertCompositeBeamShapeIgen(SyneLin.OpenModel.CrossSection.CrossSectionParameter ooObj1, @GALVENO.StructModel.Libraries.CrossSection.@ICrossSection smObj1)
		{
			ooObj1.Height = ((@CI.Geometry2D.@StructuralCssBase)smObj1).Height;
			ooObj1.Width = ((@CI.Geometry2D.@StructuralCssBase)smObj1).Width;
			ooObj1.Type = global::SyneLin.OpenModel.@CrossSection.@CrossSectionType.@CompositeBeamShapeIgen;
			// Here the beam component is read as ShapeIBase. A mismatch again gives null and a
			// NullReferenceException at the first property read.
			var smPar1 = ((@CI.Geometry2D.@Group<@GALVENO.StructModel.Libraries.CrossSection.ICssComponent>)smObj1.@Shape).@Components.@First() as @CI.Geometry2D.@ShapeIBase;
			var smPar2 = ((@CI.Geometry2D.@Group<@GALVENO.StructModel.Libraries.CrossSection.ICssComponent>)smObj1.@Shape).@Components.@Last() as @CI.Geometry2D.@Rectangle2D;
			var ooParsLi1 = ooObj1.Parameters;
			var ooPar1 = new global::SyneLin.OpenModel.@CrossSection.@ParameterDouble();
			ooPar1.Name = @"webHeight";
			ooPar1.Value = ((@CI.Geometry2D.@ShapeIBase)smPar1).@WebHeight;
			((global::System.Collections.Generic.@List<global::SyneLin.OpenModel.@CrossSection.@Parameter>)ooParsLi1).@Add(ooPar1);
			var ooParsLi2 = ooObj1.Parameters;
			var ooPar2 = new global::SyneLin.OpenModel.@CrossSection.@ParameterDouble();
			ooPar2.Name = @"topFlangeWidth";
			ooPar2.Value = ((@CI.Geometry2D.@ShapeIBase)smPar1).@TopFlangeWidth;
			((global::System.Collections.Generic.@List<global::SyneLin.OpenModel.@CrossSection.@Parameter>)ooParsLi2).@Add(ooPar2);
			var ooParsLi3 = ooObj1.Parameters;
			var ooPar3 = new global::SyneLin.OpenModel.@CrossSection.@ParameterDouble();
			ooPar3.Name = @"topFlangeThickness";
			ooPar3.Value = ((@CI.Geometry2D.@ShapeIBase)smPar1).@TopFlangeThickness;
			((global::System.Collections.Generic.@List<global::SyneLin.OpenModel.@CrossSection.@Parameter>)ooParsLi3).@Add(ooPar3);
			var ooParsLi4 = ooObj1.Parameters;
			var ooPar4 = new global::SyneLin.OpenModel.@CrossSection.@ParameterDouble();
			ooPar4.Name = @"bottomFlangeThickness";
			ooPar4.Value = ((@CI.Geometry2D.@ShapeIBase)smPar1).@BottomFlangeThickness;
			((global::System.Collections.Generic.@List<global::SyneLin.OpenModel.@CrossSection.@Parameter>)ooParsLi4).@Add(ooPar4);
			var ooParsLi5 = ooObj1.Parameters;
			var ooPar5 = new global::SyneLin.OpenModel.@CrossSection.@ParameterDouble();
			// bottomFlangeWidth is the fifth entry here. In the chamfer method an id-named entry
			// comes before it, so list positions differ between the two section types.
			ooPar5.Name = @"bottomFlangeWidth";
			ooPar5.Value = ((@CI.Geometry2D.@ShapeIBase)smPar1).@BottomFlangeWidth;
			((global::System.Collections.Generic.@List<global::SyneLin.OpenModel.@CrossSection.@Parameter>)ooParsLi5).@Add(ooPar5);
			var ooParsLi6 = ooObj1.Parameters;
			var ooPar6 = new global::SyneLin.OpenModel.@CrossSection.@ParameterDouble();
			ooPar6.Name = @"haunchHeight";
			// Unlike the chamfer method, the haunch values are read through the same ShapeIBase
			// type as the flange and web dimensions.
			ooPar6.Value = ((@CI.Geometry2D.@ShapeIBase)smPar1).@HaunchHeight;
			((global::System.Collections.Generic.@List<global::SyneLin.OpenModel.@CrossSection.@Parameter>)ooParsLi6).@Add(ooPar6);
			var ooParsLi7 = ooObj1.Parameters;
			var ooPar7 = new global::SyneLin.OpenModel.@CrossSection.@ParameterDouble();
			ooPar7.Name = @"haunchWidth";
			ooPar7.Value = ((@CI.Geometry2D.@ShapeIBase)smPar1).@HaunchWidth;
			((global::System.Collections.Generic.@List<global::SyneLin.OpenModel.@CrossSection.@Parameter>)ooParsLi7).@Add(ooPar7);
			var ooParsLi8 = ooObj1.Parameters;
			var ooPar8 = new global::SyneLin.OpenModel.@CrossSection.@ParameterDouble();
			ooPar8.Name = ParameterIdFactory.FromId(45693);
			// This id-based entry takes its value from SingletonHolder55.Get on the beam component
			// and is the only non-literal beam entry in this method.
			ooPar8.Value = SingletonHolder55.Get(smPar1);
			((global::System.Collections.Generic.@List<global::SyneLin.OpenModel.@CrossSection.@Parameter>)ooParsLi8).@Add(ooPar8);
			var ooParsLi9 = ooObj1.Parameters;
			var ooPar9 = new global::SyneLin.OpenModel.@CrossSection.@ParameterDouble();
			ooPar9.Name = @"slabEffectiveWidth";
			// As in the chamfer method, the slab rectangle's Height is what gets stored as
			// slabEffectiveWidth.
			ooPar9.Value = ((@CI.Geometry2D.@Rectangle2D)smPar2).@Height;
			((global::System.Collections.Generic.@List<global::SyneLin.OpenModel.@CrossSection.@Parameter>)ooParsLi9).@Add(ooPar9);
			var ooParsLi10 = ooObj1.Parameters;
			var ooPar10 = new global::SyneLin.OpenModel.@CrossSection.@ParameterDouble();
			ooPar10.Name = ParameterIdFactory.FromId(45705);
			ooPar10.Value = Holder0114.Convert(smPar2);
			((global::System.Collections.Generic.@List<global::SyneLin.OpenModel.@CrossSection.@Parameter>)ooParsLi10).@Add(ooPar10);
			var ooParsLi11 = ooObj1.Parameters;
			var ooPar11 = new global::SyneLin.OpenModel.@CrossSection.@ParameterDouble();
			ooPar11.Name = @"asvc";
			// The same constant 0.25 for asvc closes the list, so in both methods it is the last
			// entry.
			ooPar11.Value = 0.25;
			((global::System.Collections.Generic.@List<global::SyneLin.OpenModel.@CrossSection.@Parameter>)ooParsLi11).@Add(ooPar11);
		}
	}
}
