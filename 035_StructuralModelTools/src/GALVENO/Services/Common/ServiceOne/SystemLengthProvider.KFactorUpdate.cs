/*
 * Reads and writes per-section buckling data for one system length. UpdateKFactor picks a section
 * part of sl and, by buckling direction, reads the stored factors, lengths and Mcr values from
 * that section and reports them through ref parameters. For manual input types, the caller's
 * sysLength is first written into the section and then reported back, so those ref arguments act
 * as both input and output. A closing switch on the input type settles kk, kk2 and sysLength. For
 * manual-constant input on the Vz and Vy axes, it also calls UpdateKFactorLengthSTeel and stores
 * the resulting factor on the section.
 */
using CI.DataModel.Common;
using CI.Geometry3D;
using GALVENO.StructModel.Structure;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Connectivity;
using SyneLin.OpenModel.CrossSection;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Loading;
using SyneLin.OpenModel.Material;
using SyneLin.OpenModel.Model;
using SyneLin.OpenModel.Results;
using OpenModelHelper.Elements1D;
using OpenModelHelper.Loading;
using System;
using System.Linq;
using Plane = CI.Geometry3D.Plane;
using Point3D = CI.Geometry3D.Point3D;

namespace GALVENO.Services.Common.ServiceOne
{
    #region ops
    /// <summary>
    /// ISystemLengthProvider
    /// </summary>
    public partial class SystemLengthProvider : ISystemLengthProvider
    {

        /// <summary>
        /// The outputs are kk, kk2, sysLength, mcr, console and both input-type refs, and sysLength
        /// is also read as the manual length to store. Any ref that the taken branch does not touch
        /// keeps the caller's value; for example, mcr is written only by the Torsional,
        /// TorsionalFlexural and Local_Plane branches, and console only by the two Additional
        /// branches.
        /// </summary>
        protected void UpdateKFactor(ISystemLength1D sl, int partPos, IMember1D Beam, double Position, BucklingDirection dir,
                                IMember1D BegID, double BegPos, IMember1D EndID, double EndPos, ref TypeOfInputBuckling typeOfInputBuckling,
            ref double kk, ref double kk2, ref double sysLength, ref double mcr, ref bool console, ref TypeOfInputBuckling typeOfInputBucklingMcr)
        {            
            // k and k2 are local factors merged into kk and kk2 by the final switch. k2 stays 0
            // unless the Torsional, TorsionalFlexural or Local_Plane branch sets it.
            double k = 0;
            double k2 = 0;
            double sLength = 0;
            // Only the Vz and Vy branches set this flag, and it gates the ManualConstant handling
            // in the final switch that calls UpdateKFactorLengthSTeel.
            bool calculatedManual = false;
            // The requested position is passed together with the index of the last section part,
            // and every later GetSections1D()[partPos] lookup uses the returned index.
            partPos = MemberHelper.GetPartPos(partPos, sl.GetSection().GetSections1D().Count() - 1);
                switch (dir)
                {
                    case BucklingDirection.ByMember_About_Vz:
                        #region
                        // The input type is read from sl rather than taken from the caller, so the
                        // incoming typeOfInputBuckling is overwritten here. Every direction branch
                        // does the same except the two Additional ones.
                        typeOfInputBuckling = sl.GetKyyTypeOfInput();
                        k = ElementOperations.GetKyy(sl.GetSection().GetSections1D()[partPos]);
                        sLength = ElementOperations.GetBucklingLength_Fi_Zy(sl.GetSection().GetSections1D()[partPos]);
                        calculatedManual = true;
                        // When the section already holds a calculated Kyy, its stored factor and
                        // length are returned at once and the final switch is skipped. For Length
                        // input the factor is reported as 1, while kk2 and mcr keep what was
                        // passed in.
                        if (MemberOperations.IsKyyCalculated(sl.GetSection().GetSections1D()[partPos]))
                        {
                            switch (typeOfInputBuckling)
                            {
                                case TypeOfInputBuckling.Length:
                                    k = 1;
                                    break;
                            }
                            kk = k;
                            sysLength = sLength;
                            return;
                        }
                        else
                        {
                            // Otherwise, manual input pushes the caller's sysLength into the
                            // section, and Kyy is flagged active on the section whatever the input
                            // type.
                            switch (typeOfInputBuckling)
                            {
                                case TypeOfInputBuckling.ManualConstant:
                                case TypeOfInputBuckling.ManualParts:
                                    ElementOperations.SetBucklingLength_Fi_Zy(sl.GetSection().GetSections1D()[partPos], sysLength);
                                    sLength = sysLength;
                                    break;
                            }
                            MemberOperations.SetKyy_active(sl.GetSection().GetSections1D()[partPos], true);
                        }
                        #endregion
                        break;
                    case BucklingDirection.ByMember_About_Vy:
                        #region
                        // Mirrors the Vz branch, using Kzz and the Fi_Zz buckling length instead.
                        typeOfInputBuckling = sl.GetKzzTypeOfInput();
                        k = ElementOperations.GetKzz(sl.GetSection().GetSections1D()[partPos]);
                        sLength = ElementOperations.GetBucklingLength_Fi_Zz(sl.GetSection().GetSections1D()[partPos]);
                        calculatedManual = true;
                        if (MemberOperations.IsKzzCalculated(sl.GetSection().GetSections1D()[partPos]))
                        {
                            switch (typeOfInputBuckling)
                            {
                                case TypeOfInputBuckling.Length:
                                    k = 1;
                                    break;
                            }
                            kk = k;
                            sysLength = sLength;
                            return;
                        }
                        else
                        {
                            switch (typeOfInputBuckling)
                            {
                                case TypeOfInputBuckling.ManualConstant:
                                case TypeOfInputBuckling.ManualParts:
                                    ElementOperations.SetBucklingLength_Fi_Zz(sl.GetSection().GetSections1D()[partPos], sysLength);
                                    sLength = sysLength;
                                    break;
                            }
                            MemberOperations.SetKzz_active(sl.GetSection().GetSections1D()[partPos], true);
                        }
                        #endregion
                        break;
                    case BucklingDirection.ByMember_About_Vw:
                        #region
                        // Warping uses the sag length as its system length. Manual input stores
                        // the caller's length first, and the reported value is then re-read from
                        // the section, so sysLength comes back as whatever the section holds.
                        typeOfInputBuckling = sl.GetKwTypeOfInput();
                        k = ElementOperations.GetBucklingLengthWarping(sl.GetSection().GetSections1D()[partPos]);
                        switch (typeOfInputBuckling)
                        {
                            case TypeOfInputBuckling.ManualConstant:
                            case TypeOfInputBuckling.ManualParts:
                                ElementOperations.SetSagLength(sl.GetSection().GetSections1D()[partPos], sysLength);
                                sLength = sysLength;
                                break;
                        }
                        // ManualConstant and Length both fix the factor at 1. With ManualParts,
                        // the warping value read above stays in k and kk is left for the final
                        // switch.
                        switch (typeOfInputBuckling)
                        {
                            case TypeOfInputBuckling.ManualConstant:
                            case TypeOfInputBuckling.Length:
                                k = 1;
                                kk = 1;
                                break;
                        }
                        sLength = ElementOperations.GetSagLength(sl.GetSection().GetSections1D()[partPos]);
                        sysLength = sLength;
                        #endregion
                        break;
                    case BucklingDirection.Torsional:
                        #region
                        // Both factors are read into the locals and also straight into kk and kk2.
                        // Input types other than ManualConstant, ManualParts and Length therefore
                        // still report the section's values.
                        k = ElementOperations.GetBuckLengthAgainstTorsion(sl.GetSection().GetSections1D()[partPos]);
                        k2 = ElementOperations.GetBuckLengthInertialTorsion(sl.GetSection().GetSections1D()[partPos]);
                        kk = ElementOperations.GetBuckLengthAgainstTorsion(sl.GetSection().GetSections1D()[partPos]);
                        kk2 = ElementOperations.GetBuckLengthInertialTorsion(sl.GetSection().GetSections1D()[partPos]);
                        mcr = ElementOperations.GetHalfWaveLengthMcr(sl.GetSection().GetSections1D()[partPos]);

                        typeOfInputBuckling = sl.GetKminTypeOfInput();
                        // This branch reads no separate Mcr input setting, so the Mcr type copies
                        // the main one.
                        typeOfInputBucklingMcr = typeOfInputBuckling;

                        // Manual input writes the caller's length as the half-wave length, which
                        // is read back below.
                        switch (typeOfInputBuckling)
                        {
                            case TypeOfInputBuckling.ManualConstant:
                            case TypeOfInputBuckling.ManualParts:
                                ElementOperations.SetHalfWaveLength(sl.GetSection().GetSections1D()[partPos], sysLength);
                                sLength = sysLength;
                                break;
                        }
                        // ManualConstant resets all four factors to 1. Because calculatedManual is
                        // false here, the final switch leaves them at 1.
                        if (typeOfInputBuckling == TypeOfInputBuckling.ManualConstant)
                        {
                            k = 1;
                            k2 = 1;
                            kk = 1;
                            kk2 = 1;
                        }
                        sLength = ElementOperations.GetHalfWaveLength(sl.GetSection().GetSections1D()[partPos]);
                        sysLength = sLength;
                        #endregion
                        break;
                    case BucklingDirection.TorsionalFlexural:
                        #region
                        k = ElementOperations.GetBuckLengthTft(sl.GetSection().GetSections1D()[partPos]);
                        k2 = ElementOperations.GetBuckLengthTft_tors(sl.GetSection().GetSections1D()[partPos]);
                        kk = ElementOperations.GetBuckLengthTft(sl.GetSection().GetSections1D()[partPos]);
                        kk2 = ElementOperations.GetBuckLengthTft_tors(sl.GetSection().GetSections1D()[partPos]);
                        // Unlike the Torsional branch, the Mcr input type has its own setting on
                        // sl.
                        typeOfInputBucklingMcr = sl.GetKtftMcrTypeOfInput();
                        typeOfInputBuckling = sl.GetKtftTypeOfInput();
                        switch (typeOfInputBuckling)
                        {
                            case TypeOfInputBuckling.ManualConstant:
                            case TypeOfInputBuckling.ManualParts:
                                ElementOperations.SetBucklingLength_Tft(sl.GetSection().GetSections1D()[partPos], sysLength);
                                sLength = sysLength;
                                break;
                        }
                        if (typeOfInputBuckling == TypeOfInputBuckling.ManualConstant)
                        {
                            k = 1;
                            k2 = 1;
                            kk = 1;
                            kk2 = 1;
                        }
                        sLength = ElementOperations.GetBucklingLength_Tft(sl.GetSection().GetSections1D()[partPos]);
                        sysLength = sLength;
                        // mcr is read after the length write here, whereas the Local_Plane branch
                        // reads it before.
                        mcr = ElementOperations.GetMcr_Tft(sl.GetSection().GetSections1D()[partPos]);
                        #endregion
                        break;
                    case BucklingDirection.ByMember_About_Local_Plane:
                        #region
                        k = ElementOperations.GetBucklingLength_1D_Pl(sl.GetSection().GetSections1D()[partPos]);
                        k2 = ElementOperations.GetBucklingLength_1D_Pl_tors(sl.GetSection().GetSections1D()[partPos]);
                        kk = ElementOperations.GetBucklingLength_1D_Pl(sl.GetSection().GetSections1D()[partPos]);
                        kk2 = ElementOperations.GetBucklingLength_1D_Pl_tors(sl.GetSection().GetSections1D()[partPos]);
                        mcr = ElementOperations.GetMcr_Pl(sl.GetSection().GetSections1D()[partPos]);
                        // The Mcr type comes from the Kvz setting and the main type from the Kvy
                        // setting.
                        typeOfInputBucklingMcr = sl.GetKvzTypeOfInput();
                        typeOfInputBuckling = sl.GetKvyTypeOfInput();
                        switch (typeOfInputBuckling)
                        {
                            case TypeOfInputBuckling.ManualConstant:
                            case TypeOfInputBuckling.ManualParts:
                                ElementOperations.SetBucklingLength_Pl(sl.GetSection().GetSections1D()[partPos], sysLength);
                                sLength = sysLength;
                                break;
                        }
                        if (typeOfInputBuckling == TypeOfInputBuckling.ManualConstant)
                        {
                            k = 1;
                            k2 = 1;
                            kk = 1;
                            kk2 = 1;
                        }
                        sLength = ElementOperations.GetBucklingLength_Pl(sl.GetSection().GetSections1D()[partPos]);
                        sysLength = sLength;
                        #endregion
                        break;
                    case BucklingDirection.Additional_About_Local_Plane:
                        #region
                        // Neither Additional branch reads an input type, so the final switch acts
                        // on the value the caller passed in; k is 1 and the caller's length passes
                        // through unchanged. For example, incoming Length gives kk = 1, kk2 = 1
                        // and sysLength as given, while incoming ManualParts gives kk = 1 and kk2
                        // = 0 because k2 was never set.
                        k = 1;
                        sLength = sysLength;
                        // Only this ref is changed by the branch itself; the console flag comes
                        // from the section.
                        console = MemberOperations.GetIsConsole(sl.GetSection().GetSections1D()[partPos]);
                        #endregion
                        break;
                    case BucklingDirection.Additional_Torsional:
                        #region
                        k = 1;
                        sLength = sysLength;
                        // The torsional variant takes its console flag from a separate section
                        // query.
                        console = MemberOperations.GetIsConsoleTorsional(sl.GetSection().GetSections1D()[partPos]);
                        #endregion
                        break;
                }
                // This final switch fills kk, kk2 and sysLength for the manual and length types.
                // Any other type leaves them as the direction branch set them.
                switch (typeOfInputBuckling)
                {
                    case TypeOfInputBuckling.ManualConstant:
                        // Only the Vz and Vy branches reach this point with calculatedManual set.
                        // The section's factor k and stored length become the starting kk and
                        // sysLength. UpdateKFactorLengthSTeel receives kk by ref, along with the
                        // begin and end members and positions, and the resulting kk is saved as
                        // the matching lcr value on the section.
                        if (calculatedManual)
                        {
                            kk = k;
                            sysLength = sLength;
                            UpdateKFactorLengthSTeel(sl, dir, partPos, BegID,BegPos,EndID,EndPos ,ref kk, sysLength);
                            switch (dir)
                            {
                                case BucklingDirection.ByMember_About_Vz:
                                    MemberOperations.Set_1D_lcrz(sl.GetSection().GetSections1D()[partPos], kk);
                                    break;
                                case BucklingDirection.ByMember_About_Vy:
                                    MemberOperations.Set_1D_lcry(sl.GetSection().GetSections1D()[partPos], kk);
                                    break;
                                case BucklingDirection.TorsionalFlexural:
                                    MemberOperations.Set_1D_lcrTft(sl.GetSection().GetSections1D()[partPos], kk);
                                    MemberOperations.Set_1D_lcrTft_tors(sl.GetSection().GetSections1D()[partPos], kk2);
                                    break;
                                case BucklingDirection.ByMember_About_Local_Plane:
                                    MemberOperations.Set_1D_lcrv(sl.GetSection().GetSections1D()[partPos], kk);
                                    MemberOperations.Set_1D_lcrv_tors(sl.GetSection().GetSections1D()[partPos], kk2);
                                    break;
                            }
                            // Returning here keeps the outcome of UpdateKFactorLengthSTeel. For
                            // any other direction, ManualConstant breaks out with the values its
                            // branch set.
                            return;
                        }
                        break;
                    // ManualParts reports the section's own factors. In the Vz, Vy and Vw branches
                    // k2 is still 0, so kk2 becomes 0 there.
                    case TypeOfInputBuckling.ManualParts:
                        kk = k;
                        kk2 = k2;
                        sysLength = sLength;
                        break;
                    
                    // Length input reports both factors as 1, so only the length carries
                    // information; sysLength is the value the branch read or passed through.
                    case TypeOfInputBuckling.Length:
                        kk = 1;
                        kk2 = 1;
                        sysLength = sLength;
                        break;
                }
        }
}

#endregion
}
