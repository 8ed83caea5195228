// Stand-in for Advance Steel's CADLink.Database.ObjectId (host API, not served): an object's id and handle.
namespace Autodesk.AdvanceSteel.CADLink.Database
{
    public class ObjectId
    {
        public ObjectId(string handle) { Handle = new ObjectHandle(handle); }
        public ObjectHandle Handle { get; }
        public bool IsNull => Handle.Value == 0;
        public nint AsOldId() => new System.IntPtr(Handle.Value);
        public override bool Equals(object obj) => obj is ObjectId o && o.Handle.Value == Handle.Value;
        public override int GetHashCode() => Handle.Value.GetHashCode();
        public override string ToString() => Handle.ToString();
    }

    public class ObjectHandle
    {
        private readonly string text;
        public ObjectHandle(string text) { this.text = text; }
        public long Value => long.TryParse(text, System.Globalization.NumberStyles.HexNumber, null, out var v) ? v : 0;
        public override string ToString() => text;
        public static implicit operator string(ObjectHandle h) => h?.text;
    }
}
