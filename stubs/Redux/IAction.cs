// Stand-in for Redux.NET's IAction: the marker that every action dispatched to a store carries.
namespace Redux
{
    public interface IAction
    {
    }
}
