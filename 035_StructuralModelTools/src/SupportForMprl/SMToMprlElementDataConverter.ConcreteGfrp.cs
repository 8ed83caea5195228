/*
 * Converts a concrete GFRP material into an MprlElementData record made of named, typed property
 * descriptors. A blank element comes from SMToMprlElementDataFactory and gets its base data filled
 * in first. Then descriptors are appended in a fixed order: the material-type label, nine strength
 * and stiffness values, five GFRP elastic values, three labels stored as text and three user
 * activation flags. Each descriptor carries a key from propertyNames, a value read from the
 * material and the CLR type name of that value, such as "System.Double".
 */
using GALVENO;
using CI.BasicTypes.Monitors.Services;
using CI.Material;
using CI.ServiceTypes;
using GALVENO.StructModel;
using GALVENO.StructModel.IApp;
using GALVENO.StructModel.Libraries;
using GALVENO.StructModel.Libraries.Material.GFRP;
using SyneLin.MprlModel;
using SyneLin.MprlModel.DataContract;
using StructuralModelTools.Exceptions;
using System.Collections.Generic;

namespace StructuralModelTools.SupportForMprl
{
	static public partial class SMToMprlElementDataConverter
	{
		/// <summary>
		/// Has no access modifier, so it is private to the partial class and is reached only from
		/// its other parts; a null matConc throws a NullReferenceException once the first material
		/// property is read.
		/// </summary>
		static MprlElementData ConvertMatConcreteGFRP(IMatConcreteGFRP matConc)
		{
			MprlElementData mprlElementData = SMToMprlElementDataFactory.CreateMprlElementData();
			// Always passes CountryCode.CZ_CSN_EN, whatever the material's own code settings; base
			// data is filled before any property is appended.
			mprlElementData.SetMprlElementData_Base(matConc, CountryCode.CZ_CSN_EN);
			// Every block fetches the list again through GetProperties and adds to it, and nothing
			// is ever assigned back to mprlElementData, so the result holds the descriptors only
			// if GetProperties returns the element's own list.
			List<PropertyDescriptor> properties = mprlElementData.GetProperties();
			PropertyDescriptor propertyDescriptor = new PropertyDescriptor();
			propertyDescriptor.SetName(propertyNames.MprlMaterialLabel);
			// The enum name is stored, so the label value is the text "Concrete" rather than a
			// number.
			MaterialType materialType = MaterialType.Concrete;
			propertyDescriptor.SetValue(materialType.ToString());
			// The type is recorded as the string "System.String", which is what
			// typeof(string).ToString() returns.
			propertyDescriptor.SetType(typeof(string).ToString());
			properties.Add(propertyDescriptor);
			List<PropertyDescriptor> properties2 = mprlElementData.GetProperties();
			PropertyDescriptor p = new PropertyDescriptor();
			// Each key comes from propertyNames and each value from the material property passed
			// to SetValue in the same block, so changing a pairing means editing that block's
			// SetName or SetValue call.
			p.SetName(propertyNames.MprlMaterial_fy);
			p.SetValue(matConc.Fc);
			// Every numeric descriptor records "System.Double" as its type, so this name must
			// still match the value if a material property ever changes type.
			p.SetType(typeof(double).ToString());
			properties2.Add(p);
			List<PropertyDescriptor> properties3 = mprlElementData.GetProperties();
			PropertyDescriptor p2 = new PropertyDescriptor();
			p2.SetName(propertyNames.MprlMaterial_fu);
			p2.SetValue(matConc.Ftd);
			p2.SetType(typeof(double).ToString());
			properties3.Add(p2);
			List<PropertyDescriptor> properties4 = mprlElementData.GetProperties();
			PropertyDescriptor p3 = new PropertyDescriptor();
			p3.SetName(propertyNames.MprlMaterial_Ecm);
			p3.SetValue(matConc.Ecm);
			p3.SetType(typeof(double).ToString());
			properties4.Add(p3);
			List<PropertyDescriptor> properties5 = mprlElementData.GetProperties();
			PropertyDescriptor p4 = new PropertyDescriptor();
			p4.SetName(propertyNames.MprlMaterial_fck);
			p4.SetValue(matConc.Fctrd);
			p4.SetType(typeof(double).ToString());
			properties5.Add(p4);
			List<PropertyDescriptor> properties6 = mprlElementData.GetProperties();
			PropertyDescriptor p5 = new PropertyDescriptor();
			p5.SetName(propertyNames.MprlMaterial_fcd);
			p5.SetValue(matConc.Fccd);
			p5.SetType(typeof(double).ToString());
			properties6.Add(p5);
			List<PropertyDescriptor> properties7 = mprlElementData.GetProperties();
			PropertyDescriptor p6 = new PropertyDescriptor();
			p6.SetName(propertyNames.MprlMaterial_fctm);
			p6.SetValue(matConc.FctmFl);
			p6.SetType(typeof(double).ToString());
			properties7.Add(p6);
			List<PropertyDescriptor> properties8 = mprlElementData.GetProperties();
			PropertyDescriptor p7 = new PropertyDescriptor();
			p7.SetName(propertyNames.MprlMaterial_fctd);
			p7.SetValue(matConc.FctkFl);
			p7.SetType(typeof(double).ToString());
			properties8.Add(p7);
			List<PropertyDescriptor> properties9 = mprlElementData.GetProperties();
			PropertyDescriptor p8 = new PropertyDescriptor();
			p8.SetName(propertyNames.MprlMaterial_fcm);
			p8.SetValue(matConc.Fctm);
			p8.SetType(typeof(double).ToString());
			properties9.Add(p8);
			List<PropertyDescriptor> properties10 = mprlElementData.GetProperties();
			PropertyDescriptor p9 = new PropertyDescriptor();
			p9.SetName(propertyNames.MprlMaterial_fcr);
			p9.SetValue(matConc.Fctk);
			p9.SetType(typeof(double).ToString());
			properties10.Add(p9);
			List<PropertyDescriptor> properties11 = mprlElementData.GetProperties();
			PropertyDescriptor properties11_10 = new PropertyDescriptor();
			// The five GFRP elastic values that start here are passed to SetValue as they stand,
			// without conversion or checks, so a zero or NaN in the material is carried into the
			// record unchanged.
			properties11_10.SetName(propertyNames.MprlMaterial_GFRP_E1m);
			properties11_10.SetValue(matConc.E1m);
			properties11_10.SetType(typeof(double).ToString());
			properties11.Add(properties11_10);
			List<PropertyDescriptor> properties12 = mprlElementData.GetProperties();
			PropertyDescriptor properties11_11 = new PropertyDescriptor();
			properties11_11.SetName(propertyNames.MprlMaterial_GFRP_E2m);
			properties11_11.SetValue(matConc.E2m);
			properties11_11.SetType(typeof(double).ToString());
			properties12.Add(properties11_11);
			List<PropertyDescriptor> properties13 = mprlElementData.GetProperties();
			PropertyDescriptor properties11_12 = new PropertyDescriptor();
			properties11_12.SetName(propertyNames.MprlMaterial_GFRP_G12m);
			properties11_12.SetValue(matConc.G12m);
			properties11_12.SetType(typeof(double).ToString());
			properties13.Add(properties11_12);
			List<PropertyDescriptor> properties14 = mprlElementData.GetProperties();
			PropertyDescriptor properties11_13 = new PropertyDescriptor();
			properties11_13.SetName(propertyNames.MprlMaterial_GFRP_u12m);
			properties11_13.SetValue(matConc.u12m);
			properties11_13.SetType(typeof(double).ToString());
			properties14.Add(properties11_13);
			List<PropertyDescriptor> properties15 = mprlElementData.GetProperties();
			PropertyDescriptor properties11_14 = new PropertyDescriptor();
			properties11_14.SetName(propertyNames.MprlMaterial_GFRP_u21m);
			properties11_14.SetValue(matConc.u21m);
			properties11_14.SetType(typeof(double).ToString());
			properties15.Add(properties11_14);
			// The variable numbering jumps here, but only the order of Add calls sets the order in
			// the list, so the labels follow u21m directly.
			List<PropertyDescriptor> properties20 = mprlElementData.GetProperties();
			PropertyDescriptor properties11_19 = new PropertyDescriptor();
			properties11_19.SetName(propertyNames.MprlMaterial_GFRP_LabelLife);
			// Each label is turned into text with ToString, so its type is recorded as
			// "System.String" whatever type the label has on the material.
			properties11_19.SetValue(matConc.LabelLife.ToString());
			properties11_19.SetType(typeof(string).ToString());
			properties20.Add(properties11_19);
			List<PropertyDescriptor> properties21 = mprlElementData.GetProperties();
			PropertyDescriptor properties11_20 = new PropertyDescriptor();
			properties11_20.SetName(propertyNames.MprlMaterial_GFRP_LabelMaterialPhysicalProperties);
			properties11_20.SetValue(matConc.LabelMaterialPhysicalProperties.ToString());
			properties11_20.SetType(typeof(string).ToString());
			properties21.Add(properties11_20);
			List<PropertyDescriptor> properties25 = mprlElementData.GetProperties();
			PropertyDescriptor properties11_21 = new PropertyDescriptor();
			properties11_21.SetName(propertyNames.MprlMaterial_GFRP_LabelEnvironment);
			properties11_21.SetValue(matConc.LabelEnvironment.ToString());
			properties11_21.SetType(typeof(string).ToString());
			properties25.Add(properties11_21);
			List<PropertyDescriptor> properties22 = mprlElementData.GetProperties();
			PropertyDescriptor p10 = new PropertyDescriptor();
			// The three user flags are stored as booleans with type "System.Boolean", and the two
			// analysis flags are written as separate entries, so both appear in the record
			// whatever their values.
			p10.SetName(propertyNames.MprlMaterial_GFRP_UserActivationAnalysisParam);
			p10.SetValue(matConc.UserActivationAnalysisParam);
			p10.SetType(typeof(bool).ToString());
			properties22.Add(p10);
			List<PropertyDescriptor> properties23 = mprlElementData.GetProperties();
			PropertyDescriptor p11 = new PropertyDescriptor();
			p11.SetName(propertyNames.MprlMaterial_GFRP_UserActivationCheckingParam);
			p11.SetValue(matConc.UserActivationCheckingParam);
			p11.SetType(typeof(bool).ToString());
			properties23.Add(p11);
			List<PropertyDescriptor> properties24 = mprlElementData.GetProperties();
			PropertyDescriptor p12 = new PropertyDescriptor();
			p12.SetName(propertyNames.MprlMaterial_GFRP_UserNotActivationAnalysisParam);
			p12.SetValue(matConc.UserNotActivationAnalysisParam);
			p12.SetType(typeof(bool).ToString());
			properties24.Add(p12);
			// The element is returned with its base data and, by the order of appends above,
			// twenty new descriptors after any that the base step placed in the list.
			return mprlElementData;
		}
	}
}
