// Stand-in for Revit's Reference: what a pick in the host gives, naming the element picked.
namespace Autodesk.Revit.DB
{
    public class Reference
    {
        public Reference(Element element) { ElementId = element.Id; }

        public ElementId ElementId { get; }
    }
}
