/*
 * Saves, loads, converts and repairs connection projects held as ConDataContract objects. Saving
 * writes the contract as XML into a temporary directory and packs that directory into a 7z
 * archive, either on disk or in memory, and can then delete the directory; loading reads the same
 * XML back. Country conversion copies a project and replaces its design code, materials,
 * cross-sections, bolt assemblies and code setup with those named in a ConversionSettings mapping.
 * One public wrapper per target country builds the country's factory, library ids and steel setup
 * and passes them to a shared private routine. The remaining methods correct ids in a copy,
 * refresh code settings in a copy, and add bolt assemblies described by parameters straight into a
 * given project.
 */
using GALVENO;
using GALVENO.ArchiveTools;
using CI.Common;
using CI.DataModel;
using SyneLin.Common;
using SyneLin.MPRL;
using SyneLin.MprlModel;
using SyneLin.WsLib;
using SyneLin.WsLibCssService;
using SyneLin.WsLibCssService.Mat;
using SyneLin.WsLibCssService.Gcss.Service;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using GALVENO.StructModel.Libraries.Material.American;
using CS = GALVENO.StructModel.Libraries.CrossSection;
using MAT = GALVENO.StructModel.Libraries.Material;
using MprlModel = SyneLin.MprlModel;
using ConModeler.ConnectionPlugIn;
using ConModeler.Data;
using ConModeler.Tools;
using GALVENO.StructModel.Sync;
using ConModeler.ConnectionPlugIn.Service.Tools;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.Services.Setup.Steel.American;
using Unity;

namespace ConModeler.DataProviderService
{
    public static partial class ConProjectTools
    {
        #region Project file

        /// <summary>
        /// Updates the project info and the user version history, writes the XML into projTempDir
        /// and compresses the whole directory into outFileName. The finally block runs whether or
        /// not writing or compression throws, so with deleteTemp set the temporary directory is
        /// removed even when an exception leaves the method. The from value goes unchanged to the
        /// version manager when it records the current version.
        /// </summary>
        public static void WriteProjToFile(ConDataContract ideaProjectData, string projTempDir, string outFileName, bool deleteTemp, string from = "")
        {
            try
            {
                ISTools.UpdateISInfo(ideaProjectData);
                // The new history is assigned back to the caller's contract object, so the caller
                // sees the updated history after saving.
                ideaProjectData.UsersHistory = SyneLin.WsBase.LTools.VersionManager.SetActualVersion(ideaProjectData.UsersHistory, from);

                RewriteConProjData(ideaProjectData, projTempDir);
                ProjectCompressor compressor = new ProjectCompressor();
                // Everything under projTempDir is packed, including the ModelerDataDirectory
                // subfolder that RewriteConProjData has just filled.
                compressor.Compress(projTempDir, outFileName, "-t7z", false);
            }
            finally
            {
                if (deleteTemp)
                {
                    try
                    {
                        if (Directory.Exists(projTempDir))
                            Directory.Delete(projTempDir, true);
                    }
                    catch (Exception)
                    {
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Follows the same steps as WriteProjToFile, but builds the archive in memory and returns
        /// it as a Stream instead of writing a file. If any step throws, the exception propagates
        /// after the optional cleanup and no stream is returned. The caller owns the returned
        /// stream and is responsible for disposing it.
        /// </summary>
        public static Stream WriteProjectToStream(ConDataContract ideaProjectData, string projTempDir, bool deleteTemp, string from = "")
        {
            Stream stream = null;
            try
            {
                ISTools.UpdateISInfo(ideaProjectData);
                ideaProjectData.UsersHistory = SyneLin.WsBase.LTools.VersionManager.SetActualVersion(ideaProjectData.UsersHistory, from);

                RewriteConProjData(ideaProjectData, projTempDir);
                ProjectCompressor compressor = new ProjectCompressor();
                stream = compressor.CompressInMemory(projTempDir, "-t7z");
            }
            finally
            {
                // Cleanup runs before the return below, so the temporary directory is already gone
                // when the caller receives the stream.
                if (deleteTemp)
                {
                    try
                    {
                        if (Directory.Exists(projTempDir))
                            Directory.Delete(projTempDir, true);
                    }
                    catch (Exception)
                    {
                        throw;
                    }
                }
            }
            return stream;
        }

        /// <summary>
        /// Writes the contract as XML to the fixed Data.wsCon path under projTempDir, creating the
        /// directory and its ModelerDataDirectory subfolder first. FileMode.Create truncates an
        /// existing file, so a second call overwrites the earlier data instead of appending to it.
        /// This method does not compress; both save methods call it before packing the directory.
        /// </summary>
        public static void RewriteConProjData(ConDataContract ideaProjectData, string projTempDir)
        {
            Directory.CreateDirectory(projTempDir);

            string fileName = GetConProjFileName(projTempDir);

            using (FileStream strmWrite = new FileStream(fileName, FileMode.Create, FileAccess.Write))
            {
                DataSerializer<ConDataContract>.WriteXML(strmWrite, ideaProjectData);
                strmWrite.Close();
            }
        }


        /// <summary>
        /// Reads a contract from the plain XML file that RewriteConProjData writes, not from the
        /// compressed archive. The file is opened read-only, and the stream is disposed once
        /// ReadXML returns. A missing file makes the FileStream constructor throw.
        /// </summary>
        public static ConDataContract ReadConnectionData(string filename)
        {
            using (FileStream strmRead = new FileStream(filename, FileMode.Open, FileAccess.Read))
               return DataSerializer<ConDataContract>.ReadXML(strmRead);                    

        }
        /// <summary>
        /// Builds the path projTempDir/ModelerDataDirectory/Data.wsCon. With createDir true the
        /// subfolder is created when it is absent, which RewriteConProjData needs before it opens
        /// the file. Pass false to compute the path only, without touching the disk.
        /// </summary>
        public static string GetConProjFileName(string projTempDir, bool createDir = true)
        {
            string dir = Path.Combine(projTempDir, DefaultFileNames.ModelerDataDirectory);
            if (createDir && !Directory.Exists(dir)) Directory.CreateDirectory(dir);
            return Path.Combine(dir, "Data.wsCon");
        }

        #endregion
        #region Conversions between countries

        /// <summary>
        /// Passes the AISC360_2010 code type and subcode with the American material factory, the
        /// ASTM and ACI library ids and the AISC steel setup. Every other wrapper passes
        /// AISC360_2016 as the subcode.
        /// </summary>
        public static ConDataContract ConvertProjectEnToUs(IUnityContainer container, ConDataContract sourceProj, ConversionSettings conversionSettings, IMprlManager mprl)
        {
            MAT.IMaterialFactory matFactory = new GALVENO.StructModel.Libraries.Material.American.MaterialFactoryAmerican(null, mprl);
            CS.ICssFactory csFactory = new GALVENO.StructModel.Libraries.CrossSection.CssFactory(null, mprl);

            Guid steelMaterialGuid = MaterialItem_GUID.SteelASTM;
            Guid concreteMaterialGuid = MaterialItem_GUID.ConcreteACI;
            Guid boltGradeMaterialGuid = MaterialItem_GUID.BoltGradeASTM;
            var steelSetup = new GALVENO.Services.Setup.Steel.American.SteelSetupAISC();

            return ConvertProjectEnToXxx(container, sourceProj, conversionSettings,
                CodeType.AISC360_2010, CountryCode.US, AmericanSubcode.AISC360_2010, matFactory,
                steelMaterialGuid, concreteMaterialGuid, boltGradeMaterialGuid, steelSetup);

        }

        /// <summary>
        /// Passes CodeType.CAN for the project and connections and CountryCode.CA for the MPRL
        /// table searches, with the CAN material factory, library ids and steel setup.
        /// </summary>
        public static ConDataContract ConvertProjectEnToCanada(IUnityContainer container, ConDataContract sourceProj, ConversionSettings conversionSettings, IMprlManager mprl)
        {
            GALVENO.StructModel.Libraries.Material.IMaterialFactory matFactory = new GALVENO.StructModel.Libraries.Material.Canadian.MaterialFactoryCAN(null, mprl);
            GALVENO.StructModel.Libraries.CrossSection.ICssFactory csFactory = new GALVENO.StructModel.Libraries.CrossSection.CssFactory(null, mprl);

            Guid steelMaterialGuid = MaterialItem_GUID.SteelCAN;
            Guid concreteMaterialGuid = MaterialItem_GUID.ConcreteCAN;
            Guid boltGradeMaterialGuid = MaterialItem_GUID.BoltGradeCAN;
            var steelSetup = new GALVENO.Services.Setup.Steel.Canada.SteelSetupCanada();

            return ConvertProjectEnToXxx(container, sourceProj, conversionSettings,
                CodeType.CAN, CountryCode.CA, AmericanSubcode.AISC360_2016, matFactory,
                steelMaterialGuid, concreteMaterialGuid, boltGradeMaterialGuid, steelSetup);

        }

        /// <summary>
        /// Passes the AUS code type, country code, material factory, library ids and steel setup,
        /// following the same pattern as the other wrappers.
        /// </summary>
        public static ConDataContract ConvertProjectEnToAUS(IUnityContainer container, ConDataContract sourceProj, ConversionSettings conversionSettings, IMprlManager mprl)
        {
            GALVENO.StructModel.Libraries.Material.IMaterialFactory matFactory = new GALVENO.StructModel.Libraries.Material.AUS.MaterialFactoryAUS(null, mprl);
            GALVENO.StructModel.Libraries.CrossSection.ICssFactory csFactory = new GALVENO.StructModel.Libraries.CrossSection.CssFactory(null, mprl);

            Guid steelMaterialGuid = MaterialItem_GUID.SteelAUS;
            Guid concreteMaterialGuid = MaterialItem_GUID.ConcreteAUS;
            Guid boltGradeMaterialGuid = MaterialItem_GUID.BoltGradeAUS;
            var steelSetup = new GALVENO.Services.Setup.Steel.AUS.SteelSetupAUS();

            return ConvertProjectEnToXxx(container, sourceProj, conversionSettings,
                CodeType.AUS, CountryCode.AUS, AmericanSubcode.AISC360_2016, matFactory,
                steelMaterialGuid, concreteMaterialGuid, boltGradeMaterialGuid, steelSetup);

        }

        /// <summary>
        /// Passes the RUS arguments in the same way as the other wrappers; holding the codes in
        /// locals first does not change the result.
        /// </summary>
        public static ConDataContract ConvertProjectEnToRUS(IUnityContainer container, ConDataContract sourceProj, ConversionSettings conversionSettings, IMprlManager mprl)
        {
            CodeType codeType = CodeType.RUS;
            CountryCode countryCode = CountryCode.RUS;
            AmericanSubcode subCode = AmericanSubcode.AISC360_2016;
            GALVENO.StructModel.Libraries.Material.IMaterialFactory matFactory = new GALVENO.StructModel.Libraries.Material.RUS.MaterialFactoryRUS(null, mprl);
            CS.ICssFactory csFactory = new GALVENO.StructModel.Libraries.CrossSection.CssFactory(null, mprl);

            Guid steelMaterialGuid = MaterialItem_GUID.SteelRUS;
            Guid concreteMaterialGuid = MaterialItem_GUID.ConcreteRUS;
            Guid boltGradeMaterialGuid = MaterialItem_GUID.BoltGradeRUS;
            var steelSetup = new GALVENO.Services.Setup.Steel.RUS.SteelSetupRUS();

            return ConvertProjectEnToXxx(container, sourceProj, conversionSettings,
                codeType, countryCode, subCode, matFactory,
                steelMaterialGuid, concreteMaterialGuid, boltGradeMaterialGuid, steelSetup);
        }

        /// <summary>
        /// Passes the CHN code type, country code, material factory, library ids and steel setup.
        /// </summary>
        public static ConDataContract ConvertProjectEnToCHN(IUnityContainer container, ConDataContract sourceProj, ConversionSettings conversionSettings, IMprlManager mprl)
        {
            GALVENO.StructModel.Libraries.Material.IMaterialFactory matFactory = new GALVENO.StructModel.Libraries.Material.CHN.MaterialFactoryCHN(null, mprl);
            CS.ICssFactory csFactory = new GALVENO.StructModel.Libraries.CrossSection.CssFactory(null, mprl);

            Guid steelMaterialGuid = MaterialItem_GUID.SteelCHN;
            Guid concreteMaterialGuid = MaterialItem_GUID.ConcreteCHN;
            Guid boltGradeMaterialGuid = MaterialItem_GUID.BoltGradeCHN;
            var steelSetup = new GALVENO.Services.Setup.Steel.CHN.SteelSetupCHN();

            return ConvertProjectEnToXxx(container, sourceProj, conversionSettings,
                CodeType.CHN, CountryCode.CHN, AmericanSubcode.AISC360_2016, matFactory,
                steelMaterialGuid, concreteMaterialGuid, boltGradeMaterialGuid, steelSetup);

        }

        /// <summary>
        /// Passes the IND code type, country code, material factory, library ids and steel setup.
        /// </summary>
        public static ConDataContract ConvertProjectEnToIND(IUnityContainer container, ConDataContract sourceProj, ConversionSettings conversionSettings, IMprlManager mprl)
        {
            GALVENO.StructModel.Libraries.Material.IMaterialFactory matFactory = new GALVENO.StructModel.Libraries.Material.IND.MaterialFactoryIND(null, mprl);
            CS.ICssFactory csFactory = new GALVENO.StructModel.Libraries.CrossSection.CssFactory(null, mprl);

            Guid steelMaterialGuid = MaterialItem_GUID.SteelIND;
            Guid concreteMaterialGuid = MaterialItem_GUID.ConcreteIND;
            Guid boltGradeMaterialGuid = MaterialItem_GUID.BoltGradeIND;
            var steelSetup = new GALVENO.Services.Setup.Steel.IND.SteelSetupIND();

            return ConvertProjectEnToXxx(container, sourceProj, conversionSettings,
                CodeType.IND, CountryCode.IND, AmericanSubcode.AISC360_2016, matFactory,
                steelMaterialGuid, concreteMaterialGuid, boltGradeMaterialGuid, steelSetup);

        }

        /// <summary>
        /// Passes the HKG code type, country code, material factory, library ids and steel setup.
        /// </summary>
        public static ConDataContract ConvertProjectEnToHKG(IUnityContainer container, ConDataContract sourceProj, ConversionSettings conversionSettings, IMprlManager mprl)
        {
            GALVENO.StructModel.Libraries.Material.IMaterialFactory matFactory = new GALVENO.StructModel.Libraries.Material.HKG.MaterialFactoryHKG(null, mprl);
            CS.ICssFactory csFactory = new GALVENO.StructModel.Libraries.CrossSection.CssFactory(null, mprl);

            Guid steelMaterialGuid = MaterialItem_GUID.SteelHKG;
            Guid concreteMaterialGuid = MaterialItem_GUID.ConcreteHKG;
            Guid boltGradeMaterialGuid = MaterialItem_GUID.BoltGradeHKG;
            var steelSetup = new GALVENO.Services.Setup.Steel.HKG.SteelSetupHKG();

            return ConvertProjectEnToXxx(container, sourceProj, conversionSettings,
                CodeType.HKG, CountryCode.HKG, AmericanSubcode.AISC360_2016, matFactory,
                steelMaterialGuid, concreteMaterialGuid, boltGradeMaterialGuid, steelSetup);

        }

        /// <summary>
        /// Method for conversion of DataContract to another country.
        /// Material dictionary contains bolt grades, steel grades, concrete grades
        /// </summary>
        private static ConDataContract ConvertProjectEnToXxx(IUnityContainer container, ConDataContract sourceProj, ConversionSettings conversionSettings,
            CodeType codeType, CountryCode countryCode, AmericanSubcode subCode,
            MAT.IMaterialFactory matFactory,
            Guid steelMaterialGuid, Guid concreteMaterialGuid, Guid boltGradeMaterialGuid,
            GALVENO.Services.Setup.ICalculationSetup steelSetup)
        {
            // Saved so that every red console message below can restore the caller's console color
            // afterwards.
            ConsoleColor tempColor = Console.ForegroundColor;
            GALVENO.StructModel.Sync.IMaterialContainerConversionTable materialConversionTable;
            var storage = MprlSimpleService.MprlStorage;


            // deep copy all items
            var destinationProject = DataSerializer<ConDataContract>.ReadBIN(DataSerializer<ConDataContract>.WriteBIN(sourceProj));
            // The project and every connection header get the new code. The code setup step at the
            // end takes its type id from this ProjectData.CountryCode, so these assignments must
            // come before it.
            destinationProject.ProjectData.CountryCode = codeType;
            destinationProject.ProjectData.AmericanSubcode = subCode;

            // update of countries in connection
            foreach (ConnData conn in destinationProject.Connections.Values)
            {
                conn.Header.DesignCode = codeType;
                conn.Header.DesignSubcode = subCode;
            }

            // conversion of materials
            foreach (var matRecord in sourceProj.Material)
            {
                // The loop enumerates the source dictionary while assigning into the destination
                // one, so replacing entries does not disturb the enumeration. Each converted
                // material keeps its original key, so anything that refers to a material by key
                // still finds the same slot.
                var mType = matRecord.Value.IdMprl.Type;
                var name = matRecord.Value.ReadMprlName();

                GALVENO.StructModel.Libraries.Material.IMaterial material;
                Guid libraryTypeId;
                MaterialType materialTypeEn;

                string replacementName = string.Empty;
                if (mType == MaterialType.Steel)
                {
                    // The lookup uses the exact MPRL name of the source material. When the name is
                    // not in the mapping, the replacement becomes the value of the first entry in
                    // the mapping's enumeration order. If the mapping is empty, First throws
                    // InvalidOperationException and the whole conversion stops. Concrete, bolt
                    // grades, cross-sections and fasteners below use the same fallback.
                    if (!conversionSettings.Steel.TryGetValue(name, out replacementName))
                    {
                        Trace.TraceWarning("Missing corresponding steel for '{0}'", name);
                        // get the first item
                        replacementName = conversionSettings.Steel.First().Value;
                    }

                    material = matFactory.CreateMatSteel(replacementName);
                    materialTypeEn = MaterialType.Steel;
                    libraryTypeId = steelMaterialGuid;
                }
                else if (mType == MaterialType.Concrete)
                {
                    if (!conversionSettings.Concrete.TryGetValue(name, out replacementName))
                    {
                        // Missing steel and bolt grade mappings are reported as Trace warnings,
                        // while a missing concrete mapping is written in red to the console.
                        Console.ForegroundColor = ConsoleColor.Red;
                        Console.WriteLine("Error Missing corresponding concrete for '{0}'", name);
                        Console.ForegroundColor = tempColor;
                        // get the first item
                        replacementName = conversionSettings.Concrete.First().Value;
                    }
                    material = matFactory.CreateMatConcrete(replacementName);
                    materialTypeEn = MaterialType.Concrete;
                    libraryTypeId = concreteMaterialGuid;
                }
                else if (mType == MaterialType.BoltGrade)
                {
                    if (!conversionSettings.BoltGrade.TryGetValue(name, out replacementName))
                    {
                        Trace.TraceWarning("Missing corresponding bolt grade for '{0}'", name);
                        // get the first item
                        replacementName = conversionSettings.BoltGrade.First().Value;
                    }

                    material = matFactory.CreateMatBoltGrade(replacementName);
                    materialTypeEn = MaterialType.BoltGrade;
                    libraryTypeId = boltGradeMaterialGuid;
                }
                else if (mType == MaterialType.Timber)
                {
                    // Timber is not mapped: a default timber material is created and given the
                    // source name, so timber keeps its name.
                    material = matFactory.CreateMatTimber();
                    material.Name = name;

                    replacementName = name;
                    materialTypeEn = MaterialType.Timber;
                    libraryTypeId = MaterialItem_GUID.Timber;
                }
                else
                {
                    // Any other material type stops the whole conversion with ArgumentException.
                    // The partly built destination is discarded, because it is never returned.
                    Console.ForegroundColor = ConsoleColor.Red;
                    string msg = string.Format("Unsupported material {0}", name);
                    Console.WriteLine(msg);
                    Console.ForegroundColor = tempColor;
                    throw new ArgumentException(msg);

                }

                // A fresh default MPRL record for the target code type and material type, carrying
                // the replacement name, describes the converted material.
                var matMprlRec = MaterialMprlData.DefaultMaterial(codeType, materialTypeEn);
                matMprlRec.Name = replacementName;
                matMprlRec.TableId = Guid.Empty;

                // The library item is created with the target country's library type id, and its
                // initial data is filled from the factory material. The result is stored in a new
                // MaterialData under the same key, replacing the copied source entry.
                var libMaterial = MaterialItemFactory.Create(matMprlRec, libraryTypeId);
                var libData = libMaterial.Define().InitData;

                libMaterial.UpdateFromSM(libData, material);

                var matDr = new MaterialData()
                {
                    IdMprl = matMprlRec,
                    Id = matRecord.Key,
                };

                matDr.WriteData(libData);
                destinationProject.Material[matRecord.Key] = matDr;
            }

            // CrossSection
            MprlFilter cssFilter = new MprlFilter();
            // countryCode is used only in this filter and in the fastener filter, where it limits
            // MPRL searches to the target country's tables.
            cssFilter.ContainerType = TableContainerType.Cs;
            cssFilter.CountryCodeFilter = countryCode;
            // Replace all cross-sections. This cross sections are stored in EN materials.
            foreach (var cs in sourceProj.CrossSection)
            {
                // Only non-timber sections are converted; timber sections stay as they were
                // copied.
                CrossSectionData csData = cs.Value;
                // all but timber
                if (csData.CssType != MaterialType.Timber)
                {
                    string name = csData.LibData.ShortName;
                    CssMprlData cssMprl = null;
                    int csKey = 0;
                    // Every entry of the section's library data is scanned. When several entries
                    // are CssMprlData, the last one sets both csKey and cssMprl. A section with no
                    // such entry stops the whole conversion below.
                    foreach (var el in csData.LibData.Data)
                    {
                        if (el.Value.Type == "CssMprlData")
                        {
                            csKey = el.Key;
                            cssMprl = csData.LibData.ReadObject<CssMprlData>(el.Key);
                        }

                    }
                    if (cssMprl == null)
                    {
                        Console.ForegroundColor = ConsoleColor.Red;
                        string msg = string.Format("Invalid cross-sectiom {0}", name);
                        Console.WriteLine(msg);
                        Console.ForegroundColor = tempColor;
                        throw new System.ArgumentException(msg);
                    }

                    string replacementCssName = string.Empty;
                    // The mapping is keyed by the section's ShortName, not by the name of its MPRL
                    // record.
                    if (!conversionSettings.CrossSections.TryGetValue(name, out replacementCssName))
                    {
                        Console.ForegroundColor = ConsoleColor.Red;
                        Console.WriteLine(string.Format("Missing corresponding cross-section for '{0}'", name));
                        Console.ForegroundColor = tempColor;
                        // get the first item
                        replacementCssName = conversionSettings.CrossSections.First().Value;
                    }

                    cssFilter.CrossSectionTypeFilter = MprlModel.CssType.IPE | MprlModel.CssType.IPN | MprlModel.CssType.Tubular_circle | MprlModel.CssType.Rectangular | MprlModel.CssType.Equal_leg_angle | MprlModel.CssType.Channel;
                    // The replacement is searched only among the listed section shapes in the
                    // target country's tables. When nothing is found, the cross-section is left as it was.
                    var cs1 = MprlSimpleService.MprlStorage.SearchElement(cssFilter, replacementCssName);
                    if (cs1 == null)
                    {
                        Console.ForegroundColor = ConsoleColor.Red;
                        Console.WriteLine(string.Format("Cross-section '{0}' not found for '{1}'", replacementCssName, name));
                        Console.ForegroundColor = tempColor;
                        continue;
                    }
                    // The record read from the source section is given the found table id and
                    // name, then written into the destination section under the same entry key.
                    // The destination's short name is updated as well.
                    cssMprl.TableId = cs1.DatabaseTableUniqueId;
                    cssMprl.Name = cs1.Name;
                    CrossSectionData newItem = destinationProject.CrossSection[cs.Key];
                    newItem.LibData.WriteObject<CssMprlData>(csKey, cssMprl);
                    newItem.LibData.ShortName = cs1.Name;
                }
            }

            // BoltAssembly
            MprlFilter fasFilter = new MprlFilter();
            // The filter limits the search to bolt assemblies in the target country's fastener
            // tables.
            fasFilter.ContainerType = TableContainerType.Fasteners;
            fasFilter.CountryCodeFilter = countryCode;
            fasFilter.FastenerTypeFilter = MprlModel.FastenerType.BoltAssembly;
            foreach (var cs in sourceProj.BoltAssembly)
            {
                var boltAss = cs.Value;
                // Assemblies are mapped by the name stored in their data. When the found
                // replacement does not exist in the tables, the copied assembly is left unchanged.
                var boltName = boltAss.ReadName();
                string replacedName = string.Empty;
                if (!conversionSettings.Fasteners.TryGetValue(boltName, out replacedName))
                {
                    Console.ForegroundColor = ConsoleColor.Red;
                    Console.WriteLine(string.Format("Missing corresponding bolt assembly for '{0}'", boltName));
                    Console.ForegroundColor = tempColor;
                    replacedName = conversionSettings.Fasteners.First().Value;

                }
                fasFilter.FastenerTypeFilter = MprlModel.FastenerType.BoltAssembly;
                var newItem = MprlSimpleService.MprlStorage.SearchElement(fasFilter, replacedName);
                if (newItem == null)
                {
                    Console.ForegroundColor = ConsoleColor.Red;
                    Console.WriteLine(string.Format("Bolt assembly '{0}' not found for '{1}'", replacedName, boltName));
                    Console.ForegroundColor = tempColor;
                    continue;
                }
                // Fastener
                FastenerMprlData fasId = new FastenerMprlData()
                {
                    CountryCode = codeType,
                    Name = replacedName,
                    TableId = newItem.DatabaseTableUniqueId,
                    Type = MprlModel.FastenerType.BoltAssembly
                };
                // The table wraps the destination's material dictionary, which already holds the
                // grades converted in the material step, so that step must run before this loop.
                // The rebuilt assembly data replaces the copy under the same key.
                materialConversionTable = new ConversionTableAdapter(destinationProject.Material);
                BoltAssemblyData baData = ConnectionModelHelperLite.GetBoltAssemblyData(container, fasId, codeType, materialConversionTable);
                destinationProject.BoltAssembly[cs.Key] = baData;
            }

            // Code setup

            if (destinationProject.CodeSetup.LibData!=null)
            {
                // This block runs only when the project carries code setup data; otherwise the
                // copied setup is kept. The setup type id comes from the country code set at the
                // start of the method.
                ConnectionSetup connSetup = new ConnectionSetup();
                connSetup.SteelSetup = (CI.DataModel.IModelItem)steelSetup;
                var factory = container.Resolve<CodeSetupFactory>();
                Guid setupTypeId = factory.GetTypeID(destinationProject.ProjectData.CountryCode);
                destinationProject.CodeSetup.TypeId = setupTypeId;
                var setup = factory.CreateType(setupTypeId);
                var define = setup.CreateDefine();

                
                // ToSM and then FromSM are both called with connSetup and the library data, with
                // Synchronize between them. SteelSetup is assigned again before FromSM, so FromSM
                // always receives the target country's steel setup, whatever ToSM did to
                // connSetup.
                setup.ToSM(connSetup, destinationProject.CodeSetup.LibData);
                define.Synchronize(destinationProject.CodeSetup.LibData);

                // override
                connSetup.SteelSetup = (CI.DataModel.IModelItem)steelSetup;

                setup.FromSM(destinationProject.CodeSetup.LibData, connSetup, SyneLin.WsBase.SharedAppData.ApplicationName);

                // When SettingsStorage holds saved data under the setup type id, that data
                // replaces CodeSetup.LibData entirely, so what FromSM has just written is
                // discarded in that case. Without saved data, the FromSM result is kept.
                var libData = SettingsStorage.ReadData(typeof(LibItemData), factory.GetTypeID(destinationProject.ProjectData.CountryCode).ToString());
                if (libData != null && libData is LibItemData)
                {
                    destinationProject.CodeSetup.LibData = libData as LibItemData;
                }
            }

            return destinationProject;
        }

        #endregion


        #region Fix data contract

        /// <summary>
        /// The method resolves conflicts between <see cref="CrossSectionData"/> and material in connection. 
        /// </summary>
        public static bool FixDataContract(IUnityContainer container, ConDataContract sourceProj, IMprlManager mprl, List<string> log, out ConDataContract fixedDataContract)
        {
            // Works on a copy: aligns material and cross-section ids with their dictionary keys,
            // then relinks each cross-section's material record to the project material with the
            // same MPRL name. Returns true when anything was corrected. fixedDataContract is
            // always set, even when nothing changed, and every correction is reported in red on
            // the console.
            ConsoleColor tempColor = Console.ForegroundColor;
            var storage = MprlSimpleService.MprlStorage;

            bool isChanged = false;
            // deep copy all items
            byte[] bytes = DataSerializer<ConDataContract>.WriteBIN(sourceProj);
            fixedDataContract = DataSerializer<ConDataContract>.ReadBIN(bytes);

            // correct Id in Materials
            foreach (var matRecord in fixedDataContract.Material)
            {
                // A material's own id and its MPRL record id are both forced to equal its
                // dictionary key. For example, a record stored under key 3 with Id 5 becomes Id 3
                // and is reported.
                bool bChange = false;
                var dr = matRecord.Value;
                if (matRecord.Key != dr.Id)
                {
                    dr.Id = matRecord.Key;
                    bChange = true;
                }

                if (matRecord.Key != dr.IdMprl.Id)
                {
                    dr.IdMprl.Id = matRecord.Key;
                    bChange = true;
                }

                if (matRecord.Key != dr.IdMprl.Id)
                {
                    dr.IdMprl.Id = matRecord.Key;
                    bChange = true;
                }

                // refresh data
                dr.ReadData();

                if (bChange)
                {
                    Console.ForegroundColor = ConsoleColor.Red;
                    Console.WriteLine(string.Format("Invalid material id = '{0}' Name = {1}", matRecord.Key, dr.IdMprl.MprlName));
                    Console.ForegroundColor = tempColor;
                }

                isChanged |= bChange;
            }

            // correct material on Cross-section Mprl
            foreach (var cs in fixedDataContract.CrossSection)
            {
                // A wrong section id is corrected and marks the section as changed. The section's
                // library data is rewritten only when a material link is fixed below.
                bool bCSChange = false;
                var csData = cs.Value;
                if (csData.Id != cs.Key)
                {
                    csData.Id = cs.Key;
                    bCSChange = true;
                }

                var data = csData.ReadData();
                foreach (var el in data.Data)
                {
                    // Only unit entries typed MaterialMprlData count as material references.
                    if (el.Value.TypeValue == TypeValue.Unit && el.Value.Type == "MaterialMprlData")
                    {
                        var mat = data.ReadObject<MaterialMprlData>(el.Key);
                        MaterialData matRec = null;
                        // find matching persisten id in connection
                        foreach (var mp in fixedDataContract.Material)
                        {
                            // The first project material whose MPRL name matches, ignoring case,
                            // is taken. If several materials share a name, the first one in
                            // enumeration order wins.
                            if (mat.MprlName.Equals(mp.Value.IdMprl.MprlName, StringComparison.InvariantCultureIgnoreCase))
                            {
                                matRec = mp.Value;
                                break;
                            }
                        }
                        // A section material with no matching project material is only reported,
                        // and scanning moves on to the section's next entry. The other two
                        // outcomes stop at this entry.
                        if (matRec == null)
                        {
                            Console.ForegroundColor = ConsoleColor.Red;
                            Console.WriteLine(string.Format("Missing material in project data for cross-section id = '{0}' Name = {1} ", csData.Id, mat.MprlName));
                            Console.ForegroundColor = tempColor;
                        }
                        else if (matRec.Id != mat.Id)
                        {
                            Console.ForegroundColor = ConsoleColor.Red;
                            Console.WriteLine(string.Format("Missing material id in cross-section id = '{0}' Css Name = {1} Material = {2}", csData.Id, csData.LibData.ShortName, mat.MprlName));
                            Console.ForegroundColor = tempColor;
                            // The entry is overwritten with the project material's own MPRL
                            // record, so the section then carries the same id and record as that
                            // material. The section data is then written back.
                            mat.Id = matRec.Id;
                            data.WriteObject<MaterialMprlData>(el.Key, matRec.IdMprl);

                            csData.WriteData(data);
                            bCSChange = true;
                            break;
                        }
                        else
                        {
                            break;
                        }
                    }
                }

                isChanged |= bCSChange;
            }

            return isChanged;
        }
        #endregion

        #region CodeSettings
        /// <summary>
        /// Works on a copy. When code setup data exists, it picks a steel setup from the country
        /// code, updates the stored data's version and synchronizes it with the setup type's
        /// definition. It then runs ToSM, forces weld evaluation to ThroatEv, runs FromSM and
        /// returns true. Without setup data it returns false, and the copy is unchanged.
        /// </summary>
        public static bool UpdateCalculationSettings(IUnityContainer container, ConDataContract sourceProj, out ConDataContract updatedDataContract)
        {
            byte[] bytes = DataSerializer<ConDataContract>.WriteBIN(sourceProj);
            updatedDataContract = DataSerializer<ConDataContract>.ReadBIN(bytes);
            if (updatedDataContract.CodeSetup.LibData != null)
            {
                ConnectionSetup connSetup = new ConnectionSetup();
                // Any code type not listed here gets the ECEN steel setup.
                switch (updatedDataContract.ProjectData.CountryCode)
                {
                    case CodeType.AUS:
                        connSetup.SteelSetup = new GALVENO.Services.Setup.Steel.AUS.SteelSetupAUS();
                        break;
                    case CodeType.AISC360_2010:
                        connSetup.SteelSetup = new GALVENO.Services.Setup.Steel.American.SteelSetupAISC();
                        break;
                    case CodeType.CAN:
                        connSetup.SteelSetup = new GALVENO.Services.Setup.Steel.Canada.SteelSetupCanada();
                        break;
                    case CodeType.RUS:
                        connSetup.SteelSetup = new GALVENO.Services.Setup.Steel.RUS.SteelSetupRUS();
                        break;
                    case CodeType.CHN:
                        connSetup.SteelSetup = new GALVENO.Services.Setup.Steel.CHN.SteelSetupCHN();
                        break;
                    case CodeType.IND:
                        connSetup.SteelSetup = new GALVENO.Services.Setup.Steel.IND.SteelSetupIND();
                        break;
                    case CodeType.HKG:
                        connSetup.SteelSetup = new GALVENO.Services.Setup.Steel.HKG.SteelSetupHKG();
                        break;
                    default:
                        connSetup.SteelSetup = new GALVENO.Services.Setup.Steel.ECEN.SteelSetupECEN();
                        break;
                }

                CodeSetupFactory factory = container.Resolve<CodeSetupFactory>();

                // The setup type comes from the stored TypeId, whereas the conversion routine
                // derives it from the country code.
                CodeSetupItem setup = factory.CreateType(updatedDataContract.CodeSetup.TypeId);
                setup.UpdateVersion(updatedDataContract.CodeSetup.LibData);
                var define = setup.CreateDefine();
                define.Synchronize(updatedDataContract.CodeSetup.LibData);
                setup.ToSM(connSetup, updatedDataContract.CodeSetup.LibData);
                // Set after ToSM and before FromSM, so the written settings always carry ThroatEv,
                // whatever was stored before.
                connSetup.WeldEvaluationData = WeldEvaluation.ThroatEv;
                setup.FromSM(updatedDataContract.CodeSetup.LibData, connSetup, SyneLin.WsBase.SharedAppData.ApplicationName);
                
                return true;
            }

            return false;
        }

        #endregion

        /// <summary>
        /// For each Bolt or Anchor parameter that names a bolt assembly not yet in the project, the
        /// method finds the MPRL element and adds its bolt grade to the project materials if that
        /// grade is missing. It then builds the assembly data and adds it to both
        /// projectData.BoltAssembly and newBoltAssemblies under a fresh key. The project is changed
        /// in place. Each addition is visible to the next name check, so two parameters with the
        /// same name add only one assembly.
        /// </summary>
        public static void AddBoltAssembliesFromParam(List<SyneLin.Common.Parameters.ParameterData> parameters, ConDataContract projectData, Dictionary<int, BoltAssemblyData> newBoltAssemblies)
        {
            // Create new bolt assembly and add it to project if it is not included in project already
            int boltKey = projectData.BoltAssembly?.Keys.Any() == true ? projectData.BoltAssembly.Keys.Max() + 1 : 1;
            // New keys continue after the current maximum: existing keys 1 and 4 give 5, then 6.
            // An empty or null dictionary starts at 1.
            BoltAssemblyItem boltAssemblyFactory = new BoltAssemblyItem(null);
            foreach(SyneLin.Common.Parameters.ParameterData param in parameters)
            {
                // Only these two parameter types are handled, and their value is read as
                // AnchorParam JSON.
                if(param.ParameterType == "Bolt" || param.ParameterType == "Anchor")
                {
                    SyneLin.OpenModel.Parameters.AnchorParam newParam =
                            Newtonsoft.Json.JsonConvert.DeserializeObject<SyneLin.OpenModel.Parameters.AnchorParam>(param.Value.ToString());

                    if (projectData.BoltAssembly.FirstOrDefault(p => p.Value.MprlId.Name == newParam.Name).Value == null)
                    {
                        MprlModel.IMprlElement mprlElement = null;
                        // With both ids set, the element is fetched directly. Otherwise it is
                        // searched by name across all fastener tables, with no country filter, and
                        // the found ids are written back into newParam, so the MPRL record below
                        // carries them.
                        if (!newParam.TableId.Equals(System.Guid.Empty) && !newParam.ItemId.Equals(System.Guid.Empty))
                            mprlElement = MprlSimpleService.GetMprlElement(newParam.TableId, newParam.ItemId);
                        else
                        {
                            MprlFilter filter = new MprlFilter { ContainerType = TableContainerType.Fasteners };
                            MprlModel.IMprlElementHeader mprlElementHeader =
                                MprlSimpleService.MprlStorage.SearchElement(filter, newParam.Name);

                            if (mprlElementHeader != null)
                            {
                                mprlElement = MprlSimpleService.MprlStorage.GetElement(mprlElementHeader);
                                newParam.ItemId = mprlElementHeader.UniqueElementId;
                                newParam.TableId = mprlElementHeader.DatabaseTableUniqueId;
                            }
                        }
                        // Create item for MPRL
                        FastenerMprlData mprlData = new FastenerMprlData()
                        {
                            CountryCode = CodeType.NA,
                            Name = newParam.Name,
                            TableId = newParam.TableId,
                            Type = MprlModel.FastenerType.BoltAssembly
                        };

                        // Create item for connection data
                        BoltAssemblyData newBaData = new BoltAssemblyData()
                        {
                            Id = boltKey,
                            MprlId = mprlData,
                            LibData = boltAssemblyFactory.GetDefine().InitData,
                            TypeId = new Guid("82FA151D-FAF3-4EAC-BEB9-BF06FCE04910")
                        };

                        // A missing element, or one that is not a bolt assembly, skips this
                        // parameter after its data objects were built. boltKey is not incremented,
                        // so the next assembly added uses the same key.
                        if (!(mprlElement is MprlModel.Fasteners.IBoltAssembly))
                            continue;
                        BoltAssembly boltAssemblySM = ConnectionModelHelperLite.ConvertBoltAssembly(mprlElement);
                        MprlModel.Fasteners.IBoltAssembly boltAssemblyMprl = mprlElement as MprlModel.Fasteners.IBoltAssembly;
                        CodeType boltCountryType = (boltAssemblyMprl as MprlModel.Fasteners.IMprlFastener).CountryCode.GetCodeType();
                        var originBgMprlElement = MprlSimpleService.GetMprlElement(boltAssemblyMprl.BoltGradeTableID, boltAssemblyMprl.BoltGradeID);

                        // The grade record takes the assembly's own country code, the grade table
                        // id from the MPRL assembly and the grade name from the converted
                        // assembly.
                        MaterialData boltGradeMatData = new MaterialData
                        {
                            IdMprl = new MaterialMprlData
                            {
                                CountryCode = boltCountryType,
                                TableId = boltAssemblyMprl.BoltGradeTableID,
                                Name = boltAssemblySM.BoltGrade.Name,
                                Type = MaterialType.BoltGrade
                            }
                        };

                        // A grade already in the project is matched by MPRL name and type and
                        // reused instead of being added again.
                        MaterialData existingBoltGrade = projectData.Material.Values.FirstOrDefault(m =>
                            m.IdMprl.MprlName == boltGradeMatData.IdMprl.MprlName && m.IdMprl.Type == boltGradeMatData.IdMprl.Type);


                        // if material not found. Create new
                        if (existingBoltGrade == null)
                        {
                            // The new grade goes under the highest material key plus one. This
                            // needs at least one material in the project, because Max throws on an
                            // empty sequence.
                            int matKey = projectData.Material.Keys.Max() + 1;
                            projectData.Material.Add(matKey, boltGradeMatData);
                            boltGradeMatData.Id = matKey;
                            boltGradeMatData.IdMprl.Id = matKey;
                        }

                        // The table is built over the project materials after the grade is added,
                        // so it includes the new grade when FromCM fills the assembly's library
                        // data.
                        IMaterialContainerConversionTable materialConversionTable = new ConversionTableAdapter(projectData.Material);
                        boltAssemblyFactory.FromCM(newBaData.LibData, boltAssemblySM, materialConversionTable);

                        projectData.BoltAssembly.Add(boltKey, newBaData);
                        // The same BoltAssemblyData instance goes into the project and into
                        // newBoltAssemblies, so a later change through either one is seen in both.
                        newBoltAssemblies.Add(boltKey, newBaData);

                        boltKey++;
                    }
                }
            }
        }
    }
}
