/*
 * Exposes the editor's project data, materials, cross-sections, connections and bolt assemblies,
 * the collections as data-to-wrapper dictionaries, plus one code setup wrapper. All are get-only,
 * so callers cannot replace these objects through this interface.
 */
using ConModeler.Data.Models;
using SyneLin.Common;
using SyneLin.WsLib;
using SyneLin.WsLibCssService;
using SyneLin.WsLibCssClient;
using SyneLin.WsLib.PlugIn;
using ConModeler.Data;
using ConModeler.ConnectionPlugIn;

namespace ConModeler.PlugIn
{
    public interface IConEditorWr
    {
        ProjectDataWr ProjectData { get;  }
        DiWrapperDictionary<MaterialData, MaterialDiWrapper> Materials { get; }
        DiWrapperDictionary<CrossSectionData, CssDiWrapper> CrossSections { get; }
        DiWrapperDictionary<ConnData, ConnDataWr> Connections { get; }
                                  
        DiWrapperDictionary<BoltAssemblyData, BoltAssemblyDataWr> BoltAssemblies { get; }
        WsLibDataWr<WsLibData> CodeSetup { get; }
    }
}
