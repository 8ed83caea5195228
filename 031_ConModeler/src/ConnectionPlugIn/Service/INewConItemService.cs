using ConModeler.Data;
using SyneLin.Common;
using SyneLin.MprlModel;
using SyneLin.WsLibCssService;
using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace ConModeler.ConnectionPlugIn.Service
{
    /// <summary>
    /// API interfce for New connections items service.
    /// </summary>
    [WsServiceInterface()]
    [Guid("3CB925E4-CA9B-45C7-B4E1-C1F1241BA935")]
    public interface INewConItemService
    {
        /// <summary>
        /// Gets article and material from bolt combined data, if you pass 0 its replaced by
        /// NormalGrade
        /// </summary>
        [WsServiceMethod]
        BoltAssemblyData GetBoltAssemblyData(FastenerMprlData mprlId, NewConItemDataContract data);

        /// <summary>
        /// Gets the current material mprl instance for current nweConItems code choice.
        /// </summary>
        MaterialMprlData ExtractMaterialMprlData(FastenerMprlData mprlId, CodeType designCode);

        /// <summary>
        /// Gets a rolled section from its name.
        /// </summary>
        /// <param name="cssName">CSS name</param>
        /// <param name="formCode">CSS shape type</param>
        /// <param name="material">identifier of steel</param>
        /// <param name="userName">identifier of user</param>
        CrossSectionData GetRolledCrossSectionData(string cssName, CssType formCode, MaterialMprlData material,
            string userName = null);

        /// <summary>
        /// Converts a project from EN code settings; the conversion options arrive as a JSON
        /// string.
        /// </summary>
        ConDataContract ConvertProjectFromEN(ConDataContract sourceProject, string settingJson);
}
}
