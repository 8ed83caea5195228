// Stand-in for Revit's steel fabrication data: the id that ties a Revit element to its object in
// the steel fabrication model.
using System;
using System.Linq;

namespace Autodesk.Revit.DB.Steel
{
    public class SteelElementProperties
    {
        /// <summary>Gives <paramref name="element"/> the fabrication id <paramref name="uniqueId"/>.</summary>
        public SteelElementProperties(Element element, Guid uniqueId)
        {
            UniqueID = uniqueId;
            element.SteelProperties = this;
        }

        public Guid UniqueID { get; }

        public static SteelElementProperties GetSteelElementProperties(Element element) => element.SteelProperties;

        public static Guid GetFabricationUniqueID(Document document, Reference reference) =>
            document.GetElement(reference)?.SteelProperties?.UniqueID ?? Guid.Empty;

        public static Reference GetReference(Document document, Guid uniqueId)
        {
            Element element = document.Elements.FirstOrDefault(e => e.SteelProperties?.UniqueID == uniqueId);
            return element == null ? null : new Reference(element);
        }
    }
}
