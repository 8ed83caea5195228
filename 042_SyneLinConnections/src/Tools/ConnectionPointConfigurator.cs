/*
 * Configures the members attached to a connection point. One method describes each member's
 * geometry, passes these descriptions to a selector that picks the main one, and flags only that
 * member as bearing. The other method marks each member as a rigid link unless the connection
 * reports a local eccentricity for it. The methods share no state and can run in either order.
 */
using GALVENO.StructModel.Model;
using GALVENO.StructModel.Structure;
using PrideZa.BIM.Common;
using System.Linq;
using System.Windows;

namespace SyneLin.Connections.Tools
{
    ///<summary>
    ///IConnectionPointConfigurator implementation
    ///</summary>
    public class ConnectionPointConfigurator : IConnectionPointConfigurator
    {
        #region IConnectionPointConfigurator implementation

        /// <summary>
        /// Constructor
        /// </summary>
        public ConnectionPointConfigurator()
        {
        }

        /// <summary>
        /// Set bearing member in connection method implementation
        /// </summary>
        /// <param name="connectionPoint">Official connection</param>
        public void SetBearingMemberInConnection(IConnectionPoint connectionPoint)
        {
            // Each member is described by four values: the local matrix at index 0 of its first
            // assembly part, the start of that part's first segment, the end of the last part's
            // last segment, and the bounds of the first cross-section. The description is paired
            // with true for members that are not main members.
            var members = connectionPoint.ConnectedMembers.Select(m =>
            {
                var design = m.Member as CI.Common.CheckMember.IDesignMember;
                var mem = design.AssemblyPartList[0] as IMember1D;
                var matrix = mem.GetMatrix44(0);
                var endPoint = (design.AssemblyPartList[0] as IMember1D).PolyLine.GetSegment(0).StartPoint;
                var poly = (design.AssemblyPartList[design.AssemblyPartList.Count - 1] as IMember1D).PolyLine;
                var endPoint2 = poly.GetSegment(poly.Count - 1).EndPoint;
                Rect rect = mem.CrossSections[0].Geometry.Bounds;

                return (member: BIMComponentFactory.CreateMember(m, matrix, endPoint, endPoint2, rect), !m.IsMainMember);
            });

            // The sort node is anchored at the connection origin, has an empty bounding box and
            // uses the first member's component.
            var sort = new ItemsSorter.SortNode(0, new CI.Geometry3D.Point3D(connectionPoint.Origin), new CI.Geometry3D.BoundingBox3D(), members.FirstOrDefault().member);

            var main = ItemsSorter.SelectBestMember(members, sort);

            // Every connected member is rewritten, so bearing flags set by an earlier call are
            // cleared, except on the one whose tag matches the selected member.
            foreach (var item in connectionPoint.ConnectedMembers)
            {
                if (main.member.Tag == item)
                {
                    item.IsBearingMember = true;
                }
                else
                {
                    item.IsBearingMember = false;
                }
            }
        }

        /// <summary>
        /// Set member type in connection method implementation
        /// </summary>
        /// <param name="connectionPoint">Official connection</param>
        public void SetMemberTypeInConnection(IConnectionPoint connectionPoint)
        {
            // A member gets a rigid link only when the connection reports no local eccentricity
            // for it.
            foreach (var item in connectionPoint.ConnectedMembers)
            {
                if (connectionPoint.IsLocalEccentricity((CI.Common.CheckMember.IDesignMember)item.Member))
                {
                    item.IsRigidLink = false;
                    continue;
                }

                item.IsRigidLink = true;
            }
        }

        #endregion IConnectionPointConfigurator implementation
    }
}
