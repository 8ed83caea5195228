/*
 * Provides connection-modelling data lookups and converts an EN-coded project to another design
 * code. Material and bolt-assembly lookups go to static helpers, and the bolt lookup also gets the
 * stored Unity container. Rolled cross-sections are looked up in the catalog storage singleton.
 * Project conversion resolves an MPRL manager from the container, reads conversion settings from
 * JSON and sends the project to the matching converter.
 */
using ConModeler.ConnectionPlugIn.PDModel;
using ConModeler.ConnectionPlugIn.Service.Tools;
using ConModeler.Data;
using ConModeler.DataProviderService;
using CrossSectionData = SyneLin.WsLibCssService.CrossSectionData;
using MaterialData = SyneLin.WsLibCssService.MaterialData;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System;
using Unity;
using SyneLin.MPRL;
using SyneLin.MprlModel.StorageManager;
using SyneLin.WsLibCssService;
using WsLibCssService = SyneLin.WsLibCssService;
using CodeType = SyneLin.WsLibCssService.CodeType;
using StructuralModelTools.Converters;
using GALVENO.StructModel.Sync;

using SyneLin.MprlModel;
namespace ConModeler.ConnectionPlugIn.Service
{
    public class NewConItemService : INewConItemService
    {
        /// <summary>
        /// Container set once in the constructor and reused by the bolt lookup and the project
        /// conversion.
        /// </summary>
        private IUnityContainer myContainer;

        public NewConItemService(IUnityContainer container)
        {
            this.myContainer = container;
        }

        /// <summary>
        /// Gets <see cref="MaterialMprlData"/> related to the <see cref="FastenerMprlData"/>.
        /// </summary>
        /// <param name="mprlId">Fastener mprl id for which we want to extract material</param>
        /// <param name="designCode">Design code of the material we are interested in</param>
        public MaterialMprlData ExtractMaterialMprlData(FastenerMprlData mprlId, CodeType designCode)
        {
            return ConnectionModelHelper.ExtractMaterialMprlData(mprlId, designCode);
        }

        public BoltAssemblyData GetBoltAssemblyData(FastenerMprlData mprlId, NewConItemDataContract data)
        {
            // The conversion table is built from the contract's material and passed on with its
            // design code.
            var table = new WsLibCssService.Gcss.Service.ConversionTableAdapter(data.Material);

            return ConnectionModelHelperLite.GetBoltAssemblyData(
                myContainer,
                mprlId,
                data.DesignCode,
                table);
        }

        public CrossSectionData GetRolledCrossSectionData(string cssName, CssType formCode, MaterialMprlData material, string userName)
        {
            var storage = StorageManager.Instance.GetStorage();

            // Restricts the catalog search to cross-section tables of the requested form code, so
            // the same name under another form is not matched.
            var filter = new MprlFilter();
            filter.ContainerType = TableContainerType.Css;
            filter.CrossSectionTypeFilter = formCode;

            var filterResult = storage.SearchElement(filter, cssName);
            // When nothing is found, the id falls back to Guid.Empty and a section is still built
            // from the name, form code and material.
            Guid id = (filterResult != null) ? filterResult.DatabaseTableUniqueId : Guid.Empty;

            return WsLibCssService.CrossSectionData.SimpleRolled(id, cssName, formCode.ToString(), material);
        }

        public ConDataContract ConvertProjectFromEN(ConDataContract sourceProject, string settingJson)
        {
            var mpl = myContainer.Resolve<IMprlManager>();
            var serializerSettings = new JsonSerializerSettings
            {
                ContractResolver = new CamelCasePropertyNamesContractResolver()
            };
            // Settings are read with camel-case property naming, matching JSON keys such as
            // "targetDesignCode".
            var setting = JsonConvert.DeserializeObject<ConversionSettings>(settingJson, serializerSettings);
            var targetCode = setting.TargetDesignCode;
            // The match is exact and case-sensitive: "canada" or a null code falls to the default
            // branch and converts to US, as "American" does.
            switch(targetCode)
            {
                case "Canada":
                    return ConProjectTools.ConvertProjectEnToCanada(myContainer, sourceProject, setting, mpl);
                case "AUS":
                    return ConProjectTools.ConvertProjectEnToAUS(myContainer, sourceProject, setting, mpl);
                case "RUS":
                    return ConProjectTools.ConvertProjectEnToRUS(myContainer, sourceProject, setting, mpl);
                case "CHN":
                    return ConProjectTools.ConvertProjectEnToCHN(myContainer, sourceProject, setting, mpl);
                case "India":
                    return ConProjectTools.ConvertProjectEnToIND(myContainer, sourceProject, setting, mpl);
                case "HKG":
                    return ConProjectTools.ConvertProjectEnToHKG(myContainer, sourceProject, setting, mpl);
                case "American":
                default:
                    return ConProjectTools.ConvertProjectEnToUs(myContainer, sourceProject, setting, mpl);

            }
        }
        
    }
}
