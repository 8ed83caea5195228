/*
 * Describes one plugin task: its string ID, display text, disabled flag and the TypeLayout it
 * requests.
 */
using SyneLin.PlugIn.Framework;

namespace SyneLin.Common.PlugIn
{
    public interface IPlugInTask
    {
        string ID { get; }
        string Text { get; }
        string ToolTip { get; }

        bool IsDisable { get; }


        TypeLayout Layout { get; }
        bool CustomLayout { get; }
        bool SpecialControlPlace { get; }

    }
}
