using System;
using GALVENO.UI.Common.SelectionBuilding;

using SyneLin.Connections.Model;
using CI.Types.Basic;


namespace ConModeler.ConnectionPlugIn.LibCommand
{
    /// <summary>
    /// Map ID for setting properties in swing connection.
    /// </summary>
    public class PropertyMapItem
    {
        /// <summary>
        /// Pairs a property id with its value type and the connection part it applies to.
        /// </summary>
        public int PropertyID { get; set; }

        public Type PropertyType { get; set; }
        
        public ConnectionPartType PartType { get; set; }
    }

}
