/*
 * Gives the dissipative item a strain-hardening factor γsh, default 1.2, which must be at least 1,
 * alongside the shared plate selection. The factor is copied inline to and from a
 * DissipativeZoneSetting, the same conversion DissipativeItemEcenLibCmd performs in its static
 * helpers. After that, the base class converts the selected plates.
 */
using System.Runtime.InteropServices;
using ConModeler.Properties;
using SyneLin.Common;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.WsLib;

namespace ConModeler.ConnectionPlugIn
{
    [Guid("00800000-0000-0000-0000-000000000000")]
    public class DissipativeItemHKGLibCmd : DissipativeItemLibCmd
    {
        public DissipativeItemHKGLibCmd(IConnectionEditorContextProvider contextProvider) : base(contextProvider)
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
            // A new setting is assigned on every call, so a value of 1.2 in the properties becomes
            // the only field this code sets on the command's setting.
            cmdData.Setting = new DissipativeZoneSetting() { StrainHardeningFactor = libData.ReadDouble((int)myID.StrainHardeningFactor) };
            base.ToCM(cmdData, libData, context);
        }

        public override void FromCM(LibItemData libData, DissipativeItemCommandData cmdData, IConnectionEditorContext context)
        {
            // Reads the factor back through the setting object the command data already holds.
            DissipativeZoneSetting setting = cmdData.Setting as DissipativeZoneSetting;
            libData.WriteDouble((int)myID.StrainHardeningFactor, setting.StrainHardeningFactor);
            base.FromCM(libData, cmdData, context);
        }
    }
}
