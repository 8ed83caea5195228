/*
 * Adds an on/off strain-hardening switch and a factor to the shared dissipative-item property
 * sheet, and copies both into and out of a fresh DissipativeZoneSetting on the command data. The
 * base class supplies the property group, the plate selection and the part-path conversion, so
 * each override here does its own step and then defers to it.
 */
using System.Runtime.InteropServices;
using ConModeler.Properties;
using SyneLin.Common;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.WsLib;

namespace ConModeler.ConnectionPlugIn
{
    [Guid("00200000-0000-0000-0000-000000000000")]
    public class DissipativeItemAmericanLibCmd : DissipativeItemLibCmd
    {
        public DissipativeItemAmericanLibCmd(IConnectionEditorContextProvider contextProvider) : base(contextProvider)
        {
        }

        public override void CreateMyDefine(LibItemDefine def)
        {
            CreateMyDefine(def, () =>
            {
                // Defaults to true, which hides the factor below until the switch is turned off.
                def.AddBool((int)myID.ApplyStrainHardening, Resources.Diss_ApplyStrainHardening, Resources.Diss_ApplyStrainHardeningTT, true);
                def.AddDouble((int)myID.StrainHardeningFactor, Resources.Diss_CprUserDefined, string.Empty, 1d, default(TypeUnit));
            });
        }

        public override bool MyValidate(bool initialize, LibItemData data, IConnectionEditorContext context, ValidateResult ret)
        {
            if (!base.MyValidate(initialize, data, context, ret))
            {
                return false;
            }

            // With the switch on, the factor is hidden and not range-checked. With it off, the
            // factor must be at least 1, so 0.9 fails and 1.0 passes.
            if (data.ReadBool((int)myID.ApplyStrainHardening))
            {
                ret.UnVisibility[(int)myID.StrainHardeningFactor] = true;
            }
            else
            {
                return ValidateStrainHardening(data, ret, "Cpr");
            }

            return true;
        }

        public override void ToCM(DissipativeItemCommandData cmdData, LibItemData libData, IConnectionEditorContext context)
        {
            WriteCodeValues(cmdData, libData);
            base.ToCM(cmdData, libData, context);
        }

        public override void FromCM(LibItemData libData, DissipativeItemCommandData cmdData, IConnectionEditorContext context)
        {
            ReadCodeValues(libData, cmdData);
            base.FromCM(libData, cmdData, context);
        }

        private static void WriteCodeValues(DissipativeItemCommandData cmdData, LibItemData libData)
        {
            // Builds a new setting each time, so only these two values reach the command data.
            // base.ToCM fills only DissipativePartPaths and leaves this setting in place.
            cmdData.Setting = new DissipativeZoneSetting() { ApplyStrainHardening = libData.ReadBool((int)myID.ApplyStrainHardening), StrainHardeningFactor = libData.ReadDouble((int)myID.StrainHardeningFactor) };
        }

        private static void ReadCodeValues(LibItemData libData, DissipativeItemCommandData cmdData)
        {
            DissipativeZoneSetting setting = cmdData.Setting as DissipativeZoneSetting;
            libData.WriteBool((int)myID.ApplyStrainHardening, setting.ApplyStrainHardening);
            libData.WriteDouble((int)myID.StrainHardeningFactor, setting.StrainHardeningFactor);
        }
    }
}
