/*
 * Three weld layouts, numbered from Continuous at 0 to Intermittent at 2.
 */
namespace ConModeler.ConnectionPlugIn
{
    public enum WeldGeometryType
    {
        Continuous = 0,
        Partial = 1,
        Intermittent = 2
    }
}
