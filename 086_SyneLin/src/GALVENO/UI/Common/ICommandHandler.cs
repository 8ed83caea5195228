/*
 * Single-member contract: a command handler returns its description as a string.
 */
namespace GALVENO.UI.Common
{
    public interface ICommandHandler
    {
        string GetCmdDescription();
    }
}
