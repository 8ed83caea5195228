// Stand-in for Revit's structural load elements and analytical model, as the parts read them.
using System.Collections.Generic;

namespace Autodesk.Revit.DB.Structure
{
    public class LoadCase : Element
    {
        public LoadCase(Document document, string name, ElementId subcategoryId) : base(document)
        {
            Name = name;
            SubcategoryId = subcategoryId;
        }

        /// <summary>The load case category's subcategory that groups this case.</summary>
        public ElementId SubcategoryId { get; }
    }

    public class LoadNature : Element
    {
        public LoadNature(Document document, string name) : base(document) { Name = name; }
    }

    public enum LoadCaseCategory { DeadLoads, Live, LiveRoofGeneral, LiveRoofMaintenance, LiveRoofOccupied, PipingLoad, RailLoad, Seismic }

    /// <summary>A steel connection placed in the model.</summary>
    public class StructuralConnectionHandler : Element
    {
        public StructuralConnectionHandler(Document document) : base(document) { }

        /// <summary>The connection's origin (in feet) and the elements it joins, as the model sets them.</summary>
        public XYZ Origin { get; set; } = XYZ.Zero;
        public List<ElementId> ConnectedElementIds { get; } = new List<ElementId>();

        public XYZ GetOrigin() => Origin;
        public IList<ElementId> GetConnectedElementIds() => ConnectedElementIds;
    }

    public enum LoadCombinationType { Combination, Envelope, Linear }

    public class LoadComponent
    {
        public LoadComponent(ElementId loadCaseOrCombinationId, double factor)
        {
            LoadCaseOrCombinationId = loadCaseOrCombinationId;
            Factor = factor;
        }

        public ElementId LoadCaseOrCombinationId { get; set; }
        public double Factor { get; set; }
    }

    public class LoadCombination : Element
    {
        private readonly List<LoadComponent> components;

        public LoadCombination(Document document, string name, LoadCombinationType type, IList<LoadComponent> components) : base(document)
        {
            Name = name;
            Type = type;
            this.components = new List<LoadComponent>(components);
        }

        public LoadCombinationType Type { get; set; }
        public IList<LoadComponent> GetComponents() => new List<LoadComponent>(components);
    }

    public class PointLoad : Element { public PointLoad(Document document) : base(document) { } }
    public class LineLoad : Element { public LineLoad(Document document) : base(document) { } }
    public class AreaLoad : Element { public AreaLoad(Document document) : base(document) { } }

    public class AnalyticalModel : Element
    {
        /// <summary>The analytical model of <paramref name="physical"/> (null for one of its own).</summary>
        public AnalyticalModel(Document document, Element physical, Transform localCoordinateSystem, Curve curve) : base(document)
        {
            this.localCoordinateSystem = localCoordinateSystem;
            this.curve = curve;
            if (physical != null)
                physical.AnalyticalModel = this;
        }

        private readonly Transform localCoordinateSystem;
        private readonly Curve curve;
        public Transform GetLocalCoordinateSystem() => localCoordinateSystem;
        public Curve GetCurve() => curve;
    }
}
