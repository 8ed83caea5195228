/*
 * Adds a single strain-hardening factor, labelled Cpf with default 1.1, to the shared
 * plate-selection properties and requires it to be at least 1. Copying the factor to and from the
 * command data is delegated to the static helpers of DissipativeItemEcenLibCmd, which set only
 * StrainHardeningFactor on a new setting object.
 */
using System.Runtime.InteropServices;
using ConModeler.Properties;
using SyneLin.Common;
using SyneLin.Connections.Data;
using SyneLin.WsLib;

namespace ConModeler.ConnectionPlugIn
{
    [Guid("00400000-0000-0000-0000-000000000000")]
    public class DissipativeItemCanadaLibCmd : DissipativeItemLibCmd
    {
        public DissipativeItemCanadaLibCmd(IConnectionEditorContextProvider contextProvider) : base(contextProvider)
        {
        }

        public override void CreateMyDefine(LibItemDefine def)
        {
            CreateMyDefine(def, () =>
            {
                def.AddDouble((int)myID.StrainHardeningFactor, Resources.Diss_StrainHardeningFactor + " Cpf", string.Empty, 1.1, default(TypeUnit));
            });
        }

        public override bool MyValidate(bool initialize, LibItemData data, IConnectionEditorContext context, ValidateResult ret)
        {
            if (!base.MyValidate(initialize, data, context, ret))
            {
                return false;
            }

            return ValidateStrainHardening(data, ret, "Cpf");
        }

        public override void ToCM(DissipativeItemCommandData cmdData, LibItemData libData, IConnectionEditorContext context)
        {
            // Only the factor is set here. base.ToCM then fills DissipativePartPaths, a separate
            // field, so neither call overwrites the other's value.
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
