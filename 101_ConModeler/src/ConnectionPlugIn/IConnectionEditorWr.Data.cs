/*
 * Adds the data members of the partial IConnectionEditorWr interface: a Unity container, typed
 * wrapper dictionaries and two single wrappers.
 */
using ConModeler.ConnectionPlugIn.DataContract;
using SyneLin.Common;
using SyneLin.WsLibCssService;
using SyneLin.WsLibCssClient;
using Unity;

namespace ConModeler.ConnectionPlugIn
{
    public partial interface IConnectionEditorWr
    {
        #region Data
        IUnityContainer Context { get; }

        /// <summary>
        /// Each DiWrapperDictionary pairs a data type with its wrapper type, such as MaterialData
        /// with MaterialDiWrapper.
        /// </summary>
        DiWrapperDictionary<MaterialData, MaterialDiWrapper> Materials { get; }

        DiWrapperDictionary<CrossSectionData, CssDiWrapper> CrossSections { get; }

        DiWrapperDictionary<BoltAssemblyData, BoltAssemblyDataWr> BoltAssembly { get; }

        DiWrapperDictionary<BeamData, BeamWr> Beams { get; }

        DiWrapperDictionary<OpCommandData, OpCommandWr> OpCommands { get; }

        DiWrapperDictionary<DissipativeItemData, DissipativeItemWr> DissipativeZones { get; }

        ReportSetupWr ReportSetup { get; }

        ConnHeaderDataWr HeaderData { get; }
        #endregion
    }
}
