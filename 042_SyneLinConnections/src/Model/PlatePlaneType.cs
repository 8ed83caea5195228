/*
 * Plate plane: lower is 1, middle is 2 and upper is 3; the default value 0 matches no member.
 */
namespace SyneLin.Connections.Model
{
    public enum PlatePlaneType
    {
        LowerPlane=1,
        MiddlePlane=2,
        UpperPlane=3,

    }
}
