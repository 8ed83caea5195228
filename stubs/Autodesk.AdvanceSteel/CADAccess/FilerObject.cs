// Stand-in for Advance Steel's CADAccess.FilerObject (host API, not served): the base of every object of the
// stand-in database, with its handle, unique id and kind.
using System;
using Autodesk.AdvanceSteel.CADLink.Database;

namespace Autodesk.AdvanceSteel.CADAccess
{
    public abstract class FilerObject
    {
        protected FilerObject() { Handle = DatabaseManager.Objects.NextHandle(); ObjectId = new ObjectId(Handle); }

        public string Handle { get; }
        public ObjectId ObjectId { get; }
        public Guid UniqueId { get; } = Guid.NewGuid();

        public abstract eObjectType Type();
        public eObjectType ObjectType => Type();
        public long GetAccessId() => ObjectId.Handle.Value;
        public long ASId => GetAccessId();
        public void Close() { }
        public virtual bool IsKindOf(eObjectType type) => Type() == type;
        public Guid GetUniqueId() => UniqueId;
        public ObjectHandle GetHandle() => ObjectId.Handle;
        public ObjectId GetObjectId() => ObjectId;

        /// <summary>Puts the object into the stand-in database (what the host does when it is drawn).</summary>
        public void WriteToDb() => DatabaseManager.Objects.Add(this);

        public static FilerObject GetFilerObjectByHandle(string handle) => DatabaseManager.Objects.Find(handle);
        public static FilerObject GetFilerObject(ObjectId id) => id == null ? null : DatabaseManager.Objects.Find(id.Handle.ToString());
        public static FilerObject Create(string handle) => GetFilerObjectByHandle(handle);

        public enum eOpenMode { kForWrite }

        public enum eObjectType
        {
            kUnknown, kBeam, kBeamObject, kStraightBeam, kPolyBeam, kPolyBeamObject,
            kCompoundStraightBeam, kCompundBeamObject,
            kPlate, kFoldedPlate, kBeamShortening, kBeamMultiContourNotch,
            kWeldPoint, kAnchorPattern, kBoltPattern, kScrewBoltPattern, kCircleScrewBoltPattern,
            kCircleScrewBoltPatternRound, kFinitRectScrewBoltPattern, kInfinitMidScrewBoltPattern,
            kInfinitRectScrewBoltPattern,
            kSingleScrewBoltPattern, kWasherScrewBoltPattern, kFootingIsolated,
            kUserAutoConstructionObject,
            // The bolt and anchor kinds under the names the Advance Steel converter switches on: the same
            // kinds its selection tool and the other links name as *ScrewBoltPattern and kAnchorPattern.
            kStdBolt = kScrewBoltPattern, kFinitRectStdBolts = kFinitRectScrewBoltPattern, kInfinitRectStdBolts = kInfinitRectScrewBoltPattern,
            kInfinitMidStdBolts = kInfinitMidScrewBoltPattern, kCircleStdBolts = kCircleScrewBoltPattern, kIndivStdBolts = kSingleScrewBoltPattern,
            kAnchor = kAnchorPattern,
            // The same kinds under the names the Revit link (138) switches on: its bolt sets by their
            // grid shape, the beams, plates and user constructions its selection reads with a "Type"
            // suffix, the compound beam and the isolated footing.
            kLinearRectReinforcedScrewBoltPattern = kFinitRectScrewBoltPattern, kRectScrewBoltPattern = kInfinitRectScrewBoltPattern,
            kMidScrewBoltPattern = kInfinitMidScrewBoltPattern, kCircularScrewBoltPattern = kCircleScrewBoltPattern,
            kBeamType = kBeam, kStraightBeamType = kStraightBeam, kCompoundBeam = kCompoundStraightBeam, kCompoundStraightBeamType = kCompoundStraightBeam,
            // The compound beam also under the name the Advance Steel selection tool (151) switches on.
            kCompound = kCompoundStraightBeam,
            kPlateType = kPlate, kUserAutoConstructionObjectType = kUserAutoConstructionObject, kIsolatedFooting = kFootingIsolated,
            kMultiContourNotch = kBeamMultiContourNotch,
        }
    }
}
