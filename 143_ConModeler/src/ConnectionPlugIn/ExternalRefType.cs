/*
 * Kinds of external reference; Unknown is zero, which is the default value.
 */
namespace ConModeler.ConnectionPlugIn
{
    public enum ExternalRefType
    {
        Unknown,
        Material,
        CrossSection,
        BoltAssembly,
        Beam,
        Plate,
        BeamPlate
    }
}
