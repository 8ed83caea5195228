/*
 * Turns code-specific concrete material objects into MprlElementData property bags. Each method
 * creates a fresh MprlElementData and lets MaterialPropertiesFactory.FillBasicMaterialProperties
 * fill it from the material and a country code. It then adds a material-type descriptor set to the
 * text of MaterialType.Concrete, followed by one or more numeric descriptors read from that code's
 * material interface. The methods share no state, and each returns its own new object, so results
 * from different calls never alias.
 */
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Libraries.Material.RUS;
using SyneLin.MprlModel;
using SyneLin.MprlModel.DataContract;

namespace StructuralModelTools.SupportForMprl
{
    public static partial class SMToMprlElementDataConverter
    {
        /// <summary>
        /// ACI variant: basic fill for the ACI country code, then the concrete type tag and fc
        /// under a key with the ACI segment. Each method picks its country code and key segment
        /// together, so a new code needs both changed in step.
        /// </summary>
        private static MprlElementData ConvertMatConcreteACI(GALVENO.StructModel.Libraries.Material.American.IMatConcreteACI matConc)
        {
            // basic properties
            var mats = new MprlElementData();
            // The basic fill runs before anything else, so the descriptors added below go into the
            // Properties collection after whatever the fill placed there.
            MaterialPropertiesFactory.FillBasicMaterialProperties(mats, matConc, GALVENO.CountryCode.Aci318_v2019_and_Aci349_13_Ton_And_Aci209_12);

            // Properties is read after the fill, so the adds below work on the same collection the
            // fill used, held by mats.
            var ePr = mats.Properties;
            // The type tag stores the enum's name as text, so its DataType is the full name of
            // string ("System.String"), while numeric tags below use "System.Double"; a reader of
            // the bag can pick a parser from that name.
            PropertyDescriptor pType = new PropertyDescriptor();
            pType.Name = MprlCommonKeyValues.MaterialType;
            pType.Value = MaterialType.Concrete.ToString();
            pType.DataType = typeof(string).FullName;
            ePr.Add(pType);

            PropertyDescriptor pMc = new PropertyDescriptor();
            pMc.Name = "CI.CDB.Concrete.ACI.fc";
            // fc is copied as is: no unit change or range check happens here, so zero or negative
            // values pass straight through into the bag.
            pMc.Value = matConc.fc;
            pMc.DataType = typeof(double).FullName;
            ePr.Add(pMc);

            return mats;
        }

        /// <summary>
        /// Canadian variant: same three steps as the ACI method, with the Canadian country code and
        /// the CAN key segment.
        /// </summary>
        private static MprlElementData ConvertMatConcreteCAN(GALVENO.StructModel.Libraries.Material.Canadian.IMatConcreteCAN matConc)
        {
            var mats = new MprlElementData();
            MaterialPropertiesFactory.FillBasicMaterialProperties(mats, matConc, GALVENO.CountryCode.Can);

            var ePr = mats.Properties;
            PropertyDescriptor pType = new PropertyDescriptor();
            pType.Name = MprlCommonKeyValues.MaterialType;
            pType.Value = MaterialType.Concrete.ToString();
            pType.DataType = typeof(string).FullName;
            ePr.Add(pType);

            PropertyDescriptor pMc = new PropertyDescriptor();
            pMc.Name = "CI.CDB.Concrete.CAN.fc";
            pMc.Value = matConc.fc;
            pMc.DataType = typeof(double).FullName;
            ePr.Add(pMc);

            return mats;
        }

        /// <summary>
        /// AUS variant: same steps, with the AUS country code and key segment.
        /// </summary>
        private static MprlElementData ConvertMatConcreteAUS(GALVENO.StructModel.Libraries.Material.AUS.IMatConcreteAUS matConc)
        {
            // AUS
            var mats = new MprlElementData();
            MaterialPropertiesFactory.FillBasicMaterialProperties(mats, matConc, GALVENO.CountryCode.Aus_As360023_2001_Amd2_2012_As361002018_As36102009_Amd1_2009);

            var ePr = mats.Properties;
            PropertyDescriptor pType = new PropertyDescriptor();
            pType.Name = MprlCommonKeyValues.MaterialType;
            pType.Value = MaterialType.Concrete.ToString();
            pType.DataType = typeof(string).FullName;
            ePr.Add(pType);

            PropertyDescriptor pMc = new PropertyDescriptor();
            pMc.Name = "CI.CDB.Concrete.AUS.fc";
            pMc.Value = matConc.fc;
            pMc.DataType = typeof(double).FullName;
            ePr.Add(pMc);

            return mats;
        }

        /// <summary>
        /// RUS variant: same steps, with the RUS country code and key segment.
        /// </summary>
        private static MprlElementData ConvertMatConcreteRUS(GALVENO.StructModel.Libraries.Material.RUS.IMatConcreteRUS matConc)
        {
            // RUS
            var mats = new MprlElementData();
            MaterialPropertiesFactory.FillBasicMaterialProperties(mats, matConc, GALVENO.CountryCode.Rus);

            var ePr = mats.Properties;
            PropertyDescriptor pType = new PropertyDescriptor();
            pType.Name = MprlCommonKeyValues.MaterialType;
            pType.Value = MaterialType.Concrete.ToString();
            pType.DataType = typeof(string).FullName;
            ePr.Add(pType);

            PropertyDescriptor pMc = new PropertyDescriptor();
            pMc.Name = "CI.CDB.Concrete.RUS.fc";
            pMc.Value = matConc.fc;
            pMc.DataType = typeof(double).FullName;
            ePr.Add(pMc);

            return mats;
        }

        /// <summary>
        /// CHN variant adds a second numeric value, ft, after fc, so it adds three descriptors
        /// beyond the basic fill instead of two.
        /// </summary>
        private static MprlElementData ConvertMatConcreteCHN(GALVENO.StructModel.Libraries.Material.CHN.IMatConcreteCHN matConc)
        {
            // CHN
            var mats = new MprlElementData();
            MaterialPropertiesFactory.FillBasicMaterialProperties(mats, matConc, GALVENO.CountryCode.Chn);

            var ePr = mats.Properties;
            PropertyDescriptor pType = new PropertyDescriptor();
            pType.Name = MprlCommonKeyValues.MaterialType;
            pType.Value = MaterialType.Concrete.ToString();
            pType.DataType = typeof(string).FullName;
            ePr.Add(pType);

            PropertyDescriptor pMc = new PropertyDescriptor();
            pMc.Name = "CI.CDB.Concrete.CHN.fc";
            pMc.Value = matConc.fc;
            pMc.DataType = typeof(double).FullName;
            ePr.Add(pMc);

            // ft uses the same CI.CDB.Concrete.CHN prefix as fc, so both sit under one key family
            // for this code.
            PropertyDescriptor pMf = new PropertyDescriptor();
            pMf.Name = "CI.CDB.Concrete.CHN.ft";
            pMf.Value = matConc.ft;
            pMf.DataType = typeof(double).FullName;
            ePr.Add(pMf);

            return mats;

        }

        /// <summary>
        /// IND variant adds five descriptors after the basic fill: the type tag, fc and fctm under
        /// CI.CDB keys, then Grade and fctd under keys that carry no CI.CDB prefix.
        /// </summary>
        private static MprlElementData ConvertMatConcreteIND(GALVENO.StructModel.Libraries.Material.IND.IMatConcreteIND matConc)
        {
            // IND
            var mats = new MprlElementData();
            MaterialPropertiesFactory.FillBasicMaterialProperties(mats, matConc, GALVENO.CountryCode.Ind);

            var ePr = mats.Properties;
            PropertyDescriptor pType = new PropertyDescriptor();
            pType.Name = MprlCommonKeyValues.MaterialType;
            pType.Value = MaterialType.Concrete.ToString();
            pType.DataType = typeof(string).FullName;
            ePr.Add(pType);

            PropertyDescriptor pMc = new PropertyDescriptor();
            pMc.Name = "CI.CDB.Concrete.IND.fc";
            pMc.Value = matConc.fc;
            pMc.DataType = typeof(double).FullName;
            ePr.Add(pMc);

            PropertyDescriptor pMf = new PropertyDescriptor();
            pMf.Name = "CI.CDB.Concrete.IND.fctm";
            pMf.Value = matConc.fctm;
            pMf.DataType = typeof(double).FullName;
            ePr.Add(pMf);

            // Grade is tagged with the double type name, like every numeric descriptor in this
            // file; the descriptor only records that name and does no conversion of Value.
            PropertyDescriptor pMcParamDescr = new PropertyDescriptor();
            pMcParamDescr.Name = "EMConcreteGrade";
            pMcParamDescr.Value = matConc.Grade;
            pMcParamDescr.DataType = typeof(double).FullName;
            ePr.Add(pMcParamDescr);

            // The value stored under the EMDesignConcreteStrength key is the material's fctd
            // member.
            PropertyDescriptor pMcParamDescrFCD = new PropertyDescriptor();
            pMcParamDescrFCD.Name = "EMDesignConcreteStrength";
            pMcParamDescrFCD.Value = matConc.fctd;
            pMcParamDescrFCD.DataType = typeof(double).FullName;
            ePr.Add(pMcParamDescrFCD);

            return mats;
        }

        /// <summary>
        /// HKG variant: fc goes under a key ending in fc100, not fc, and ft under the bare key
        /// "FT", so readers must look up these exact strings.
        /// </summary>
        private static MprlElementData ConvertMatConcreteHKG(GALVENO.StructModel.Libraries.Material.HKG.IMatConcreteHKG matConc)
        {
            // HKG
            var mats = new MprlElementData();
            MaterialPropertiesFactory.FillBasicMaterialProperties(mats, matConc, GALVENO.CountryCode.Hkg);

            var ePr = mats.Properties;
            PropertyDescriptor pType = new PropertyDescriptor();
            pType.Name = MprlCommonKeyValues.MaterialType;
            pType.Value = MaterialType.Concrete.ToString();
            pType.DataType = typeof(string).FullName;
            ePr.Add(pType);

            PropertyDescriptor pMc = new PropertyDescriptor();
            pMc.Name = "CI.CDB.Concrete.HKG.fc100";
            pMc.Value = matConc.fc;
            pMc.DataType = typeof(double).FullName;
            ePr.Add(pMc);

            PropertyDescriptor pMcParamDescrFT = new PropertyDescriptor();
            pMcParamDescrFT.Name = "FT";
            pMcParamDescrFT.Value = matConc.ft;
            pMcParamDescrFT.DataType = typeof(double).FullName;
            ePr.Add(pMcParamDescrFT);

            return mats;
        }
    }
}
