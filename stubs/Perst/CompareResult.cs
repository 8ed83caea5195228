// Stand-in for Perst's CompareResult: how two values of one dimension compare.
namespace Perst
{
    public enum CompareResult
    {
        Less = -1,
        Equal = 0,
        Greater = 1,
    }
}
