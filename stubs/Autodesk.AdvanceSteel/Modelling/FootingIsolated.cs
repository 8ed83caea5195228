// Stand-in for Advance Steel's Modelling.FootingIsolated (host API, not served): a concrete isolated footing
// with its material and block dimensions, as the model sets them.
using Autodesk.AdvanceSteel.CADAccess;
using Autodesk.AdvanceSteel.ConstructionTypes;

namespace Autodesk.AdvanceSteel.Modelling
{
    public class FootingIsolated : AtomicElement
    {
        public double Thickness { get; set; }
        public double Length { get; set; }
        public double Width { get; set; }
        public override FilerObject.eObjectType Type() => FilerObject.eObjectType.kFootingIsolated;
    }
}
