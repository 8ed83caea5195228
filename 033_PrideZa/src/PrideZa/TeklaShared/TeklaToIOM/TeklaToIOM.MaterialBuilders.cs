/*
 * Converts Tekla materials and parametric profiles into OpenModel objects. The concrete and steel
 * builders pick a design-code-specific material class from CountryCode. They number results from
 * the shared materialCounter, flag them Temp and register them in the model's material lists.
 * Steel also reads elastic properties from the Tekla material catalog. The cross-section builder
 * reads profile parameters given in millimetres, converts them to metres, and returns either a
 * trapezoid or a general cold-formed section numbered from sectionIndex. It reports the resulting
 * width and height to the caller through ref parameters.
 */
using System;
using Holders;
using SyneLin.OpenModel;
using SyneLin.OpenModel.CrossSection;
using SyneLin.OpenModel.Geometry2D;
using SyneLin.OpenModel.Material;
using Tekla.Structures.Catalogs;

namespace PrideZa.TeklaShared.TeklaToIOM
{
    public partial class TeklaToIOM
    {
        /// <summary>
        /// Conversion of Material information from Tekla Open API to openmodel
        /// </summary>
        /// <param name="model">IOM model - used to store materials</param>
        /// <param name="mat">Tekla material</param>
        /// <returns>Conversion of material to IOM</returns>
        private SyneLin.OpenModel.Material.MatConcrete CreateConcreteMaterial(OpenModel model, global::Tekla.Structures.Model.Material mat)
        {
            MatConcrete concrete;

            // Any CountryCode without its own case falls back to the Ec2 class, so ECEN and
            // unrecognised codes give the same concrete type.
            switch (CountryCode)
            {
                case CountryCode.ECEN: concrete = new MatConcreteEc2(); break;
                case CountryCode.India: concrete = new MatConcreteIND(); break;
                case CountryCode.SIA: concrete = new MatConcreteSIA(); break;
                case CountryCode.American: concrete = new MatConcreteACI(); break;
                case CountryCode.Canada: concrete = new MatConcreteCAN(); break;
                case CountryCode.Australia: concrete = new MatConcreteAUS(); break;
                case CountryCode.RUS: concrete = new MatConcreteRUS(); break;
                case CountryCode.CHN: concrete = new MatConcreteCHN(); break;
                case CountryCode.HKG: concrete = new MatConcreteHKG(); break;
                default: concrete = new MatConcreteEc2(); break;
            }

            // Post-increment means this material takes the current counter value and the counter
            // advances. Steel draws from the same counter, so concrete and steel ids never collide
            // here.
            concrete.Id = materialCounter++;
            concrete.Name = ResourceStringProvider.GetString(5990) + mat.MaterialString + ResourceStringProvider.GetString(6019);

            concrete.Temp = true;

            // Concrete is appended without a duplicate check, so each call adds a new entry even
            // for a repeated material string.
            model.MatConcrete.Add(concrete);
            return concrete;
        }

        /// <summary>
        /// Convert Tekla Steel material to IOM Material
        /// </summary>
        private SyneLin.OpenModel.Material.MatSteel CreateSteelMaterial(OpenModel model, global::Tekla.Structures.Model.Material mat)
        {
            // The matcher carries the candidate steel so that its MatchSteel method can be passed
            // to List.Exists as a predicate further down.
            SteelMatcher matcher = new SteelMatcher();
            matcher.steel = null;
            MatSteel steel = null;
            double fy = 0;
            double fyTf = 0;
            double fu = 0;
            double fuTf = 0;
            // The density of 7850 is applied to every country's steel near the end, whatever
            // branch is taken.
            double density = 7850;
            string materialId = mat.MaterialString;
            MaterialItem materialItem = new MaterialItem();
            // Select positions materialItem on the catalog entry for this material string; its E
            // and Poisson values are read below whether or not the lookup succeeded.
            bool isInCatalog = materialItem.Select(materialId);
            var materialType = materialItem.Type;

            switch (CountryCode)
            {
                case CountryCode.ECEN:
                    // Values are in pascals, so 235e6 is 235 MPa. Only this branch assigns nonzero
                    // strengths; the other branches copy fy and fu as still initialised to 0.
                    fy = 235e6;
                    fyTf = 215e6;
                    fu = 360e6;
                    fuTf = 340e6;
                    density = 7850;
                    steel = new MatSteelEc2();
                    (steel as MatSteelEc2).Fy = fy;
                    (steel as MatSteelEc2).FyTf = fyTf;
                    (steel as MatSteelEc2).Fu = fu;
                    (steel as MatSteelEc2).FuTf = fuTf;
                    // Rho is set again at the common tail with the same density, so this line does
                    // not change the result.
                    steel.Rho = density;
                    (steel as MatSteelEc2).StrainHardeningType = SyneLin.OpenModel.Material.SteelDiagramType.Bilinear;
                    break;
                case CountryCode.American:
                    steel = new MatSteelAISC();
                    (steel as MatSteelAISC).Fy = fy;
                    (steel as MatSteelAISC).Fu = fu;
                    break;
                case CountryCode.Canada:
                    steel = new MatSteelCISC();
                    (steel as MatSteelCISC).Fy = fy;
                    (steel as MatSteelCISC).Fu = fu;
                    break;
                case CountryCode.Australia:
                    steel = new MatSteelAUS();
                    (steel as MatSteelAUS).Fy = fy;
                    (steel as MatSteelAUS).Fu = fu;
                    break;
                case CountryCode.RUS:
                    steel = new MatSteelRUS();
                    (steel as MatSteelRUS).Fy = fy;
                    (steel as MatSteelRUS).Fu = fu;
                    (steel as MatSteelRUS).FyFuRatioLimit = 1.03;
                    break;
                case CountryCode.CHN:
                    steel = new MatSteelCHN();
                    (steel as MatSteelCHN).Fy = fy;
                    (steel as MatSteelCHN).Fu = fu;
                    break;
                case CountryCode.HKG:
                    steel = new MatSteelHKG();
                    (steel as MatSteelHKG).Fy = fy;
                    (steel as MatSteelHKG).Fu = fu;
                    break;
                case CountryCode.India:
                    steel = new MatSteelIND();
                    (steel as MatSteelIND).Fy = fy;
                    (steel as MatSteelIND).Fu = fu;
                    break;
                default:
                    {
                        // The default branch builds the Ec2 type but sets only Fy and FyTf, both
                        // still 0 at this point.
                        steel = new MatSteelEc2();
                        (steel as MatSteelEc2).Fy = fy;
                        (steel as MatSteelEc2).FyTf = fyTf;
                        break;
                    }
            }

            // Every switch branch assigns a new object, so this block runs for all countries.
            if (steel != null)
            {
                //load material parameters from catalog if exists
                steel.E = materialItem.ModulusOfElasticity;

                // A catalog modulus within 1e-9 of zero is treated as missing and replaced by
                // 2.1e11 Pa, which is 210 GPa.
                if (Math.Abs(steel.E) < 1e-9)
                {
                    steel.E = 2.1e11;
                }

                steel.Nu = materialItem.PoissonsRatio;

                //set poisson ratio if not defined
                if (Math.Abs(steel.Nu) < 1e-9)
                {
                    steel.Nu = 0.3;
                }

                // Shear modulus comes from isotropic elasticity. With the defaults, 2.1e11 / (2 ×
                // 1.3) ≈ 8.08e10 Pa.
                steel.G = steel.E / (2 * (1 + steel.Nu));

                steel.Id = materialCounter++;
                steel.Name = mat.MaterialString;

                // When an id provider exists, its id for the material name replaces the counter
                // value, but the counter has already advanced.
                if (GetMaterialIdProvider() != null)
                {
                    steel.Id = GetMaterialIdProvider().GetId(steel.Name);
                }

                steel.Rho = density;
                steel.Temp = true;

                matcher.steel = steel;
                // If an equal steel already exists in the model, this new object is returned
                // without being added, so the caller receives an instance that is not in
                // model.MatSteel.
                if (!model.MatSteel.Exists(matcher.MatchSteel))
                {
                    model.MatSteel.Add(steel);
                }
            }

            return steel;
        }

        /// <summary>
        /// Trapezoid profiles read four parameters; every other subtype is read as a six-parameter
        /// cold-formed profile. The width and height written through ref are in metres.
        /// </summary>
        private SyneLin.OpenModel.CrossSection.CrossSection CreateCrossSection(LibraryProfileItem profile, SyneLin.OpenModel.Material.Material sectionMaterial, ParametricProfileItem parametricItem, ProfileItem.ProfileItemSubTypeEnum subTypeEnum, ref double width, ref double height)
        {
            if (subTypeEnum == ProfileItem.ProfileItemSubTypeEnum.TRAPEZOID)
            {
                var trapShape = new CrossSectionParameter();
                trapShape.Id = sectionIndex++;
                trapShape.Material = new ReferenceElement(sectionMaterial);
                trapShape.Name = profile.ProfileName;

                var param = parametricItem.aProfileItemParameters;
                // The parameter order is taken as height, first width, second width, thickness. If
                // an element is not a ProfileItemParameter, `as` yields null.
                ProfileItemParameter heightParam = param[0] as ProfileItemParameter;
                ProfileItemParameter width1Param = param[1] as ProfileItemParameter;
                ProfileItemParameter width2Param = param[2] as ProfileItemParameter;
                ProfileItemParameter thicknessParam = param[3] as ProfileItemParameter;

                // Millimetres become metres: a 300 mm height gives 0.3.
                height = heightParam.Value * 0.001;
                var width1 = width1Param.Value * 0.001;
                var width2 = width2Param.Value * 0.001;
                // The ref width reported to the caller is the thickness parameter, not either of
                // the two widths.
                width = thicknessParam.Value * 0.001;
                CrossSectionFactory.FillShapeTrapezoid(trapShape, width, height, width1, 0.001, width2);

                return trapShape;
            }

            // The cold-formed path expects at least six parameters at indices 0 to 5, in the order
            // read here.
            var length = parametricItem.aProfileItemParameters[0] as ProfileItemParameter;
            var width_C = parametricItem.aProfileItemParameters[1] as ProfileItemParameter;
            var height_C = parametricItem.aProfileItemParameters[2] as ProfileItemParameter;
            var shift_C = parametricItem.aProfileItemParameters[3] as ProfileItemParameter;
            var thickness_C = parametricItem.aProfileItemParameters[4] as ProfileItemParameter;
            var radius_C = parametricItem.aProfileItemParameters[5] as ProfileItemParameter;

            // The first parameter becomes the ref height; the remaining values are converted to
            // metres the same way.
            height = length.Value * 0.001;
            var lenght = width_C.Value * 0.001;
            var w = height_C.Value * 0.001;
            var WshiftC = shift_C.Value * 0.001;
            var t = thickness_C.Value * 0.001;
            var radius = radius_C.Value * 0.001;

            // The reported width is the larger of radius and shift, e.g. radius 0.005 m and shift
            // 0.02 m give 0.02.
            width = Math.Max(radius, WshiftC);
            // The outline region is built from the converted metre values and then handed to the
            // factory together with lenght.
            Region2D reg = CreateColdFormedRegion(height, WshiftC, radius, lenght, w, t);

            var crossSection = new CrossSectionGeneralColdFormed();
            crossSection.Id = sectionIndex++;
            crossSection.Material = new ReferenceElement(sectionMaterial);
            crossSection.Name = profile.ProfileName;
            crossSection.CrossSectionType = CrossSectionType.ColdFormed;
            CrossSectionFactory.FillColdFormedGeneral(crossSection, reg, lenght, 0.001);
            return crossSection;
        }
    }
}
