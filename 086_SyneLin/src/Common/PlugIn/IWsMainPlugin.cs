/*
 * A main plugin contract with a single visibility refresh operation.
 */
namespace SyneLin.Common.PlugIn
{
    public interface IWsMainPlugin
    {
        void RefreshVisibility();
    }
}
