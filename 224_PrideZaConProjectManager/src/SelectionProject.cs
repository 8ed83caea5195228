using System;

namespace PrideZa.ConProjectManager
{
    /// <summary>
    /// Base of the selection file that a link writes beside each connection project
    /// ("name.selection"); each link derives its own with what it needs to find the connection in
    /// its model again.
    /// </summary>
    [Serializable]
    public class SelectionProject
    {
        /// <summary>
        /// Name of the model the connection comes from.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// File name of the CAD model (Tekla's links).
        /// </summary>
        public string TeklaProjectFileName { get; set; }

        /// <summary>
        /// Design code of the connection.
        /// </summary>
        public int DesignCode { get; set; }
    }
}
