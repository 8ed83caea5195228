/*
 * Holds the SAP point names (SelNodes) and frame names (SelBeams) that GetSelection found
 * selected; both lists start empty, and the setters can replace them.
 */
using System.Collections.Generic;

namespace SAP2000v21PlugIn_PrideZa
{
    internal class SelectionSAP
    {
        List<string> selNodes;
        List<string> selBeams;

        internal SelectionSAP()
        {
            this.selNodes = new List<string>();
            this.selBeams = new List<string>();
        }
        internal List<string> SelNodes
        {
            get { return selNodes; }
            set { selNodes = value; }
        }

        internal List<string> SelBeams
        {
            get { return selBeams; }
            set { selBeams = value; }
        }
    }
}
