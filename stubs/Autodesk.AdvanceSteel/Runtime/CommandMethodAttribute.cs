// Stand-in for Advance Steel's Runtime command registration (host API, not served): the attribute that names a
// command, its flags, and the interface of an extension the host loads.
using System;

namespace Autodesk.AdvanceSteel.Runtime
{
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class CommandMethodAttribute : Attribute
    {
        public CommandMethodAttribute(string groupName, string globalName, string localizedNameId, CommandFlags flags)
        {
            GroupName = groupName; Flags = flags;
        }

        public string GroupName { get; }
        public CommandFlags Flags { get; }
    }

    [Flags]
    public enum CommandFlags
    {
        Modal = 0,
        UsePickSet = 1,
        Redraw = 2,
        NoInternalLock = 4,
        Session = 8,
        NoBlockEditor = 16,
        Public = 32,
    }

    public interface IExtensionApplication
    {
        void Initialize();
        void Terminate();
    }
}
