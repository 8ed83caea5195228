/*
 * Turns Indian and Hong Kong steel material objects into MprlElementData records. Each converter
 * creates an empty record, has InitializeMprlData fill the shared fields tagged with its country
 * code, and then appends property descriptors to the list from GetAllPropertyDescriptors. The
 * descriptors are added in a fixed order: composition, yield strength, ultimate strength, modulus
 * of elasticity, element strain limit and, if present, the steel characteristic. The two methods
 * are identical apart from the input interface and the country code.
 */
using System.Collections.Generic;
using GALVENO.StructModel.Libraries.CrossSection.Pss;
using GALVENO.StructModel.Libraries.Material.DEU;
using GALVENO.StructModel.Libraries.Material.HKG;
using GALVENO.StructModel.Libraries.Material.IND;
using SyneLin.MprlModel.DataContract;
using GALVENO.StructModel.Model.Geometry;
using GALVENO.StructModel.Model.StructuralElements;
using GALVENO.StructModel.Libraries.CrossSection.Common;
using CountryCode = GALVENO.CountryCode;
using MaterialType = SyneLin.MprlModel.MaterialType;

namespace StructuralModelTools.SupportForMprl
{
    public static partial class SMToMprlElementDataConverter
    {
        #region Material
        
        /// <summary>
        /// Builds the record for an IND steel material, adding five descriptors, or six when
        /// MatSteelCharacteristic is set.
        /// </summary>
        private static MprlElementData ConvertMatSteelIND(IMatSteelIND matSteel)
        {
            var mprlData = new MprlElementData();
            // Shared initialisation runs first and stamps CountryCode.IND, so descriptors added
            // below come after whatever it sets up.
            InitializeMprlData(mprlData, matSteel, CountryCode.IND);

            // The list is fetched once and every descriptor below is added to it; the record
            // object itself is not touched again before it is returned.
            List<PropertyDescriptor> propDescs = mprlData.GetAllPropertyDescriptors();

            // Composition
            PropertyDescriptor desc = new PropertyDescriptor();
            desc.SetDescription(Dictionary.Model_Element_Material_Composition);
            var materialType = MaterialType.Steel;
            // Composition is always the Steel enum name ("Steel"), whatever the input's own values
            // are.
            desc.SetValue(materialType.ToString());
            // Value types are stored as full type names, here "System.String", so a reader of the
            // record can tell how to read the value.
            desc.SetValueType(typeof(string).FullName);
            propDescs.Add(desc);
            
            // Yield strength
            var propDesc = new PropertyDescriptor();
            propDesc.SetDescription(Dictionary.Model_ElementMaterial_CrossSectionSteel_Fy);
            propDesc.SetValue(matSteel.Fy);
            // For the four numeric properties the recorded type is "System.Double"; the values are
            // passed through unchanged, with no unit conversion or range check.
            propDesc.SetValueType(typeof(double).FullName);
            propDescs.Add(propDesc);
            
            // Ultimate strength
            propDesc = new PropertyDescriptor();
            propDesc.SetDescription(Dictionary.Model_ElementMaterial_CrossSectionSteel_Fu);
            propDesc.SetValue(matSteel.Fu);
            propDesc.SetValueType(typeof(double).FullName);
            propDescs.Add(propDesc);
            
            // Modulus of elasticity
            propDesc = new PropertyDescriptor();
            propDesc.SetDescription(Dictionary.Model_ElementMaterial_CrossSectionSteel_E);
            propDesc.SetValue(matSteel.E);
            propDesc.SetValueType(typeof(double).FullName);
            propDescs.Add(propDesc);
            
            // Element strain limit
            propDesc = new PropertyDescriptor();
            propDesc.SetDescription(Dictionary.Model_ElementMaterial_CrossSectionSteel_ElementStrainLimit);
            propDesc.SetValue(matSteel.ElementStrainLimit);
            propDesc.SetValueType(typeof(double).FullName);
            propDescs.Add(propDesc);

            // The characteristic is optional: when it is null no descriptor is added, so a record
            // from a material without one has five added descriptors rather than six.
            if (matSteel.MatSteelCharacteristic != null)
            {
                // EnumMapper turns the characteristic into text, so it is stored as a string
                // rather than as the enum value.
                string characteristic = PrideZa.Plugin.Utilities.EnumMapper.ToString(matSteel.MatSteelCharacteristic);
                propDesc = new PropertyDescriptor();
                propDesc.SetDescription(Dictionary.Model_ElementMaterial_CrossSectionSteel_MatSteelCharacteristic);
                propDesc.SetValue(characteristic);
                propDesc.SetValueType(typeof(string).FullName);
                propDescs.Add(propDesc);
            }
            return mprlData;
        }

        /// <summary>
        /// Mirrors ConvertMatSteelIND step for step for an HKG steel material, differing only in
        /// the input interface and the country code.
        /// </summary>
        private static MprlElementData ConvertMatSteelHKG(IMatSteelHKG matSteel)
        {
            var mprlData = new MprlElementData();
            // Stamps CountryCode.HKG in place of IND; this is the only change in the shared
            // initialisation.
            InitializeMprlData(mprlData, matSteel, CountryCode.HKG);

            List<PropertyDescriptor> propDescs = mprlData.GetAllPropertyDescriptors();

            // Composition
            PropertyDescriptor desc = new PropertyDescriptor();
            desc.SetDescription(Dictionary.Model_Element_Material_Composition);
            // The type is written out here instead of var, but the value is the same Steel
            // composition used for IND.
            MaterialType materialType = MaterialType.Steel;
            desc.SetValue(materialType.ToString());
            desc.SetValueType(typeof(string).FullName);
            propDescs.Add(desc);
            
            // Yield strength
            var propDesc = new PropertyDescriptor();
            propDesc.SetDescription(Dictionary.Model_ElementMaterial_CrossSectionSteel_Fy);
            propDesc.SetValue(matSteel.Fy);
            propDesc.SetValueType(typeof(double).FullName);
            propDescs.Add(propDesc);
            
            // Ultimate strength
            propDesc = new PropertyDescriptor();
            propDesc.SetDescription(Dictionary.Model_ElementMaterial_CrossSectionSteel_Fu);
            propDesc.SetValue(matSteel.Fu);
            propDesc.SetValueType(typeof(double).FullName);
            propDescs.Add(propDesc);
            
            // Modulus of elasticity
            propDesc = new PropertyDescriptor();
            propDesc.SetDescription(Dictionary.Model_ElementMaterial_CrossSectionSteel_E);
            propDesc.SetValue(matSteel.E);
            propDesc.SetValueType(typeof(double).FullName);
            propDescs.Add(propDesc);
            
            // Element strain limit
            propDesc = new PropertyDescriptor();
            propDesc.SetDescription(Dictionary.Model_ElementMaterial_CrossSectionSteel_ElementStrainLimit);
            propDesc.SetValue(matSteel.ElementStrainLimit);
            propDesc.SetValueType(typeof(double).FullName);
            propDescs.Add(propDesc);

            // As for IND, a null characteristic is skipped, so the descriptor list can differ in
            // length between materials.
            if (matSteel.MatSteelCharacteristic != null)
            {
                string characteristic = PrideZa.Plugin.Utilities.EnumMapper.ToString(matSteel.MatSteelCharacteristic);
                propDesc = new PropertyDescriptor();
                propDesc.SetDescription(Dictionary.Model_ElementMaterial_CrossSectionSteel_MatSteelCharacteristic);
                propDesc.SetValue(characteristic);
                propDesc.SetValueType(typeof(string).FullName);
                propDescs.Add(propDesc);
            }

            return mprlData;
        }

        #endregion
    }
}
