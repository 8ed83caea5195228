using ConModeler.ConnectionPlugIn.Service.PDesign;
using SyneLin.WsLibCssService;
using ConModeler.ConnectionPlugIn;
using SyneLin.Common;
using System.Collections.Generic;

namespace ConModeler.ConnectionPlugIn.Service.Tools
{
    /// <summary>
    /// Data class for plugin pre configuration method. Holds all data which can be modified by plugin method.
    /// </summary>
    public class ApplyParametersCmdParam
    {
        /// <summary>
        /// connItemPersitence must not be null, because its DataWs is read at once.
        /// </summary>
        public ApplyParametersCmdParam(
            IConnItemPersitence connItemPersitence, 
            IPreDesignService preDesignService)
        {
            PreDesignService = preDesignService;
            // All four change collections start empty rather than null, so plugin methods can add
            // entries without checking.
            ModifiedBeams = new Dictionary<int, BeamData>();
            ModifiedCss = new Dictionary<int, CrossSectionData>();
            ModifiedMaterials = new Dictionary<int, MaterialData>();
            NewBoltAssemblies = new Dictionary<int, BoltAssemblyData>();
            this.ConnItemPersitence = connItemPersitence;
            // DataRecords has a private setter, so plugin methods can add or remove entries but
            // cannot replace the list.
            DataRecords = new List<WsDataRecord>();
            // Data is taken once from the persistence object here and has no public setter, so
            // replacing ConnItemPersitence afterwards does not change it.
            this.Data = connItemPersitence.DataWs;
        }

        /// <summary>
        /// Records data which can be used for example to martial connection type identifier => id of pattern connection type
        /// </summary>
        public List<WsDataRecord> DataRecords { get; private set; }

        /// <summary>
        /// All connection data
        /// </summary>
        public ConnectionDataContract Data { get; private set; }
        /// <summary>
        /// Reader for profiles from catalog
        /// </summary>
        public IMprlSimpleService Mprl { get; set; }
        /// <summary>
        /// Writable collection of modified beams
        /// </summary>
        public Dictionary<int, BeamData> ModifiedBeams { get; set; }
        /// <summary>
        /// Writable collection of modified css
        /// </summary>
        public Dictionary<int, CrossSectionData> ModifiedCss { get; set; }
        /// <summary>
        /// Writable collection of modified materials
        /// </summary>
        public Dictionary<int, MaterialData> ModifiedMaterials { get; set; }
        /// <summary>
        /// Writable collection of new bolt assemblies
        /// </summary>
        public Dictionary<int, BoltAssemblyData> NewBoltAssemblies { get; set; }

        /// <summary>
        /// Service for pre-design of the connection.
        /// </summary>
        public readonly IPreDesignService PreDesignService;

        /// <summary>
        /// Service for connection item data.
        /// </summary>
        public IConnItemPersitence ConnItemPersitence { get; set; }
    }
}
