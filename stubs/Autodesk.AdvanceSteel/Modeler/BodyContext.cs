// Stand-in for Advance Steel's Modeler.BodyContext (host API, not served): which body of an object is meant.
namespace Autodesk.AdvanceSteel.Modeler
{
    public class BodyContext
    {
        public enum eBodyContext { kNormal }
    }
}
