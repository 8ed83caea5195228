/*
 * Turns two kinds of material objects into MprlElementData records: SIA prestressing steel and
 * bolt grades. Each converter creates a fresh record and first hands it to
 * ConvertMatBaseProperties, together with a country code. It then appends PropertyDescriptor
 * entries to the record's DataRecord_MprlElementData list. Each entry holds a fixed "STR_" key, a
 * value, and the value's CLR type name as text. Enum and version values are stored as their
 * ToString text, and numeric values are boxed as object. Bolt grades get three extra entries only
 * when the object also implements IMatBoltGradeHKG.
 */
using GALVENO;
using SyneLin.MprlModel;
using System;
using System.Collections.Generic;
using GALVENO.StructModel.Libraries.Material;
using SyneLin.MprlModel.DataContract;
using GALVENO.StructModel.Libraries.Material.HKG;
using GALVENO.StructModel.Libraries.Material.SIA;

namespace StructuralModelTools.SupportForMprl
{
    public static partial class SMToMprlElementDataConverter
    {
        /// <summary>
        /// Builds the record for a prestressing-steel material under SIA. After the base
        /// properties, it appends exactly 11 entries in a fixed order, from STR_23 through STR_28.
        /// Consumers that read entries by position depend on this order.
        /// </summary>
        private static MprlElementData ConvertMatPrestressSIA(IMatPrestressSteelSIA matReinf)
        {
            MprlElementData mprlElementData = new MprlElementData();
            // The country code is fixed to SIA here, unlike the bolt converter, which asks
            // GetMayorRelease for it. The base step runs first, so every entry added below comes
            // after whatever it appended.
            ConvertMatBaseProperties(mprlElementData, matReinf, CountryCode.SIA);
            List<PropertyDescriptor> propertyDescriptorList = mprlElementData.DataRecord_MprlElementData;
            PropertyDescriptor propertyDescriptor1 = new PropertyDescriptor();
            // This entry tags the record with its material type. The value is the enum name, e.g.
            // "PRESTRESS_STEEL", stored as a string, not the numeric enum value.
            propertyDescriptor1.SetProperty_Name("STR_23");
            propertyDescriptor1.SetProperty_Value(MaterialType.PRESTRESS_STEEL.ToString());
            // typeof(string).Name yields "String", so the stored type tag is the short CLR name,
            // not the full "System.String". The double entries below carry "Double" in the same
            // way.
            propertyDescriptor1.SetProperty_ValueType(typeof (string).Name);
            propertyDescriptorList.Add(propertyDescriptor1);
            List<PropertyDescriptor> dataRecordMprlElementData1 = mprlElementData.DataRecord_MprlElementData;
            PropertyDescriptor propertyDescriptor2 = new PropertyDescriptor();
            propertyDescriptor2.SetProperty_Name("STR_25");
            // The value is boxed into object before being stored. A null matReinf throws
            // NullReferenceException no later than this read.
            propertyDescriptor2.SetProperty_Value((object) matReinf.fp);
            propertyDescriptor2.SetProperty_ValueType(typeof (double).Name);
            dataRecordMprlElementData1.Add(propertyDescriptor2);
            List<PropertyDescriptor> dataRecordMprlElementData2 = mprlElementData.DataRecord_MprlElementData;
            PropertyDescriptor propertyDescriptor3 = new PropertyDescriptor();
            propertyDescriptor3.SetProperty_Name("STR_26");
            propertyDescriptor3.SetProperty_Value((object) matReinf.fpk);
            propertyDescriptor3.SetProperty_ValueType(typeof (double).Name);
            dataRecordMprlElementData2.Add(propertyDescriptor3);
            List<PropertyDescriptor> dataRecordMprlElementData3 = mprlElementData.DataRecord_MprlElementData;
            PropertyDescriptor propertyDescriptor4 = new PropertyDescriptor();
            propertyDescriptor4.SetProperty_Name("STR_88");
            propertyDescriptor4.SetProperty_Value((object) matReinf.MaxStrainPermanent);
            propertyDescriptor4.SetProperty_ValueType(typeof (int).Name);
            dataRecordMprlElementData3.Add(propertyDescriptor4);
            List<PropertyDescriptor> dataRecordMprlElementData4 = mprlElementData.DataRecord_MprlElementData;
            PropertyDescriptor propertyDescriptor5 = new PropertyDescriptor();
            propertyDescriptor5.SetProperty_Name("STR_6");
            // The Type enum is copied to a local and stored through ToString, so the record holds
            // the member's name text.
            PrestressSteelTypeSIA prestressSteelTypeSia = matReinf.Type;
            propertyDescriptor5.SetProperty_Value(prestressSteelTypeSia.ToString());
            propertyDescriptor5.SetProperty_ValueType(typeof (string).Name);
            dataRecordMprlElementData4.Add(propertyDescriptor5);
            List<PropertyDescriptor> dataRecordMprlElementData5 = mprlElementData.DataRecord_MprlElementData;
            PropertyDescriptor propertyDescriptor6 = new PropertyDescriptor();
            propertyDescriptor6.SetProperty_Name("STR_7");
            propertyDescriptor6.SetProperty_Value((object) matReinf.E);
            propertyDescriptor6.SetProperty_ValueType(typeof (double).Name);
            dataRecordMprlElementData5.Add(propertyDescriptor6);
            List<PropertyDescriptor> dataRecordMprlElementData6 = mprlElementData.DataRecord_MprlElementData;
            PropertyDescriptor propertyDescriptor7 = new PropertyDescriptor();
            propertyDescriptor7.SetProperty_Name("STR_8");
            propertyDescriptor7.SetProperty_Value((object) matReinf.fykd);
            propertyDescriptor7.SetProperty_ValueType(typeof (double).Name);
            dataRecordMprlElementData6.Add(propertyDescriptor7);
            List<PropertyDescriptor> dataRecordMprlElementData7 = mprlElementData.DataRecord_MprlElementData;
            PropertyDescriptor propertyDescriptor8 = new PropertyDescriptor();
            propertyDescriptor8.SetProperty_Name("STR_9");
            propertyDescriptor8.SetProperty_Value((object) matReinf.epskd);
            propertyDescriptor8.SetProperty_ValueType(typeof (double).Name);
            dataRecordMprlElementData7.Add(propertyDescriptor8);
            List<PropertyDescriptor> dataRecordMprlElementData11 = mprlElementData.DataRecord_MprlElementData;
            PropertyDescriptor propertyDescriptor12 = new PropertyDescriptor();
            propertyDescriptor12.SetProperty_Name("STR_19");
            // Class is handled the same way as Type above: it is stored as the enum member's name
            // text under STR_19.
            PrestressSteelClassSIA prestressSteelClassSia = matReinf.Class;
            propertyDescriptor12.SetProperty_Value(prestressSteelClassSia.ToString());
            propertyDescriptor12.SetProperty_ValueType(typeof (string).Name);
            dataRecordMprlElementData11.Add(propertyDescriptor12);
            List<PropertyDescriptor> dataRecordMprlElementData16 = mprlElementData.DataRecord_MprlElementData;
            PropertyDescriptor propertyDescriptor17 = new PropertyDescriptor();
            propertyDescriptor17.SetProperty_Name("STR_27");
            // StressSteelVersion is converted with ToString, so its stored form depends on how its
            // own type implements ToString.
            propertyDescriptor17.SetProperty_Value(matReinf.StressSteelVersion.ToString());
            propertyDescriptor17.SetProperty_ValueType(typeof (string).Name);
            dataRecordMprlElementData16.Add(propertyDescriptor17);
            List<PropertyDescriptor> dataRecordMprlElementData17 = mprlElementData.DataRecord_MprlElementData;
            PropertyDescriptor propertyDescriptor18 = new PropertyDescriptor();
            propertyDescriptor18.SetProperty_Name("STR_28");
            propertyDescriptor18.SetProperty_Value(matReinf.StressSteelClass.ToString());
            propertyDescriptor18.SetProperty_ValueType(typeof (string).Name);
            dataRecordMprlElementData17.Add(propertyDescriptor18);
            // The returned record is new on each call, so no state is shared between conversions.
            return mprlElementData;
        }

        /// <summary>
        /// Builds the record for a bolt grade. The count of entries after the base properties
        /// depends on the runtime type. A plain IMatBoltGrade gets 4 entries (STR_23, STR_37,
        /// STR_38, STR_39). An object that is also IMatBoltGradeHKG gets 7, with STR_46 to STR_48
        /// appended last.
        /// </summary>
        private static MprlElementData ConvertMatBoltGrade(IMatBoltGrade matBoltGrade)
        {
            MprlElementData mprlElementData = new MprlElementData();
            // Unlike the SIA converter, the country code passed to the base step is whatever
            // GetMayorRelease returns for this object, not a fixed value.
            ConvertMatBaseProperties(mprlElementData, matBoltGrade, GetMayorRelease(matBoltGrade));
            List<PropertyDescriptor> propertyDescriptorList = mprlElementData.DataRecord_MprlElementData;
            PropertyDescriptor propertyDescriptor1 = new PropertyDescriptor();
            propertyDescriptor1.SetProperty_Name("STR_23");
            // The material type is stored as the enum name text, e.g. "BOLT_GRADE", under the same
            // STR_23 key the prestress converter uses. A reader can therefore branch on this one
            // key to tell the two record kinds apart.
            MaterialType materialType = MaterialType.BOLT_GRADE;
            propertyDescriptor1.SetProperty_Value(materialType.ToString());
            propertyDescriptor1.SetProperty_ValueType(typeof (string).Name);
            propertyDescriptorList.Add(propertyDescriptor1);
            List<PropertyDescriptor> dataRecordMprlElementData1 = mprlElementData.DataRecord_MprlElementData;
            PropertyDescriptor propertyDescriptor2 = new PropertyDescriptor();
            propertyDescriptor2.SetProperty_Name("STR_37");
            // A null matBoltGrade throws NullReferenceException no later than this read of fub.
            propertyDescriptor2.SetProperty_Value((object) matBoltGrade.fub);
            propertyDescriptor2.SetProperty_ValueType(typeof (double).Name);
            dataRecordMprlElementData1.Add(propertyDescriptor2);
            List<PropertyDescriptor> dataRecordMprlElementData2 = mprlElementData.DataRecord_MprlElementData;
            PropertyDescriptor propertyDescriptor3 = new PropertyDescriptor();
            propertyDescriptor3.SetProperty_Name("STR_38");
            propertyDescriptor3.SetProperty_Value((object) matBoltGrade.gamma);
            propertyDescriptor3.SetProperty_ValueType(typeof (double).Name);
            dataRecordMprlElementData2.Add(propertyDescriptor3);
            List<PropertyDescriptor> dataRecordMprlElementData3 = mprlElementData.DataRecord_MprlElementData;
            PropertyDescriptor propertyDescriptor4 = new PropertyDescriptor();
            propertyDescriptor4.SetProperty_Name("STR_39");
            propertyDescriptor4.SetProperty_Value((object) matBoltGrade.k12);
            propertyDescriptor4.SetProperty_ValueType(typeof (double).Name);
            dataRecordMprlElementData3.Add(propertyDescriptor4);
            // The type pattern both tests and casts. When the object does not implement
            // IMatBoltGradeHKG, the block is skipped and the record ends after STR_39.
            if (matBoltGrade is IMatBoltGradeHKG matBoltGradeHkg)
            {
                List<PropertyDescriptor> dataRecordMprlElementData7 = mprlElementData.DataRecord_MprlElementData;
                PropertyDescriptor propertyDescriptor8 = new PropertyDescriptor();
                propertyDescriptor8.SetProperty_Name("STR_46");
                // fu_b comes from the HKG-specific interface and is stored under its own key
                // STR_46, separate from fub under STR_37.
                propertyDescriptor8.SetProperty_Value((object) matBoltGradeHkg.fu_b);
                propertyDescriptor8.SetProperty_ValueType(typeof (double).Name);
                dataRecordMprlElementData7.Add(propertyDescriptor8);
                List<PropertyDescriptor> dataRecordMprlElementData8 = mprlElementData.DataRecord_MprlElementData;
                PropertyDescriptor propertyDescriptor9 = new PropertyDescriptor();
                propertyDescriptor9.SetProperty_Name("STR_47");
                propertyDescriptor9.SetProperty_Value((object) matBoltGradeHkg.k29);
                propertyDescriptor9.SetProperty_ValueType(typeof (double).Name);
                dataRecordMprlElementData8.Add(propertyDescriptor9);
                List<PropertyDescriptor> dataRecordMprlElementData9 = mprlElementData.DataRecord_MprlElementData;
                PropertyDescriptor propertyDescriptor10 = new PropertyDescriptor();
                propertyDescriptor10.SetProperty_Name("STR_48");
                // k28 is appended after k29 here, so the key order STR_47 then STR_48 does not
                // follow the numbers in the property names.
                propertyDescriptor10.SetProperty_Value((object) matBoltGradeHkg.k28);
                propertyDescriptor10.SetProperty_ValueType(typeof (double).Name);
                dataRecordMprlElementData9.Add(propertyDescriptor10);
            }
            // The same record is returned on both paths; only its entry count differs between the
            // HKG and non-HKG cases.
            return mprlElementData;
        }
    }
}
