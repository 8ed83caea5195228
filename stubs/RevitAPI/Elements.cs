// Stand-in for the kinds of Revit elements that the parts look for by class.
namespace Autodesk.Revit.DB
{
    public class ProjectInfo : Element { internal ProjectInfo(Document document) : base(document) { } }
    public class FamilyInstance : Element { public FamilyInstance(Document document) : base(document) { } }
    public class Wall : Element { public Wall(Document document) : base(document) { } }
    public class Floor : Element { public Floor(Document document) : base(document) { } }
    public class Opening : Element { public Opening(Document document) : base(document) { } }
    public class WallFoundation : Element { public WallFoundation(Document document) : base(document) { } }
}
