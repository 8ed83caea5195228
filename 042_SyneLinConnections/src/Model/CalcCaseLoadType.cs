/*
 * Two kinds of calculation case: Load is 0 and Percentage is 1, numbered in declaration order.
 */
namespace SyneLin.Connections.Model
{
    public enum CalcCaseLoadType
    {
        Load,
        Percentage,
    }
}
