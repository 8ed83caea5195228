using System.Collections.Generic;
using CI.Geometry3D;

namespace SyneLin.BimToConnections.Service
{
    /// <summary>
    /// A connection point of a structural model: its node, name and design members (a light
    /// descriptor), and, once detailed, the 1D elements that meet at the node.
    /// </summary>
    public class ConnectionDescriptor
    {
        public int ConnectionPointId { get; set; }

        public IPoint3D Node { get; set; }

        public string NodeName { get; set; }

        public string ConnectionName { get; set; }

        /// <summary>True where the node is supported.</summary>
        public bool IsSupport { get; set; }

        public List<ConnectedDesignMemeber> DesignMembers { get; } = new List<ConnectedDesignMemeber>();

        public List<ConnectedElementDescriptor> ConnectedElements { get; } = new List<ConnectedElementDescriptor>();

        /// <summary>
        /// Takes the elements found at the node; each design member that they belong to is listed
        /// once, in the elements' order, continuous where it is among the continuous members.
        /// </summary>
        public void Add(List<ConnectedElementDescriptor> elements, Dictionary<int, ConnectedDesignMemeber> continuousMembers)
        {
            foreach (ConnectedElementDescriptor element in elements)
            {
                ConnectedElements.Add(element);
                if (DesignMembers.Exists(dm => dm.DesignMemberId == element.DesignMemberId))
                {
                    continue;
                }

                DesignMembers.Add(new ConnectedDesignMemeber
                {
                    DesignMemberId = element.DesignMemberId,
                    DesignMemberName = element.DesignMemberName,
                    IsContinuos = continuousMembers.ContainsKey(element.DesignMemberId),
                    IsBearingMember = element.IsBearingMember,
                });
            }
        }
    }
}
