/*
 * Maps SIA concrete setup values to and from a record of numbered slots, and defines and validates
 * that record. CreateMyDefine lays out the slots in order: chapter 6 items taken from
 * ConSetupPropertiesSIA.Default, then three enum slots, then the remaining chapter items.
 * UpdateLibItemData copies values from an IConcSetupSIA into the slots. UpdateMemberData copies
 * the same slots back and then calls ApplyDefaults. MyValidate checks the numeric slots and
 * toggles which slots are enabled. The slot numbers must match across all four methods, or a value
 * is read from or written to the wrong field.
 */
using System;
using System.Collections.Generic;
using SyneLin.WsLib;
using SyneLin.Services.Concrete.ServiceOne.Details;
using SyneLin.Common;

namespace DetailsModeler.Bracket.Lib
{
    [global::System.Runtime.InteropServices.Guid("A61720DD-057A-4726-81C4-51408992E435")]
    class ConSetupItemSIA : global::DetailsModeler.Bracket.Lib.ConSetupItem
    {
        public ConSetupItemSIA(global::SyneLin.Common.IUnitsProvider units)
            : base(units)
        {

        }


        /// <summary>
        /// Definition order matters here: chapter 6 items first, then the enum slots 2, 3 and 4,
        /// then the remaining items, all added to the same def.
        /// </summary>
        protected override void CreateMyDefine(LibItemDefine def)
        {
            global::DetailsModeler.Bracket.Lib.ConSetupPropertiesSIA setupPropertiesSIA = global::DetailsModeler.Bracket.Lib.ConSetupPropertiesSIA.Default;

         

            // The items variable is reused for the second batch further down, so each list is
            // added to def before it is replaced.
            IList<SetupItem> items = setupPropertiesSIA.GetConSetupItemsChap06_german(null, false);
            global::DetailsModeler.Bracket.Lib.ConSetupPropertiesEN.AddItemsToDefine(def, items, null);

                // Slots 2, 3 and 4 are the enum fields that UpdateLibItemData writes with
                // WriteEnum and UpdateMemberData reads with ReadEnum, so these ids must stay in
                // step with both.
                def.AddEnum(2, DetailsModeler.Bracket.Lib.LibTextsSIA.SaTMethod, DetailsModeler.Bracket.Lib.LibTextsSIA.SaTMethod_0, SaTMethodType.STM_MODEL_CODE,
               ConSetupItem.Def_SaTMethodType);
            def.AddEnum(3, DetailsModeler.Bracket.Lib.LibTextsSIA.DetailingBracketMethodType, DetailsModeler.Bracket.Lib.LibTextsSIA.DetailingBracketMethodType_0, DetailingBracketMethodType.SDBM_TENSION_TIE_BACK,
             ConSetupItem.Def_DetailingBracketMethodType);
            def.AddEnum(4, DetailsModeler.Bracket.Lib.LibTextsSIA.AnchorageDetailType, DetailsModeler.Bracket.Lib.LibTextsSIA.AnchorageDetailType_, AnchorageDetailType.ANT_NONE,
               ConSetupItem.Def_AnchorageDetailType);


            items = setupPropertiesSIA.GetConSetupItemsChapOther_german(null, false);
            global::DetailsModeler.Bracket.Lib.ConSetupPropertiesEN.AddItemsToDefine(def, items, null);

        }

        /// <summary>
        /// Each check throws on the first bad value, and the catch turns that into one message in
        /// ret and a false result. Later checks and the Enabled toggles below are skipped once an
        /// earlier check fails.
        /// </summary>
        protected override bool MyValidate(bool initialize, LibItemData data, ValidateResult ret)
        {
            try
            {
                this.ValidatePositive(data.ReadDouble(6), LibTextsEN.cACO_bars_diameter);

                this.ValidatePositive(data.ReadDouble(7), LibTextsEN.cBottom_up_pad);

                this.ValidatePositive(data.ReadDouble(10), LibTextsEN.cBottom_long_end_pad);

                this.ValidatePositive(data.ReadDouble(11), LibTextsEN.cBottom_long_end_pad);

                // When the slot 9 flag is true, slots 10 and 11 are disabled. They have already
                // been checked above, so their values are validated even when disabled.
                bool cactiveEd = data.ReadBool(9);
                ret.Get(10).Enabled = !cactiveEd;
                ret.Get(11).Enabled = !cactiveEd;
                ret.Get(13).Enabled = null; 

                this.ValidatePositive(data.ReadDouble(14), LibTextsEN.cLap_length_end_bar);

                this.ValidatePositive(data.ReadDouble(15), LibTextsEN.cStirrups_length_end_bar);

                this.ValidatePositive(data.ReadDouble(16), LibTextsEN.cStirrups_spacing_end_bar);

                this.ValidatePositive(data.ReadDouble(17), LibTextsEN.cLap_length_end_bar);

                this.ValidatePositive(data.ReadDouble(18), LibTextsEN.cStirrups_length_end_bar);

                this.ValidatePositive(data.ReadDouble(1), LibTextsEN.ccMIN_BAR_SPACING);
            }
            catch (Exception e)
            {
                ret.Add(e.Message);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Only values below zero throw. For example, -0.5 fails while 0.0 passes, and NaN also
        /// passes because NaN &lt; 0 is false.
        /// </summary>
        protected void ValidatePositive(double value, string name)
        {
            if (value < 0) throw new global::System.Exception(string.Format(global::DetailsModeler.Bracket.Lib.LibTextsEN.cErr_parameter_must_be_positive, name));
        }

        /// <summary>
        /// Writes nothing when concreteSetup is null or not an IConcSetupSIA, so libData keeps its
        /// previous contents.
        /// </summary>
        public override void UpdateLibItemData(LibItemData libData, global::GALVENO.Services.Setup.ICalculationSetup concreteSetup)
        {

            if (concreteSetup != null && concreteSetup is global::GALVENO.Services.Setup.Concrete.SIA.IConcSetupSIA)
            {
            global::GALVENO.Services.Setup.Concrete.SIA.IConcSetupSIA setupSia = (concreteSetup as global::GALVENO.Services.Setup.Concrete.SIA.IConcSetupSIA);

            libData.Write(6, setupSia.Generic.ANetHost);
            libData.Write(7, setupSia.Generic.hUp);

        
            libData.Write(9, setupSia.Detailing.BracketNet.ActivateEd);

            libData.Write(10, setupSia.Detailing.BracketNet.hdDown);

            libData.Write(11, setupSia.Detailing.BracketNet.hdUp);
            libData.Write(14, setupSia.Detailing.BracketNet.Generic.factorlbd);
            libData.Write(15, setupSia.Detailing.BracketNet.Generic.xParallelHook);

            libData.Write(16, setupSia.Detailing.BracketNet.Generic.hsVerticalStirrup);

            libData.Write(17, setupSia.Detailing.BracketNet.Detailing.factormultLolapB);

            libData.Write(18, setupSia.Detailing.BracketNet.Detailing.xMin);

            libData.Write(1, setupSia.Generic.sTmin);

            // The enums go through WriteEnum with their type, matching the ReadEnum calls in
            // UpdateMemberData.
            libData.WriteEnum<SaTMethodType>(2, setupSia.Detailing.BracketNet.SaTMethod);

            libData.WriteEnum<DetailingBracketMethodType>(3, setupSia.Detailing.BracketNet.DetailingBracket);

            libData.WriteEnum<AnchorageDetailType>(4, setupSia.Detailing.BracketNet.AnchorageDetail);
            }
        }

        /// <summary>
        /// Reverse of UpdateLibItemData, using the same slot numbers. A null or non-SIA setup is
        /// left unchanged, and ApplyDefaults is not called.
        /// </summary>
        public override void UpdateMemberData(global::GALVENO.Services.Setup.ICalculationSetup concreteSetup, LibItemData libData)
        {
            if (concreteSetup != null && concreteSetup is global::GALVENO.Services.Setup.Concrete.SIA.IConcSetupSIA)
            {
                ((global::GALVENO.Services.Setup.Concrete.SIA.IConcSetupSIA)concreteSetup).Generic.ANetHost = libData.ReadDouble(6);
                ((global::GALVENO.Services.Setup.Concrete.SIA.IConcSetupSIA)concreteSetup).Generic.hUp = libData.ReadDouble(7);

            global::GALVENO.Services.Setup.Concrete.SIA.IConcSetupSIA setupSia = (concreteSetup as global::GALVENO.Services.Setup.Concrete.SIA.IConcSetupSIA);

            setupSia.Detailing.BracketNet.ActivateEd = libData.ReadBool(9);
            setupSia.Detailing.BracketNet.hdDown = libData.ReadDouble(10);
            setupSia.Detailing.BracketNet.hdUp = libData.ReadDouble(11);
            setupSia.Detailing.BracketNet.Generic.factorlbd = libData.ReadDouble(14);
            setupSia.Detailing.BracketNet.Generic.xParallelHook = libData.ReadDouble(15);
            setupSia.Detailing.BracketNet.Generic.hsVerticalStirrup = libData.ReadDouble(16);
            setupSia.Detailing.BracketNet.Detailing.factormultLolapB = libData.ReadDouble(17);
            setupSia.Detailing.BracketNet.Detailing.xMin = libData.ReadDouble(18);
            setupSia.Generic.sTmin = libData.ReadDouble(1);

            setupSia.Detailing.BracketNet.SaTMethod = libData.ReadEnum<SaTMethodType>(2);
            setupSia.Detailing.BracketNet.DetailingBracket = libData.ReadEnum<DetailingBracketMethodType>(3);
            setupSia.Detailing.BracketNet.AnchorageDetail = libData.ReadEnum<AnchorageDetailType>(4);

            // This runs only after every slot has been copied into the setup, so it sees the
            // complete set of new values.
            concreteSetup.ApplyDefaults();
            }
        }
    }
}
