/*
 * Copies cross-section data from a structural-model ICrossSection into an OpenModel
 * CrossSectionParameter. Three converters do the whole copy themselves, and a fourth hands the
 * work to ServiceHolder127. Each of the three first copies the code name and shape type, then
 * reads the first component of the source as the concrete shape class. It then stamps the target
 * with a fixed CrossSectionType and appends one double parameter per dimension, tagged by a GUID
 * from CrossSectionParameterTypeGuid. The methods share no state: the target passed in is changed
 * in place and nothing is returned.
 */
using System.Linq;
using CI.Geometry2D;
using GALVENO.StructModel.Libraries.CrossSection;
using SyneLin.OpenModel.CrossSection;
using Singletons;
using StructuralModelTools.Guids;

namespace StructuralModelTools.Creator
{
    public static partial class OpenModelCssFactory
    {
        /// <summary>
        /// Writes six dimensions of a hollow rectangle, appended in the order B, H, t2, tf2, t3,
        /// tf3. Nothing in this method removes earlier entries, so calling it twice on the same
        /// target appends all six again.
        /// </summary>
        public static void ConvertRectangle2DHollow(CrossSectionParameter ooObj1, ICrossSection smObj1)
        {
            ooObj1.SetCodeName(smObj1.GetCodeName());
            ooObj1.SetCrossSectionShapeType(smObj1.GetCrossSectionShapeType());
            // First() throws if the section has no components. The as cast yields null when the
            // first component is some other shape, and the later reads of smObj2 then throw a
            // NullReferenceException, so only sections whose first component is a
            // Rectangle2DHollow can be passed here.
            var smObj2 = smObj1.GetComponents().Select(x => x).First() as Rectangle2DHollow;
            ooObj1.SetCrossSectionType(CrossSectionType.Rectangle2DHollowType);

            #region Parameter B
            {
                // Each region is its own block, so the names parameter and dimension can be
                // declared again in the next one. The block builds a new double parameter, tags it
                // with the GUID that identifies the dimension, and appends it to the target's
                // parameter collection.
                var parameter = ooObj1.GetParameters();
                var dimension = Parameter.CreateParameterDouble();
                // B is tagged with HelCssFirstParamsGuid here, while the asymmetric chamfer
                // converter tags its B with HelCssParamBGuid, so the same dimension name maps to
                // different GUIDs depending on the shape.
                dimension.SetGuid(Parameter.CrossSectionParameterTypeGuid.HelCssFirstParamsGuid);
                dimension.SetValue(smObj2.B);
                parameter.Add(dimension);
            }
            #endregion

            #region Parameter H
            {
                var parameter = ooObj1.GetParameters();
                var dimension = Parameter.CreateParameterDouble();
                dimension.SetGuid(Parameter.CrossSectionParameterTypeGuid.HelCssNextParamsGuid);
                dimension.SetValue(smObj2.H);
                parameter.Add(dimension);
            }
            #endregion

            #region Parameter t2
            {
                var parameter = ooObj1.GetParameters();
                var dimension = Parameter.CreateParameterDouble();
                // Each value is taken straight from the same-named property of smObj2 without
                // conversion or checks, so zero or negative thicknesses pass through unchanged.
                dimension.SetGuid(Parameter.CrossSectionParameterTypeGuid.HelCssParamT2Guid);
                dimension.SetValue(smObj2.T2);
                parameter.Add(dimension);
            }
            #endregion

            #region Parameter tf2
            {
                var parameter = ooObj1.GetParameters();
                var dimension = Parameter.CreateParameterDouble();
                dimension.SetGuid(Parameter.CrossSectionParameterTypeGuid.HelCssParamTf2Guid);
                dimension.SetValue(smObj2.Tf2);
                parameter.Add(dimension);
            }
            #endregion

            #region Parameter t3
            {
                var parameter = ooObj1.GetParameters();
                var dimension = Parameter.CreateParameterDouble();
                dimension.SetGuid(Parameter.CrossSectionParameterTypeGuid.HelCssParamT3Guid);
                dimension.SetValue(smObj2.T3);
                parameter.Add(dimension);
            }
            #endregion

            #region Parameter tf3
            {
                var parameter = ooObj1.GetParameters();
                var dimension = Parameter.CreateParameterDouble();
                dimension.SetGuid(Parameter.CrossSectionParameterTypeGuid.HelCssParamTf3Guid);
                dimension.SetValue(smObj2.Tf3);
                parameter.Add(dimension);
            }
            #endregion
        }

        /// <summary>
        /// Sets only the code name itself and passes both the target and the source section to
        /// ServiceHolder127.Create. It does not write the shape type or cross-section type that the
        /// other converters in this class set directly.
        /// </summary>
        public static void ConvertBeamShapeIHaunchChamfer(CrossSectionParameter ooObj1, ICrossSection smObj1)
        {
            ooObj1.SetCodeName(smObj1.GetCodeName());
            ServiceHolder127.Create(ooObj1, smObj1);
        }

        /// <summary>
        /// Writes ten dimensions of a BeamShapeIHaunchChamferAssym in the order B, acha, tchf, Tw,
        /// Tcr, H, tf, acfu, tfu, B2. Six of these use GUIDs carrying the IHaCha suffix. B, H, tf
        /// and B2 use general GUIDs without that suffix.
        /// </summary>
        public static void ConvertBeamShapeIHaunchChamferAssym(CrossSectionParameter ooObj1, ICrossSection smObj1)
        {
            ooObj1.SetCodeName(smObj1.GetCodeName());
            ooObj1.SetCrossSectionShapeType(smObj1.GetCrossSectionShapeType());
            // The extraction is the same as in ConvertRectangle2DHollow. An empty component list
            // throws here, and a first component of another type throws at the first read of
            // smObj2.
            var smObj2 =
                smObj1.GetComponents().Select(x => x).First() as BeamShapeIHaunchChamferAssym;

            ooObj1.SetCrossSectionType(CrossSectionType.BeamShapeIChaAssCSSType);

            #region Parameter B
            {
                var parameter = ooObj1.GetParameters();
                var dimension = Parameter.CreateParameterDouble();
                dimension.SetGuid(Parameter.CrossSectionParameterTypeGuid.HelCssParamBGuid);
                dimension.SetValue(smObj2.B);
                parameter.Add(dimension);
            }
            #endregion

            #region Parameter acha
            {
                var parameter = ooObj1.GetParameters();
                var dimension = Parameter.CreateParameterDouble();
                dimension.SetGuid(Parameter.CrossSectionParameterTypeGuid.HelCssParamAchaIHaChaGuid);
                dimension.SetValue(smObj2.Acha);
                parameter.Add(dimension);
            }
            #endregion

            #region Parameter tchf
            {
                var parameter = ooObj1.GetParameters();
                var dimension = Parameter.CreateParameterDouble();
                dimension.SetGuid(Parameter.CrossSectionParameterTypeGuid.HelCssParamTCHFIHaChaGuid);
                dimension.SetValue(smObj2.Tchf);
                parameter.Add(dimension);
            }
            #endregion

            #region Parameter Tw
            {
                var parameter = ooObj1.GetParameters();
                var dimension = Parameter.CreateParameterDouble();
                dimension.SetGuid(Parameter.CrossSectionParameterTypeGuid.HelCssParamTwIHaChaGuid);
                dimension.SetValue(smObj2.Tw);
                parameter.Add(dimension);
            }
            #endregion

            #region Parameter Tcr
            {
                var parameter = ooObj1.GetParameters();
                var dimension = Parameter.CreateParameterDouble();
                dimension.SetGuid(Parameter.CrossSectionParameterTypeGuid.HelCssParamTcrIHaChaGuid);
                dimension.SetValue(smObj2.Tcr);
                parameter.Add(dimension);
            }
            #endregion

            #region Parameter H
            {
                // H is tagged with HelCssNextParamsGuid. The same GUID is used for H in
                // ConvertRectangle2DHollow and for B2 in ConvertBeamShapeRevU, so this GUID alone
                // does not say which dimension it holds without the cross-section type set above.
                var parameter = ooObj1.GetParameters();
                var dimension = Parameter.CreateParameterDouble();
                dimension.SetGuid(Parameter.CrossSectionParameterTypeGuid.HelCssNextParamsGuid);
                dimension.SetValue(smObj2.H);
                parameter.Add(dimension);
            }
            #endregion

            #region Parameter tf
            {
                var parameter = ooObj1.GetParameters();
                var dimension = Parameter.CreateParameterDouble();
                // tf is tagged with HelTfGuid, which lacks the HelCss prefix used by the other
                // tags in this method.
                dimension.SetGuid(Parameter.CrossSectionParameterTypeGuid.HelTfGuid);
                dimension.SetValue(smObj2.Tf);
                parameter.Add(dimension);
            }
            #endregion

            #region Parameter acfu
            {
                var parameter = ooObj1.GetParameters();
                var dimension = Parameter.CreateParameterDouble();
                dimension.SetGuid(Parameter.CrossSectionParameterTypeGuid.HelCssParamAcfuIHaChaGuid);
                dimension.SetValue(smObj2.Acfu);
                parameter.Add(dimension);
            }
            #endregion

            #region Parameter tfu
            {
                var parameter = ooObj1.GetParameters();
                var dimension = Parameter.CreateParameterDouble();
                dimension.SetGuid(Parameter.CrossSectionParameterTypeGuid.HelCssParamTfuIHaChaGuid);
                dimension.SetValue(smObj2.Tfu);
                parameter.Add(dimension);
            }
            #endregion

            #region Parameter B2
            {
                var parameter = ooObj1.GetParameters();
                var dimension = Parameter.CreateParameterDouble();
                dimension.SetGuid(Parameter.CrossSectionParameterTypeGuid.HelCssParamB2Guid);
                dimension.SetValue(smObj2.B2);
                parameter.Add(dimension);
            }
            #endregion
        }

        #region BeamShapeRevU
        /// <summary>
        /// Writes five dimensions of a BeamShapeRevU in the order B2, D, then the values of A,
        /// AflS1 and AflS2. Three of the tags, HelCssNextParamsGuid, HelCssParamT2Guid and
        /// HelCssParamTf3Guid, are the same GUIDs that ConvertRectangle2DHollow uses for H, t2 and
        /// tf3, so the cross-section type is what tells the two parameter sets apart.
        /// </summary>
        public static void ConvertBeamShapeRevU(CrossSectionParameter ooObj1, ICrossSection smObj1)
        {
            // Unlike ConvertBeamShapeIHaunchChamfer, this converter writes both the code name and
            // the shape type itself before reading the component.
            ooObj1.SetCodeName(smObj1.GetCodeName());
            ooObj1.SetCrossSectionShapeType(smObj1.GetCrossSectionShapeType());

            // An empty component list throws here. A first component that is not a BeamShapeRevU
            // leaves smObj2 null, and the first property read below then throws.
            var smObj2 =
                smObj1.GetComponents().Select(x => x).First() as BeamShapeRevU;

            // The type is set before any parameter is appended, so the target already carries
            // BeamShapeRevUCSSType by the time the first parameter is added.
            ooObj1.SetCrossSectionType(CrossSectionType.BeamShapeRevUCSSType);

            #region Parameter B2
            {
                var parameter = ooObj1.GetParameters();
                var dimension = Parameter.CreateParameterDouble();
                dimension.SetGuid(Parameter.CrossSectionParameterTypeGuid.HelCssNextParamsGuid);
                dimension.SetValue(smObj2.B2);
                parameter.Add(dimension);
            }
            #endregion

            #region Parameter D
            {
                var parameter = ooObj1.GetParameters();
                var dimension = Parameter.CreateParameterDouble();
                // D is the only dimension in this method with a tag that none of the other
                // converters in this class use.
                dimension.SetGuid(Parameter.CrossSectionParameterTypeGuid.HelDGuid);
                dimension.SetValue(smObj2.D);
                parameter.Add(dimension);
            }
            #endregion

            #region Parameter Tw
            {
                var parameter = ooObj1.GetParameters();
                var dimension = Parameter.CreateParameterDouble();
                dimension.SetGuid(Parameter.CrossSectionParameterTypeGuid.HelCssParamT2Guid);
                dimension.SetValue(smObj2.A);
                parameter.Add(dimension);
            }
            #endregion

            #region Parameter Afl1S
            {
                var parameter = ooObj1.GetParameters();
                var dimension = Parameter.CreateParameterDouble();
                dimension.SetGuid(Parameter.CrossSectionParameterTypeGuid.HelCssParamAflS1Guid);
                dimension.SetValue(smObj2.AflS1);
                parameter.Add(dimension);
            }
            #endregion

            #region Parameter Afl2S
            {
                var parameter = ooObj1.GetParameters();
                var dimension = Parameter.CreateParameterDouble();
                dimension.SetGuid(Parameter.CrossSectionParameterTypeGuid.HelCssParamTf3Guid);
                dimension.SetValue(smObj2.AflS2);
                parameter.Add(dimension);
            }
            #endregion
        }
        #endregion
    }
}
