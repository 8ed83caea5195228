/*
 * Lists the three grid kinds: free line, rectangular and circular.
 */
namespace GALVENO.GADrawingEntities
{
    public enum LineGridType
    {
        FreeLine,
        Rectangular,
        Circular
    }
}
