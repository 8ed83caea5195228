// Stand-in for Tekla Structures' Identifier (host API, not served): the id a model object gets on insertion.
namespace Tekla.Structures
{
    public class Identifier
    {
        public Identifier() { }
        public Identifier(int id) { ID = id; }
        public Identifier(System.Guid guid) { GUID = guid; }
        public int ID { get; set; }
        public System.Guid GUID { get; set; }
        public bool IsValid() => ID > 0;
        public override bool Equals(object obj) => obj is Identifier o && o.ID == ID && o.GUID == GUID;
        public override int GetHashCode() => ID.GetHashCode() ^ GUID.GetHashCode();
        public override string ToString() => ID.ToString();
    }
}
