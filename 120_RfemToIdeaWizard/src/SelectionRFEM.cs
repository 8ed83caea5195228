/*
 * Holds lists of selected node and beam ids; both start empty and can be replaced through internal
 * properties.
 */
using System.Collections.Generic;

namespace RfemToIdeaWizard
{
    class SelectionRFEM
    {
        List<int> selNodes;
        List<int> selBeams;

        internal SelectionRFEM()
        {
            selNodes = new List<int>();
            selBeams = new List<int>();
        }

        internal List<int> SelNodes { get => selNodes; set => selNodes = value; }
        internal List<int> SelBeams { get => selBeams; set => selBeams = value; }
    }
}
