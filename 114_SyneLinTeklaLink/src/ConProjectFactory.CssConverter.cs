/*
 * Turns a named profile and material into a cross-section, registers it in the project's
 * cross-section library, and returns a descriptor with a computed centre point. Convert resolves
 * the steel material first, then reads the profile from the library catalog and dispatches on its
 * type to one of the Convert*Profile helpers. When that type is unknown, it retries the name as a
 * parametric profile and dispatches again on the parametric type and sub-type. The parametric
 * helpers read catalog values by position, divide lengths by 1000 and convert angles from degrees
 * to radians, build an ICrossSection through CssFactory or CrossSectionCFGeneral, and write the
 * overall width and height back through ref arguments. Convert then builds a library item from the
 * section, stores it in project.CrossSection under the section Id, and uses the returned width and
 * height to place the centre of gravity.
 */
namespace SyneLin.TeklaLink
{
    using System;
    using System.Collections;
    using GALVENO.StructModel.Libraries.CrossSection;
    using GALVENO.StructModel.Libraries.CrossSection.ThinWall;
    using SyneLin.ConversionSupportUI;
    using Tekla.Structures.Catalogs;

    public partial class ConProjectFactory
    {
        private partial class CssConverter
        {
            /// <summary>
            /// Returns null, after logging, only when the material name cannot be resolved, and
            /// throws NotImplementedException, after logging, for any catalog or parametric type
            /// with no case below. Nothing is added to project.CrossSection until a section has
            /// been built, so an early exit leaves the project unchanged by this method.
            /// </summary>
            public static CssDescriptor Convert(
                CssFactory cssFactory,
                ConModeler.Data.ConDataContract project,
                MaterialProvider materialProvider,
                string strProfName,
                string strMatName,
                string cssFullName,
                MissingItemsReport report)
            {
                #region Tekla api converter
                // scale from Tekla to PrideZa = 1/1000 - results will be in [m]
                ICrossSection iCrossSection = null;

                // The branch that runs depends on ProfileItemType, which is read after this
                // Select, and not on Select's return value.
                LibraryProfileItem pi = new LibraryProfileItem();
                pi.Select(strProfName);

                // Resolving the material before any geometry means an unsupported material ends
                // the conversion with null, without building the parameter table or a section.
                MaterialDescriptor matDescriptor = materialProvider.GetSteelMaterial(strMatName, report);
                if (matDescriptor == null)
                {
                    ideaLogger.LogError("Unsupported material " + strMatName + ".");
                    return null;
                }
                // Collects the catalog parameters keyed by Property for the non-parametric
                // converters. Hashtable.Add throws ArgumentException if two parameters share a
                // Property. The parametric branch does not use this table and reads
                // paramProfileItem parameters by index instead.
                Hashtable ht = new Hashtable();
                foreach (ProfileItemParameter paramer in pi.aProfileItemParameters)
                {
                    ht.Add(paramer.Property, paramer.Value);
                }
                // Overall width and height in metres, filled by whichever converter runs and used
                // only for the centre of gravity at the end. A converter that leaves them unset
                // gives 0, which puts the centre exactly on the Left and Top bounds.
                double dWidth = 0;
                double dHeight = 0;

                switch (pi.ProfileItemType)
                {
                    // Each catalog type passes the parameter table ht to its converter, and each
                    // converter returns its section and bounds in the same way.
                    case ProfileItem.ProfileItemTypeEnum.PROFILE_I:
                        iCrossSection = ConvertIProfile(cssFactory, pi, matDescriptor, ht, ref dWidth, ref dHeight);
                        break;
                    case ProfileItem.ProfileItemTypeEnum.PROFILE_U:
                        iCrossSection = ConvertUProfile(cssFactory, pi, matDescriptor, ht, ref dWidth, ref dHeight);
                        break;
                    case ProfileItem.ProfileItemTypeEnum.PROFILE_P:
                        iCrossSection = ConvertPProfile(cssFactory, pi, matDescriptor, ht, ref dWidth, ref dHeight);
                        break;
                    case ProfileItem.ProfileItemTypeEnum.PROFILE_L:
                        iCrossSection = ConvertLProfile(cssFactory, pi, matDescriptor, ht, ref dWidth, ref dHeight);
                        break;

                    case ProfileItem.ProfileItemTypeEnum.PROFILE_CC:
                        iCrossSection = ConvertCCProfile(cssFactory, pi, matDescriptor, ht, ref dWidth, ref dHeight);
                        break;
                    case ProfileItem.ProfileItemTypeEnum.PROFILE_PD:
                        iCrossSection = ConvertPDProfile(cssFactory, pi, matDescriptor, ht, ref dWidth, ref dHeight);
                        break;
                    case ProfileItem.ProfileItemTypeEnum.PROFILE_PL:
                        iCrossSection = ConvertPLProfile(cssFactory, pi, matDescriptor, ht, ref dWidth, ref dHeight);
                        break;
                    case ProfileItem.ProfileItemTypeEnum.PROFILE_D:
                        iCrossSection = ConvertOProfile(cssFactory, pi, matDescriptor, ht, ref dWidth, ref dHeight);
                        break;

                    case ProfileItem.ProfileItemTypeEnum.PROFILE_UNKNOWN:
                        // Second lookup for names whose catalog type is unknown: the same name is
                        // selected as a parametric profile, and its type chooses the converter.
                        // The sub-type is forwarded only to converters whose signature accepts it,
                        // so the PD, D, PL, L and Z converters never see it.
                        ParametricProfileItem paramProfileItem = new ParametricProfileItem();

                        if (paramProfileItem.Select(strProfName))
                        {
                            ProfileItem.ProfileItemTypeEnum profItemType = paramProfileItem.ProfileItemType;
                            ProfileItem.ProfileItemSubTypeEnum profileItemSubType = paramProfileItem.ProfileItemSubType;

                            switch (profItemType)
                            {
                                case ProfileItem.ProfileItemTypeEnum.PROFILE_PD:
                                    iCrossSection = ConvertParamPDProfile(cssFactory, pi, matDescriptor, ref dWidth, ref dHeight, paramProfileItem);
                                    break;
                                case ProfileItem.ProfileItemTypeEnum.PROFILE_P:
                                    iCrossSection = ConvertParamPProfile(cssFactory, pi, matDescriptor, ref dWidth, ref dHeight, paramProfileItem, profileItemSubType);
                                    break;
                                case ProfileItem.ProfileItemTypeEnum.PROFILE_D:
                                    iCrossSection = ConvertParamOProfile(cssFactory, pi, matDescriptor, ref dWidth, ref dHeight, paramProfileItem);
                                    break;

                                case ProfileItem.ProfileItemTypeEnum.PROFILE_CC:
                                    iCrossSection = ConvertParamCCProfile(cssFactory, pi, matDescriptor, ref dWidth, ref dHeight, paramProfileItem, profileItemSubType);
                                    break;
                                case ProfileItem.ProfileItemTypeEnum.PROFILE_PL:
                                    iCrossSection = ConvertParamPLProfile(cssFactory, pi, matDescriptor, ref dWidth, ref dHeight, paramProfileItem);
                                    break;

                                case ProfileItem.ProfileItemTypeEnum.PROFILE_L:
                                    iCrossSection = ConvertParamLProfile(cssFactory, pi, matDescriptor, ref dWidth, ref dHeight, paramProfileItem);
                                    break;

                                case ProfileItem.ProfileItemTypeEnum.PROFILE_I:
                                    iCrossSection = ConvertParamIProfile(cssFactory, pi, matDescriptor, ref dWidth, ref dHeight, paramProfileItem, profileItemSubType);
                                    break;

                                // HK is the only converter that also receives the parametric type
                                // itself, alongside the sub-type.
                                case ProfileItem.ProfileItemTypeEnum.PROFILE_HK:
                                    iCrossSection = ConvertParamHKProfile(cssFactory, pi, matDescriptor, ref dWidth, ref dHeight, paramProfileItem, profItemType, profileItemSubType);
                                    break;
                                case ProfileItem.ProfileItemTypeEnum.PROFILE_ZZ:
                                    iCrossSection = ConvertParamZZProfile(cssFactory, pi, matDescriptor, ref dWidth, ref dHeight, paramProfileItem, profileItemSubType);
                                    break;
                                case ProfileItem.ProfileItemTypeEnum.PROFILE_CW:
                                    iCrossSection = ConvertParamCWProfile(cssFactory, pi, matDescriptor, ref dWidth, ref dHeight, paramProfileItem, profileItemSubType);
                                    break;
                                case ProfileItem.ProfileItemTypeEnum.PROFILE_CU:
                                    iCrossSection = ConvertParamCUProfile(cssFactory, pi, matDescriptor, ref dWidth, ref dHeight, paramProfileItem, profileItemSubType);
                                    break;
                                case ProfileItem.ProfileItemTypeEnum.PROFILE_EB:
                                    iCrossSection = ConvertParamEBProfile(cssFactory, pi, matDescriptor, ref dWidth, ref dHeight, paramProfileItem, profileItemSubType);
                                    break;
                                case ProfileItem.ProfileItemTypeEnum.PROFILE_EC:
                                    iCrossSection = ConvertParamECProfile(cssFactory, pi, matDescriptor, ref dWidth, ref dHeight, paramProfileItem, profileItemSubType);
                                    break;
                                case ProfileItem.ProfileItemTypeEnum.PROFILE_ED:
                                    iCrossSection = ConvertParamEDProfile(cssFactory, pi, matDescriptor, ref dWidth, ref dHeight, paramProfileItem, profileItemSubType);
                                    break;
                                case ProfileItem.ProfileItemTypeEnum.PROFILE_EW:
                                    iCrossSection = ConvertParamEWProfile(cssFactory, pi, matDescriptor, ref dWidth, ref dHeight, paramProfileItem, profileItemSubType);
                                    break;
                                case ProfileItem.ProfileItemTypeEnum.PROFILE_EE:
                                    iCrossSection = ConvertParamEEProfile(cssFactory, pi, matDescriptor, ref dWidth, ref dHeight, paramProfileItem, profileItemSubType);
                                    break;
                                case ProfileItem.ProfileItemTypeEnum.PROFILE_EF:
                                    iCrossSection = ConvertParamEFProfile(cssFactory, pi, matDescriptor, ref dWidth, ref dHeight, paramProfileItem, profileItemSubType);
                                    break;
                                case ProfileItem.ProfileItemTypeEnum.PROFILE_EZ:
                                    iCrossSection = ConvertParamEZProfile(cssFactory, pi, matDescriptor, ref dWidth, ref dHeight, paramProfileItem, profileItemSubType);
                                    break;
                                case ProfileItem.ProfileItemTypeEnum.PROFILE_Z:
                                    iCrossSection = ConvertParamZProfile(cssFactory, pi, matDescriptor, ref dWidth, ref dHeight, paramProfileItem);
                                    break;

                                // A parametric type with no case here is logged and thrown, and
                                // the message names the type rather than the profile.
                                default:
                                    var strErr = string.Format("Not supported parametric profile '{0}'", profItemType.ToString());
                                    ideaLogger.LogError(strErr);
                                    throw new NotImplementedException(strErr);
                            }
                        }
                        else
                        {
                            // Select returned false, so the name resolved neither to a known
                            // catalog type nor to a parametric profile. The message carries the
                            // profile name, because no type is available.
                            var strErr = string.Format("Not supported parametric profile '{0}'", strProfName);
                            ideaLogger.LogError(strErr);
                            throw new NotImplementedException(strErr);
                        }
                        break;
                    default:
                        // Any other catalog type, including enum members that simply have no case
                        // above, ends in a logged NotImplementedException.
                        var strErrUnsCsr = string.Format("Not supported css '{0}'", pi.ProfileItemType.ToString());
                        ideaLogger.LogError(strErrUnsCsr);
                        throw new NotImplementedException(strErrUnsCsr);
                }
                #endregion

                #region CSS lib item creation
                // Every path that reaches this point has assigned iCrossSection, because each
                // unmatched case throws. The library id is derived from the built section, and the
                // item factory creates the library item for that id.
                Guid libraryId = SyneLin.WsLibCssService.Lib.CssItemHelper.GetCssGUID(iCrossSection);
                var item = SyneLin.WsLibCssService.CssItemFactory.Create(libraryId);

                // Define supplies the InitData that UpdateCrossSection receives together with the
                // section and the material's IdeaId. Validate is then called on that same
                // InitData, so it must stay after UpdateCrossSection.
                WsLib.LibItemDefine def = item.Define();
                item.UpdateCrossSection(def.InitData, iCrossSection, matDescriptor.IdeaId, null);
                WsLib.ValidateResult res = item.Validate(def.InitData);

                // Overwrites the short name in the validated library data with the catalog profile
                // name, which is also the Name the parametric converters give the section.
                res.ResData.ShortName = pi.ProfileName;

                // Bundles the library id, the section's own Id and Name, and the validated library
                // data into one record, marked with the Section material type.
                var cssData = new WsLibCssService.CrossSectionData()
                {
                    LibraryId = libraryId,
                    Id = iCrossSection.Id,
                    Name = iCrossSection.Name,
                    LibData = res.ResData,
                    CssType = WsLibCssService.MaterialType.Section
                };
                // Registers the record under the section Id. The returned descriptor is keyed by
                // the same Id, which links the project entry and the descriptor.
                project.CrossSection.Add(iCrossSection.Id, cssData);

                CssDescriptor css = new CssDescriptor(iCrossSection.Id, iCrossSection);
                // Subtracting a negative half-extent adds it, so the centre is Left + dWidth/2 and
                // Top + dHeight/2. For example, Left = -0.15, Top = -0.1, dWidth = 0.3 and dHeight
                // = 0.2 give a centre of (0, 0).
                css.CenterOfGravity = new System.Windows.Vector(css.Bounds.Left - (-0.5 * dWidth), css.Bounds.Top - (-0.5 * dHeight));
                return css;

                #endregion
            }
            /// <summary>
            /// Builds a Section_CF_Z cross-section from the first three parametric values, read by
            /// position as height, flange and width, each divided by 1000 so that a value of 200
            /// becomes 0.2. Height and width go back through the ref arguments for Convert's
            /// centre-of-gravity step, and the section is named after the catalog profile.
            /// </summary>
            private static GALVENO.StructModel.Libraries.CrossSection.ICrossSection ConvertParamZProfile(CssFactory cssFactory, LibraryProfileItem profileItem, MaterialDescriptor matDescriptor, ref double dWidth, ref double dHeight, ParametricProfileItem paramProfileItem)
            {
                // Parameters are taken by position and cast with as, so the catalog must list at
                // least three ProfileItemParameter entries in this order. An entry of another type
                // becomes null and fails at its first .Value access.
                ProfileItemParameter profileItemParameter = paramProfileItem.aProfileItemParameters[0] as ProfileItemParameter;
                ProfileItemParameter profileItemParameter2 = paramProfileItem.aProfileItemParameters[1] as ProfileItemParameter;
                ProfileItemParameter profileItemParameter3 = paramProfileItem.aProfileItemParameters[2] as ProfileItemParameter;
                // h, b, t widths in SI units
                dHeight = profileItemParameter.Value * 0.001;
                double dTopFlange = profileItemParameter2.Value * 0.001;
                dWidth = profileItemParameter3.Value * 0.001;
                
                bool isClosed = false;
                // The one flange value is passed for both flange arguments, and isClosed is false,
                // so CreateCssCFZ builds an open section.
                ICrossSection iCrossSection = cssFactory.CreateCssCFZ(dWidth, dHeight, dTopFlange, dTopFlange, isClosed, matDescriptor.Material);
                iCrossSection.CrossSectionType = CrossSectionType.Section_CF_Z;
                iCrossSection.Name = profileItem.ProfileName;
                return iCrossSection;
            }
            /// <summary>
            /// Builds a Section_CF_General cross-section from nine positional parametric values.
            /// The single width is used as both top and bottom width, and the bottom flange value
            /// fills both bottom-flange arguments of CreateCenterline_EZ.
            /// </summary>
            private static GALVENO.StructModel.Libraries.CrossSection.ICrossSection ConvertParamEZProfile(CssFactory cssFactory, LibraryProfileItem profileItem, MaterialDescriptor matDescriptor, ref double dWidth, ref double dHeight, ParametricProfileItem paramProfileItem, ProfileItem.ProfileItemSubTypeEnum paramProfItemSubType)
            {
                // Needs at least nine ProfileItemParameter entries in this order. The EE and ED
                // converters read the same positions with the same meanings.
                ProfileItemParameter profileItemParameter = paramProfileItem.aProfileItemParameters[0] as ProfileItemParameter;
                ProfileItemParameter profileItemParameter2 = paramProfileItem.aProfileItemParameters[1] as ProfileItemParameter;
                ProfileItemParameter profileItemParameter3 = paramProfileItem.aProfileItemParameters[2] as ProfileItemParameter;
                ProfileItemParameter profileItemParameter4 = paramProfileItem.aProfileItemParameters[3] as ProfileItemParameter;
                ProfileItemParameter profileItemParameter5 = paramProfileItem.aProfileItemParameters[4] as ProfileItemParameter;
                ProfileItemParameter profileItemParameter6 = paramProfileItem.aProfileItemParameters[5] as ProfileItemParameter;
                ProfileItemParameter profileItemParameter7 = paramProfileItem.aProfileItemParameters[6] as ProfileItemParameter;
                ProfileItemParameter profileItemParameter8 = paramProfileItem.aProfileItemParameters[7] as ProfileItemParameter;
                ProfileItemParameter profileItemParameter9 = paramProfileItem.aProfileItemParameters[8] as ProfileItemParameter;
                // h, b, t widths in SI units
                dHeight = profileItemParameter.Value * 0.001;
                double dTopFlange = profileItemParameter2.Value * 0.001;
                double dBotFlange = profileItemParameter3.Value * 0.001;
                dWidth = profileItemParameter4.Value * 0.001;
                double wallThickness = profileItemParameter5.Value * 0.001;
                double toplipThickness = profileItemParameter6.Value * 0.001;
                double botLipLength = profileItemParameter7.Value * 0.001;
                double toplipLength = profileItemParameter8.Value * 0.001;
                // This is the only angle among the values: degrees are multiplied by π/180, so 90
                // becomes about 1.5708 radians. All the other values are lengths divided by 1000.
                double lipAngle = profileItemParameter9.Value * Math.PI / 180.0;
                
                var csx = CrossSectionCFGeneral.CreateCenterline_EZ(dHeight, /*width top*/dWidth, /*width bot*/dWidth,
                    dTopFlange, dBotFlange, dBotFlange,
                    botLipLength, wallThickness, toplipLength, toplipThickness, lipAngle);
                // CreateCssCFGeneral receives the centreline, the top flange value and the
                // constant 1e-3. The section type is then set explicitly on the returned object.
                ICrossSection iCrossSection = cssFactory.CreateCssCFGeneral(csx, dTopFlange, 1e-3, matDescriptor.Material);
                iCrossSection.CrossSectionType = CrossSectionType.Section_CF_General;
                iCrossSection.Name = profileItem.ProfileName;
                return iCrossSection;
            }
            /// <summary>
            /// Follows the EZ layout for height and flanges, but reads two separate widths and
            /// passes both to CreateCenterline_EF. The ref width written back is the larger of the
            /// two, and Convert uses that value for the centre of gravity.
            /// </summary>
            private static GALVENO.StructModel.Libraries.CrossSection.ICrossSection ConvertParamEFProfile(CssFactory cssFactory, LibraryProfileItem profileItem, MaterialDescriptor matDescriptor, ref double dWidth, ref double dHeight, ParametricProfileItem paramProfileItem, ProfileItem.ProfileItemSubTypeEnum paramProfItemSubType)
            {
                ProfileItemParameter profileItemParameter = paramProfileItem.aProfileItemParameters[0] as ProfileItemParameter;
                ProfileItemParameter profileItemParameter2 = paramProfileItem.aProfileItemParameters[1] as ProfileItemParameter;
                ProfileItemParameter profileItemParameter3 = paramProfileItem.aProfileItemParameters[2] as ProfileItemParameter;
                ProfileItemParameter profileItemParameter4 = paramProfileItem.aProfileItemParameters[3] as ProfileItemParameter;
                ProfileItemParameter profileItemParameter5 = paramProfileItem.aProfileItemParameters[4] as ProfileItemParameter;
                ProfileItemParameter profileItemParameter6 = paramProfileItem.aProfileItemParameters[5] as ProfileItemParameter;
                ProfileItemParameter profileItemParameter7 = paramProfileItem.aProfileItemParameters[6] as ProfileItemParameter;
                ProfileItemParameter profileItemParameter8 = paramProfileItem.aProfileItemParameters[7] as ProfileItemParameter;
                ProfileItemParameter profileItemParameter9 = paramProfileItem.aProfileItemParameters[8] as ProfileItemParameter;
                // h, b, t widths in SI units
                dHeight = profileItemParameter.Value * 0.001;
                double dTopFlange = profileItemParameter2.Value * 0.001;
                double dBotFlange = profileItemParameter3.Value * 0.001;
                double dWidth1 = profileItemParameter4.Value * 0.001;
                double dWidth2 = profileItemParameter5.Value * 0.001;
                double dTopLipWidth = profileItemParameter6.Value * 0.001;
                double dBotLipWidth = profileItemParameter7.Value * 0.001;
                double dTopLipLength = profileItemParameter8.Value * 0.001;
                double dBotLipAngle = profileItemParameter9.Value * Math.PI / 180.0;
                
                // Example: widths of 120 and 150 scale to 0.12 and 0.15, so dWidth becomes 0.15
                // and half of it, 0.075, is added to Left in Convert.
                dWidth = Math.Max(dWidth2, dWidth1);

                var csx = CrossSectionCFGeneral.CreateCenterline_EF(dHeight, dWidth1, dWidth2, 
                    dTopFlange, dBotFlange, dBotFlange, dTopLipLength, dTopLipWidth, dBotLipWidth, dBotLipAngle);
                // As in the other general converters, the top flange value and 1e-3 go to
                // CreateCssCFGeneral alongside the centreline.
                ICrossSection iCrossSection = cssFactory.CreateCssCFGeneral(csx, dTopFlange, 1e-3, matDescriptor.Material);
                iCrossSection.CrossSectionType = CrossSectionType.Section_CF_General;
                iCrossSection.Name = profileItem.ProfileName;
                return iCrossSection;
            }
            /// <summary>
            /// Reads the same nine positional values as the EZ converter, with one width for top
            /// and bottom and the bottom flange passed twice, but builds the centreline with
            /// CreateCenterline_EE.
            /// </summary>
            private static GALVENO.StructModel.Libraries.CrossSection.ICrossSection ConvertParamEEProfile(CssFactory cssFactory, LibraryProfileItem profileItem, MaterialDescriptor matDescriptor, ref double dWidth, ref double dHeight, ParametricProfileItem paramProfileItem, ProfileItem.ProfileItemSubTypeEnum paramProfItemSubType)
            {
                ProfileItemParameter profileItemParameter = paramProfileItem.aProfileItemParameters[0] as ProfileItemParameter;
                ProfileItemParameter profileItemParameter2 = paramProfileItem.aProfileItemParameters[1] as ProfileItemParameter;
                ProfileItemParameter profileItemParameter3 = paramProfileItem.aProfileItemParameters[2] as ProfileItemParameter;
                ProfileItemParameter profileItemParameter4 = paramProfileItem.aProfileItemParameters[3] as ProfileItemParameter;
                ProfileItemParameter profileItemParameter5 = paramProfileItem.aProfileItemParameters[4] as ProfileItemParameter;
                ProfileItemParameter profileItemParameter6 = paramProfileItem.aProfileItemParameters[5] as ProfileItemParameter;
                ProfileItemParameter profileItemParameter7 = paramProfileItem.aProfileItemParameters[6] as ProfileItemParameter;
                ProfileItemParameter profileItemParameter8 = paramProfileItem.aProfileItemParameters[7] as ProfileItemParameter;
                ProfileItemParameter profileItemParameter9 = paramProfileItem.aProfileItemParameters[8] as ProfileItemParameter;
                // h, b, t widths in SI units
                dHeight = profileItemParameter.Value * 0.001;
                double dTopFlange = profileItemParameter2.Value * 0.001;
                double dBotFlange = profileItemParameter3.Value * 0.001;
                dWidth = profileItemParameter4.Value * 0.001;
                double wallThickness = profileItemParameter5.Value * 0.001;
                double toplipThickness = profileItemParameter6.Value * 0.001;
                double botLipLength = profileItemParameter7.Value * 0.001;
                double toplipLength = profileItemParameter8.Value * 0.001;
                double lipAngle = profileItemParameter9.Value * Math.PI / 180.0;

                var csx = CrossSectionCFGeneral.CreateCenterline_EE(dHeight, dWidth, dWidth,
                    dTopFlange, dBotFlange, dBotFlange,
                    botLipLength, wallThickness, toplipLength, toplipThickness, lipAngle);
                ICrossSection iCrossSection = cssFactory.CreateCssCFGeneral(csx, dTopFlange, 1e-3, matDescriptor.Material);
                iCrossSection.CrossSectionType = CrossSectionType.Section_CF_General;
                iCrossSection.Name = profileItem.ProfileName;
                return iCrossSection;
            }
            /// <summary>
            /// Reads ten positional values, the first nine as lengths divided by 1000 and the tenth
            /// as an angle converted from degrees to radians, and builds the centreline with
            /// CreateCenterline_EW from two separate widths. The second value, held as the flange
            /// width, is what CreateCssCFGeneral receives as its flange argument.
            /// </summary>
            private static GALVENO.StructModel.Libraries.CrossSection.ICrossSection ConvertParamEWProfile(CssFactory cssFactory, LibraryProfileItem profileItem, MaterialDescriptor matDescriptor, ref double dWidth, ref double dHeight, ParametricProfileItem paramProfileItem, ProfileItem.ProfileItemSubTypeEnum paramProfItemSubType)
            {
                // Needs at least ten ProfileItemParameter entries in this order, one more than the
                // EZ, EF, EE and ED converters.
                ProfileItemParameter profileItemParameter = paramProfileItem.aProfileItemParameters[0] as ProfileItemParameter;
                ProfileItemParameter profileItemParameter2 = paramProfileItem.aProfileItemParameters[1] as ProfileItemParameter;
                ProfileItemParameter profileItemParameter3 = paramProfileItem.aProfileItemParameters[2] as ProfileItemParameter;
                ProfileItemParameter profileItemParameter4 = paramProfileItem.aProfileItemParameters[3] as ProfileItemParameter;
                ProfileItemParameter profileItemParameter5 = paramProfileItem.aProfileItemParameters[4] as ProfileItemParameter;
                ProfileItemParameter profileItemParameter6 = paramProfileItem.aProfileItemParameters[5] as ProfileItemParameter;
                ProfileItemParameter profileItemParameter7 = paramProfileItem.aProfileItemParameters[6] as ProfileItemParameter;
                ProfileItemParameter profileItemParameter8 = paramProfileItem.aProfileItemParameters[7] as ProfileItemParameter;
                ProfileItemParameter profileItemParameter9 = paramProfileItem.aProfileItemParameters[8] as ProfileItemParameter;
                ProfileItemParameter profileItemParameter10 = paramProfileItem.aProfileItemParameters[9] as ProfileItemParameter;
                // h, b, t widths in SI units
                dHeight = profileItemParameter.Value * 0.001;
                double dFlangeWidth = profileItemParameter2.Value * 0.001;
                double dBot1Flange = profileItemParameter3.Value * 0.001;
                double dWidth1 = profileItemParameter4.Value * 0.001;
                double dWidth2 = profileItemParameter5.Value * 0.001;
                double dBot2Flange = profileItemParameter6.Value * 0.001;
                double dTopLipWidth = profileItemParameter7.Value * 0.001;
                double dBotLipWidth = profileItemParameter8.Value * 0.001;
                double dTopLipLength = profileItemParameter9.Value * 0.001;
                double dBotLipAngle = profileItemParameter10.Value * Math.PI / 180.0;

                // With widths of 0.1 and 0.1 the result is 0.1. Otherwise the wider one sets the
                // half-width that Convert adds to the Left bound.
                dWidth = Math.Max(dWidth2, dWidth1);

                // The argument order here differs from the EF call: after the flanges come top lip
                // length, bottom lip width, the second bottom flange, top lip width and the angle.
                var csx = CrossSectionCFGeneral.CreateCenterline_EW(dHeight, dWidth1, dWidth2, 
                    dFlangeWidth, dBot1Flange, dBot1Flange, dTopLipLength, dBotLipWidth, dBot2Flange, dTopLipWidth, dBotLipAngle);
                ICrossSection iCrossSection = cssFactory.CreateCssCFGeneral(csx, dFlangeWidth, 1e-3, matDescriptor.Material);
                iCrossSection.CrossSectionType = CrossSectionType.Section_CF_General;
                iCrossSection.Name = profileItem.ProfileName; 
                return iCrossSection;
            }
            /// <summary>
            /// Reads nine positional values in the same layout as the EZ and EE converters and uses
            /// one width for both top and bottom. It builds the centreline with
            /// CreateCenterline_EW, giving top lip length, bottom lip length, wall thickness, top
            /// lip thickness and angle after the flanges.
            /// </summary>
            private static GALVENO.StructModel.Libraries.CrossSection.ICrossSection ConvertParamEDProfile(CssFactory cssFactory, LibraryProfileItem profileItem, MaterialDescriptor matDescriptor, ref double dWidth, ref double dHeight, ParametricProfileItem paramProfileItem, ProfileItem.ProfileItemSubTypeEnum paramProfItemSubType)
            {
                ProfileItemParameter profileItemParameter = paramProfileItem.aProfileItemParameters[0] as ProfileItemParameter;
                ProfileItemParameter profileItemParameter2 = paramProfileItem.aProfileItemParameters[1] as ProfileItemParameter;
                ProfileItemParameter profileItemParameter3 = paramProfileItem.aProfileItemParameters[2] as ProfileItemParameter;
                ProfileItemParameter profileItemParameter4 = paramProfileItem.aProfileItemParameters[3] as ProfileItemParameter;
                ProfileItemParameter profileItemParameter5 = paramProfileItem.aProfileItemParameters[4] as ProfileItemParameter;
                ProfileItemParameter profileItemParameter6 = paramProfileItem.aProfileItemParameters[5] as ProfileItemParameter;
                ProfileItemParameter profileItemParameter7 = paramProfileItem.aProfileItemParameters[6] as ProfileItemParameter;
                ProfileItemParameter profileItemParameter8 = paramProfileItem.aProfileItemParameters[7] as ProfileItemParameter;
                ProfileItemParameter profileItemParameter9 = paramProfileItem.aProfileItemParameters[8] as ProfileItemParameter;
                // h, b, t widths in SI units
                dHeight = profileItemParameter.Value * 0.001;
                double dTopFlange = profileItemParameter2.Value * 0.001;
                double dBotFlange = profileItemParameter3.Value * 0.001;
                dWidth = profileItemParameter4.Value * 0.001;
                double wallThickness = profileItemParameter5.Value * 0.001;
                double toplipThickness = profileItemParameter6.Value * 0.001;
                double botLipLength = profileItemParameter7.Value * 0.001;
                double toplipLength = profileItemParameter8.Value * 0.001;
                double lipAngle = profileItemParameter9.Value * Math.PI / 180.0;
                
                // Width is passed twice, as the inline markers show, so top and bottom widths are
                // equal. The ref dWidth therefore already matches the centreline width without any
                // Math.Max step.
                var csx = CrossSectionCFGeneral.CreateCenterline_EW(dHeight, /*width top*/dWidth, /*width bot*/dWidth,
                    dTopFlange, dBotFlange, dBotFlange,
                    toplipLength, botLipLength, wallThickness, toplipThickness, lipAngle);
                ICrossSection iCrossSection = cssFactory.CreateCssCFGeneral(csx, dTopFlange, 1e-3, matDescriptor.Material);
                iCrossSection.CrossSectionType = CrossSectionType.Section_CF_General;
                iCrossSection.Name = profileItem.ProfileName; 
                return iCrossSection;
            }
        }
    }
}
