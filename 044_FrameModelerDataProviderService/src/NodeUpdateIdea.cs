/*
 * Wraps a private list of integer ids that starts empty on creation.
 */
using System.Collections.Generic;

namespace FrameModeler.DataProviderService
{
    public class NodeUpdateIdea
    {
        IList<int> exist_id = new List<int>();

        public NodeUpdateIdea()
        {

        }
    }
}
