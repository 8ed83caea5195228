// Stand-in for Advance Steel's Runtime (host API, not served): the attribute by which the host finds a
// plug-in's commands (group, global and local name, flags) and runs the marked method when its name is typed.
using System;

namespace Autodesk.AdvanceSteel.Runtime
{
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class CommandMethodAttribute : Attribute
    {
        public CommandMethodAttribute(string groupName, string globalName, string localizedNameId, CommandFlags flags)
        {
            GroupName = groupName;
            GlobalName = globalName;
            LocalizedNameId = localizedNameId;
            Flags = flags;
        }

        public string GroupName { get; }
        public string GlobalName { get; }
        public string LocalizedNameId { get; }
        public CommandFlags Flags { get; }
    }

    /// <summary>How the host runs a command: modal or in the application's context, redrawing, locking the document.</summary>
    [Flags]
    public enum CommandFlags
    {
        Modal = 0,
        Redraw = 1,
        Session = 2,
        NoInternalLock = 4,
    }
}
