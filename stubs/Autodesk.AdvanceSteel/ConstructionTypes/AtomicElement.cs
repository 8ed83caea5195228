// Stand-in for Advance Steel's ConstructionTypes (host API, not served): elements with material and place in
// the assembly, and the connection objects that drive them.
using System.Collections.Generic;
using System.Linq;
using Autodesk.AdvanceSteel.CADLink.Database;
using Autodesk.AdvanceSteel.CADAccess;

namespace Autodesk.AdvanceSteel.ConstructionTypes
{
    public abstract class ConstructionElement : FilerObject
    {
        public Autodesk.AdvanceSteel.Geometry.Matrix3d CS { get; set; } = new Autodesk.AdvanceSteel.Geometry.Matrix3d();
        public bool HasDrivingPassiveConstructionObject => DrivingPassiveConstructionObject != null;
        public UserAutoConstructionObject DrivingPassiveConstructionObject { get; set; }
        public Autodesk.AdvanceSteel.Modelling.Beam CCSBaseBeam { get; set; }
        public Autodesk.AdvanceSteel.Modelling.Beam GetCCSBaseBeam() => CCSBaseBeam;
        public bool GetIsLCS() => CCSBaseBeam != null;
    }

    public abstract class AtomicElement : MainAlias
    {
        public string Material { get; set; } = "";
        public eAssemblyLocation AssemblyLocation { get; set; }

        public enum eAssemblyLocation { kInShop, kOnSite, kIncludingAssembly, kMainConnectedObject }
    }

    public abstract class ActiveConstructionElement : ConstructionElement
    {
        /// <summary>The objects this one joins, each with the assembly location it is joined at.</summary>
        public List<(FilerObject Item, AtomicElement.eAssemblyLocation Location)> Connected { get; } = new List<(FilerObject, AtomicElement.eAssemblyLocation)>();

        public void GetConnectedObjects(out IEnumerable<ObjectId> ids, AtomicElement.eAssemblyLocation location) =>
            ids = Connected.Where(c => location == AtomicElement.eAssemblyLocation.kIncludingAssembly || c.Location == location).Select(c => c.Item.ObjectId).ToList();

        /// <summary>Every connected object, wherever it is assembled.</summary>
        public void GetConnectedObjects(out IEnumerable<ObjectId> ids) => ids = Connected.Select(c => c.Item.ObjectId).ToList();

    }

    public class MainAlias : ConstructionElement
    {
        public override eObjectType Type() => eObjectType.kUnknown;
    }

    public class UserAutoConstructionObject : FilerObject
    {
        public List<ObjectId> Drivers { get; } = new List<ObjectId>();
        public List<FilerObject> CreatedObjects { get; } = new List<FilerObject>();
        public Autodesk.AdvanceSteel.Geometry.Point3d CenterPoint { get; set; } = new Autodesk.AdvanceSteel.Geometry.Point3d();
        public override eObjectType Type() => eObjectType.kUserAutoConstructionObject;
    }
}
