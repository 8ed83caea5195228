// Stand-in for Tekla Structures' Identifier (host API, not served): the id of a model object; two are equal
// when their ids are.
namespace Tekla.Structures
{
    public class Identifier
    {
        public int ID { get; set; }
        public System.Guid GUID { get; set; }
        public override bool Equals(object obj) => obj is Identifier o && o.ID == ID && o.GUID == GUID;
        public override int GetHashCode() => ID.GetHashCode() ^ GUID.GetHashCode();
    }
}
