/*
 * Defines a strain-hardening factor γsh with default 1.2 for the dissipative item, requires it to
 * be at least 1, and moves it between the property data and a DissipativeZoneSetting. Its two
 * public static helpers are also the conversion used by the Aus, Canada and Rus items, so they
 * must stay limited to the one factor those items define.
 */
using System.Runtime.InteropServices;
using ConModeler.Properties;
using SyneLin.Common;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.WsLib;

namespace ConModeler.ConnectionPlugIn
{
    [Guid("00100000-0000-0000-0000-000000000000")]
    public class DissipativeItemEcenLibCmd : DissipativeItemLibCmd
    {
        public DissipativeItemEcenLibCmd(IConnectionEditorContextProvider contextProvider) : base(contextProvider)
        {
        }

        public override void CreateMyDefine(LibItemDefine def)
        {
            CreateMyDefine(def, () =>
            {
                def.AddDouble((int)myID.StrainHardeningFactor, Resources.Diss_StrainHardeningFactor + " γsh", string.Empty, 1.2, default(TypeUnit));
            });
        }

        public override bool MyValidate(bool initialize, LibItemData data, IConnectionEditorContext context, ValidateResult ret)
        {
            if (!base.MyValidate(initialize, data, context, ret))
            {
                return false;
            }

            return ValidateStrainHardening(data, ret, "γsh");
        }

        public override void ToCM(DissipativeItemCommandData cmdData, LibItemData libData, IConnectionEditorContext context)
        {
            WriteENValues(cmdData, libData);
            base.ToCM(cmdData, libData, context);
        }

        public override void FromCM(LibItemData libData, DissipativeItemCommandData cmdData, IConnectionEditorContext context)
        {
            ReadENValues(libData, cmdData);
            base.FromCM(libData, cmdData, context);
        }

        public static void ReadENValues(LibItemData libData, DissipativeItemCommandData cmdData)
        {
            // Expects the command data to already hold a DissipativeZoneSetting. Only the factor
            // is copied back; other values in the setting are not read.
            DissipativeZoneSetting setting = cmdData.Setting as DissipativeZoneSetting;
            libData.WriteDouble((int)myID.StrainHardeningFactor, setting.StrainHardeningFactor);
        }

        public static void WriteENValues(DissipativeItemCommandData cmdData, LibItemData libData)
        {
            // Replaces any existing setting with a new one carrying only the factor, so properties
            // not set here take the type's defaults.
            cmdData.Setting = new DissipativeZoneSetting() { StrainHardeningFactor = libData.ReadDouble((int)myID.StrainHardeningFactor) };
        }
    }
}
