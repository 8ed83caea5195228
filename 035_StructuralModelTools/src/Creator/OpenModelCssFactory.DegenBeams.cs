/*
 * Fills an OpenModel cross-section parameter object from a structural-model cross-section for
 * three degenerate beam shapes, with one public static method per shape. Each method first copies
 * the localized name and the material through OpenModelCssConvertBasicProperties.ConvertTo. It
 * then reads the first component of the source as the matching CI.Geometry2D shape, sets the
 * target's CrossSectionType and appends one named ParameterDouble per geometric property. The
 * target is changed in place and nothing is returned, so the caller must create the
 * CrossSectionParameter beforehand with a non-null Parameters list. Entries are appended and never
 * replaced, so converting the same target twice leaves duplicate parameters.
 */
using GALVENO.StructModel;
using System.Collections.Generic;
using System.Linq;
using GALVENO.StructModel.Libraries.DataModel;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using CI.DataModel.FEM;
using GALVENO.StructModel.Interfaces.CrossSection;


namespace StructuralModelTools.Creator
{
    public static partial class OpenModelCssFactory
    {
        /// <summary>
        /// Appends nine parameters for the Irev Add shape, in this order: B2, B1, H2, B4, B5, H3,
        /// H4, H5, DistributionRatio. smObj1 must have at least one component. An empty Components
        /// sequence makes First() throw InvalidOperationException. If the first component is not a
        /// BeamShapeIrevDegenAdd, geometryObj is null and the first property read throws
        /// NullReferenceException.
        /// </summary>
        public static void ConvertBeamShapeIrevDegenAdd(
            SyneLin.OpenModel.CrossSection.CrossSectionParameter ooObj1,
            GALVENO.StructModel.Libraries.CrossSection.ICrossSection smObj1
            )
        {
            // Basic properties are written first: the localized name and then the material.
            // SMCrossSectionConverter converts each one, and a separate ConvertTo call writes it
            // onto ooObj1.
            OpenModelCssConvertBasicProperties.ConvertTo(ooObj1, SMCrossSectionConverter.ConvertFromLocalizedString(smObj1.LocalizedName));
            OpenModelCssConvertBasicProperties.ConvertTo(ooObj1, SMCrossSectionConverter.ConvertFromMaterial(smObj1));
            // The as cast returns null instead of throwing when the component is another shape, so
            // a mismatch surfaces at the first geometryObj read rather than here. Only the first
            // component is read, and any further components are ignored.
            var geometryObj = (smObj1.Components.First() as CI.Geometry2D.BeamShapeIrevDegenAdd);
            // The type tag is set explicitly so the target states which shape its parameter list
            // describes; it is kept in step with the cast type on the previous line.
            ooObj1.CrossSectionType = SyneLin.OpenModel.CrossSection.CrossSectionType.BeamShapeIrevDegenAdd;

            // Each block fetches the same ooObj1.Parameters list reference, so every Add writes
            // straight into the target; the separate local names do not create separate lists.
            // Each parameter name comes from Localizer.GetLocalizedString with a numeric id,
            // resolved at call time. The value is copied from the geometry property unchanged,
            // with no scaling or conversion.
            List<SyneLin.OpenModel.CrossSection.Parameter> listAParameter10 = ooObj1.Parameters;
            SyneLin.OpenModel.CrossSection.ParameterDouble parameterDouble17 = new SyneLin.OpenModel.CrossSection.ParameterDouble();
            parameterDouble17.Name = GALVENO.StructModel.Tools.Localizer.GetLocalizedString(45661);
            parameterDouble17.Value = geometryObj.B2;
            listAParameter10.Add(parameterDouble17);

            List<SyneLin.OpenModel.CrossSection.Parameter> listAParameter11 = ooObj1.Parameters;
            SyneLin.OpenModel.CrossSection.ParameterDouble parameterDouble18 = new SyneLin.OpenModel.CrossSection.ParameterDouble();
            parameterDouble18.Name = GALVENO.StructModel.Tools.Localizer.GetLocalizedString(45124);
            parameterDouble18.Value = geometryObj.B1;
            listAParameter11.Add(parameterDouble18);

            List<SyneLin.OpenModel.CrossSection.Parameter> listAParameter12 = ooObj1.Parameters;
            SyneLin.OpenModel.CrossSection.ParameterDouble parameterDouble19 = new SyneLin.OpenModel.CrossSection.ParameterDouble();
            parameterDouble19.Name = GALVENO.StructModel.Tools.Localizer.GetLocalizedString(45668);
            parameterDouble19.Value = geometryObj.H2;
            listAParameter12.Add(parameterDouble19);

            List<SyneLin.OpenModel.CrossSection.Parameter> listAParameter13 = ooObj1.Parameters;
            SyneLin.OpenModel.CrossSection.ParameterDouble parameterDouble20 = new SyneLin.OpenModel.CrossSection.ParameterDouble();
            parameterDouble20.Name = GALVENO.StructModel.Tools.Localizer.GetLocalizedString(45675);
            parameterDouble20.Value = geometryObj.B4;
            listAParameter13.Add(parameterDouble20);

            List<SyneLin.OpenModel.CrossSection.Parameter> listAParameter14 = ooObj1.Parameters;
            SyneLin.OpenModel.CrossSection.ParameterDouble parameterDouble21 = new SyneLin.OpenModel.CrossSection.ParameterDouble();
            parameterDouble21.Name = GALVENO.StructModel.Tools.Localizer.GetLocalizedString(45599);
            parameterDouble21.Value = geometryObj.B5;
            listAParameter14.Add(parameterDouble21);

            List<SyneLin.OpenModel.CrossSection.Parameter> listAParameter15 = ooObj1.Parameters;
            SyneLin.OpenModel.CrossSection.ParameterDouble parameterDouble22 = new SyneLin.OpenModel.CrossSection.ParameterDouble();
            parameterDouble22.Name = GALVENO.StructModel.Tools.Localizer.GetLocalizedString(45684);
            parameterDouble22.Value = geometryObj.H3;
            listAParameter15.Add(parameterDouble22);

            List<SyneLin.OpenModel.CrossSection.Parameter> listAParameter16 = ooObj1.Parameters;
            SyneLin.OpenModel.CrossSection.ParameterDouble parameterDouble23 = new SyneLin.OpenModel.CrossSection.ParameterDouble();
            parameterDouble23.Name = GALVENO.StructModel.Tools.Localizer.GetLocalizedString(45700);
            parameterDouble23.Value = geometryObj.H4;
            listAParameter16.Add(parameterDouble23);

            List<SyneLin.OpenModel.CrossSection.Parameter> listAParameter17 = ooObj1.Parameters;
            SyneLin.OpenModel.CrossSection.ParameterDouble parameterDouble24 = new SyneLin.OpenModel.CrossSection.ParameterDouble();
            parameterDouble24.Name = GALVENO.StructModel.Tools.Localizer.GetLocalizedString(45705);
            parameterDouble24.Value = geometryObj.H5;
            listAParameter17.Add(parameterDouble24);

            List<SyneLin.OpenModel.CrossSection.Parameter> listAParameter18 = ooObj1.Parameters;
            SyneLin.OpenModel.CrossSection.ParameterDouble parameterDouble25 = new SyneLin.OpenModel.CrossSection.ParameterDouble();
            parameterDouble25.Name = GALVENO.StructModel.Tools.Localizer.GetLocalizedString(45053);
            // DistributionRatio is stored as a double in the same way as the widths and heights,
            // and it is the ninth and last entry.
            parameterDouble25.Value = geometryObj.DistributionRatio;
            listAParameter18.Add(parameterDouble25);

        }
        /// <summary>
        /// Follows the same steps as ConvertBeamShapeIrevDegenAdd for a BeamShapeTrevDegen
        /// component and appends seven parameters: B2, B6, B1, H2, B4, H6, B3. The same
        /// preconditions hold: there must be at least one component, and the first one must be of
        /// this shape type or a subtype.
        /// </summary>
        public static void ConvertBeamShapeTrevDegen(
            SyneLin.OpenModel.CrossSection.CrossSectionParameter ooObj1,
            GALVENO.StructModel.Libraries.CrossSection.ICrossSection smObj1
            )
        {
            OpenModelCssConvertBasicProperties.ConvertTo(ooObj1, SMCrossSectionConverter.ConvertFromLocalizedString(smObj1.LocalizedName));
            OpenModelCssConvertBasicProperties.ConvertTo(ooObj1, SMCrossSectionConverter.ConvertFromMaterial(smObj1));
            var geometryObj = (smObj1.Components.First() as CI.Geometry2D.BeamShapeTrevDegen);
            ooObj1.CrossSectionType = SyneLin.OpenModel.CrossSection.CrossSectionType.BeamShapeTrevDegen;

            List<SyneLin.OpenModel.CrossSection.Parameter> listAParameter10 = ooObj1.Parameters;
            SyneLin.OpenModel.CrossSection.ParameterDouble parameterDouble17 = new SyneLin.OpenModel.CrossSection.ParameterDouble();
            // A shared property uses the same localizer id in every method that has it, for
            // example 45661 for B2, 45124 for B1 and 45675 for B4. A given dimension therefore
            // gets the same parameter name whichever shape it belongs to.
            parameterDouble17.Name = GALVENO.StructModel.Tools.Localizer.GetLocalizedString(45661);
            parameterDouble17.Value = geometryObj.B2;
            listAParameter10.Add(parameterDouble17);

            List<SyneLin.OpenModel.CrossSection.Parameter> listAParameter11 = ooObj1.Parameters;
            SyneLin.OpenModel.CrossSection.ParameterDouble parameterDouble18 = new SyneLin.OpenModel.CrossSection.ParameterDouble();
            parameterDouble18.Name = GALVENO.StructModel.Tools.Localizer.GetLocalizedString(45821);
            parameterDouble18.Value = geometryObj.B6;
            listAParameter11.Add(parameterDouble18);

            List<SyneLin.OpenModel.CrossSection.Parameter> listAParameter12 = ooObj1.Parameters;
            SyneLin.OpenModel.CrossSection.ParameterDouble parameterDouble19 = new SyneLin.OpenModel.CrossSection.ParameterDouble();
            parameterDouble19.Name = GALVENO.StructModel.Tools.Localizer.GetLocalizedString(45124);
            parameterDouble19.Value = geometryObj.B1;
            listAParameter12.Add(parameterDouble19);

            List<SyneLin.OpenModel.CrossSection.Parameter> listAParameter13 = ooObj1.Parameters;
            SyneLin.OpenModel.CrossSection.ParameterDouble parameterDouble20 = new SyneLin.OpenModel.CrossSection.ParameterDouble();
            parameterDouble20.Name = GALVENO.StructModel.Tools.Localizer.GetLocalizedString(45668);
            parameterDouble20.Value = geometryObj.H2;
            listAParameter13.Add(parameterDouble20);

            List<SyneLin.OpenModel.CrossSection.Parameter> listAParameter14 = ooObj1.Parameters;
            SyneLin.OpenModel.CrossSection.ParameterDouble parameterDouble21 = new SyneLin.OpenModel.CrossSection.ParameterDouble();
            parameterDouble21.Name = GALVENO.StructModel.Tools.Localizer.GetLocalizedString(45675);
            parameterDouble21.Value = geometryObj.B4;
            listAParameter14.Add(parameterDouble21);

            // This shape has no H3, H4, H5, B5 or DistributionRatio entries. H6 uses id 30057,
            // which is also the id for H6 in ConvertBeamShapeTrevDegenAdd.
            List<SyneLin.OpenModel.CrossSection.Parameter> listAParameter16 = ooObj1.Parameters;
            SyneLin.OpenModel.CrossSection.ParameterDouble parameterDouble23 = new SyneLin.OpenModel.CrossSection.ParameterDouble();
            parameterDouble23.Name = GALVENO.StructModel.Tools.Localizer.GetLocalizedString(30057);
            parameterDouble23.Value = geometryObj.H6;
            listAParameter16.Add(parameterDouble23);

            List<SyneLin.OpenModel.CrossSection.Parameter> listAParameter18 = ooObj1.Parameters;
            SyneLin.OpenModel.CrossSection.ParameterDouble parameterDouble25 = new SyneLin.OpenModel.CrossSection.ParameterDouble();
            // B3 is the last entry here and also in ConvertBeamShapeTrevDegenAdd, and it uses id
            // 45830 in both.
            parameterDouble25.Name = GALVENO.StructModel.Tools.Localizer.GetLocalizedString(45830);
            parameterDouble25.Value = geometryObj.B3;
            listAParameter18.Add(parameterDouble25);

        }
        /// <summary>
        /// Handles a BeamShapeTrevDegenAdd component and appends six parameters: B1, B4, H6, B21,
        /// a, B3. Compared with ConvertBeamShapeTrevDegen it has no B2, B6 or H2 entries, and it
        /// adds B21 and the lowercase property a. The same component preconditions apply as in the
        /// other two methods.
        /// </summary>
        public static void ConvertBeamShapeTrevDegenAdd(
            SyneLin.OpenModel.CrossSection.CrossSectionParameter ooObj1,
            GALVENO.StructModel.Libraries.CrossSection.ICrossSection smObj1
            )
        {
            OpenModelCssConvertBasicProperties.ConvertTo(ooObj1, SMCrossSectionConverter.ConvertFromLocalizedString(smObj1.LocalizedName));
            OpenModelCssConvertBasicProperties.ConvertTo(ooObj1, SMCrossSectionConverter.ConvertFromMaterial(smObj1));
            var geometryObj = (smObj1.Components.First() as CI.Geometry2D.BeamShapeTrevDegenAdd);
            ooObj1.CrossSectionType = SyneLin.OpenModel.CrossSection.CrossSectionType.BeamShapeTrevDegenAdd;

            List<SyneLin.OpenModel.CrossSection.Parameter> listAParameter10 = ooObj1.Parameters;
            SyneLin.OpenModel.CrossSection.ParameterDouble parameterDouble17 = new SyneLin.OpenModel.CrossSection.ParameterDouble();
            // This list starts with B1 rather than B2, so positions in Parameters differ between
            // shapes. B1 is the first entry here, the second in ConvertBeamShapeIrevDegenAdd and
            // the third in ConvertBeamShapeTrevDegen.
            parameterDouble17.Name = GALVENO.StructModel.Tools.Localizer.GetLocalizedString(45124);
            parameterDouble17.Value = geometryObj.B1;
            listAParameter10.Add(parameterDouble17);

            List<SyneLin.OpenModel.CrossSection.Parameter> listAParameter11 = ooObj1.Parameters;
            SyneLin.OpenModel.CrossSection.ParameterDouble parameterDouble18 = new SyneLin.OpenModel.CrossSection.ParameterDouble();
            parameterDouble18.Name = GALVENO.StructModel.Tools.Localizer.GetLocalizedString(45675);
            parameterDouble18.Value = geometryObj.B4;
            listAParameter11.Add(parameterDouble18);

            List<SyneLin.OpenModel.CrossSection.Parameter> listAParameter12 = ooObj1.Parameters;
            SyneLin.OpenModel.CrossSection.ParameterDouble parameterDouble19 = new SyneLin.OpenModel.CrossSection.ParameterDouble();
            parameterDouble19.Name = GALVENO.StructModel.Tools.Localizer.GetLocalizedString(30057);
            parameterDouble19.Value = geometryObj.H6;
            listAParameter12.Add(parameterDouble19);

            List<SyneLin.OpenModel.CrossSection.Parameter> listAParameter13 = ooObj1.Parameters;
            SyneLin.OpenModel.CrossSection.ParameterDouble parameterDouble20 = new SyneLin.OpenModel.CrossSection.ParameterDouble();
            parameterDouble20.Name = GALVENO.StructModel.Tools.Localizer.GetLocalizedString(45628);
            parameterDouble20.Value = geometryObj.B21;
            listAParameter13.Add(parameterDouble20);

            List<SyneLin.OpenModel.CrossSection.Parameter> listAParameter14 = ooObj1.Parameters;
            SyneLin.OpenModel.CrossSection.ParameterDouble parameterDouble21 = new SyneLin.OpenModel.CrossSection.ParameterDouble();
            parameterDouble21.Name = GALVENO.StructModel.Tools.Localizer.GetLocalizedString(30259);
            // The value is read from the lowercase property a exactly as written and stored like
            // any other dimension under localizer id 30259.
            parameterDouble21.Value = geometryObj.a;
            listAParameter14.Add(parameterDouble21);

            List<SyneLin.OpenModel.CrossSection.Parameter> listAParameter15 = ooObj1.Parameters;
            SyneLin.OpenModel.CrossSection.ParameterDouble parameterDouble22 = new SyneLin.OpenModel.CrossSection.ParameterDouble();
            parameterDouble22.Name = GALVENO.StructModel.Tools.Localizer.GetLocalizedString(45830);
            parameterDouble22.Value = geometryObj.B3;
            listAParameter15.Add(parameterDouble22);

        }
    }
}
