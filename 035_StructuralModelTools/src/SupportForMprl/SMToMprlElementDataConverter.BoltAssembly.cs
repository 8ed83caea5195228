/*
 * Turns a bolt assembly into an MPRL element data record by copying the assembly's GUID and
 * appending captioned property descriptors to the record's root list. Each descriptor pairs a
 * value read from the assembly or its bolt grade with a type tag built by
 * DotNetType.GetDotNetTypeFor. The tag is string for the grade texts, double for the dimensions,
 * strengths and preload, and bool for the three flags. The order of the Add calls fixes the order
 * in which the properties appear in the root list.
 */
using System;
using System.Collections.Generic;
using GALVENO;
using CI.CrossSection;
using CI.CrossSection.Products;
using GALVENO.StructModel;
using GALVENO.StructModel.Libraries.Material;
using SyneLin.MprlModel.DataContract;
using SyneLin.MprlService;
using SyneLin.OpenModel;


namespace StructuralModelTools.SupportForMprl {
    public static partial class SMToMprlElementDataConverter {
        #region Convert- methods


        /// <summary>
        /// Builds the record in one pass and returns it. The bolt grade must implement
        /// IMatBoltGrade: otherwise the "as" cast yields null and reading CountryCode below throws
        /// a NullReferenceException before anything is returned.
        /// </summary>
        private static SyneLin.MprlModel.DataContract.MprlElementData ConvertBoltAssembly(BoltAssembly boltAssembly) {
            SyneLin.MprlModel.DataContract.MprlElementData mprlElementData = new SyneLin.MprlModel.DataContract.MprlElementData();
            // Only the Marking step uses this cast result; the Description and Subdescription
            // steps call GetBoltGrade and cast again.
            IMatBoltGrade boltGrade = boltAssembly.GetBoltGrade() as IMatBoltGrade;
            mprlElementData.Guid = boltAssembly.GUID;

            // ROOT
            List<PropertyDescriptor> rootPropertyList = mprlElementData.PropertyDescriptorList;

            // Marking
            PropertyDescriptor markingPropDesc = new PropertyDescriptor();
            markingPropDesc.Caption = "Marking";

            // The marking is not a text on the grade but the string form of the grade's country
            // code.
            CountryCode countryCode = boltGrade.CountryCode;
            markingPropDesc.Value = countryCode.ToString();
            markingPropDesc.Type = DotNetType.GetDotNetTypeFor(typeof(string));
            rootPropertyList.Add(markingPropDesc);

            // Description
            PropertyDescriptor descriptionPropDesc = new PropertyDescriptor();
            descriptionPropDesc.Caption = "Description";
            // The description text comes straight from the grade, while the subdescription below
            // is produced by ConvertBoltDescription from the same grade.
            descriptionPropDesc.Value = (boltAssembly.GetBoltGrade() as IMatBoltGrade).GetDescription();
            descriptionPropDesc.Type = DotNetType.GetDotNetTypeFor(typeof(string));
            rootPropertyList.Add(descriptionPropDesc);

            // Subdescription
            PropertyDescriptor subdescriptionPropDesc = new PropertyDescriptor();
            subdescriptionPropDesc.Caption = "Subdescription";
            // ConvertBoltDescription receives the grade rather than the assembly, so only grade
            // data can shape the subdescription.
            subdescriptionPropDesc.Value = ConvertBoltDescription((boltAssembly.GetBoltGrade() as IMatBoltGrade));
            subdescriptionPropDesc.Type = DotNetType.GetDotNetTypeFor(typeof(string));
            rootPropertyList.Add(subdescriptionPropDesc);

            // Diameter
            PropertyDescriptor diameter = new PropertyDescriptor();
            diameter.Caption = "Nominal diameter";
            // The diameter is the only numeric value computed by a helper of this class,
            // GetBoltDiameter, which takes the whole assembly; every other number is read directly
            // from an assembly getter.
            diameter.Value = GetBoltDiameter(boltAssembly);
            diameter.Type = DotNetType.GetDotNetTypeFor(typeof(double));
            rootPropertyList.Add(diameter);

            // AreaOfBoltShankAs
            PropertyDescriptor areaOfBoltShankAs = new PropertyDescriptor();
            areaOfBoltShankAs.Caption = "Area of bolt shank As";
            // The shank area and the tensile stress area of the thread are stored as separate
            // properties, so a reader can tell the full shank section from the threaded section.
            areaOfBoltShankAs.Value = boltAssembly.GetAreaOfBoltShankAs();
            areaOfBoltShankAs.Type = DotNetType.GetDotNetTypeFor(typeof(double));
            rootPropertyList.Add(areaOfBoltShankAs);

            // TensileStressAreaOfThreadAs
            PropertyDescriptor tensileStressAreaOfThreadAs = new PropertyDescriptor();
            tensileStressAreaOfThreadAs.Caption = "Tensile stress area of thread As";
            tensileStressAreaOfThreadAs.Value = boltAssembly.GetTensileStressAreaOfThreadAs();
            tensileStressAreaOfThreadAs.Type = DotNetType.GetDotNetTypeFor(typeof(double));
            rootPropertyList.Add(tensileStressAreaOfThreadAs);

            // YieldStrength
            PropertyDescriptor yieldStrength = new PropertyDescriptor();
            yieldStrength.Caption = "Yield strength";
            yieldStrength.Value = boltAssembly.GetYieldStrength();
            yieldStrength.Type = DotNetType.GetDotNetTypeFor(typeof(double));
            rootPropertyList.Add(yieldStrength);

            // UltimateStrength
            PropertyDescriptor ultimateStrength = new PropertyDescriptor();
            ultimateStrength.Caption = "Ultimate strength";
            ultimateStrength.Value = boltAssembly.GetUltimateStrength();
            ultimateStrength.Type = DotNetType.GetDotNetTypeFor(typeof(double));
            rootPropertyList.Add(ultimateStrength);

            // YieldStrengthForShear
            PropertyDescriptor yieldStrengthForShear = new PropertyDescriptor();
            yieldStrengthForShear.Caption = "Yield strength for shear";
            // The shear strengths are stored next to the plain yield and ultimate strengths, so a
            // reader gets both sets of values.
            yieldStrengthForShear.Value = boltAssembly.GetYieldStrengthForShear();
            yieldStrengthForShear.Type = DotNetType.GetDotNetTypeFor(typeof(double));
            rootPropertyList.Add(yieldStrengthForShear);

            // UltimateStrengthForShear
            PropertyDescriptor ultimateStrengthForShear = new PropertyDescriptor();
            ultimateStrengthForShear.Caption = "Ultimate strength for shear";
            ultimateStrengthForShear.Value = boltAssembly.GetUltimateStrengthForShear();
            ultimateStrengthForShear.Type = DotNetType.GetDotNetTypeFor(typeof(double));
            rootPropertyList.Add(ultimateStrengthForShear);

            // Longitudinal tensile stress
            PropertyDescriptor longitudinalTensileStressProp = new PropertyDescriptor();
            longitudinalTensileStressProp.Caption = "Longitudinal tensile stress (welded)";
            // This value pairs with the two "Use longitudinal stress" flags further down, which
            // are stored as separate bool properties.
            longitudinalTensileStressProp.Value = boltAssembly.GetLongitudinalTensileStress();
            longitudinalTensileStressProp.Type = DotNetType.GetDotNetTypeFor(typeof(double));
            rootPropertyList.Add(longitudinalTensileStressProp);

            // class : Preload
            PropertyDescriptor preLoadForceProp = new PropertyDescriptor();
            preLoadForceProp.Caption = "Preload";
            preLoadForceProp.Value = boltAssembly.GetPreLoadForce();
            preLoadForceProp.Type = DotNetType.GetDotNetTypeFor(typeof(double));
            rootPropertyList.Add(preLoadForceProp);

            // class : HasBushing
            PropertyDescriptor hasBushing = new PropertyDescriptor();
            // Unlike the other captions, this one is the bare identifier without spaces, so any
            // reader that looks properties up by caption must use exactly "HasBushing".
            hasBushing.Caption = "HasBushing";
            hasBushing.Value = boltAssembly.GetHasBushing();
            hasBushing.Type = DotNetType.GetDotNetTypeFor(typeof(bool));
            rootPropertyList.Add(hasBushing);

            // class : UseLongitudinalStressForShear
            PropertyDescriptor useLongitudinalStressForShear = new PropertyDescriptor();
            useLongitudinalStressForShear.Caption = "Use longitudinal stress for shear";
            useLongitudinalStressForShear.Value = boltAssembly.GetUseLongitudinalStressForShear();
            useLongitudinalStressForShear.Type = DotNetType.GetDotNetTypeFor(typeof(bool));
            rootPropertyList.Add(useLongitudinalStressForShear);

            // class : UseLongitudinalStressForTension
            PropertyDescriptor useLongitudinalStressForTension = new PropertyDescriptor();
            // The tension flag is the last descriptor added, so it ends the root list that this
            // method builds.
            useLongitudinalStressForTension.Caption = "Use longitudinal stress for tension";
            useLongitudinalStressForTension.Value = boltAssembly.GetUseLongitudinalStressForTension();
            useLongitudinalStressForTension.Type = DotNetType.GetDotNetTypeFor(typeof(bool));
            rootPropertyList.Add(useLongitudinalStressForTension);

            // By this point the record holds the GUID and the 15 descriptors appended above, in
            // the order they were added.
            return mprlElementData;
        }

        #endregion Convert methods
    }
}
