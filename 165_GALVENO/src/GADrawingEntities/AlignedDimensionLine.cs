/*
 * Wraps a 3D segment as an aligned-dimension drawing entity. The constructor stores the segment
 * and registers this object as a weak PropertyChanged listener on it. Each property-change event
 * that reaches ReceiveWeakEventTo is then passed on as a NotifyAllChanges call on this entity.
 */
using CI.Common;
using CI.DataModel;
using CI.Geometry3D;
using CI.GraphicModel;
using CI.GraphicModel.Strategy.SegmentStrategy;
using System;

namespace GALVENO.GADrawingEntities
{
    public class AlignedDimensionLine : DimensionLineBase
    {
        public AlignedDimensionLine(ISegment3D dimensionGeometry)
        {
            this.DimensionGeometry = dimensionGeometry;
            // Only the segment given here is listened to; assigning DimensionGeometry later does
            // not move the listener to the new segment.
            SubscribeSegments(dimensionGeometry);
        }

        public override SegmentStrategy TypeStrategy
        {
            get
            {
                return SegmentStrategy.AlignedDimensionLine;
            }
        }

        public ISegment3D DimensionGeometry { get; set; }

        private void OnAlignedDimensionObjectChanged(object sender)
        {
            this.NotifyAllChanges();
        }

        protected override bool ReceiveWeakEventTo(Type managerType, object sender, EventArgs e)
        {
            // The base handler always runs first; this override then reports the event as handled
            // only when it came from PropertyChangedEventManager.
            base.ReceiveWeakEventTo(managerType, sender, e);

            if (managerType == typeof(PropertyChangedEventManager))
            {
                this.OnAlignedDimensionObjectChanged(sender);
                return true;
            }

            return false;
        }
        private void SubscribeSegments(ISegment3D segment)
        {
            if (segment != null)
            {
                PropertyChangedEventManager.AddListener(segment, this);
            }
        }
    }
}
