/*
 * Connects the property grid to the material library service and to the project's materials.
 * ExecuteAddSystemMaterialDialog asks the service for material tables filtered by code and
 * material type, shows a navigator dialog, and returns an ElementData describing the chosen
 * library element. ConvertToIMaterial turns such an ElementData into an IMaterial: it either
 * creates a new one or fetches one by id through the repository. It stores the project's
 * repository in the static Repository property, which Get reads, so Get depends on
 * ConvertToIMaterial having run first.
 */
using GALVENO.StructModel.Libraries.Material;
using SyneLin.WsLibCssClient;
using SyneLin.WsLibCssService;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using SyneLin.MprlModel.Material;
using PrideZa.Diagnostics;
using SyneLin.WsLibCssClient.Mprl;
using SyneLin.WsLibCssService.Service;
using SyneLin.WsLibCssService.Gcss.Service;
using GALVENO.StructModel.Sync;
using SyneLin.Common;
using Unity;
using Telerik.Windows.Controls;
using Unity.Lifetime;

namespace PropertyGrid.Extra
{
    /// <summary>
    /// SystemMaterial
    /// </summary>
    public static class ExecuteSystemMaterial
    {
        private static readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("propertygrid.extra.executesystemmaterial");
        /// <summary>
        /// Execute Add System Material  Dialog
        /// </summary>
        /// <param name="codeType">code Type</param>
        /// <param name="materialType">material Type</param>
        public static ElementData ExecuteAddSystemMaterialDialog(CodeType codeType, MaterialType materialType)
        {
            // Only the code and material type are supplied; Name, MprlElement and Material stay at
            // their defaults.
            return ExecuteAddSystemMaterialDialog(new ElementData()
            {
                MaterialType = materialType,
                TableID = Guid.Empty,
                CountryCode = codeType
            });
        }

        /// <summary>
        /// Execute Add SystemMaterial Dialog
        /// </summary>
        public static ElementData ExecuteAddSystemMaterialDialog(ElementData input)
        {

            try
            {
                var service = new SyneLin.WsLibCssClient.Mprl.DalMprl();
                try
                {
                // The filter joins the enum names of the code and the material type with a pipe,
                // and the same string is also handed to the view model.
                var filter = $"{input.CountryCode}|{input.MaterialType}";
                service.GetMaterialTables(filter, tbl =>
                {
                    // Without a table list no dialog is shown, and input comes back unchanged.
                    if (tbl == null)
                    {
                        return;
                    }
                    var vm = new MaterialListTableVM(service, tbl, filter);
                    // The view model is primed with the incoming table id and name.
                    vm.Initialize(input.TableID, input.Name);
                    var dg = new MprlTablesNavigatorDialog(vm, "Material", (tb) =>
                    {
                        // Closing the navigator without a table leaves input as it was.
                        if (tb == null)
                        {
                            return;
                        }
                        service.GetMprlElementData(tb.Id, tb.ActualElement, (mprlData) =>
                        {
                            // input is a captured variable, so this replacement is what the method
                            // returns when it happens before the return below. Material is carried
                            // over from the earlier input. The table id is kept only when an
                            // element name is set. AddData must be a MaterialType member name, or
                            // Enum.Parse throws.
                            input = new ElementData()
                            {
                                CountryCode = tb.CountryCode,
                                MaterialType = (MaterialType)Enum.Parse(typeof(MaterialType), tb.AddData),
                                Name = tb.ActualElement,
                                TableID = tb.ActualElement != null ? tb.Id : Guid.Empty,
                                MprlElement = mprlData,
                                Material = input.Material
                            };
                        });

                    }, false);
                    dg.ShowDialog();
                });
                }
                finally
                {
                    ((IDisposable)service).Dispose();
                }
                return input;
            }
            catch (Exception exc)
            {
                // Any exception is logged and shown to the user, and the method then returns
                // default(ElementData), whose fields all hold default values.
                ideaLogger.LogError($"Method \"{nameof(ExecuteAddSystemMaterialDialog)}\" failed with error ", exc);
                MessageBox.Show(exc.Message, PrideZa.Translation.Resources.CommonDictionary_Error, MessageBoxButton.OK, MessageBoxImage.Error);
            }
            return default;
        }

        /// <summary>
        /// Convert To IMaterial
        /// </summary>
        /// <param name="ObsoleteElementData">Obsolete Data</param>
        /// <param name="codeType">code Type</param>
        /// <param name="stateContainer">state Container that contain materials</param>
        /// <param name="ideaProject">idea Project</param>
        /// <returns>IMaterial</returns>
        public static IMaterial ConvertToIMaterial(this ElementData ObsoleteElementData, CodeType codeType, CI.DataModel.IContainer<IMaterial> stateContainer, SyneLin.IIdeaProject ideaProject)
        {
            try
            {
                // Repository is static and is overwritten on each call; Get reads it later.
                Repository = ideaProject.LibraryEntityRepository;
                WsSMMaterialCSSConverter converter = new WsSMMaterialCSSConverter();
                Dictionary<int, MaterialData> dictToSync = new Dictionary<int, MaterialData>();
                // The project's materials are synced into dictToSync, keyed by int. This gives the
                // library-side view that both the lookup and MaterialTestAndAdd work on.
                converter.SyncMaterialsSMtoWS(codeType, dictToSync, new MaterialContainerConversionTable(), stateContainer.GetElements());

                // A match needs the same name, country code and material type. It is found before
                // MaterialTestAndAdd runs, so it reflects the materials as they stood before that
                // call.
                var existedMat = dictToSync.Values.Where(x => x.IdMprl.Name == ObsoleteElementData.Name &&
                x.IdMprl.CountryCode == ObsoleteElementData.CountryCode &&
                x.IdMprl.Type == ObsoleteElementData.MaterialType).FirstOrDefault();

                MaterialMprlData mprlModel = new MaterialMprlData()
                {
                    TableId = ObsoleteElementData.TableID,
                    CountryCode = ObsoleteElementData.CountryCode,
                    MprlElement = ObsoleteElementData.MprlElement,
                    Name = ObsoleteElementData.Name,
                    Type = ObsoleteElementData.MaterialType
                };
                // The dictionary is wrapped with a new Unity container for MaterialTestAndAdd, and
                // the id it returns becomes the model's id.
                DiWrapperDictionary<MaterialData, MaterialDiWrapper> dic = new DiWrapperDictionary<MaterialData, MaterialDiWrapper>(new UnityContainer(), dictToSync, "material", true);
                mprlModel.Id = CrossSectionHelper.MaterialTestAndAdd(dic, mprlModel, false);

                // Without an earlier match, a new IMaterial is built from the id, the model and
                // the raw element bytes. With a match, the material is fetched by that id instead.
                if (existedMat == null)
                {
                    return Create(new MaterialData()
                    {
                        Id = mprlModel.Id,
                        IdMprl = mprlModel,
                        Data = ObsoleteElementData.MprlElement
                    });
                }
                else
                {
                    return Get(mprlModel.Id);
                }
            }
            catch(Exception exc)
            {
                ideaLogger.LogError($"Method \"{nameof(ConvertToIMaterial)}\" failed with error ", exc);
                MessageBox.Show(exc.Message, PrideZa.Translation.Resources.CommonDictionary_Error, MessageBoxButton.OK, MessageBoxImage.Error);

            }
            // Reached only after an exception, which has already been logged and shown.
            return null;
        }

        /// <summary>
        /// Set by ConvertToIMaterial and read by Get. It stays null until ConvertToIMaterial has
        /// run.
        /// </summary>
        public static PrideZa.ILibEntityRepository Repository
        { get; set; }
        /// <summary>
        /// Create
        /// </summary>
        /// <param name="mat">Material Data</param>
        /// <returns>IMaterial</returns>
        public static IMaterial Create(MaterialData mat)
        {
            return WsSMMaterialConverter.CreateSMFromWS(mat);
        }

        /// <summary>
        /// Get by id
        /// </summary>
        /// <param name="id">material id</param>
        /// <returns>IMaterial</returns>
        public static IMaterial Get(int id)
        {
            ((SyneLin.WsLibCssService.Gcss.Service.ConversionTableAdapter)(object)Repository.ConversionTable).TryGetSMMaterial(id, out IMaterial mat);
            // The conversion table is cast to ConversionTableAdapter, so a table of another type
            // throws InvalidCastException. The out value is returned whether or not the lookup
            // succeeded.
            return mat;
        }

    }

    /// <summary>
    /// Element Object
    /// </summary>
    public struct ElementData
    {
        public CodeType CountryCode { get; set; }

        public MaterialType MaterialType { get; set; }

        public Guid TableID { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// Raw element bytes from GetMprlElementData, passed through to MaterialMprlData and
        /// MaterialData.
        /// </summary>
        public byte[] MprlElement { get; set; }
        /// <summary>
        /// Carried across a dialog selection; ConvertToIMaterial does not read it.
        /// </summary>
        public IMaterial Material { get; set; }

    }

}
