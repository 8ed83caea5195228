/*
 * Fills an MprlElementData from a structural-model material and turns any object into compact JSON
 * text. AddIMaterial copies weight per volume straight onto the target and records the other
 * material values as named, typed entries in its property list, so readers look them up by name
 * and type string. SerializeObjectToJSON stands alone and shares no state with it.
 */
using GALVENO.StructModel.Libraries.Material;
using SyneLin.MprlModel.DataContract;
using System.Linq;
using GALVENO;

namespace StructuralModelTools.SupportForMprl
{
    /// <summary>
    /// DataConverter from StructuralModel to MprlElementData.
    /// </summary>
    public static partial class SMToMprlElementDataConverter
    {        
        /// <summary>
        /// Both data and data.Properties must be non-null, since both are dereferenced; src is only
        /// read. Entries go after any already in the list, in a fixed order, with Type set to the
        /// short CLR name such as "String" or "Double".
        /// </summary>
        private static void AddIMaterial(MprlElementData data, IMaterial src, CountryCode code)
        {
            data.WeightPerVolume = src.WeightPerVolume;
            
            var properties        = data.Properties;
            var stringProperty    = new PropertyDescriptor();
            // The entry called Name is filled from code, not from src, so it carries the country
            // code's ToString text.
            stringProperty.Name   = "Name";
            stringProperty.Value  = code.ToString();
            stringProperty.Type   = typeof(string).Name;
            properties.Add(stringProperty);

            // The seven double entries repeat the same steps, and each sets Name, Value and Type
            // before Add.
            var doubleProperty1      = new PropertyDescriptor();
            doubleProperty1.Name     = "ModulusOfElasticity";
            doubleProperty1.Value    = src.ModulusOfElasticity;
            doubleProperty1.Type     = typeof(double).Name;
            properties.Add(doubleProperty1);

            var doubleProperty3      = new PropertyDescriptor();
            doubleProperty3.Name     = "PoissonsRatio";
            doubleProperty3.Value    = src.PoissonsRatio;
            doubleProperty3.Type     = typeof(double).Name;
            properties.Add(doubleProperty3);
            
            var doubleProperty4      = new PropertyDescriptor();
            doubleProperty4.Name     = "ShearModulus";
            doubleProperty4.Value    = src.ShearModulus;
            doubleProperty4.Type     = typeof(double).Name;
            properties.Add(doubleProperty4);
            
            var doubleProperty10     = new PropertyDescriptor();
            doubleProperty10.Name    = "YieldStrength";
            doubleProperty10.Value   = src.YieldStrength;
            doubleProperty10.Type    = typeof(double).Name;
            properties.Add(doubleProperty10);
            
            var doubleProperty11     = new PropertyDescriptor();
            doubleProperty11.Name    = "TensileStrength";
            doubleProperty11.Value   = src.TensileStrength;
            doubleProperty11.Type    = typeof(double).Name;
            properties.Add(doubleProperty11);
            
            var doubleProperty12     = new PropertyDescriptor();
            doubleProperty12.Name    = "ElongationAtBreak";
            doubleProperty12.Value   = src.ElongationAtBreak;
            doubleProperty12.Type    = typeof(double).Name;
            properties.Add(doubleProperty12);
            
            var doubleProperty14     = new PropertyDescriptor();
            doubleProperty14.Name    = "UltimateStrain";
            doubleProperty14.Value   = src.UltimateStrain;
            doubleProperty14.Type    = typeof(double).Name;
            properties.Add(doubleProperty14);
        }

        private static string SerializeObjectToJSON(object data)
        {
            var settings = new Newtonsoft.Json.JsonSerializerSettings();
            // DefaultContractResolver keeps member names exactly as declared, with no
            // camel-casing.
            settings.ContractResolver = new Newtonsoft.Json.Serialization.DefaultContractResolver();
            // No indentation or line breaks, so the result is one compact line.
            settings.Formatting = Newtonsoft.Json.Formatting.None;            
            var s = Newtonsoft.Json.JsonConvert.SerializeObject(data, settings);
            return s;
        }
    }
}
