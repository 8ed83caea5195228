using System.Collections.Generic;
using System.Linq;
using GALVENO;
using CI.Common.CheckMember;
using CI.Geometry3D;
using GALVENO.StructModel.Structure;
using StructuralModelTools;
using Point = System.Windows.Point;
using Vector3D = CI.Geometry3D.Vector3D;
using Vector3DWpf = System.Windows.Media.Media3D.Vector3D;

// ReSharper disable PossibleMultipleEnumeration

namespace SyneLin.ConnectionPresenter
{
    /// <summary>
    /// ViewModel for <see cref="DesignMember"/>
    /// </summary>
    public class DesignMemberVM : ModelItemVM
    {
        /// <summary>
        /// Order in which individual elements of the connection are to be sorted
        /// </summary>
        private readonly IList<ConnectionPointDescriptor> sortedConnections;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="designMember"><see cref="DesignMember"/></param>
        /// <param name="sortedConnections">Please provide sorted connections</param>
        public DesignMemberVM(IDesignMember designMember, IList<ConnectionPointDescriptor> sortedConnections)
            : base(designMember)
        {
            this.DesignMember = designMember;
            this.sortedConnections = sortedConnections;
            // Only IMember1D members contribute elements; other member types are left out of both
            // Elements and Geometry.
            this.Elements = designMember.Members
                .OfType<IMember1D>()
                .SelectMany(m => m.Elements1D)
                .ToArray();

            var segments = this.Elements.Select(e => e.LineSegment).ToArray();

            // All element segments go into a single polyline, in member and element order.
            this.Geometry = new IPolyLine3D[] { new PolyLine3D(segments) };

            // The list is assumed sorted by position along the member, first to last. Positions
            // are relative, with 0 at the start and 1 at the end.
            if (sortedConnections != null && sortedConnections.Count > 0)
            {
                // A connection at a position within 0.005 of 0 (the start) gets a begin offset;
                // for example a position of 0.004 counts as the start.
                if (sortedConnections[0].ConnectionPointPosition.IsZero(.005))
                {
                    this.OffsetXBegin = this.CalculateDrawingOffset(designMember, sortedConnections[0].ConnectionPoint);
                }

                // The same check for the end: a position within 0.005 of 1.
                if (sortedConnections.Last().ConnectionPointPosition.IsEqual(1, .005))
                {
                    this.OffsetXEnd = this.CalculateDrawingOffset(designMember, sortedConnections.Last().ConnectionPoint);
                }
            }
        }

        /// <summary>
        /// Returns 0.1 when another member at the point can merge with this one and twice the
        /// member length is over 0.1 (length over 0.05); otherwise 0.
        /// </summary>
        private double CalculateDrawingOffset(IDesignMember designMemberToMakeOffset, IConnectionPoint connectionPoint)
        {
            // Connected members that are not IDesignMember become null here and are passed on as
            // such.
            var otherDesignMembers = connectionPoint.ConnectedMembers.Select(x => x.DesignMember).Where(x => x != designMemberToMakeOffset);
            var designMembersToOffsetCalculate = DesignMemberTool.GetDesignMembersPossibleToMerge(designMemberToMakeOffset, otherDesignMembers).Where(x => x != designMemberToMakeOffset);

            var val = 0.0;
            if (designMembersToOffsetCalculate.Any() && new GALVENO.Services.Common.DesignMemberWrapper(designMemberToMakeOffset).Length * 2 > 0.1)
            {
                val = 0.1;
            }

            return val;
        }

        /// <summary>
        /// Architecture shapes
        /// </summary>
        public IList<IPolyLine3D> Geometry { get; }

        /// <summary>
        /// <see cref="IDesignMember" />
        /// </summary>
        public IDesignMember DesignMember { get; }

        /// <summary>
        /// Architecture elements
        /// </summary>
        public IList<IElement1D> Elements { get; }

        /// <summary>
        /// Offset x begin
        /// </summary>
        public double OffsetXBegin { get; }

        /// <summary>
        /// Offset x end
        /// </summary>
        public double OffsetXEnd { get; }

        /// <summary>
        /// connection point descriptor
        /// </summary>
        public class ConnectionPointDescriptor
        {
            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="connectionPoint"><see cref="ConnectionPoint" /></param>
            /// <param name="connectionPointPosition"><see cref="ConnectionPointPosition" /></param>
            /// <param name="offset1"><see cref="Offset1"/></param>
            /// <param name="offset2"><see cref="Offset2"/></param>
            public ConnectionPointDescriptor(IConnectionPoint connectionPoint, double connectionPointPosition, double offset1, double offset2)
            {
                this.ConnectionPoint = connectionPoint;
                this.ConnectionPointPosition = connectionPointPosition;
                this.Offset1 = offset1;
                this.Offset2 = offset2;
            }

            /// <summary>
            /// Connection point
            /// </summary>
            public IConnectionPoint ConnectionPoint { get; }

            /// <summary>
            /// Connection point position
            /// </summary>
            public double ConnectionPointPosition { get; }

            /// <summary>
            /// Offset1
            /// </summary>
            public double Offset1 { get; }

            /// <summary>
            /// Offset2
            /// </summary>
            public double Offset2 { get; }
        }
    }
}
