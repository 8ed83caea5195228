using ConModeler.ConnectionPlugIn.DataContract;
using ConModeler.Data;
using SyneLin.Common;
using SyneLin.WsBase.DataProvider;
using SyneLin.WsBaseCore.DataProvider;
using SyneLin.WsLib;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using CI.ApplicationSettings.PreDesign;
using SyneLin.WsLibCssService;
using CI.ProjectData;
using CI.ApplicationSettings.Cost;

namespace ConModeler.DataProviderService
{
    /// <summary>
    /// Communication interface for connections model data (external DataProvider)
    /// </summary>
    [WsServiceInterface()]
    [Guid("7A4DAC6E-F792-415A-B28C-2198F62CE654")]
    public interface IConDataService : IWsDataProviderBase<ConDataContract>, ICloudStorage<ConDataContract>
    {
        #region Member methods

        /// <summary>
        /// Serializes the whole connection model to JSON text.
        /// </summary>
        [WsServiceMethod]
        StringParam WriteConnectionModelToJSON();

        /// <summary>
        /// Applies a template given as text and returns the resulting model as JSON.
        /// </summary>
        [WsServiceMethod]
        StringParam ApplyTemplateToJSON(StringParam template);

        /// <summary>
        /// Like ApplyTemplateToJSON, but the template is mapped onto the given main member and
        /// attached members.
        /// </summary>
        [WsServiceMethod]
        StringParam ApplySimpleTemplateToJSON(StringParam template, IntParam mainMember, List<IntParam> attachedMembers);

        /// <summary>
        /// Applies one template, with its settings, to every listed connection; both arrive as raw
        /// bytes.
        /// </summary>
        [WsServiceMethod]
        void ApplyTemplate(List<int> connIDs, byte[] template, byte[] settings);

        /// <summary>
        /// Returns the data records produced by applying the template to the connection.
        /// </summary>
        [WsServiceMethod]
        List<WsDataRecord> ApplySimpleTemplateProject(Guid connectionId, string templateFilePath, TemplateSetting setting, int mainMember, List<int> AttachedMembers);

        /// <summary>
        /// method for calculation
        /// </summary>
        [WsServiceMethod]
        CalculateAllResult CalculateAll();


        /// <summary>
        /// Function to prepare for reports
        /// </summary>
        [WsServiceMethod]
        CalculateAllResult PrepareForCreateReport();

        /// <summary>
        /// method for calculate intro dataProvide for check boxes
        /// </summary>
        [WsServiceMethod]
        StringParam GetEasyProtocol();

        /// <summary>
        /// method for calculate intro dataProvide for check boxes
        /// </summary>
        [WsServiceMethod]
        StringParam GetSummaryResults();

        /// <summary>
        /// Returns result data as text.
        /// </summary>
        [WsServiceMethod]
        StringParam GetResultData();

        /// <summary>
        /// method for rebuilding all clients connections (used i.e. after loading project from JSON format)
        /// </summary>
        [WsServiceMethod]
        void OverwriteModel(ConDataContract newData);

        #endregion Member methods

        /// <summary>
        /// Sets up application settings for the given design code; call before reading cost or
        /// pre-design settings.
        /// </summary>
        void InitializeAppSettings(CodeType codeType);

        /// <summary>
        /// Replaces the settings in use with the given ones.
        /// </summary>
        void RefreshAppSettings(IAppSettings applicationSettings);

        ICostSettings GetCostSettings();

        IPDSettings GetPreDesignSettings();

        /// <summary>
        /// Removes every operation of the given connection.
        /// </summary>
        void DeleteAllOperations(Guid connectionId);
    }
}
