/*
 * Adds a strain-hardening factor γsh with default 1.2 to the shared plate-selection properties and
 * rejects values below 1. Conversion of the factor reuses the static helpers of
 * DissipativeItemEcenLibCmd, so this item and DissipativeItemEcenLibCmd store the factor the same
 * way.
 */
using System.Runtime.InteropServices;
using ConModeler.Properties;
using SyneLin.Common;
using SyneLin.Connections.Data;
using SyneLin.WsLib;

namespace ConModeler.ConnectionPlugIn
{
    [Guid("00500000-0000-0000-0000-000000000000")]
    public class DissipativeItemRusLibCmd : DissipativeItemLibCmd
    {
        public DissipativeItemRusLibCmd(IConnectionEditorContextProvider contextProvider) : base(contextProvider)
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

            // Runs only after the base check succeeds. A factor of 0.8 sets the result to false,
            // with a message built from GreaterOrEqual, γsh and 1.
            return ValidateStrainHardening(data, ret, "γsh");
        }

        public override void ToCM(DissipativeItemCommandData cmdData, LibItemData libData, IConnectionEditorContext context)
        {
            DissipativeItemEcenLibCmd.WriteENValues(cmdData, libData);
            base.ToCM(cmdData, libData, context);
        }

        public override void FromCM(LibItemData libData, DissipativeItemCommandData cmdData, IConnectionEditorContext context)
        {
            DissipativeItemEcenLibCmd.ReadENValues(libData, cmdData);
            base.FromCM(libData, cmdData, context);
        }
    }
}
