/*
 * Declares pre-design for a connection. DoPreDesign takes an operation id, the connection model,
 * code type, category and pre-design type, and returns design data. Reset takes application
 * settings.
 */
using CI.ApplicationSettings.PreDesign;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.Connections.PDesign;
using SyneLin.LibCss;
using SyneLin.WsLibCssService;
using CI.ProjectData;

namespace ConModeler.ConnectionPlugIn.Service.PDesign
{
    public interface IPreDesignService
    {
        /// <summary>
        /// Gets the pre-design settings for the current project
        /// </summary>
        IPDSettings PreDesignSettings { get; }

        IPDDesignData DoPreDesign(int operationId, IConnectionModel connectionModel, CodeType codeType, Category category, PreDesignType preDesignType);

        void Reset(IAppSettings appSettings);
    }
}
