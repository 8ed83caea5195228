/*
 * Turns a reinforcement material of the SIA or GFRP kind into an MprlElementData record. Each
 * converter first lets the shared MprlElementDataConverter.ConvertMatReinforcementCommon fill in
 * the common data for its CountryCode. It then appends one PropertyDescriptor per
 * material-specific value. Each descriptor carries a localized display name from ForceSMLanguage,
 * the value itself, and the full name of the value's .NET type as a string.
 */
using GALVENO;
using CI.ProjectData.APIStructures;
using GALVENO.StructModel.Common;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Libraries.Material.GFRP;
using GALVENO.StructModel.Libraries.Material.SIA;
using CI.StructStatic;
using SyneLin.MprlModel;
using SyneLin.MprlModel.DataContract;
using StructuralModelTools.SupportForApi;
using MaterialType = SyneLin.MprlModel.MaterialType;

namespace StructuralModelTools.SupportForMprl
{
    public static partial class SMToMprlElementDataConverter
    {
        #region MATERIAL REINFORCEMENT

        /// <summary>
        /// Builds the SIA record: the common part, then the standard, strain, yield and ultimate
        /// strengths, reinforcement area limits and five CC values, in that order.
        /// </summary>
        private static MprlElementData ConvertMatReinforcementSIA(IMatReinforcementSIA matReinf)
        {
            // A fresh record is created per call, so descriptors from one material never mix with
            // another's.
            var mprlElementData = new MprlElementData();

            // This must run before the appends below, so the SIA-specific descriptors follow
            // whatever the common step puts into the record.
            MprlElementDataConverter.ConvertMatReinforcementCommon(mprlElementData, matReinf, CountryCode.SIA);

            //Standard - norma

            var srcDescriptors = mprlElementData.GetPropertyDescriptors();
            var dstDescriptor = new PropertyDescriptor();
            // Names are localized text, not fixed keys, so the stored name depends on the active
            // ForceSMLanguage language.
            dstDescriptor.Name = ForceSMLanguage.Instance.GetTxt(TxtOther.Standard);
            // The standard value is the MaterialType enum name as text, not a number.
            dstDescriptor.Value = MaterialType.ReinforcingSteel.ToString();
            // Type holds the type's full name, so typeof(string).ToString() yields "System.String"
            // and typeof(double).ToString() yields "System.Double".
            dstDescriptor.Type = typeof(string).ToString();
            srcDescriptors.Add(dstDescriptor);

            //EpsUk - poměrné přetvoření elementu roztažené výztuže pro meznou únosnost

            srcDescriptors = mprlElementData.GetPropertyDescriptors();
            dstDescriptor = new PropertyDescriptor();
            dstDescriptor.Name = ForceSMLanguage.Instance.GetTxt(TxtOther.EpsO);
            // Numeric values are stored as the double itself, boxed into Value, with the matching
            // "System.Double" type name.
            dstDescriptor.Value = matReinf.EpsUk;
            dstDescriptor.Type = typeof(double).ToString();
            srcDescriptors.Add(dstDescriptor);

            //FyK - vmezní mez kluzu výztuže

            srcDescriptors = mprlElementData.GetPropertyDescriptors();
            dstDescriptor = new PropertyDescriptor();
            dstDescriptor.Name = ForceSMLanguage.Instance.GetTxt(TxtOther.FyK);
            dstDescriptor.Value = matReinf.FyK;
            dstDescriptor.Type = typeof(double).ToString();
            srcDescriptors.Add(dstDescriptor);

            //FuK - minimální pevnost výztuže

            srcDescriptors = mprlElementData.GetPropertyDescriptors();
            dstDescriptor = new PropertyDescriptor();
            dstDescriptor.Name = ForceSMLanguage.Instance.GetTxt(TxtOther.FuK);
            dstDescriptor.Value = matReinf.FuK;
            dstDescriptor.Type = typeof(double).ToString();
            srcDescriptors.Add(dstDescriptor);

            //MaxAsPerMeter

            srcDescriptors = mprlElementData.GetPropertyDescriptors();
            dstDescriptor = new PropertyDescriptor();
            dstDescriptor.Name = ForceSMLanguage.Instance.GetTxt(TxtOther.MaximumReinforcementPerMeter);
            dstDescriptor.Value = matReinf.MaxAsPerMetre;
            dstDescriptor.Type = typeof(double).ToString();
            srcDescriptors.Add(dstDescriptor);

            //MinAs_T

            srcDescriptors = mprlElementData.GetPropertyDescriptors();
            dstDescriptor = new PropertyDescriptor();
            dstDescriptor.Name = ForceSMLanguage.Instance.GetTxt(TxtOther.MinimumReinforcementReinforcementBeam);
            dstDescriptor.Value = matReinf.MinAs_t;
            dstDescriptor.Type = typeof(double).ToString();
            srcDescriptors.Add(dstDescriptor);

            //CCQuSk - tvrzeni

            srcDescriptors = mprlElementData.GetPropertyDescriptors();
            dstDescriptor = new PropertyDescriptor();
            // The CC values below are stored as their ToString() text with type "System.String",
            // so a reader gets the textual form, not the original object.
            dstDescriptor.Name = ForceSMLanguage.Instance.GetTxt(TxtReinf.Hardening);
            dstDescriptor.Value = matReinf.CCQuSk.ToString();
            dstDescriptor.Type = typeof(string).ToString();
            srcDescriptors.Add(dstDescriptor);

            //CCFy - vlastni kriyka ocele

            srcDescriptors = mprlElementData.GetPropertyDescriptors();
            dstDescriptor = new PropertyDescriptor();
            dstDescriptor.Name = ForceSMLanguage.Instance.GetTxt(TxtReinf.MaterialCurve);
            dstDescriptor.Value = matReinf.CCFy.ToString();
            dstDescriptor.Type = typeof(string).ToString();
            srcDescriptors.Add(dstDescriptor);

            //CCQu - mezni kriyky ocele

            srcDescriptors = mprlElementData.GetPropertyDescriptors();
            dstDescriptor = new PropertyDescriptor();
            dstDescriptor.Name = ForceSMLanguage.Instance.GetTxt(TxtReinf.DesignCurve);
            dstDescriptor.Value = matReinf.CCQu.ToString();
            dstDescriptor.Type = typeof(string).ToString();
            srcDescriptors.Add(dstDescriptor);

            //CCCrowRatio - pomer obezdny/prumer pro vyzisteni f-q a d-pomer

            srcDescriptors = mprlElementData.GetPropertyDescriptors();
            dstDescriptor = new PropertyDescriptor();
            dstDescriptor.Name = ForceSMLanguage.Instance.GetTxt(TxtReinf.SizeRatioToEdgeRoundedArea);
            dstDescriptor.Value = matReinf.CCCrowRatio.ToString();
            dstDescriptor.Type = typeof(string).ToString();
            srcDescriptors.Add(dstDescriptor);

            //CCfqf - mezni kriyka stykove plochy

            srcDescriptors = mprlElementData.GetPropertyDescriptors();
            dstDescriptor = new PropertyDescriptor();
            dstDescriptor.Name = ForceSMLanguage.Instance.GetTxt(TxtReinf.ConcreteSteelBondRatio);
            dstDescriptor.Value = matReinf.CCfqf.ToString();
            dstDescriptor.Type = typeof(string).ToString();
            srcDescriptors.Add(dstDescriptor);

            // The record now holds the common data followed by eleven appended descriptors.
            return mprlElementData;
        }

        /// <summary>
        /// Builds the GFRP record the same way, with a shorter list: the standard, ultimate
        /// strength, strain and elastic modulus.
        /// </summary>
        private static MprlElementData ConvertMatReinforcementGFRP(IMatReinforcementGFRP matReinf)
        {
            var mprlElementData = new MprlElementData();

            // CountryCode.GFRP selects the GFRP variant of the common conversion, which again runs
            // before any descriptor is appended.
            MprlElementDataConverter.ConvertMatReinforcementCommon(mprlElementData, matReinf, CountryCode.GFRP);

            //Standard - norma

            var srcDescriptors = mprlElementData.GetPropertyDescriptors();
            var dstDescriptor = new PropertyDescriptor();
            dstDescriptor.Name = ForceSMLanguage.Instance.GetTxt(TxtOther.Standard);
            // The standard entry is built exactly as in the SIA converter, from the same
            // MaterialType value.
            dstDescriptor.Value = MaterialType.ReinforcingSteel.ToString();
            dstDescriptor.Type = typeof(string).ToString();
            srcDescriptors.Add(dstDescriptor);

            //Fu

            srcDescriptors = mprlElementData.GetPropertyDescriptors();
            dstDescriptor = new PropertyDescriptor();
            // This reuses the TxtOther.FuK label of the SIA converter, so both records show
            // ultimate strength under the same localized name.
            dstDescriptor.Name = ForceSMLanguage.Instance.GetTxt(TxtOther.FuK);
            dstDescriptor.Value = matReinf.FuK;
            dstDescriptor.Type = typeof(double).ToString();
            srcDescriptors.Add(dstDescriptor);

            //EpsO - poměrné přetvoření elementu roztažené výztuže pro meznou únosnost

            srcDescriptors = mprlElementData.GetPropertyDescriptors();
            dstDescriptor = new PropertyDescriptor();
            dstDescriptor.Name = ForceSMLanguage.Instance.GetTxt(TxtOther.EpsO);
            // EpsO is appended after FuK here, while the SIA converter appends its strain before
            // its strengths, so descriptor order differs between the two kinds.
            dstDescriptor.Value = matReinf.EpsO;
            dstDescriptor.Type = typeof(double).ToString();
            srcDescriptors.Add(dstDescriptor);

            //Ef - elasticity modul

            srcDescriptors = mprlElementData.GetPropertyDescriptors();
            dstDescriptor = new PropertyDescriptor();
            dstDescriptor.Name = ForceSMLanguage.Instance.GetTxt(TxtOther.EF);
            // The modulus comes from Ef and is stored as a double, like the other numeric values.
            dstDescriptor.Value = matReinf.Ef;
            dstDescriptor.Type = typeof(double).ToString();
            srcDescriptors.Add(dstDescriptor);

            // The record now holds the common data followed by four appended descriptors.
            return mprlElementData;
        }

        #endregion
    }
}
