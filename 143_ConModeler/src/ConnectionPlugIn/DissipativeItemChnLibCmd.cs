/*
 * Defines two factors for the dissipative item next to the shared plate selection: a connection
 * coefficient ηj defaulting to 1.45 and a strain-hardening factor γsh defaulting to 1.1.
 * Validation ties the two together. Both values travel between the property data and a
 * DissipativeZoneSetting on the command data, and the base class handles the part paths.
 */
using System.Runtime.InteropServices;
using ConModeler.Properties;
using SyneLin.Common;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.WsLib;

namespace ConModeler.ConnectionPlugIn
{
    [Guid("00600000-0000-0000-0000-000000000000")]
    public class DissipativeItemChnLibCmd : DissipativeItemLibCmd
    {
        public DissipativeItemChnLibCmd(IConnectionEditorContextProvider contextProvider) : base(contextProvider)
        {
        }

        public override void CreateMyDefine(LibItemDefine def)
        {
            CreateMyDefine(def, () =>
            {
                def.AddDouble((int)myID.ConnectionCoeff, Resources.Diss_ConnectionCoeff + " ηj", string.Empty, 1.45, default(TypeUnit));
                def.AddDouble((int)myID.StrainHardeningFactor, Resources.Diss_StrainHardeningFactor + " γsh", string.Empty, 1.1, default(TypeUnit));
            });
        }

        public override bool MyValidate(bool initialize, LibItemData data, IConnectionEditorContext context, ValidateResult ret)
        {
            if (!base.MyValidate(initialize, data, context, ret))
            {
                return false;
            }

            // The && stops at the first failure, so a γsh below 1 is reported before ηj is
            // checked. ηj must then be at least γsh, so ηj 1.05 with γsh 1.1 fails, while the
            // defaults 1.45 and 1.1 pass.
            return ValidateStrainHardening(data, ret, "γsh") && ValidateConnectionCoeff(data, ret, "ηj");
        }

        public override void ToCM(DissipativeItemCommandData cmdData, LibItemData libData, IConnectionEditorContext context)
        {
            cmdData.Setting = new DissipativeZoneSetting() { StrainHardeningFactor = libData.ReadDouble((int)myID.StrainHardeningFactor), ConnectionCoeff = libData.ReadDouble((int)myID.ConnectionCoeff) };
            base.ToCM(cmdData, libData, context);
        }

        public override void FromCM(LibItemData libData, DissipativeItemCommandData cmdData, IConnectionEditorContext context)
        {
            DissipativeZoneSetting setting = cmdData.Setting as DissipativeZoneSetting;
            libData.WriteDouble((int)myID.StrainHardeningFactor, setting.StrainHardeningFactor);
            libData.WriteDouble((int)myID.ConnectionCoeff, setting.ConnectionCoeff);
            base.FromCM(libData, cmdData, context);
        }
    }
}
