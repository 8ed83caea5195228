/*
 * A connected beam that also holds its design member, its member-model parts, a geometry beam and
 * a connected-member type, all settable.
 */
using System.Collections.Generic;

using GALVENO.StructModel.Structure;
using SyneLin.Connections.Model;

namespace SyneLin.Connections.Structure
{
    public interface IContMemberModel: IConnectedBeam
    {
        IDesignMemberInSubStructure DesignMember { get; set; }

        IList<IMemberModel> Parts { get; set; }

        IConnectedBeam Geometry { get; set; }

        ConnectedMemberType MemberType { get; set; }
    }
}
