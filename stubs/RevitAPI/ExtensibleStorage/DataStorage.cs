// Stand-in for Revit's DataStorage: an element that only carries extensible storage entities.
namespace Autodesk.Revit.DB.ExtensibleStorage
{
    public class DataStorage : Element
    {
        private DataStorage(Document document) : base(document) { }

        public static DataStorage Create(Document document) => new DataStorage(document);
    }
}
