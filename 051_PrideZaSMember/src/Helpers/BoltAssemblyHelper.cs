/*
 * Lets the user pick a bolt from a fastener library dialog and turns the choice into a bolt
 * assembly plus the materials it needs. AddBoltAssembly first reads the storage's materials as
 * library data, then shows the dialog. When the dialog returns a bolt, it reads the chosen bolt,
 * reads the storage again, and compares the two readings to find materials that are new or user
 * materials whose data changed. Those materials are merged into a fresh conversion table, which
 * then converts the bolt. The callback gets the assembly and both material lists, and is not
 * called when the dialog returns no result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GALVENO;
using CI.DataModel;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Sync;
using CommonServiceLocator;
using SyneLin.Common;
using SyneLin.MprlModel;
using SyneLin.WsBasicTypes;
using SyneLin.WsLibCssClient;
using SyneLin.WsLibCssService;
using SyneLin.WsLibCssService.Service;
using Unity;

namespace PrideZa.SMember.Helpers
{
    public static class BoltAssemblyHelper
    {
        /// <summary>
        /// Each call builds a new conversion table and converter and fills wsMaterials for codeType
        /// from every material in the storage's container. The converter is handed back, but
        /// AddBoltAssembly discards it.
        /// </summary>
        private static void FillDictionaries(IContainerStorage storage, CodeType codeType, out Dictionary<int, MaterialData> wsMaterials, out WsSMMaterialCSSConverter converter, out IMaterialContainerConversionTable conversionTable)
        {
            wsMaterials = new Dictionary<int, MaterialData>();
            var materialCategory = storage.GetContainer<IMaterial>();
            IContainer<IMaterial> materialContainer = materialCategory;
            var materialConversionTable = new MaterialContainerConversionTable();
            conversionTable = materialConversionTable;
            converter = new WsSMMaterialCSSConverter();
            var dictionary = new Dictionary<int, MaterialData>();
            wsMaterials = dictionary;
            converter.FillMaterials(codeType, wsMaterials, conversionTable, materialContainer.ToList());
        }

        /// <summary>
        /// Compares each entry of wsMaterials with the conversion table. An id the table does not
        /// know becomes a new material in importedMaterials. A known id of a user material whose
        /// data differs from currentMaterials gets a new material in otherMaterials. Known non-user
        /// materials and unchanged user materials are skipped. A known id missing from
        /// currentMaterials makes the indexer throw KeyNotFoundException.
        /// </summary>
        private static void FillDictionaries(Dictionary<int, MaterialData> currentMaterials, Dictionary<int, MaterialData> wsMaterials, IMaterialContainerConversionTable conversionTable, out Dictionary<int, IMaterial> importedMaterials, out Dictionary<int, IMaterial> otherMaterials)
        {
            importedMaterials = new Dictionary<int, IMaterial>();
            otherMaterials = new Dictionary<int, IMaterial>();
            IMaterial material = null;

            foreach (var entry in wsMaterials)
            {
                if (conversionTable.TryGetMaterial(entry.Key, out material) == false)
                {
                    var mat = WsSMMaterialCSSConverter.CreateMaterial(entry.Value);

                    importedMaterials.Add(entry.Key, mat);
                }
                else
                {
                    var currentData = currentMaterials[entry.Key];

                    if (MaterialContainerConversionTable.IsUserMaterial(entry.Value.Id))
                    {
                        if (!entry.Value.Equals(currentData))
                        {
                            var newMaterial = WsSMMaterialCSSConverter.CreateMaterial(entry.Value);
                            // The new material carries the existing material's Id, so it can
                            // replace that material rather than sit beside it.
                            newMaterial.Id = material.Id;
                            otherMaterials.Add(entry.Key, newMaterial);
                        }
                    }
                }
            }
        }

        public static void AddBoltAssembly(
            IContainerStorage storage,
            int boltAssemblyId,
            CountryCode countryCode,
            Action<IBoltAssembly, IList<IMaterial>, IList<IMaterial>> callback)
        {
            var fastenerResult = new FastenerMprlData();
            fastenerResult.FastenerType = FastenerType.BOLT;

            // Filter bolts designations by country code
            fastenerResult.CodeType = WsSMMaterialCSSConverter.GetCodeType(countryCode);

            // The current locator is captured before the dialog runs so that the completion
            // handler can put it back.
            IServiceLocator previousServiceLocator = ServiceLocator.Current;

            FillDictionaries(storage, WsSMMaterialCSSConverter.GetCodeType(countryCode), out Dictionary<int, MaterialData> wsMaterials, out _, out IMaterialContainerConversionTable convTable);
            var materialWr = new DiWrapperDictionary<MaterialData, MaterialDiWrapper>(new UnityContainer(), wsMaterials, Page.UpdateDirectory(6517), true);

            FastenerLibraryDialog.Show(fastenerResult, result =>
            {
                // This runs on every completion, including a null result, before any conversion
                // below.
                ServiceLocator.SetLocatorProvider(() => previousServiceLocator);
                if (result != null)
                {
                    // The bolt data is resolved against convTable, which comes from the first
                    // read, taken before the dialog opened.
                    var boltAssemblyData = GetBoltData(result, WsSMMaterialCSSConverter.GetCodeType(countryCode), convTable).Item1;
                    materialWr.TryAdd(boltAssemblyData.Material, false);

                    // A second read of the storage after the dialog. materialsToAdd reflects the
                    // storage as it is now, and conv starts empty of any earlier additions, so the
                    // comparison below measures wsMaterials against this fresh state.
                    FillDictionaries(storage, WsSMMaterialCSSConverter.GetCodeType(countryCode), out Dictionary<int, MaterialData> materialsToAdd, out _, out IMaterialContainerConversionTable conv);

                    // generate materials specific for WsmLib
                    FillDictionaries(materialsToAdd, wsMaterials, conv, out Dictionary<int, IMaterial> importedMaterials, out Dictionary<int, IMaterial> otherMaterials);

                    foreach (var wsmMaterial in importedMaterials)
                    {
                        conv.Add(wsmMaterial.Key, wsmMaterial.Value);
                    }

                    // Other materials
                    foreach (var otherMaterial in otherMaterials)
                    {
                        // The stale material is removed before its replacement is added under the
                        // same key.
                        conv.Remove(otherMaterial.Value);
                        conv.Add(otherMaterial.Key, otherMaterial.Value);
                    }

                    // The map holds a single entry, so FirstOrDefault below picks the assembly
                    // converted from this one bolt.
                    var wsMap = new Dictionary<int, BoltAssemblyData>();

                    wsMap.Add(boltAssemblyId, boltAssemblyData);
                    var assemblyData = new Dictionary<int, BoltAssembly>();
                    WsSMBoltAssemblyConverter.ConvertToBoltAssemblies(wsMap, assemblyData, conv);

                    var boltAssembly = assemblyData.Values.FirstOrDefault();
                    boltAssembly.CountryCode = countryCode;

                    // callback may be null. The two lists are new lists built from the
                    // dictionaries' values.
                    callback?.Invoke(boltAssembly, importedMaterials.Values.ToList(), otherMaterials.Values.ToList());
                }
            }, false);
        }

        /// <summary>
        /// Uses a short-lived Unity container holding a units provider and a fastener factory for
        /// the converter. The container is disposed when the method returns.
        /// </summary>
        public static Tuple<BoltAssemblyData, MaterialData> GetBoltData(FastenerMprlData fastenerResult, CodeType codeType, IMaterialContainerConversionTable convTable)
        {
            using (var container = new UnityContainer())
            {
                var factory = new FastenerLibFactory(container);
                container.RegisterInstance<IUnitsProvider>(new WsUnitsProvider());
                container.RegisterInstance<FastenerLibFactory>(factory);
                var tuple = WsSMBoltAssemblyConverter.GetBoltData(container, fastenerResult, codeType, convTable);

                return tuple;
            }
        }
    }
}
