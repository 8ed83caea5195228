/*
 * Converts ASTM, Canadian and Australian steel material objects into MprlElementData records, with
 * one converter per standard. Each converter creates a new record and lets ConvertBase fill it
 * using the material and a country code fixed for that standard. It then appends property
 * descriptors in the same order: material type, fy, fu, E and G. Each descriptor pairs a localized
 * standard name with a value and the full .NET type name of that value, so readers of the record
 * can tell strings from doubles. Only the Australian converter adds a further Id descriptor, and
 * only when the material has one.
 */
using CI.Material;
using GALVENO.StructModel.Libraries.Material.American;
using GALVENO.StructModel.Libraries.Material.AUS;
using GALVENO.StructModel.Libraries.Material.Canadian;
using SyneLin.MprlModel;
using SyneLin.MprlModel.DataContract;


namespace StructuralModelTools.SupportForMprl
{
    public static partial class SMToMprlElementDataConverter
    {
        #region Steel concrete
        /// <summary>
        /// Builds the record for an ASTM steel. The ccUS country code passed to ConvertBase is the
        /// only thing that sets its output apart from the Canadian converter's, whose property list
        /// is built the same way.
        /// </summary>
        static private MprlElementData ConvertMatSteelASTM(IMatSteelASTM matSteel)
        {
            MprlElementData data = new MprlElementData();
            // ConvertBase runs before any property is added, so anything it places in data comes
            // ahead of the descriptors appended below.
            ConvertBase(data, matSteel, GALVENO.CountryCode.ccUS);

            PropertyDescriptor typePropDesc = new PropertyDescriptor();
            typePropDesc.Name = CILocalization.E_MaterialType_StdName;
            MaterialType type = MaterialType.Steel;
            // The enum is stored by its name, so the value is the string "Steel" rather than a
            // number, which matches the string descriptor on the next line.
            typePropDesc.Value = type.ToString();
            // typeof(string).ToString() yields "System.String", while the descriptors below yield
            // "System.Double".
            typePropDesc.Descriptor = typeof(string).ToString();
            data.Properties.Add(typePropDesc);

            PropertyDescriptor fyPropDesc = new PropertyDescriptor();
            fyPropDesc.Name = CILocalization.E_fy_StdName;
            // fy is assigned as it stands on the material, with no unit conversion or rounding.
            fyPropDesc.Value = matSteel.fy;
            fyPropDesc.Descriptor = typeof(double).ToString();
            data.Properties.Add(fyPropDesc);

            PropertyDescriptor fuPropDesc = new PropertyDescriptor();
            fuPropDesc.Name = CILocalization.E_fu_StdName;
            fuPropDesc.Value = matSteel.fu;
            fuPropDesc.Descriptor = typeof(double).ToString();
            data.Properties.Add(fuPropDesc);

            PropertyDescriptor EPropDesc = new PropertyDescriptor();
            EPropDesc.Name = CILocalization.E_E_StdName;
            EPropDesc.Value = matSteel.E;
            EPropDesc.Descriptor = typeof(double).ToString();
            data.Properties.Add(EPropDesc);

            PropertyDescriptor GPropDesc = new PropertyDescriptor();
            GPropDesc.Name = CILocalization.E_G_StdName;
            GPropDesc.Value = matSteel.G;
            GPropDesc.Descriptor = typeof(double).ToString();
            data.Properties.Add(GPropDesc);

            // Each call returns a new record, so nothing is shared between calls or between the
            // three converters.
            return data;
        }

        /// <summary>
        /// Adds the same five descriptors as the ASTM converter, in the same order; only the ccCAN
        /// country code differs.
        /// </summary>
        static private MprlElementData ConvertMatSteelCAN(IMatSteelCAN matSteel)
        {
            MprlElementData data = new MprlElementData();
            // The Canadian country code tags this record, and it is the only input to ConvertBase
            // that differs from the ASTM path.
            ConvertBase(data, matSteel, GALVENO.CountryCode.ccCAN);

            PropertyDescriptor typePropDesc = new PropertyDescriptor();
            typePropDesc.Name = CILocalization.E_MaterialType_StdName;
            MaterialType type = MaterialType.Steel;
            typePropDesc.Value = type.ToString();
            typePropDesc.Descriptor = typeof(string).ToString();
            data.Properties.Add(typePropDesc);

            PropertyDescriptor fyPropDesc = new PropertyDescriptor();
            fyPropDesc.Name = CILocalization.E_fy_StdName;
            fyPropDesc.Value = matSteel.fy;
            fyPropDesc.Descriptor = typeof(double).ToString();
            data.Properties.Add(fyPropDesc);

            PropertyDescriptor fuPropDesc = new PropertyDescriptor();
            fuPropDesc.Name = CILocalization.E_fu_StdName;
            fuPropDesc.Value = matSteel.fu;
            fuPropDesc.Descriptor = typeof(double).ToString();
            data.Properties.Add(fuPropDesc);

            PropertyDescriptor EPropDesc = new PropertyDescriptor();
            EPropDesc.Name = CILocalization.E_E_StdName;
            EPropDesc.Value = matSteel.E;
            EPropDesc.Descriptor = typeof(double).ToString();
            data.Properties.Add(EPropDesc);

            PropertyDescriptor GPropDesc = new PropertyDescriptor();
            GPropDesc.Name = CILocalization.E_G_StdName;
            GPropDesc.Value = matSteel.G;
            GPropDesc.Descriptor = typeof(double).ToString();
            data.Properties.Add(GPropDesc);

            return data;
        }

        /// <summary>
        /// Adds the same five descriptors as the other two converters, then may add a sixth for the
        /// Id.
        /// </summary>
        static private MprlElementData ConvertMatSteelAUS(IMatSteelAUS matSteel)
        {
            MprlElementData data = new MprlElementData();
            ConvertBase(data, matSteel, GALVENO.CountryCode.ccAUS);

            PropertyDescriptor typePropDesc = new PropertyDescriptor();
            typePropDesc.Name = CILocalization.E_MaterialType_StdName;
            MaterialType type = MaterialType.Steel;
            typePropDesc.Value = type.ToString();
            typePropDesc.Descriptor = typeof(string).ToString();
            data.Properties.Add(typePropDesc);

            PropertyDescriptor fyPropDesc = new PropertyDescriptor();
            fyPropDesc.Name = CILocalization.E_fy_StdName;
            fyPropDesc.Value = matSteel.fy;
            fyPropDesc.Descriptor = typeof(double).ToString();
            data.Properties.Add(fyPropDesc);

            PropertyDescriptor fuPropDesc = new PropertyDescriptor();
            fuPropDesc.Name = CILocalization.E_fu_StdName;
            fuPropDesc.Value = matSteel.fu;
            fuPropDesc.Descriptor = typeof(double).ToString();
            data.Properties.Add(fuPropDesc);

            PropertyDescriptor EPropDesc = new PropertyDescriptor();
            EPropDesc.Name = CILocalization.E_E_StdName;
            EPropDesc.Value = matSteel.E;
            EPropDesc.Descriptor = typeof(double).ToString();
            data.Properties.Add(EPropDesc);

            PropertyDescriptor GPropDesc = new PropertyDescriptor();
            GPropDesc.Name = CILocalization.E_G_StdName;
            GPropDesc.Value = matSteel.G;
            GPropDesc.Descriptor = typeof(double).ToString();
            data.Properties.Add(GPropDesc);

            // When Id is null, the record ends after G with five descriptors. Otherwise the string
            // form of Id is appended as a sixth descriptor of type string.
            if (matSteel.Id != null)
            {
                // ToString is applied to the Id only inside this null check, so a missing Id never
                // reaches it.
                string t1 = matSteel.Id.ToString();
                PropertyDescriptor fiPropDesc = new PropertyDescriptor();
                fiPropDesc.Name = CILocalization.E_Id_StdName;
                fiPropDesc.Value = t1;
                fiPropDesc.Descriptor = typeof(string).ToString();
                data.Properties.Add(fiPropDesc);
            }

            return data;
        }
        #endregion
    }
}
