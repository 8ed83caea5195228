/*
 * Keeps, for each 1D member, cloned copies of its polyline's segments using two maps: polyline to
 * segment list and element to polyline. Add1DMember fills both maps, Remove clears both, and each
 * lookup reads one map, returning null when nothing is stored.
 */
using CI.DataModel;
using CI.Geometry3D;
using GALVENO.StructModel.Structure;
using System.Collections.Generic;

namespace GALVENO.UI.Services.ServiceOne
{
    class UnCoiledItemContainer
    {
        /// <summary>
        /// multi polyline, multi uncoiled segments
        /// </summary>
        private Dictionary<IPolyLine3D, IList<ISegment3D>> uncoildItems;

        /// <summary>
        /// Lets Remove and GetPolyLine reach an entry starting from the element instead of its
        /// geometry.
        /// </summary>
        private   Dictionary<ElementBase, IPolyLine3D> polylineItem;
        public UnCoiledItemContainer()
        {
            this.uncoildItems = new Dictionary<IPolyLine3D, IList<ISegment3D>>();
            this.polylineItem = new Dictionary<ElementBase, IPolyLine3D>();
        }
        /// <summary>
        /// Elements that are not IMember1D, null included, are ignored. Existing entries for the
        /// same polyline or element are removed first, so re-adding a member replaces its clones
        /// instead of throwing on a duplicate key.
        /// </summary>
        public void Add1DMember(ElementBase  element)
        {
            if (element is IMember1D member)
            {
                IPolyLine3D polyLine = member.Geometry;
                if(this.uncoildItems.ContainsKey(polyLine))
                {
                    this.uncoildItems.Remove(polyLine);
                }
                if (this.polylineItem.ContainsKey(element))
                {
                    this.polylineItem.Remove(element);
                }

                IList<ISegment3D> segs = new List<ISegment3D>();
                foreach (var seg in member.Geometry.Segments)
                {
                    ISegment3D uncoiledSeg = null;
                    // Each stored segment is the CloneSegment(true) result, not the member's
                    // original segment object.
                    uncoiledSeg = seg.CloneSegment(true);
                    segs.Add(uncoiledSeg);
                }
                this.uncoildItems.Add(polyLine, segs);
                this.polylineItem.Add(element, polyLine);
            }
        }
        public bool IsKeyExist(IPolyLine3D polyLine)
        {
            if(uncoildItems.ContainsKey(polyLine))
            {
                return true;
            }
            return false;
        }
        public bool IsKeyExist(ElementBase elementbase)
        {
            if (polylineItem.ContainsKey(elementbase))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Returns the stored list itself, so changes a caller makes to it show up in later reads;
        /// returns null when the polyline was never added.
        /// </summary>
        public IList<ISegment3D> GetSegments(IPolyLine3D polyLine)
        {
            IList<ISegment3D> segs = null;
            uncoildItems.TryGetValue(polyLine, out segs);

            return segs;
        }
        public IPolyLine3D GetPolyLine(ElementBase elementbase)
        {
            IPolyLine3D poly = null;
            polylineItem.TryGetValue(elementbase, out poly);
            return poly;
        }

        /// <summary>
        /// Removes by the member's current Geometry; another element mapped to that same polyline
        /// keeps its element entry, but GetSegments then returns null for it.
        /// </summary>
        public void Remove(ElementBase  element)
        {
            if(!(element is IMember1D member))
            { return; }
            IPolyLine3D polyLine = member.Geometry;
            if (this.uncoildItems.ContainsKey(polyLine))
            {
                this.uncoildItems.Remove(polyLine);
            }
            if (this.polylineItem.ContainsKey(element))
            {
                this.polylineItem.Remove(element);
            }

        }
    }
}
