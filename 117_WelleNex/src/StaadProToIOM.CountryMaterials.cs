/*
 * Converts a STAAD material name into a material record of the open model, picking the record type
 * from the structural settings' country code and caching each result by name in dictMaterial. A
 * cached non-null entry is returned at once. Otherwise the material library is searched by name
 * with a steel filter: a hit is built from library values, and a miss falls back to the STAAD
 * properties held in dictMat or to fixed steel defaults named S275. A new steel record is added to
 * MatSteel only when no record with its Id exists, while concrete records are always added to
 * MatConcrete. After the switch the result is taken from the cache, then by name from the model,
 * then from the model's first material, and last from a newly created default steel, so the method
 * never returns null.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Linq.Expressions;
using SyneLin.OpenModel;
using SyneLin.OpenModel.BoundaryCondition;
using SyneLin.OpenModel.CrossSection;
using SyneLin.OpenModel.Geometry2D;
using SyneLin.OpenModel.Loading;
using SyneLin.OpenModel.Material;
using SyneLin.OpenModel.Result;
using SyneLin.OpenModel.Message;
using SyneLin.OpenModel.Connectivity;
using SyneLin.OpenModel.EntireElements;
using CIS = CrossSection;
using IDEA = StaadProToPrideZa.Plugin;
using MCI = GALVENO.StructModel.Libraries.Material;
using MCC = GALVENO.StructModel.Libraries.Material.Canadian;
using SyneLin.OpenModel.Model;
using SD = CI.Geometry2D;
using IOM = SyneLin.OpenModel;
using PrideZa.Plugin;
using GALVENO;
using GALVENO.StructModel.GeometricModel.Lbm;
using SyneLin.OpenModel.Annotation;
using CrossSection;
using CI.MonitoredAction;
using CI.DataModel;
using StaadProToPrideZa.Plugin;
using SectionModule;
using CI.StorageService.SQLite;
using PrideZa.Plugin;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.Message;
using SyneLin.OpenModel.Result;
using SyneLin.OpenModel.CrossSection.ParameterSection;
using SyneLin.OpenModel.Geometry;

using CrossSection_SD = GALVENO.StructModel.CrossSection;
using CI.Application.DataTransfer;
using CI.Geometry;
using SyneLin.OpenModel.GeneralType;
using SyneLin.OpenModel.Calculation;
using System.Windows;
using GALVENO.StructModel.CrossSection.Section;
using System.Runtime.InteropServices;
using StaadPublicNS;
using System.Diagnostics.Eventing.Reader;
using GALVENO.StructModel.Libraries.Material.ECEN;
using GALVENO.StructModel.Libraries.Material.MatVector;
using GALVENO.StructModel.Libraries.Material.Interface;
using Microsoft.Win32;
using CI.Application.ExtensionProvider.Executer;
using GALVENO.StructModel.Libraries.Material.American;
using SyneLin.OpenModel.Material;
using Material_OM = SyneLin.OpenModel.Material;
using GALVENO.StructModel.Libraries.Material.Euronorm;
using System.Runtime.InteropServices.ComTypes;
using SyneLin.MprlModel;

namespace WelleNex
{
    public partial class StaadProToIOM
    {
        /// <summary>
        /// Returns the material record for matName and may add a new record to openStructModel and
        /// to dictMaterial as a side effect. The steps run in a fixed order: read the STAAD
        /// property record, default an empty name, check the cache, search the library, build a
        /// record for the active country code, then resolve the result through a chain of
        /// fallbacks. Calling it again with the same name returns the cached instance, so each name
        /// is built at most once while its cached entry stays non-null.
        /// </summary>
        private SyneLin.OpenModel.Material.Material GetMaterial(SyneLin.OpenModel.OpenModel openStructModel, string matName)
        {
            // Starts null and is reused twice: first for the early cache hit, then for the final
            // result after the switch has filled the cache.
            SyneLin.OpenModel.Material.Material mat = null;
            string unit = string.Empty;
            string propVal = string.Empty;

            double e = 0;
            double density = 0;
            double poisson = 0;
            double expansion = 0;
            double fcu = 0;
            // The five locals are filled by reference from STAAD for matName as given, before an
            // empty name is replaced with "STEEL" below.
            staadPro.Property.GetMaterialProperty(matName, ref e, ref density, ref poisson, ref expansion, ref fcu);

            MaterStaadPRO materProps = null;
            // The property record is looked up with the raw name, before the empty-name default is
            // applied. An empty name therefore never yields the properties stored under "STEEL",
            // and materProps stays null when no record is found. Every branch of the switch treats
            // a null materProps as a request for the fixed defaults.
            dictMat.TryGetValue(matName, out materProps);

            // An empty or null name is treated as "STEEL" from here on. The cache key, the library
            // search term, the stored Name and the final lookups all use this replaced value.
            if (string.IsNullOrEmpty(matName))
                matName = "STEEL";

            // A name already cached with a non-null record returns that same instance, so a
            // material is not added to the model twice. A cached null entry falls through and is
            // rebuilt, and the rebuilt record then overwrites it.
            if (dictMaterial.ContainsKey(matName))
            {
                dictMaterial.TryGetValue(matName, out mat);

                if (mat != null)
                    return mat;

            }
            // Multiplies the STAAD FCU value into Fck for every concrete record built from STAAD
            // properties. At 1 the value passes through unchanged: an FCU of 30 gives an Fck of
            // 30.
            double scale = 1;

            

            // Chooses between the two paths of each country case: records built from library data,
            // or records built from STAAD properties and defaults.
            bool availableInMprl = false;
            string[] filters;

            // Passed as the last argument of SearchElement, together with the filter and the name.
            filters = new string[] { "StaadPro" };

            // The filter is set to steel materials with the ECEN country code no matter which
            // country code the structural settings hold. The same filter object is handed to each
            // country's create call below.
            IMprlFilter myFilter = new MprlFilter();
            myFilter.ContainerType = SyneLin.MprlModel.TableContainerType.Material;
            myFilter.MaterialFilter = SyneLin.MprlModel.MaterialType.Steel;
            myFilter.CountryCodeFilter = GALVENO.CountryCode.ECEN;

            // Only a non-null header counts as a hit. Its Name, not matName, is what the create
            // calls below receive.
            var foundMatHeader = SyneLin.MprlModel.StorageManager.StorageManager.Instance.GetStorage().SearchElement(myFilter, matName, filters);
            if (foundMatHeader != null)
                availableInMprl = true;


            // Only the USA, CAN, EuroCode, AUS, RUS, CHN, IND and HKG codes have a case. Any other
            // code builds nothing here, so the result comes from the lookups after the switch.
            switch (structuralSettings.CountryCode)
            {
                #region USA

                // USA: library hits become MatSteelAISC records. Records from STAAD properties
                // become MatSteelAISC or MatConcreteEc2, and any other material type gets
                // MatSteelAISC defaults.
                case SyneLin.OpenModel.CountryCode.USA:

                    if (availableInMprl)
                    {
                        // The factory and the create call share the Mprl instance. The "as" cast
                        // yields null when the created object is not an IMatSteelASTM, and that
                        // null sends control to the default record in the else branch.
                        MaterialFactoryAmerican factory = new MaterialFactoryAmerican(null, Mprl);
                        IMatSteelASTM mprlMaterial = MCI.MprlToolsForMaterial2.CreateAmericanMaterial(foundMatHeader.Name, Mprl, factory, myFilter) as IMatSteelASTM;
                        if (mprlMaterial != null)
                        {
                            MatSteelAISC matOM = new MatSteelAISC();


                            // The Id comes from GetNewmatId with the material name, while the
                            // default records elsewhere request their Id with "S275".
                            matOM.Id = GetNewmatId(openStructModel, matName);
                            matOM.Name = matName;
                            matOM.E = mprlMaterial.E;
                            matOM.Poisson = mprlMaterial.Poisson;
                            // The shear modulus is derived from the isotropic relation G = E /
                            // (2(1 + ν)) rather than read from the library. For E = 210e9 and ν =
                            // 0.3: 210e9 / 2.6 ≈ 80.77e9.
                            matOM.G = matOM.E / (2 * (1 + matOM.Poisson));
                            matOM.UnitMass = mprlMaterial.UnitMass;
                            matOM.fu = mprlMaterial.fu;
                            matOM.fy = mprlMaterial.fy;
                            matOM.fu40 = mprlMaterial.fu40;
                            matOM.fy40 = mprlMaterial.fy40;
                            matOM.SpecificHeat = mprlMaterial.SpecificHeat;
                            matOM.ThermalConductivity = mprlMaterial.ThermalConductivity;
                            matOM.ThermalExpansion = mprlMaterial.ThermalExpansion;

                            // The record is added only when no steel record with the same Id is in
                            // the model. It is cached in the next step either way, so the instance
                            // returned for this name may not be the one stored in MatSteel under
                            // that Id.
                            if (openStructModel.MatSteel.FirstOrDefault(c => c.Id == matOM.Id) == null)
                            {
                                openStructModel.MatSteel.Add(matOM);
                            }

                            // The indexer overwrites any earlier entry for this name, including a
                            // cached null.
                            dictMaterial[matName] = matOM;
                        }
                        else
                        {
                            // These defaults are named "S275" but cached under matName. The
                            // cached record is what is returned for matName after the switch.
                            var matOM = new MatSteelAISC()
                            {
                                Id = GetNewmatId(openStructModel, matName),
                                Name = "S275",
                                E = 210e9,
                                G = 2.1e11 / 2.6,
                                Poisson = 0.3,
                                UnitMass = 7870,
                                fu = 430e6,
                                fy = 275e6,
                                fu40 = 410e6,
                                fy40 = 255e6,
                                SpecificHeat = 0.49,
                                ThermalConductivity = 50.2,
                                ThermalExpansion = 1.2e-5,
                            };

                            if (openStructModel.MatSteel.FirstOrDefault(c => c.Id == matOM.Id) == null)
                            {
                                openStructModel.MatSteel.Add(matOM);
                            }

                            dictMaterial[matName] = matOM;

                        }

                    }
                    else
                    {
                        // The library had no match, so STAAD's property record decides the type. A
                        // missing record, a TYPE of "STEEL" or a record Name of "STEEL" all lead
                        // to steel. Because of the short-circuit, later conditions in this chain
                        // are reached only with a non-null materProps.
                        if (materProps == null || materProps.TYPE == "STEEL" || materProps.Name == "STEEL")
                        {
                            MatSteelAISC matOM = new MatSteelAISC();

                            // With no STAAD record the fixed defaults are used: E 210e9, ν 0.3, G
                            // 2.1e11 / 2.6 ≈ 80.77e9, fy 275e6 and fu 430e6. The record is named
                            // "S275" but cached under matName.
                            if (materProps == null)
                            {
                                // Here the Id is requested with "S275" instead of matName, so
                                // every name that falls back to these defaults asks GetNewmatId
                                // for the same key.
                                matOM.Id = GetNewmatId(openStructModel, "S275");
                                matOM.Name = "S275";
                                matOM.E = 210e9;
                                matOM.G = 2.1e11 / 2.6;
                                matOM.Poisson = 0.3;
                                matOM.UnitMass = 7870;
                                matOM.fu = 430e6;
                                matOM.fy = 275e6;
                                matOM.fu40 = 410e6;
                                matOM.fy40 = 255e6;
                                matOM.SpecificHeat = 0.49;
                                matOM.ThermalConductivity = 50.2;
                                matOM.ThermalExpansion = 1.2e-5;
                            }
                            else
                            {
                                // Builds steel from the STAAD record, keeping the name but
                                // recomputing G from E and POISSON instead of taking it from
                                // STAAD.
                                matOM.Id = GetNewmatId(openStructModel, matName); ;
                                matOM.Name = matName;
                                matOM.E = materProps.E;
                                matOM.Poisson = materProps.POISSON;
                                matOM.G = matOM.E / (2 * (1 + matOM.Poisson));
                                matOM.UnitMass = materProps.DENSITY;
                                matOM.fu = materProps.FU;
                                matOM.fy = materProps.FY;
                                // STAAD supplies no separate fu40 and fy40, so they repeat FU and
                                // FY. An FY of 355e6 gives both fy and fy40 equal to 355e6.
                                matOM.fu40 = materProps.FU;
                                matOM.fy40 = materProps.FY;
                                // STAAD supplies no thermal data, so specific heat, conductivity
                                // and expansion are the same constants the default records use.
                                matOM.SpecificHeat = 0.49;
                                matOM.ThermalConductivity = 50.2;
                                matOM.ThermalExpansion = 1.2e-5;
                            }

                            // Uses the same Id check as the library path: a record whose Id is
                            // already present is cached but not added.
                            if (openStructModel.MatSteel.FirstOrDefault(c => c.Id == matOM.Id) == null)
                            {
                                openStructModel.MatSteel.Add(matOM);
                            }

                            // The cache entry is what the lookup after the switch returns for this
                            // name.
                            dictMaterial[matName] = matOM;


                        }
                        else if (materProps.TYPE == "CONCRETE")
                        {
                            // Concrete is always built as MatConcreteEc2, even under the USA code.
                            // G uses the STAAD values directly: E = 30e9 and POISSON = 0.2 give
                            // 30e9 / 2.4 = 12.5e9.
                            var matOM = new MatConcreteEc2()
                            {
                                Id = GetNewmatId(openStructModel, matName),
                                Name = matName,
                                E = materProps.E,
                                Poisson = materProps.POISSON,
                                G = materProps.E / (2 * (1 + materProps.POISSON)),
                                Fck = materProps.FCU * scale,
                                UnitMass = materProps.DENSITY,
                            };
                            // Unlike steel, concrete is added without checking for an existing Id,
                            // so each build of this branch appends a record.
                            openStructModel.MatConcrete.Add(matOM);
                            dictMaterial[matName] = matOM;
                        }
                        else
                        {
                            // For a STAAD type that is neither steel nor concrete, the result is
                            // the fixed S275 steel. It is named "S275", cached under matName and
                            // takes no values from materProps.
                            var matOM = new MatSteelAISC()
                            {
                                Id = GetNewmatId(openStructModel, "S275"),
                                Name = "S275",
                                E = 210e9,
                                G = 2.1e11 / 2.6,
                                Poisson = 0.3,
                                UnitMass = 7870,
                                fu = 430e6,
                                fy = 275e6,
                                fu40 = 410e6,
                                fy40 = 255e6,
                                SpecificHeat = 0.49,
                                ThermalConductivity = 50.2,
                                ThermalExpansion = 1.2e-5,
                            };

                            if (openStructModel.MatSteel.FirstOrDefault(c => c.Id == matOM.Id) == null)
                            {
                                openStructModel.MatSteel.Add(matOM);
                            }

                            dictMaterial[matName] = matOM;
                        }
                    }

                    // The USA case always leaves a non-null record cached under matName, because
                    // every path through it ends with a cache write.
                    break;
                #endregion

                #region CAN

                // CAN follows the same branch layout as USA, but builds MatSteelCISC records and
                // sets no fu40 or fy40 on any of them.
                case SyneLin.OpenModel.CountryCode.CAN:

                    if (availableInMprl)
                    {
                        MCC.MaterialFactoryCAN factory = new MCC.MaterialFactoryCAN(null, Mprl);
                        // A null from the create call, or an object that is not an IMatSteelCAN,
                        // sends control to the default record below.
                        MCC.IMatSteelCAN mprlMaterial = MCI.MprlToolsForMaterial2.CreateCanadianMaterial(foundMatHeader.Name, Mprl, factory, myFilter) as MCC.IMatSteelCAN;
                        if (mprlMaterial != null)
                        {
                            // Library values are copied one by one. G is derived from E and ν, not
                            // taken from the library.
                            MatSteelCISC matOM = new MatSteelCISC();

                            matOM.Id = GetNewmatId(openStructModel, matName);
                            matOM.Name = matName;
                            matOM.E = mprlMaterial.E;
                            matOM.Poisson = mprlMaterial.Poisson;
                            // G = E / (2(1 + ν)), the same relation every steel record in this
                            // method uses.
                            matOM.G = matOM.E / (2 * (1 + matOM.Poisson));
                            matOM.UnitMass = mprlMaterial.UnitMass;
                            matOM.fu = mprlMaterial.fu;
                            matOM.fy = mprlMaterial.fy;

                            matOM.SpecificHeat = mprlMaterial.SpecificHeat;
                            matOM.ThermalConductivity = mprlMaterial.ThermalConductivity;
                            matOM.ThermalExpansion = mprlMaterial.ThermalExpansion;

                            // Add only when the Id is absent, then cache under matName either way.
                            if (openStructModel.MatSteel.FirstOrDefault(c => c.Id == matOM.Id) == null)
                            {
                                openStructModel.MatSteel.Add(matOM);
                            }

                            dictMaterial[matName] = matOM;
                        }
                        else
                        {
                            // CISC defaults: the same numbers as the AISC defaults but without
                            // fu40 and fy40, named "S275" with the Id requested for "S275".
                            var matOM = new MatSteelCISC()
                            {
                                Id = GetNewmatId(openStructModel, "S275"),
                                Name = "S275",
                                E = 210e9,
                                G = 2.1e11 / 2.6,
                                Poisson = 0.3,
                                UnitMass = 7870,
                                fu = 430e6,
                                fy = 275e6,

                                SpecificHeat = 0.49,
                                ThermalConductivity = 50.2,
                                ThermalExpansion = 1.2e-5,
                            };

                            if (openStructModel.MatSteel.FirstOrDefault(c => c.Id == matOM.Id) == null)
                            {
                                openStructModel.MatSteel.Add(matOM);
                            }

                            dictMaterial[matName] = matOM;
                        }

                    }
                    else
                    {
                        // Same type decision as USA: null properties, a TYPE of "STEEL" or a Name
                        // of "STEEL" select steel.
                        if (materProps == null || materProps.TYPE == "STEEL" || materProps.Name == "STEEL")
                        {
                            MatSteelCISC matOM = new MatSteelCISC();

                            if (materProps == null)
                            {
                                // No STAAD record: fixed defaults, named "S275" and cached under
                                // the requested name.
                                matOM.Id = GetNewmatId(openStructModel, "S275");
                                matOM.Name = "S275";
                                matOM.E = 210e9;
                                matOM.G = 2.1e11 / 2.6;
                                matOM.Poisson = 0.3;
                                matOM.UnitMass = 7870;
                                matOM.fu = 430e6;
                                matOM.fy = 275e6;

                                matOM.SpecificHeat = 0.49;
                                matOM.ThermalConductivity = 50.2;
                                matOM.ThermalExpansion = 1.2e-5;
                            }
                            else
                            {
                                // From STAAD: the name is kept, E, POISSON, DENSITY, FU and FY are
                                // copied, G is derived and the thermal constants are fixed.
                                matOM.Id = GetNewmatId(openStructModel, matName); ;
                                matOM.Name = matName;
                                matOM.E = materProps.E;
                                matOM.Poisson = materProps.POISSON;
                                matOM.G = matOM.E / (2 * (1 + matOM.Poisson));
                                matOM.UnitMass = materProps.DENSITY;
                                matOM.fu = materProps.FU;
                                matOM.fy = materProps.FY;

                                matOM.SpecificHeat = 0.49;
                                matOM.ThermalConductivity = 50.2;
                                matOM.ThermalExpansion = 1.2e-5;
                            }

                            // The same Id guard as every other steel record.
                            if (openStructModel.MatSteel.FirstOrDefault(c => c.Id == matOM.Id) == null)
                            {
                                openStructModel.MatSteel.Add(matOM);
                            }

                            dictMaterial[matName] = matOM;


                        }
                        else if (materProps.TYPE == "CONCRETE")
                        {
                            // Concrete under CAN is also MatConcreteEc2, with Fck equal to FCU
                            // times scale.
                            var matOM = new MatConcreteEc2()
                            {
                                Id = GetNewmatId(openStructModel, matName),
                                Name = matName,
                                E = materProps.E,
                                Poisson = materProps.POISSON,
                                G = materProps.E / (2 * (1 + materProps.POISSON)),
                                Fck = materProps.FCU * scale,
                                UnitMass = materProps.DENSITY,
                            };
                            // Appended without an Id check, then cached under matName.
                            openStructModel.MatConcrete.Add(matOM);
                            dictMaterial[matName] = matOM;
                        }
                        else
                        {
                            // Any other STAAD type falls back to the CISC defaults, keyed by
                            // matName.
                            var matOM = new MatSteelCISC()
                            {
                                Id = GetNewmatId(openStructModel, "S275"),
                                Name = "S275",
                                E = 210e9,
                                G = 2.1e11 / 2.6,
                                Poisson = 0.3,
                                UnitMass = 7870,
                                fu = 430e6,
                                fy = 275e6,
                                SpecificHeat = 0.49,
                                ThermalConductivity = 50.2,
                                ThermalExpansion = 1.2e-5,
                            };

                            if (openStructModel.MatSteel.FirstOrDefault(c => c.Id == matOM.Id) == null)
                            {
                                openStructModel.MatSteel.Add(matOM);
                            }

                            dictMaterial[matName] = matOM;
                        }
                    }

                    // Like USA, every path through CAN writes a non-null cache entry for matName.
                    break;
                #endregion

                #region Europe
                // EuroCode builds MatSteelEc2 and MatConcreteEc2 records. Its steel test also
                // accepts matName == "STEEL", and its concrete test also accepts matName ==
                // "CONCRETE". It has no final else, so a STAAD type matching neither test caches
                // nothing, and the result then comes from the lookups after the switch.
                case SyneLin.OpenModel.CountryCode.EuroCode:

                    if (availableInMprl)
                    {
                        MaterialFactoryECEN factory = new MaterialFactoryECEN(null, Mprl);
                        // A null from the create call, or an object that is not an IMatSteelECEN,
                        // leads to the default record in the else branch.
                        MCI.ECEN.IMatSteelECEN mprlMaterial =
                            MCI.MprlToolsForMaterial2.CreateMaterialECEN(foundMatHeader.Name, Mprl, factory, myFilter) as MCI.ECEN.IMatSteelECEN;

                        if (mprlMaterial != null)
                        {
                            // Unlike the CAN, AUS and RUS library records, this one copies fu40
                            // and fy40 from the library as well.
                            MatSteelEc2 matOM = new MatSteelEc2();

                            matOM.Id = GetNewmatId(openStructModel, matName);
                            matOM.Name = matName;
                            matOM.E = mprlMaterial.E;
                            matOM.Poisson = mprlMaterial.Poisson;
                            // Example: E = 210e9 and ν = 0.3 give G ≈ 80.77e9.
                            matOM.G = matOM.E / (2 * (1 + matOM.Poisson));
                            matOM.UnitMass = mprlMaterial.UnitMass;
                            matOM.fu = mprlMaterial.fu;
                            matOM.fy = mprlMaterial.fy;
                            matOM.fu40 = mprlMaterial.fu40;
                            matOM.fy40 = mprlMaterial.fy40;
                            matOM.SpecificHeat = mprlMaterial.SpecificHeat;
                            matOM.ThermalConductivity = mprlMaterial.ThermalConductivity;
                            matOM.ThermalExpansion = mprlMaterial.ThermalExpansion;

                            // Add when the Id is new, and cache in both cases.
                            if (openStructModel.MatSteel.FirstOrDefault(c => c.Id == matOM.Id) == null)
                            {
                                openStructModel.MatSteel.Add(matOM);
                            }

                            dictMaterial[matName] = matOM;
                        }
                        else
                        {
                            // Ec2 defaults, including fu40 410e6 and fy40 255e6. The record is
                            // named "S275" and stored under matName.
                            var matOM = new MatSteelEc2()
                            {
                                Id = GetNewmatId(openStructModel, "S275"),
                                Name = "S275",
                                E = 210e9,
                                G = 2.1e11 / 2.6,
                                Poisson = 0.3,
                                UnitMass = 7870,
                                fu = 430e6,
                                fy = 275e6,
                                fu40 = 410e6,
                                fy40 = 255e6,
                                SpecificHeat = 0.49,
                                ThermalConductivity = 50.2,
                                ThermalExpansion = 1.2e-5,
                            };

                            if (openStructModel.MatSteel.FirstOrDefault(c => c.Id == matOM.Id) == null)
                            {
                                openStructModel.MatSteel.Add(matOM);
                            }

                            dictMaterial[matName] = matOM;

                        }

                    }
                    else
                    if (materProps == null || materProps.TYPE == "STEEL" || matName == "STEEL" || materProps.Name == "STEEL")
                    {
                        // Reached when the library had no match. Because the test includes matName
                        // == "STEEL", an empty input name (already replaced with "STEEL") always
                        // lands here, whatever TYPE its STAAD record holds.
                        MatSteelEc2 matOM = new MatSteelEc2();

                        // No STAAD record: the fixed Ec2 defaults named "S275".
                        if (materProps == null)
                        {
                            matOM.Id = GetNewmatId(openStructModel, "S275");
                            matOM.Name = "S275";
                            matOM.E = 210e9;
                            matOM.G = 2.1e11 / 2.6;
                            matOM.Poisson = 0.3;
                            matOM.UnitMass = 7870;
                            matOM.fu = 430e6;
                            matOM.fy = 275e6;
                            matOM.fu40 = 410e6;
                            matOM.fy40 = 255e6;
                            matOM.SpecificHeat = 0.49;
                            matOM.ThermalConductivity = 50.2;
                            matOM.ThermalExpansion = 1.2e-5;
                        }
                        else
                        {
                            // From STAAD, with fu40 and fy40 copied from FU and FY in the same way
                            // as in the USA branch.
                            matOM.Id = GetNewmatId(openStructModel, matName); ;
                            matOM.Name = matName;
                            matOM.E = materProps.E;
                            matOM.Poisson = materProps.POISSON;
                            // G is derived from the STAAD E and POISSON, not read from STAAD.
                            matOM.G = matOM.E / (2 * (1 + matOM.Poisson));
                            matOM.UnitMass = materProps.DENSITY;
                            matOM.fu = materProps.FU;
                            matOM.fy = materProps.FY;
                            matOM.fu40 = materProps.FU;
                            matOM.fy40 = materProps.FY;


                            matOM.SpecificHeat = 0.49;
                            matOM.ThermalConductivity = 50.2;
                            matOM.ThermalExpansion = 1.2e-5;
                        }

                        // The same Id guard as the other steel records.
                        if (openStructModel.MatSteel.FirstOrDefault(c => c.Id == matOM.Id) == null)
                        {
                            openStructModel.MatSteel.Add(matOM);
                        }

                        dictMaterial[matName] = matOM;


                    }
                    else if (materProps.TYPE == "CONCRETE" || matName == "CONCRETE")
                    {
                        // Reached only when materProps is non-null, since a null record is caught
                        // by the steel test above. The test reads materProps.TYPE before matName.
                        var matOM = new MatConcreteEc2();

                        if (materProps == null)
                        {
                            // Default concrete: E 31475e6, ν 0.2, Fck 18e6 and unit mass 2500,
                            // with the name kept.
                            matOM.Id = GetNewmatId(openStructModel, matName);
                            matOM.Name = matName;
                            matOM.E = 31475e6;
                            matOM.Poisson = 0.2;
                            // G = 31475e6 / (2 × 1.2) = 31475e6 / 2.4 ≈ 13.11e9.
                            matOM.G = matOM.E / (2 * (1 + matOM.Poisson));
                            // 18 × 1,000,000 = 18e6, set as a fixed value rather than read from
                            // STAAD.
                            matOM.Fck = (18) * 1000000;
                            matOM.UnitMass = 2500;
                            openStructModel.MatConcrete.Add(matOM);
                            dictMaterial[matName] = matOM;
                        }
                        else
                        {
                            // Concrete from STAAD: E and POISSON copied, G derived, Fck equal to
                            // FCU times scale and unit mass equal to DENSITY.
                            matOM.Id = GetNewmatId(openStructModel, matName);
                            matOM.Name = matName;
                            matOM.E = materProps.E;
                            matOM.Poisson = materProps.POISSON;
                            matOM.G = materProps.E / (2 * (1 + materProps.POISSON));
                            matOM.Fck = materProps.FCU * scale;
                            matOM.UnitMass = materProps.DENSITY;
                            // Appended without an Id check, then cached under matName.
                            openStructModel.MatConcrete.Add(matOM);
                            dictMaterial[matName] = matOM;
                        }
                    }

                    // After EuroCode a STAAD type other than steel or concrete leaves the cache
                    // without this name, so the fallbacks after the switch decide the result.
                    break;
                #endregion

                #region Australia
                // AUS builds MatSteelAUS records, without fu40 or fy40, and concrete as
                // MatConcreteEc2. Its STAAD-derived steel requests the Id with "STEEL" and its
                // concrete with "CONCRETE", instead of matName.
                case SyneLin.OpenModel.CountryCode.AUS:

                    if (availableInMprl)
                    {
                        MCI.AUS.MaterialFactoryAUS factory = new MCI.AUS.MaterialFactoryAUS(null, Mprl);
                        // A null from the create call, or an object that is not an IMatSteelAUS,
                        // leads to the default record below.
                        MCI.AUS.IMatSteelAUS mprlMaterial = MCI.MprlToolsForMaterial2.CreateAUSMaterial(foundMatHeader.Name, Mprl, factory, myFilter) as MCI.AUS.IMatSteelAUS;
                        if (mprlMaterial != null)
                        {
                            // Library values are copied, with G derived from E and ν.
                            MatSteelAUS matOM = new MatSteelAUS();


                            matOM.Id = GetNewmatId(openStructModel, matName);
                            matOM.Name = matName;
                            matOM.E = mprlMaterial.E;
                            matOM.Poisson = mprlMaterial.Poisson;
                            matOM.G = matOM.E / (2 * (1 + matOM.Poisson));
                            matOM.UnitMass = mprlMaterial.UnitMass;
                            matOM.fu = mprlMaterial.fu;
                            matOM.fy = mprlMaterial.fy;

                            matOM.SpecificHeat = mprlMaterial.SpecificHeat;
                            matOM.ThermalConductivity = mprlMaterial.ThermalConductivity;
                            matOM.ThermalExpansion = mprlMaterial.ThermalExpansion;

                            // Add when the Id is new, and cache in both cases.
                            if (openStructModel.MatSteel.FirstOrDefault(c => c.Id == matOM.Id) == null)
                            {
                                openStructModel.MatSteel.Add(matOM);
                            }

                            dictMaterial[matName] = matOM;
                        }
                        else
                        {


                            // AUS defaults, named "S275" with the Id requested for "S275", stored
                            // under matName.
                            var matOM = new MatSteelAUS()
                            {
                                Id = GetNewmatId(openStructModel, "S275"),
                                Name = "S275",
                                E = 210e9,
                                G = 2.1e11 / 2.6,
                                Poisson = 0.3,
                                UnitMass = 7870,
                                fu = 430e6,
                                fy = 275e6,

                                SpecificHeat = 0.49,
                                ThermalConductivity = 50.2,
                                ThermalExpansion = 1.2e-5,
                            };

                            if (openStructModel.MatSteel.FirstOrDefault(c => c.Id == matOM.Id) == null)
                            {
                                openStructModel.MatSteel.Add(matOM);
                            }

                            dictMaterial[matName] = matOM;

                        }


                    }

                    else
                    if (materProps == null || materProps.TYPE == "STEEL" || materProps.Name == "STEEL")
                    {
                        // No library match: the same steel test on the STAAD record as USA and
                        // CAN.
                        MatSteelAUS matOM = new MatSteelAUS();

                        // No STAAD record: fixed AUS defaults named "S275".
                        if (materProps == null)
                        {
                            matOM.Id = GetNewmatId(openStructModel, "S275");
                            matOM.Name = "S275";
                            matOM.E = 210e9;
                            matOM.G = 2.1e11 / 2.6;
                            matOM.Poisson = 0.3;
                            matOM.UnitMass = 7870;
                            matOM.fu = 430e6;
                            matOM.fy = 275e6;

                            matOM.SpecificHeat = 0.49;
                            matOM.ThermalConductivity = 50.2;
                            matOM.ThermalExpansion = 1.2e-5;
                        }
                        else
                        {
                            // The Id is requested with the fixed key "STEEL", so every
                            // STAAD-derived AUS steel asks for the same key, while Name stays
                            // matName.
                            matOM.Id = GetNewmatId(openStructModel, "STEEL"); ;
                            matOM.Name = matName;
                            matOM.E = materProps.E;
                            matOM.Poisson = materProps.POISSON;
                            // G is derived from the copied E and POISSON.
                            matOM.G = matOM.E / (2 * (1 + matOM.Poisson));
                            matOM.UnitMass = materProps.DENSITY;
                            matOM.fu = materProps.FU;
                            matOM.fy = materProps.FY;

                            matOM.SpecificHeat = 0.49;
                            matOM.ThermalConductivity = 50.2;
                            matOM.ThermalExpansion = 1.2e-5;
                        }

                        // If GetNewmatId yields an Id already in the model, this record is cached
                        // but not added.
                        if (openStructModel.MatSteel.FirstOrDefault(c => c.Id == matOM.Id) == null)
                        {
                            openStructModel.MatSteel.Add(matOM);
                        }

                        dictMaterial[matName] = matOM;


                    }
                    else if (materProps.TYPE == "CONCRETE")
                    {
                        // Concrete's Id is requested with the fixed key "CONCRETE" while Name
                        // stays matName. Fck is FCU times scale.
                        var matOM = new MatConcreteEc2()
                        {
                            Id = GetNewmatId(openStructModel, "CONCRETE"),
                            Name = matName,
                            E = materProps.E,
                            Poisson = materProps.POISSON,
                            G = materProps.E / (2 * (1 + materProps.POISSON)),
                            Fck = materProps.FCU * scale,
                            UnitMass = materProps.DENSITY,
                        };
                        // Appended without an Id check.
                        openStructModel.MatConcrete.Add(matOM);
                        dictMaterial[matName] = matOM;
                    }
                    else
                    {
                        // Any other STAAD type gets the AUS defaults, cached under matName.
                        var matOM = new MatSteelAUS()
                        {
                            Id = GetNewmatId(openStructModel, "S275"),
                            Name = "S275",
                            E = 210e9,
                            G = 2.1e11 / 2.6,
                            Poisson = 0.3,
                            UnitMass = 7870,
                            fu = 430e6,
                            fy = 275e6,
                            SpecificHeat = 0.49,
                            ThermalConductivity = 50.2,
                            ThermalExpansion = 1.2e-5,
                        };

                        if (openStructModel.MatSteel.FirstOrDefault(c => c.Id == matOM.Id) == null)
                        {
                            openStructModel.MatSteel.Add(matOM);
                        }

                        dictMaterial[matName] = matOM;
                    }


                    // Every AUS path writes a non-null cache entry for matName.
                    break;
                #endregion

                #region Russia
                // RUS builds MatSteelRUS records, without fu40 or fy40, and concrete as
                // MatConcreteEc2. A STAAD type other than steel or concrete falls back to RUS
                // defaults.
                case SyneLin.OpenModel.CountryCode.RUS:

                    if (availableInMprl)
                    {
                        MCI.RUS.MaterialFactoryRUS factory = new MCI.RUS.MaterialFactoryRUS(null, Mprl);
                        // A null from the create call, or an object that is not an IMatSteelRUS,
                        // leads to the default record below.
                        MCI.RUS.IMatSteelRUS mprlMaterial = MCI.MprlToolsForMaterial2.CreateMaterialRUS(foundMatHeader.Name, Mprl, factory, myFilter) as MCI.RUS.IMatSteelRUS;

                        if (mprlMaterial != null)
                        {
                            MatSteelRUS matOM = new MatSteelRUS();

                            matOM.Id = GetNewmatId(openStructModel, matName);
                            matOM.Name = matName;
                            matOM.E = mprlMaterial.E;
                            matOM.Poisson = mprlMaterial.Poisson;
                            // G is derived from the library E and ν.
                            matOM.G = matOM.E / (2 * (1 + matOM.Poisson));
                            matOM.UnitMass = mprlMaterial.UnitMass;
                            matOM.fu = mprlMaterial.fu;
                            matOM.fy = mprlMaterial.fy;
                            // GammaM is fixed at 1.03 only in this library-derived record. The
                            // default and STAAD-derived RUS records below leave it at the type's
                            // initial value.
                            matOM.GammaM = 1.03;
                            matOM.SpecificHeat = mprlMaterial.SpecificHeat;
                            matOM.ThermalConductivity = mprlMaterial.ThermalConductivity;
                            matOM.ThermalExpansion = mprlMaterial.ThermalExpansion;

                            // Add when the Id is new, and cache either way.
                            if (openStructModel.MatSteel.FirstOrDefault(c => c.Id == matOM.Id) == null)
                            {
                                openStructModel.MatSteel.Add(matOM);
                            }
                            dictMaterial[matName] = matOM;
                        }
                        else
                        {
                            // RUS defaults, named "S275" and stored under matName, with GammaM not
                            // set.
                            var matOM = new MatSteelRUS()
                            {
                                Id = GetNewmatId(openStructModel, "S275"),
                                Name = "S275",
                                E = 210e9,
                                G = 2.1e11 / 2.6,
                                Poisson = 0.3,
                                UnitMass = 7870,
                                fu = 430e6,
                                fy = 275e6,

                                SpecificHeat = 0.49,
                                ThermalConductivity = 50.2,
                                ThermalExpansion = 1.2e-5,
                            };

                            if (openStructModel.MatSteel.FirstOrDefault(c => c.Id == matOM.Id) == null)
                            {
                                openStructModel.MatSteel.Add(matOM);
                            }

                            dictMaterial[matName] = matOM;
                        }
                    }
                    else
                    if (materProps == null || materProps.TYPE == "STEEL" || materProps.Name == "STEEL")
                    {
                        // No library match: steel for a missing STAAD record or a TYPE or Name of
                        // "STEEL".
                        MatSteelRUS matOM = new MatSteelRUS();

                        // Fixed RUS defaults when STAAD has no record.
                        if (materProps == null)
                        {
                            matOM.Id = GetNewmatId(openStructModel, "S275");
                            matOM.Name = "S275";
                            matOM.E = 210e9;
                            matOM.G = 2.1e11 / 2.6;
                            matOM.Poisson = 0.3;
                            matOM.UnitMass = 7870;
                            matOM.fu = 430e6;
                            matOM.fy = 275e6;

                            matOM.SpecificHeat = 0.49;
                            matOM.ThermalConductivity = 50.2;
                            matOM.ThermalExpansion = 1.2e-5;
                        }
                        else
                        {
                            // From STAAD, keeping the name. The Id is requested with matName,
                            // unlike the AUS branch.
                            matOM.Id = GetNewmatId(openStructModel, matName); ;
                            matOM.Name = matName;
                            matOM.E = materProps.E;
                            matOM.Poisson = materProps.POISSON;
                            matOM.G = matOM.E / (2 * (1 + matOM.Poisson));
                            matOM.UnitMass = materProps.DENSITY;
                            matOM.fu = materProps.FU;
                            matOM.fy = materProps.FY;

                            matOM.SpecificHeat = 0.49;
                            matOM.ThermalConductivity = 50.2;
                            matOM.ThermalExpansion = 1.2e-5;
                        }

                        // The usual Id guard before adding.
                        if (openStructModel.MatSteel.FirstOrDefault(c => c.Id == matOM.Id) == null)
                        {
                            openStructModel.MatSteel.Add(matOM);
                        }

                        dictMaterial[matName] = matOM;


                    }
                    else if (materProps.TYPE == "CONCRETE")
                    {
                        // Concrete Id requested with the fixed key "CONCRETE", as in AUS.
                        var matOM = new MatConcreteEc2()
                        {
                            Id = GetNewmatId(openStructModel, "CONCRETE"),
                            Name = matName,
                            E = materProps.E,
                            Poisson = materProps.POISSON,
                            G = materProps.E / (2 * (1 + materProps.POISSON)),
                            Fck = materProps.FCU * scale,
                            UnitMass = materProps.DENSITY,
                        };
                        // Appended without an Id check, then cached.
                        openStructModel.MatConcrete.Add(matOM);
                        dictMaterial[matName] = matOM;
                    }
                    else
                    {
                        // Any other STAAD type gets the RUS defaults, keyed by matName.
                        var matOM = new MatSteelRUS()
                        {
                            Id = GetNewmatId(openStructModel, "S275"),
                            Name = "S275",
                            E = 210e9,
                            G = 2.1e11 / 2.6,
                            Poisson = 0.3,
                            UnitMass = 7870,
                            fu = 430e6,
                            fy = 275e6,
                            SpecificHeat = 0.49,
                            ThermalConductivity = 50.2,
                            ThermalExpansion = 1.2e-5,
                        };

                        if (openStructModel.MatSteel.FirstOrDefault(c => c.Id == matOM.Id) == null)
                        {
                            openStructModel.MatSteel.Add(matOM);
                        }
                        dictMaterial[matName] = matOM;
                    }

                    // Every RUS path writes a non-null cache entry for matName.
                    break;
                #endregion

                #region China
                // CHN builds MatSteelCHN records with PhiOMFu and PhiOMFy fixed at 1.1 in every
                // steel record. It has no final else, so a STAAD type other than steel or concrete
                // caches nothing, and the lookups after the switch pick the result.
                case SyneLin.OpenModel.CountryCode.CHN:

                    if (availableInMprl)
                    {
                        MCI.CHN.MaterialFactoryCHN factory = new MCI.CHN.MaterialFactoryCHN(null, Mprl);
                        // A null from the create call, or an object that is not an IMatSteelCHN,
                        // leads to the default record below.
                        MCI.CHN.IMatSteelCHN mprlMaterial = MCI.MprlToolsForMaterial2.CreateMaterialCHN(foundMatHeader.Name, Mprl, factory, myFilter) as MCI.CHN.IMatSteelCHN;

                        if (mprlMaterial != null)
                        {
                            MatSteelCHN matOM = new MatSteelCHN();

                            matOM.Id = GetNewmatId(openStructModel, matName);
                            matOM.Name = matName;
                            matOM.E = mprlMaterial.E;
                            matOM.Poisson = mprlMaterial.Poisson;
                            matOM.G = matOM.E / (2 * (1 + matOM.Poisson));
                            matOM.UnitMass = mprlMaterial.UnitMass;
                            matOM.fu = mprlMaterial.fu;
                            matOM.fy = mprlMaterial.fy;
                            // These two factors are constants, not library values, and the same
                            // 1.1 is set on the default and STAAD-derived records.
                            matOM.PhiOMFu = 1.1;
                            matOM.PhiOMFy = 1.1;
                            matOM.SpecificHeat = mprlMaterial.SpecificHeat;
                            matOM.ThermalConductivity = mprlMaterial.ThermalConductivity;
                            matOM.ThermalExpansion = mprlMaterial.ThermalExpansion;

                            // Add when the Id is new, and cache either way.
                            if (openStructModel.MatSteel.FirstOrDefault(c => c.Id == matOM.Id) == null)
                            {
                                openStructModel.MatSteel.Add(matOM);
                            }
                            dictMaterial[matName] = matOM;
                        }
                        else
                        {
                            // CHN defaults named "S275", including the two 1.1 factors, stored
                            // under matName.
                            var matOM = new MatSteelCHN()
                            {
                                Id = GetNewmatId(openStructModel, "S275"),
                                Name = "S275",
                                E = 210e9,
                                G = 2.1e11 / 2.6,
                                Poisson = 0.3,
                                UnitMass = 7870,
                                fu = 430e6,
                                fy = 275e6,
                                PhiOMFu = 1.1,
                                PhiOMFy = 1.1,

                                SpecificHeat = 0.49,
                                ThermalConductivity = 50.2,
                                ThermalExpansion = 1.2e-5,
                            };

                            if (openStructModel.MatSteel.FirstOrDefault(c => c.Id == matOM.Id) == null)
                            {
                                openStructModel.MatSteel.Add(matOM);
                            }

                            dictMaterial[matName] = matOM;
                        }
                    }
                    else
                    if (materProps == null || materProps.TYPE == "STEEL" || materProps.Name == "STEEL")
                    {
                        // No library match: the same steel test on the STAAD record as the other
                        // countries.
                        MatSteelCHN matOM = new MatSteelCHN();

                        // Fixed CHN defaults when STAAD has no record.
                        if (materProps == null)
                        {
                            matOM.Id = GetNewmatId(openStructModel, "S275");
                            matOM.Name = "S275";
                            matOM.E = 210e9;
                            matOM.G = 2.1e11 / 2.6;
                            matOM.Poisson = 0.3;
                            matOM.UnitMass = 7870;
                            matOM.fu = 430e6;
                            matOM.fy = 275e6;
                            matOM.PhiOMFu = 1.1;
                            matOM.PhiOMFy = 1.1;
                            matOM.SpecificHeat = 0.49;
                            matOM.ThermalConductivity = 50.2;
                            matOM.ThermalExpansion = 1.2e-5;
                        }
                        else
                        {
                            // From STAAD, with G derived and the factors and thermal data fixed.
                            matOM.Id = GetNewmatId(openStructModel, matName); ;
                            matOM.Name = matName;
                            matOM.E = materProps.E;
                            matOM.Poisson = materProps.POISSON;
                            matOM.G = matOM.E / (2 * (1 + matOM.Poisson));
                            matOM.UnitMass = materProps.DENSITY;
                            matOM.fu = materProps.FU;
                            matOM.fy = materProps.FY;
                            matOM.PhiOMFu = 1.1;
                            matOM.PhiOMFy = 1.1;
                            matOM.SpecificHeat = 0.49;
                            matOM.ThermalConductivity = 50.2;
                            matOM.ThermalExpansion = 1.2e-5;
                        }

                        // The usual Id guard before adding.
                        if (openStructModel.MatSteel.FirstOrDefault(c => c.Id == matOM.Id) == null)
                        {
                            openStructModel.MatSteel.Add(matOM);
                        }

                        dictMaterial[matName] = matOM;


                    }
                    else if (materProps.TYPE == "CONCRETE")
                    {
                        // Concrete with the Id requested for matName, as in USA, CAN and EuroCode.
                        var matOM = new MatConcreteEc2()
                        {
                            Id = GetNewmatId(openStructModel, matName),
                            Name = matName,
                            E = materProps.E,
                            Poisson = materProps.POISSON,
                            G = materProps.E / (2 * (1 + materProps.POISSON)),
                            Fck = materProps.FCU * scale,
                            UnitMass = materProps.DENSITY,
                        };
                        // Appended without an Id check, then cached.
                        openStructModel.MatConcrete.Add(matOM);
                        dictMaterial[matName] = matOM;
                    }
                    // A CHN material whose STAAD type is neither steel nor concrete reaches this
                    // break with nothing cached.
                    break;
                #endregion

                #region India
                // IND builds MatSteelIND records with GammaOVfu and GammaOVfy fixed at 1.25 in
                // every steel record. Like CHN it has no final else, so other STAAD types cache
                // nothing.
                case SyneLin.OpenModel.CountryCode.IND:


                    if (availableInMprl)
                    {
                        MCI.IND.MaterialFactoryIND factory = new MCI.IND.MaterialFactoryIND(null, Mprl);
                        // A null from the create call, or an object that is not an IMatSteelIND,
                        // leads to the default record below.
                        MCI.IND.IMatSteelIND mprlMaterial = MCI.MprlToolsForMaterial2.CreateMaterialIND(foundMatHeader.Name, Mprl, factory, myFilter) as MCI.IND.IMatSteelIND;

                        if (mprlMaterial != null)
                        {
                            MatSteelIND matOM = new MatSteelIND();

                            matOM.Id = GetNewmatId(openStructModel, matName);
                            matOM.Name = matName;
                            matOM.E = mprlMaterial.E;
                            matOM.Poisson = mprlMaterial.Poisson;
                            // G is derived from the library E and ν.
                            matOM.G = matOM.E / (2 * (1 + matOM.Poisson));
                            matOM.UnitMass = mprlMaterial.UnitMass;
                            matOM.fu = mprlMaterial.fu;
                            matOM.fy = mprlMaterial.fy;

                            // Fixed constants, the same on all three kinds of IND steel record.
                            matOM.GammaOVfu = 1.25;
                            matOM.GammaOVfy = 1.25;
                            matOM.SpecificHeat = mprlMaterial.SpecificHeat;
                            matOM.ThermalConductivity = mprlMaterial.ThermalConductivity;
                            matOM.ThermalExpansion = mprlMaterial.ThermalExpansion;

                            // Add when the Id is new, and cache either way.
                            if (openStructModel.MatSteel.FirstOrDefault(c => c.Id == matOM.Id) == null)
                            {
                                openStructModel.MatSteel.Add(matOM);
                            }

                            dictMaterial[matName] = matOM;
                        }
                        else
                        {
                            // IND defaults named "S275" with the two 1.25 factors, stored under
                            // matName.
                            var matOM = new MatSteelIND()
                            {
                                Id = GetNewmatId(openStructModel, "S275"),
                                Name = "S275",
                                E = 210e9,
                                G = 2.1e11 / 2.6,
                                Poisson = 0.3,
                                UnitMass = 7870,
                                fu = 430e6,
                                fy = 275e6,

                                GammaOVfu = 1.25,
                                GammaOVfy = 1.25,
                                SpecificHeat = 0.49,
                                ThermalConductivity = 50.2,
                                ThermalExpansion = 1.2e-5,
                            };

                            if (openStructModel.MatSteel.FirstOrDefault(c => c.Id == matOM.Id) == null)
                            {
                                openStructModel.MatSteel.Add(matOM);
                            }

                            dictMaterial[matName] = matOM;

                        }


                    }
                    else
                    if (materProps == null || materProps.TYPE == "STEEL" || materProps.Name == "STEEL")
                    {
                        // No library match: the same steel test on the STAAD record.
                        MatSteelIND matOM = new MatSteelIND();

                        // Fixed IND defaults when STAAD has no record.
                        if (materProps == null)
                        {
                            matOM.Id = GetNewmatId(openStructModel, "S275");
                            matOM.Name = "S275";
                            matOM.E = 210e9;
                            matOM.G = 2.1e11 / 2.6;
                            matOM.Poisson = 0.3;
                            matOM.UnitMass = 7870;
                            matOM.fu = 430e6;
                            matOM.fy = 275e6;

                            matOM.GammaOVfu = 1.25;
                            matOM.GammaOVfy = 1.25;
                            matOM.SpecificHeat = 0.49;
                            matOM.ThermalConductivity = 50.2;
                            matOM.ThermalExpansion = 1.2e-5;
                        }
                        else
                        {
                            // From STAAD, keeping the name, with G derived and the factors fixed.
                            matOM.Id = GetNewmatId(openStructModel, matName); ;
                            matOM.Name = matName;
                            matOM.E = materProps.E;
                            matOM.Poisson = materProps.POISSON;
                            matOM.G = matOM.E / (2 * (1 + matOM.Poisson));
                            matOM.UnitMass = materProps.DENSITY;
                            matOM.fu = materProps.FU;
                            matOM.fy = materProps.FY;

                            matOM.GammaOVfu = 1.25;
                            matOM.GammaOVfy = 1.25;
                            matOM.SpecificHeat = 0.49;
                            matOM.ThermalConductivity = 50.2;
                            matOM.ThermalExpansion = 1.2e-5;
                        }

                        // The usual Id guard before adding.
                        if (openStructModel.MatSteel.FirstOrDefault(c => c.Id == matOM.Id) == null)
                        {
                            openStructModel.MatSteel.Add(matOM);
                        }

                        dictMaterial[matName] = matOM;


                    }
                    else if (materProps.TYPE == "CONCRETE")
                    {
                        // Concrete with the Id requested for matName and Fck equal to FCU times
                        // scale.
                        var matOM = new MatConcreteEc2()
                        {
                            Id = GetNewmatId(openStructModel, matName),
                            Name = matName,
                            E = materProps.E,
                            Poisson = materProps.POISSON,
                            G = materProps.E / (2 * (1 + materProps.POISSON)),
                            Fck = materProps.FCU * scale,
                            UnitMass = materProps.DENSITY,
                        };
                        // Appended without an Id check, then cached.
                        openStructModel.MatConcrete.Add(matOM);
                        dictMaterial[matName] = matOM;
                    }
                    // A STAAD type other than steel or concrete reaches this break with nothing
                    // cached for the name.
                    break;
                #endregion

                #region Hong Kong
                // HKG mirrors IND, building MatSteelHKG records with GammaOVfu and GammaOVfy fixed
                // at 1.25, and it too has no final else for other STAAD types.
                case SyneLin.OpenModel.CountryCode.HKG:

                    if (availableInMprl)
                    {
                        MCI.HKG.MaterialFactoryHKG factory = new MCI.HKG.MaterialFactoryHKG(null, Mprl);
                        // A null from the create call, or an object that is not an IMatSteelHKG,
                        // leads to the default record below.
                        MCI.HKG.IMatSteelHKG mprlMaterial = MCI.MprlToolsForMaterial2.CreateMaterialHKG(foundMatHeader.Name, Mprl, factory, myFilter) as MCI.HKG.IMatSteelHKG;

                        if (mprlMaterial != null)
                        {
                            MatSteelHKG matOM = new MatSteelHKG();

                            matOM.Id = GetNewmatId(openStructModel, matName);
                            matOM.Name = matName;
                            matOM.E = mprlMaterial.E;
                            matOM.Poisson = mprlMaterial.Poisson;
                            // G is derived from the library E and ν.
                            matOM.G = matOM.E / (2 * (1 + matOM.Poisson));
                            matOM.UnitMass = mprlMaterial.UnitMass;
                            matOM.fu = mprlMaterial.fu;
                            matOM.fy = mprlMaterial.fy;

                            // Fixed constants, as in IND.
                            matOM.GammaOVfu = 1.25;
                            matOM.GammaOVfy = 1.25;
                            matOM.SpecificHeat = mprlMaterial.SpecificHeat;
                            matOM.ThermalConductivity = mprlMaterial.ThermalConductivity;
                            matOM.ThermalExpansion = mprlMaterial.ThermalExpansion;

                            // Add when the Id is new, and cache either way.
                            if (openStructModel.MatSteel.FirstOrDefault(c => c.Id == matOM.Id) == null)
                            {
                                openStructModel.MatSteel.Add(matOM);
                            }

                            dictMaterial[matName] = matOM;
                        }
                        else
                        {
                            // HKG defaults named "S275", stored under matName.
                            var matOM = new MatSteelHKG()
                            {
                                Id = GetNewmatId(openStructModel, "S275"),
                                Name = "S275",
                                E = 210e9,
                                G = 2.1e11 / 2.6,
                                Poisson = 0.3,
                                UnitMass = 7870,
                                fu = 430e6,
                                fy = 275e6,

                                GammaOVfu = 1.25,
                                GammaOVfy = 1.25,
                                SpecificHeat = 0.49,
                                ThermalConductivity = 50.2,
                                ThermalExpansion = 1.2e-5,
                            };

                            if (openStructModel.MatSteel.FirstOrDefault(c => c.Id == matOM.Id) == null)
                            {
                                openStructModel.MatSteel.Add(matOM);
                            }

                            dictMaterial[matName] = matOM;

                        }
                    }
                    else
                    if (materProps == null || materProps.TYPE == "STEEL" || materProps.Name == "STEEL")
                    {
                        // No library match: the same steel test on the STAAD record.
                        MatSteelHKG matOM = new MatSteelHKG();

                        // Fixed HKG defaults when STAAD has no record.
                        if (materProps == null)
                        {
                            matOM.Id = GetNewmatId(openStructModel, "S275");
                            matOM.Name = "S275";
                            matOM.E = 210e9;
                            matOM.G = 2.1e11 / 2.6;
                            matOM.Poisson = 0.3;
                            matOM.UnitMass = 7870;
                            matOM.fu = 430e6;
                            matOM.fy = 275e6;

                            matOM.GammaOVfu = 1.25;
                            matOM.GammaOVfy = 1.25;
                            matOM.SpecificHeat = 0.49;
                            matOM.ThermalConductivity = 50.2;
                            matOM.ThermalExpansion = 1.2e-5;
                        }
                        else
                        {
                            // From STAAD, keeping the name, with the factors and thermal data
                            // fixed.
                            matOM.Id = GetNewmatId(openStructModel, matName); ;
                            matOM.Name = matName;
                            matOM.E = materProps.E;
                            matOM.Poisson = materProps.POISSON;
                            matOM.G = matOM.E / (2 * (1 + matOM.Poisson));
                            matOM.UnitMass = materProps.DENSITY;
                            matOM.fu = materProps.FU;
                            matOM.fy = materProps.FY;

                            matOM.GammaOVfu = 1.25;
                            matOM.GammaOVfy = 1.25;
                            matOM.SpecificHeat = 0.49;
                            matOM.ThermalConductivity = 50.2;
                            matOM.ThermalExpansion = 1.2e-5;
                        }

                        // The usual Id guard before adding.
                        if (openStructModel.MatSteel.FirstOrDefault(c => c.Id == matOM.Id) == null)
                        {
                            openStructModel.MatSteel.Add(matOM);
                        }

                        dictMaterial[matName] = matOM;


                    }
                    else if (materProps.TYPE == "CONCRETE")
                    {
                        // Concrete with the Id requested for matName.
                        var matOM = new MatConcreteEc2()
                        {
                            Id = GetNewmatId(openStructModel, matName),
                            Name = matName,
                            E = materProps.E,
                            Poisson = materProps.POISSON,
                            G = materProps.E / (2 * (1 + materProps.POISSON)),
                            Fck = materProps.FCU * scale,
                            UnitMass = materProps.DENSITY,
                        };
                        // Appended without an Id check, then cached.
                        openStructModel.MatConcrete.Add(matOM);
                        dictMaterial[matName] = matOM;
                    }
                    // HKG ends here, and any code without a case joins at the same point with
                    // nothing cached.
                    break;
                    #endregion
            }

            // The result is the record cached for matName, if any; otherwise it is taken by Name
            // from the model. Steel is searched before concrete, so steel wins if both share a name.
            dictMaterial.TryGetValue(matName, out mat);
            // Reached when the switch cached nothing for this name. Records stored under "S275" do
            // not match here, because the name search uses matName.
            if (mat == null)
                mat = openStructModel.MatSteel.FirstOrDefault(c => c.Name == matName);

            if (mat == null)
                mat = openStructModel.MatConcrete.FirstOrDefault(c => c.Name == matName);

            // No record matches the name, so a nonconformity with a fixed Guid and the name is
            // registered and the model's first steel, or else its first concrete, is used. The
            // result can then be a material with a different name.
            if (mat == null)
            {
                AddCssNonconformity(new Guid("3185EE19-CF1B-4A5A-BE63-19F420C18B16"), matName);
                // Steel is taken before concrete, in the same order as the name searches above.
                mat = openStructModel.MatSteel.FirstOrDefault();
                if (mat == null)
                    mat = openStructModel.MatConcrete.FirstOrDefault();
            }

            // Reached only when the model holds no steel and no concrete at all. A MatSteelEc2
            // default is created whatever the country code, and unlike the other defaults it is
            // named matName, so a later name search finds it.
            if (mat == null)
            {
                var matOM = new MatSteelEc2()
                {
                    Id = GetNewmatId(openStructModel, "S275"),
                    Name = matName,
                    E = 210e9,
                    G = 2.1e11 / 2.6,
                    Poisson = 0.3,
                    UnitMass = 7870,
                    fu = 430e6,
                    fy = 275e6,
                    fu40 = 410e6,
                    fy40 = 255e6,

                    SpecificHeat = 0.49,
                    ThermalConductivity = 50.2,
                    ThermalExpansion = 1.2e-5,
                };

                // The same Id guard as the other steel records. The Id is requested for "S275".
                if (openStructModel.MatSteel.FirstOrDefault(c => c.Id == matOM.Id) == null)
                {
                    openStructModel.MatSteel.Add(matOM);
                }

                // The record is cached only when the name has no entry yet, so an existing entry
                // for the name, even a null one, is kept as it is.
                if (!dictMaterial.ContainsKey(matName))
                    dictMaterial[matName] = matOM;

                mat = matOM;

            }


            // Never null at this point: the last fallback assigns a newly built record whenever
            // every earlier step found nothing.
            return mat;
        }
    }
}
