/*
 * Adds a single strain-hardening factor, labelled Φos with default 1.15, on top of the shared
 * plate-selection properties, and checks that it is at least 1. Converting the factor to and from
 * the command data reuses the static helpers of DissipativeItemEcenLibCmd, so any change to those
 * helpers affects this item too.
 */
using System.Runtime.InteropServices;
using ConModeler.Properties;
using SyneLin.Common;
using SyneLin.Connections.Data;
using SyneLin.WsLib;

namespace ConModeler.ConnectionPlugIn
{
    [Guid("00300000-0000-0000-0000-000000000000")]
    public class DissipativeItemAusLibCmd : DissipativeItemLibCmd
    {
        public DissipativeItemAusLibCmd(IConnectionEditorContextProvider contextProvider) : base(contextProvider)
        {
        }

        public override void CreateMyDefine(LibItemDefine def)
        {
            CreateMyDefine(def, () =>
            {
                def.AddDouble((int)myID.StrainHardeningFactor, Resources.Diss_StrainHardeningFactor + " Φos", string.Empty, 1.15, default(TypeUnit));
            });
        }

        public override bool MyValidate(bool initialize, LibItemData data, IConnectionEditorContext context, ValidateResult ret)
        {
            if (!base.MyValidate(initialize, data, context, ret))
            {
                return false;
            }

            // Runs after the base check. A factor of 1.1 passes, while 0.99 fails with a message
            // that names Φos.
            return ValidateStrainHardening(data, ret, "Φos");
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
