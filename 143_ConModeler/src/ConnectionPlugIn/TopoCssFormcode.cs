/*
 * Numbers cross-section form codes from 1 to 6, with None as 0.
 */
namespace ConModeler.ConnectionPlugIn
{
    public enum TopoCssFormcode
    {
        None = 0,
        I = 1,
        U = 2,
        L = 3,
        T = 4,
        CH = 5,
        SH = 6
    }
}
