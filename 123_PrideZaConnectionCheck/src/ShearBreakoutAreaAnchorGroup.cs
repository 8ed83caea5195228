/*
 * Groups anchors for a shear breakout area along one segment. Each item pairs an anchor geometry
 * with its distance to the segment and its relative position along it. The group keeps an area
 * value, a separate item count and the owning GridGeometry.
 */
using System.Collections.Generic;
using CI.Geometry3D;
using PrideZa.ConnectionBasicTypes;
using CI.Common;
using SyneLin.Connections.Model;
using CI.Geometry2D;
using CI.Components.Physics2D;
using CI.SceneDrawing2D;
using CI.MeshSettings;
using CI.MeshEntities;
using PrideZa.ConnectionChecks.Model;
using PrideZa.ConnectionChecks.Model.BaseClasses.Physics2d;
using System.Linq;
using PrideZa.ConnectionCheck.GeometryCalculations;
namespace PrideZa.ConnectionCheck
{
    public class ShearBreakoutAreaSegmentAnchorGroup
    {
        public IList<ShearBreakoutAreaSegmentAnchorGroupItem> Items { get; set; }
        public double AvcArea { get; set; }

        /// <summary>
        /// Taken from the constructor argument and not derived from Items, so it may differ from
        /// Items.Count.
        /// </summary>
        public int SegmentItemsCount { get; set; }

        public GridGeometry GridGeometry { get; set; }

        public ShearBreakoutAreaSegmentAnchorGroup(IList<ShearBreakoutAreaSegmentAnchorGroupItem> items, int segmentItemsCount, GridGeometry gridGeometry)
        {
            Items = items;
            SegmentItemsCount = segmentItemsCount;
            this.GridGeometry = gridGeometry;
        }

        /// <summary>
        /// Checks whether the anchor group contains given anchor
        /// </summary>
        /// <param name="anchorGeometry"></param>
        /// <returns></returns>
        public bool ContainsItem(AnchorGeometry anchorGeometry)
        {
            // Membership is decided by Anchor.UniqueId, so a different AnchorGeometry instance for
            // the same anchor still matches.
            return Items.FirstOrDefault(item => item.AnchorGeometry.Anchor.UniqueId == anchorGeometry.Anchor.UniqueId) != null;
        }
    }

    /// <summary>
    /// Item class for anchor shear breakout area groups
    /// </summary>
    public class ShearBreakoutAreaSegmentAnchorGroupItem
    {
        public AnchorGeometry AnchorGeometry { get; set; }
        public double Distance2Segment { get; set; }
        public double RelativeSegPosition { get; set; }

        public ShearBreakoutAreaSegmentAnchorGroupItem(AnchorGeometry anchorGeometry, double distance2Segment, double relSegPosition)
        {
            AnchorGeometry = anchorGeometry;
            Distance2Segment = distance2Segment;
            RelativeSegPosition = relSegPosition;
        }
    }
}
