using CI.SceneDrw2D;
using SyneLin.BaseOperations.WS;
using SyneLin.Common;
using ConModeler.Data;
using GALVENO.Services.NonConformity;
using SyneLin.WsLib;
using SyneLin.WsLibCssService;

namespace ConModeler
{
    /// <summary>
    /// Interface of methods of the server editor object
    /// </summary>
    [WsServiceInterfaceAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("7BD1E70F-8CDC-4C4F-8663-3DDA4374F9B8")]
    public interface IConEditor
    {
        /// <summary>
        /// Return connection in wmf image format
        /// </summary>
        [WsServiceMethodAttribute()]
        System.Byte[] MainPicture(ConDataContract data, ConPresenterSetup drawingSetup, IntParam width, IntParam height);

        /// <summary>
        /// Returns the cross-section of the beam from the connection
        /// </summary>
        [WsServiceMethodAttribute()]
        System.Byte[] SectionPicture(ConDataContract data, IntParam sectionID, SectionPresenterSetup setup, IntParam width, IntParam height);

        /// <summary>
        /// Get bolt assembly according to MPRLID
        /// </summary>
        [WsServiceMethodAttribute()]
        BoltAssemblyData GetBoltAssemblyData(FastenerMprlData mprlId, ConDataContract data);

        /// <summary>
        /// Delete results from connection
        /// </summary>
        [WsServiceMethodAttribute()]
        void DeleteAllResults(ConDataContract data);

        /// <summary>
        /// Calculate the connection
        /// </summary>

        [WsServiceMethodAttribute()]
        void CalculateAll(ConDataContract data);

        /// <summary>
        /// Create design code table for application
        /// </summary>
        [WsServiceMethodAttribute()]
        WsLibData CreateDesignCode(GuidParam codeType);

        /// <summary>
        /// Only members marked with WsServiceMethodAttribute are part of the service interface;
        /// this one and the next lack it, so they return the scene object in process instead of
        /// picture bytes.
        /// </summary>
        Scene2D MainScene2D(ConDataContract data, ConPresenterSetup drawingSetup);
        /// <summary>
        /// Takes a plain int section ID, unlike SectionPicture, which takes an IntParam wrapper.
        /// </summary>
        Scene2D SectionScene2D(ConDataContract data, int sectionID, SectionPresenterSetup setup);

        /// <summary>
        /// Has no WsServiceMethodAttribute, so it is not part of the service surface.
        /// </summary>
        string GetProjectDir();
    }
}
