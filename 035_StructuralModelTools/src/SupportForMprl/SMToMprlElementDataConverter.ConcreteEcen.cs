/*
 * Turns a Eurocode concrete material object into an MprlElementData record made of typed property
 * descriptors. The one method first passes the shared concrete fields to ConvertMatConcreteCommon
 * with the ECEN country code. It then adds one descriptor for each value: a fixed material-type
 * string, a run of double-valued quantities read from matConc, three values turned into text with
 * ToString, and three boolean flags. Each descriptor holds a parameter id resolved through
 * ParameterIdFactory, the value itself, and a CLR type name. That name lets a reader of the record
 * interpret the value without knowing the source type.
 */
using System.Collections.Generic;
using GALVENO;
using GALVENO.StructModel.Libraries.Material;
using SyneLin.MprlModel.DataContract;
using SyneLin.MprlModel;
using GALVENO.StructModel.Libraries.Material.ECEN;
using CI.StructuralElements;
using Singletons;

namespace StructuralModelTools.SupportForMprl
{
	public static partial class SMToMprlElementDataConverter
	{
		#region concrete EC2-1-1

		/// <summary>
		/// Builds a new record for one material on each call, with nothing cached between calls.
		/// There is no null check of matConc here, so the caller must supply a material object.
		/// </summary>
		private static MprlElementData ConvertMatConcreteECEN(IMatConcreteECEN matConc)
		{
			var obj = new MprlElementData();

			// The shared fields are written before any of the code-specific descriptors below. The
			// ECEN country code is passed so the common routine gets the design code this
			// converter handles.
			ConvertMatConcreteCommon(obj, matConc, CountryCode.ECEN);

			// Each block from here on follows the same steps: fetch the list from
			// ConcreteProperties, create a descriptor, set StringId from a numeric id, set Value
			// and PropertyType, then append it. To add a property, copy a block, give it its own
			// id, and make PropertyType match the type of Value.
			List<PropertyDescriptor> collection1 = obj.ConcreteProperties();
			var propertyDescriptor2 = new PropertyDescriptor();
			propertyDescriptor2.StringId = ParameterIdFactory.FromId(31051);
			// The material-type tag is a constant, not read from matConc, so every record built
			// here is tagged with the Concrete member name that ToString produces.
			MaterialType materialType0 = MaterialType.Concrete;
			propertyDescriptor2.Value = (materialType0.ToString());
			// typeof(string).Name gives "String", and the later blocks record "Double" and
			// "Boolean" the same way. These plain type names are what PropertyType holds, so they
			// must agree with the runtime type of Value.
			propertyDescriptor2.PropertyType = typeof(string).Name;
			collection1.Add(propertyDescriptor2);


			List<PropertyDescriptor> concreteProperties = obj.ConcreteProperties();
			var propertyDescriptor6 = new PropertyDescriptor();
			propertyDescriptor6.StringId = ParameterIdFactory.FromId(33687);
			// The explicit object cast boxes the double returned by the getter. The same pattern
			// repeats for each numeric quantity through EpsilonCU4, each with its own parameter
			// id.
			propertyDescriptor6.Value = ((object)matConc.Fcd());
			propertyDescriptor6.PropertyType = typeof(double).Name;
			concreteProperties.Add(propertyDescriptor6);
			List<PropertyDescriptor> concreteProperties2 = obj.ConcreteProperties();
			var propertyDescriptor7 = new PropertyDescriptor();
			propertyDescriptor7.StringId = ParameterIdFactory.FromId(33736);
			propertyDescriptor7.Value = ((object)matConc.Fctk005());
			propertyDescriptor7.PropertyType = typeof(double).Name;
			concreteProperties2.Add(propertyDescriptor7);
			List<PropertyDescriptor> concreteProperties3 = obj.ConcreteProperties();
			var propertyDescriptor8 = new PropertyDescriptor();
			propertyDescriptor8.StringId = ParameterIdFactory.FromId(33785);
			propertyDescriptor8.Value = ((object)matConc.Fctm());
			propertyDescriptor8.PropertyType = typeof(double).Name;
			concreteProperties3.Add(propertyDescriptor8);
			List<PropertyDescriptor> concreteProperties4 = obj.ConcreteProperties();
			var propertyDescriptor9 = new PropertyDescriptor();
			propertyDescriptor9.StringId = ParameterIdFactory.FromId(33838);
			propertyDescriptor9.Value = ((object)matConc.Fctk095());
			propertyDescriptor9.PropertyType = typeof(double).Name;
			concreteProperties4.Add(propertyDescriptor9);
			List<PropertyDescriptor> concreteProperties5 = obj.ConcreteProperties();
			var propertyDescriptor10 = new PropertyDescriptor();
			propertyDescriptor10.StringId = ParameterIdFactory.FromId(33891);
			propertyDescriptor10.Value = ((object)matConc.Fcm());
			propertyDescriptor10.PropertyType = typeof(double).Name;
			concreteProperties5.Add(propertyDescriptor10);
			List<PropertyDescriptor> concreteProperties6 = obj.ConcreteProperties();
			var propertyDescriptor11 = new PropertyDescriptor();
			propertyDescriptor11.StringId = ParameterIdFactory.FromId(33944);
			propertyDescriptor11.Value = ((object)matConc.Fck());
			propertyDescriptor11.PropertyType = typeof(double).Name;
			concreteProperties6.Add(propertyDescriptor11);
			List<PropertyDescriptor> concreteProperties7 = obj.ConcreteProperties();
			var propertyDescriptor12 = new PropertyDescriptor();
			propertyDescriptor12.StringId = ParameterIdFactory.FromId(33999);
			propertyDescriptor12.Value = ((object)matConc.FctSlsCharacteristic());
			propertyDescriptor12.PropertyType = typeof(double).Name;
			concreteProperties7.Add(propertyDescriptor12);
			List<PropertyDescriptor> concreteProperties8 = obj.ConcreteProperties();
			var propertyDescriptor13 = new PropertyDescriptor();
			propertyDescriptor13.StringId = ParameterIdFactory.FromId(34054);
			propertyDescriptor13.Value = ((object)matConc.FctSlsFrequent());
			propertyDescriptor13.PropertyType = typeof(double).Name;
			concreteProperties8.Add(propertyDescriptor13);
			List<PropertyDescriptor> concreteProperties9 = obj.ConcreteProperties();
			var propertyDescriptor14 = new PropertyDescriptor();
			propertyDescriptor14.StringId = ParameterIdFactory.FromId(34109);
			propertyDescriptor14.Value = ((object)matConc.FctSlsQuasiPermanent());
			propertyDescriptor14.PropertyType = typeof(double).Name;
			concreteProperties9.Add(propertyDescriptor14);
			List<PropertyDescriptor> concreteProperties10 = obj.ConcreteProperties();
			var propertyDescriptor15 = new PropertyDescriptor();
			propertyDescriptor15.StringId = ParameterIdFactory.FromId(34160);
			// EcMaterial and EcDesign are read as two separate values with two different ids. A
			// consumer can therefore tell the two apart, and neither overwrites the other.
			propertyDescriptor15.Value = ((object)matConc.EcMaterial());
			propertyDescriptor15.PropertyType = typeof(double).Name;
			concreteProperties10.Add(propertyDescriptor15);
			List<PropertyDescriptor> concreteProperties11 = obj.ConcreteProperties();
			var propertyDescriptor16 = new PropertyDescriptor();
			propertyDescriptor16.StringId = ParameterIdFactory.FromId(34221);
			propertyDescriptor16.Value = ((object)matConc.EcDesign());
			propertyDescriptor16.PropertyType = typeof(double).Name;
			concreteProperties11.Add(propertyDescriptor16);
			List<PropertyDescriptor> concreteProperties12 = obj.ConcreteProperties();
			var propertyDescriptor17 = new PropertyDescriptor();
			propertyDescriptor17.StringId = ParameterIdFactory.FromId(34282);
			propertyDescriptor17.Value = ((object)matConc.EpsilonC3());
			propertyDescriptor17.PropertyType = typeof(double).Name;
			concreteProperties12.Add(propertyDescriptor17);
			List<PropertyDescriptor> concreteProperties13 = obj.ConcreteProperties();
			var propertyDescriptor18 = new PropertyDescriptor();
			propertyDescriptor18.StringId = ParameterIdFactory.FromId(34339);
			propertyDescriptor18.Value = ((object)matConc.EpsilonCU3());
			propertyDescriptor18.PropertyType = typeof(double).Name;
			concreteProperties13.Add(propertyDescriptor18);
			List<PropertyDescriptor> concreteProperties14 = obj.ConcreteProperties();
			var propertyDescriptor19 = new PropertyDescriptor();
			propertyDescriptor19.StringId = ParameterIdFactory.FromId(34388);
			propertyDescriptor19.Value = ((object)matConc.EpsilonCU4());
			propertyDescriptor19.PropertyType = typeof(double).Name;
			concreteProperties14.Add(propertyDescriptor19);
			// From here the values are turned into text with ToString and recorded as String
			// instead of being boxed. If any of these getters returned a null reference, the
			// ToString call would throw here.
			List<PropertyDescriptor> concreteProperties26 = obj.ConcreteProperties();
			var propertyDescriptor31 = new PropertyDescriptor();
			propertyDescriptor31.StringId = ParameterIdFactory.FromId(34457);
			propertyDescriptor31.Value = matConc.EcMaterialType().ToString();
			propertyDescriptor31.PropertyType = typeof(string).Name;
			concreteProperties26.Add(propertyDescriptor31);
			List<PropertyDescriptor> concreteProperties27 = obj.ConcreteProperties();
			var propertyDescriptor32 = new PropertyDescriptor();
			propertyDescriptor32.StringId = ParameterIdFactory.FromId(34522);
			// For an enum result, ToString stores the member name, or the number as text if the
			// value matches no defined member. A reader must parse the name back rather than
			// expect a number.
			propertyDescriptor32.Value = matConc.NDP_uncrackedDistributionMethod().ToString();
			propertyDescriptor32.PropertyType = typeof(string).Name;
			concreteProperties27.Add(propertyDescriptor32);
			List<PropertyDescriptor> concreteProperties28 = obj.ConcreteProperties();
			var propertyDescriptor33 = new PropertyDescriptor();
			propertyDescriptor33.StringId = ParameterIdFactory.FromId(34591);
			propertyDescriptor33.Value = matConc.NDP_StressStrainRelationShapeForUncrackedRedistribution().ToString();
			propertyDescriptor33.PropertyType = typeof(string).Name;
			concreteProperties28.Add(propertyDescriptor33);
			List<PropertyDescriptor> concreteProperties32 = obj.ConcreteProperties();
			var propertyDescriptor37 = new PropertyDescriptor();
			propertyDescriptor37.StringId = ParameterIdFactory.FromId(34656);
			// The last three values are boolean flags, boxed like the doubles and tagged Boolean,
			// so each record ends with these three settings.
			propertyDescriptor37.Value = ((object)matConc.NDP_InappropriateUseOfStressStrainCurveForRedistribution());
			propertyDescriptor37.PropertyType = typeof(bool).Name;
			concreteProperties32.Add(propertyDescriptor37);
			List<PropertyDescriptor> concreteProperties33 = obj.ConcreteProperties();
			var propertyDescriptor38 = new PropertyDescriptor();
			propertyDescriptor38.StringId = ParameterIdFactory.FromId(34739);
			propertyDescriptor38.Value = ((object)matConc.NDP_ForceRectangularStressBlockAlfacc());
			propertyDescriptor38.PropertyType = typeof(bool).Name;
			concreteProperties33.Add(propertyDescriptor38);
			List<PropertyDescriptor> concreteProperties34 = obj.ConcreteProperties();
			var propertyDescriptor39 = new PropertyDescriptor();
			propertyDescriptor39.StringId = ParameterIdFactory.FromId(34802);
			propertyDescriptor39.Value = ((object)matConc.NDP_InappropriateUseOf_Alpha_cc());
			propertyDescriptor39.PropertyType = typeof(bool).Name;
			concreteProperties34.Add(propertyDescriptor39);
			// The returned object holds whatever ConvertMatConcreteCommon wrote, plus every
			// descriptor appended above.
			return obj;
		}
		#endregion
	}
}
